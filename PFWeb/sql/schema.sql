-- Personal finance (pfweb): income and expense categories, the records, the view the pages read,
-- and the two procedures the pages call as pf.save_types and pf.saveFinacialRecord.
CREATE SEQUENCE types_seq;
CREATE SEQUENCE record_seq;

CREATE TABLE types (
  typecode    VARCHAR2(20) PRIMARY KEY,
  name        VARCHAR2(20) NOT NULL,
  "inout"     VARCHAR2(3) NOT NULL,
  description VARCHAR2(200)
);

CREATE TABLE finacialrecords (
  recordid    NUMBER(10) PRIMARY KEY,
  type        VARCHAR2(20) NOT NULL REFERENCES types(typecode),
  amount      NUMBER(12,2) NOT NULL,
  description VARCHAR2(200),
  recordtime  DATE NOT NULL
);

CREATE VIEW pf_view AS
  SELECT r.recordid, r.type AS newtypecode, t.name, r.recordtime, r.amount, r.description AS detail
  FROM finacialrecords r, types t WHERE r.type = t.typecode;

DELIMITER //
-- result 1 = saved, 0 = not saved
CREATE PROCEDURE save_types(var_type IN VARCHAR2, var_itemName IN VARCHAR2,
  var_description IN VARCHAR2, result OUT NUMBER) AS
BEGIN
  INSERT INTO types (typecode, name, "inout", description)
    VALUES (types_seq.nextval, var_itemName, var_type, var_description);
  result := 1;
EXCEPTION WHEN OTHERS THEN
  result := 0;
END;
//
-- result 1 = inserted, 0 = not inserted; the record is dated now
CREATE PROCEDURE saveFinacialRecord(var_type IN VARCHAR2, var_description IN VARCHAR2,
  var_amount IN NUMBER, result OUT NUMBER) AS
BEGIN
  INSERT INTO finacialrecords (recordid, type, amount, description, recordtime)
    VALUES (record_seq.nextval, var_type, ROUND(var_amount, 2), var_description, SYSDATE);
  result := 1;
EXCEPTION WHEN OTHERS THEN
  result := 0;
END;
//
DELIMITER ;

INSERT INTO types VALUES (types_seq.nextval, '工资', 'IN', '每月工资');
INSERT INTO types VALUES (types_seq.nextval, '餐饮', 'OUT', '一日三餐');
