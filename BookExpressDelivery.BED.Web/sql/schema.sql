-- BookExpressDelivery (schema BED): the pages read every table with SELECT * by column position,
-- and several INSERTs give no column list, so the columns stand in the order the code reads them.
CREATE TABLE Customer (
  CustomerCode VARCHAR2(20) PRIMARY KEY,
  CompanyName VARCHAR2(100),
  Address VARCHAR2(200),
  Phone VARCHAR2(20),
  Email VARCHAR2(50),
  ContactName VARCHAR2(20),
  UserName VARCHAR2(20) UNIQUE,
  Password VARCHAR2(20),
  Notes VARCHAR2(100),
  IsAdmin VARCHAR2(1) DEFAULT 'N'
);

CREATE TABLE Book (
  BookCode VARCHAR2(20) PRIMARY KEY,
  Title VARCHAR2(100),
  Author VARCHAR2(50),
  PublishDate DATE,
  PublishHouse VARCHAR2(100),
  Price NUMBER(10,2),
  Quantity NUMBER(10),
  Notes VARCHAR2(200)
);

CREATE TABLE DeliveryMan (
  ManCode VARCHAR2(20) PRIMARY KEY,
  ManName VARCHAR2(20),
  Address VARCHAR2(100),
  Telephone VARCHAR2(20),
  Active VARCHAR2(1),   -- Y: employed
  Status VARCHAR2(1)    -- Y: free, N: out on a delivery
);

CREATE TABLE PurchaseOrder (
  POCode VARCHAR2(20) PRIMARY KEY,
  OrderedDate DATE,
  ShipDate DATE,
  FinishDate DATE,
  ShipTo VARCHAR2(200),
  ShipFees NUMBER(10,2) DEFAULT 0,
  OriginalSum NUMBER(10,2),
  DiscountRatio NUMBER(4,2) DEFAULT 1,
  ActuralIncome NUMBER(10,2),
  POStatus VARCHAR2(20),  -- UnHandle, Handling, Handled
  CustomerCode VARCHAR2(20)
);

CREATE TABLE PODetail (
  POCode VARCHAR2(20),
  BookCode VARCHAR2(20),
  Quantity NUMBER(10),
  PRIMARY KEY (POCode, BookCode)
);

CREATE TABLE BookDelivery (
  BookDeliveryCode VARCHAR2(20) PRIMARY KEY,
  DeliveryDate DATE,
  POCode VARCHAR2(20),
  ManCode VARCHAR2(20)
);

-- the last code handed out for each table and key column
CREATE TABLE NextSheetNum (
  TableName VARCHAR2(30),
  ItemName VARCHAR2(30),
  CurrentValue NUMBER(10),
  PRIMARY KEY (TableName, ItemName)
);

-- the next code for a table's key column, never handed out twice
DELIMITER //
CREATE PROCEDURE NextSheetNum_GetNext(table_name VARCHAR2, col_name VARCHAR2, result OUT VARCHAR2) AS
BEGIN
  INSERT INTO NextSheetNum VALUES (table_name, col_name, LAST_INSERT_ID(1))
    ON DUPLICATE KEY UPDATE CurrentValue = LAST_INSERT_ID(CurrentValue + 1);
  result := LPAD(LAST_INSERT_ID(), 10, '0');
END;
//
DELIMITER ;

INSERT INTO Customer VALUES ('C001', '管理部', '北京市海淀区学院路1号', '010-62000001', 'admin@bed.com', '王经理', 'admin', 'admin', '', 'Y');
INSERT INTO Customer VALUES ('C002', '新华公司', '上海市南京路100号', '021-63000002', 'li@xinhua.com', '李明', 'liming', '123456', '', 'N');

INSERT INTO Book VALUES ('B001', 'C#程序设计', '张三', DATE '2004-03-01', '清华大学出版社', 45.00, 100, 'C#入门');
INSERT INTO Book VALUES ('B002', 'ASP.NET实务', '李四', DATE '2004-06-01', '电子工业出版社', 58.50, 100, 'Web开发');
INSERT INTO Book VALUES ('B003', 'Oracle数据库', '王五', DATE '2003-09-01', '机械工业出版社', 39.00, 100, '数据库');

INSERT INTO DeliveryMan VALUES ('D001', '赵快递', '北京市朝阳区', '13900000001', 'Y', 'Y');
INSERT INTO DeliveryMan VALUES ('D002', '钱快递', '北京市西城区', '13900000002', 'Y', 'N');

INSERT INTO PurchaseOrder VALUES ('0000000001', TIMESTAMP '2005-03-07 09:05:00', TIMESTAMP '2005-03-07 10:00:00', NULL, '上海市南京路100号', 0, 103.50, 1, 0, 'Handling', 'C002');
INSERT INTO PODetail VALUES ('0000000001', 'B001', 1);
INSERT INTO PODetail VALUES ('0000000001', 'B002', 1);
INSERT INTO BookDelivery VALUES ('0000000001', TIMESTAMP '2005-03-07 10:00:00', '0000000001', 'D002');

INSERT INTO NextSheetNum VALUES ('PurchaseOrder', 'POCode', 1);
INSERT INTO NextSheetNum VALUES ('BookDelivery', 'BookDeliveryCode', 1);
