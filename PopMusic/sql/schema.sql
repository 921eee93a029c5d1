-- PopMusic: the pages read the tables by `select *` and column number, so the columns stand in
-- this order. Ids are text; a row inserted without one takes the next number (from 1000, so that
-- the ids sort as text in the order they were given).
CREATE SEQUENCE category_seq START WITH 1000;
CREATE SEQUENCE songs_seq START WITH 1000;
CREATE SEQUENCE users_seq START WITH 1000;

CREATE TABLE Category (
  Id   VARCHAR2(20) DEFAULT (category_seq.nextval) PRIMARY KEY,
  Name VARCHAR2(50)
);

CREATE TABLE Songs (
  Id         VARCHAR2(20) DEFAULT (songs_seq.nextval) PRIMARY KEY,
  Name       VARCHAR2(100),
  Singer     VARCHAR2(50),
  Alblumn    VARCHAR2(100),
  PubDate    DATE,
  CategoryId VARCHAR2(20)
);

-- A vote: the code inserts these four values without naming the columns.
CREATE TABLE Sort (
  SongId      VARCHAR2(20) NOT NULL,
  Description VARCHAR2(200),
  SubmitDate  DATE,
  UserId      VARCHAR2(20) NOT NULL
);

-- IsAdmin: 'Y' an administrator (song, category and user admin), 'N' a voter.
CREATE TABLE Users (
  Id       VARCHAR2(20) DEFAULT (users_seq.nextval) PRIMARY KEY,
  Name     VARCHAR2(50) NOT NULL,
  Password VARCHAR2(50),
  IsAdmin  CHAR(1) DEFAULT 'N' NOT NULL
);

INSERT INTO Users(Name, Password, IsAdmin) VALUES ('admin', 'admin', 'Y');
INSERT INTO Users(Name, Password, IsAdmin) VALUES ('user', 'user', 'N');

INSERT INTO Category(Name) VALUES ('流行');
INSERT INTO Category(Name) VALUES ('摇滚');

-- Songs published this month (the month's list) and at the start of this year (the year's list).
INSERT INTO Songs(Name, Singer, Alblumn, PubDate, CategoryId) VALUES ('月亮代表我的心', '邓丽君', '岛国之情歌', SYSDATE, '1000');
INSERT INTO Songs(Name, Singer, Alblumn, PubDate, CategoryId) VALUES ('吻别', '张学友', '吻别', SYSDATE, '1000');
INSERT INTO Songs(Name, Singer, Alblumn, PubDate, CategoryId) VALUES ('一无所有', '崔健', '新长征路上的摇滚', SYSDATE, '1001');
INSERT INTO Songs(Name, Singer, Alblumn, PubDate, CategoryId) VALUES ('童年', '罗大佑', '之乎者也', MAKEDATE(YEAR(SYSDATE), 1), '1000');
