-- Book management (BOOKMANAGE): the readers take every table by `select *` and column number,
-- so the columns stand in this order.
CREATE SEQUENCE book_seq START WITH 100;

-- bookid is read as text; a book added without one takes the next number.
CREATE TABLE book (
  bookid       VARCHAR2(20) DEFAULT (book_seq.nextval) PRIMARY KEY,
  name         VARCHAR2(100) NOT NULL,
  publishhouse VARCHAR2(100) NOT NULL,
  author       VARCHAR2(100) NOT NULL,
  quantity     NUMBER(10) DEFAULT 0 NOT NULL
);

-- isadmin: 'Y' an administrator, 'N' a student.
CREATE TABLE users (
  userid    VARCHAR2(20) PRIMARY KEY,
  loginname VARCHAR2(50) NOT NULL UNIQUE,
  password  VARCHAR2(50) NOT NULL,
  isadmin   CHAR(1) DEFAULT 'N' NOT NULL
);

-- A loan: borrowed now, to be back in 30 days; finished 'N' open, 'Y' returned.
CREATE TABLE borrow (
  bookid         VARCHAR2(20) NOT NULL,
  usercode       VARCHAR2(20) NOT NULL,
  borrowdate     DATE DEFAULT SYSDATE NOT NULL,
  planreturndate DATE DEFAULT (SYSDATE + INTERVAL 30 DAY),
  actreturndate  DATE,
  auditpass      CHAR(1),
  auditor        VARCHAR2(20),
  finished       CHAR(1) DEFAULT 'N' NOT NULL,
  PRIMARY KEY (bookid, usercode, borrowdate)
);

INSERT INTO users VALUES ('A001', 'admin', 'admin', 'Y');
INSERT INTO users VALUES ('S001', 'student', 'student', 'N');

INSERT INTO book VALUES ('1', '红楼梦', '人民文学出版社', '曹雪芹', 5);
INSERT INTO book VALUES ('2', '围城', '人民文学出版社', '钱钟书', 3);
INSERT INTO book VALUES ('3', '数据库系统概论', '高等教育出版社', '王珊', 2);
