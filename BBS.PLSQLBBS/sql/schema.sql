-- BBS: tables, sequences and the three packages the DAL calls (parameters in the order it adds them;
-- a cursor parameter is the procedure's final SELECT).
CREATE TABLE Users (
  UserId VARCHAR2(20) PRIMARY KEY,
  LoginName VARCHAR2(20) NOT NULL UNIQUE,
  Password VARCHAR2(20) NOT NULL,
  IsAdmin VARCHAR2(1) DEFAULT 'N',
  Void VARCHAR2(1) DEFAULT 'N',
  LoginIn VARCHAR2(1) DEFAULT 'N'
);
CREATE TABLE Category (
  CategoryId VARCHAR2(20) PRIMARY KEY,
  Name VARCHAR2(100) NOT NULL UNIQUE,
  Description VARCHAR2(4000)
);
CREATE TABLE msgs (
  MsgId VARCHAR2(20) PRIMARY KEY,
  CategoryId VARCHAR2(20) REFERENCES Category(CategoryId),
  Author VARCHAR2(20),
  PublishDate DATE,
  Title VARCHAR2(4000),
  Content VARCHAR2(4000),
  RootId VARCHAR2(20),
  Void VARCHAR2(1) DEFAULT 'N'
);
CREATE SEQUENCE users_seq START WITH 100;
CREATE SEQUENCE category_seq START WITH 100;
CREATE SEQUENCE msgs_seq START WITH 100;

DELIMITER //
CREATE PACKAGE USERSPROFILE AS
  PROCEDURE INSERTUSER(var_loginName VARCHAR2, var_password VARCHAR2, var_isAdmin VARCHAR2, var_result OUT NUMBER);
  PROCEDURE UPDATEUSER(var_userid VARCHAR2, var_password VARCHAR2, var_isAdmin VARCHAR2, var_void VARCHAR2, var_loginIn VARCHAR2, var_result OUT NUMBER);
  PROCEDURE DELETEUSER(var_userid VARCHAR2, var_result OUT NUMBER);
  PROCEDURE GETUSERBYNAME(var_LoginName VARCHAR2, var_result OUT NUMBER);
  PROCEDURE GetAllUserNum(var_num OUT NUMBER, var_result OUT NUMBER);
  PROCEDURE GetOnlineUserNum(var_num OUT NUMBER, var_result OUT NUMBER);
  PROCEDURE GETALLUSERS(var_result OUT NUMBER);
END;
//
CREATE PACKAGE BODY USERSPROFILE AS
  PROCEDURE INSERTUSER(var_loginName VARCHAR2, var_password VARCHAR2, var_isAdmin VARCHAR2, var_result OUT NUMBER) AS
    n NUMBER;
  BEGIN
    SELECT COUNT(*) INTO n FROM Users WHERE LoginName = var_loginName;
    IF n > 0 THEN
      var_result := -1;
    ELSIF var_password IS NULL THEN
      var_result := -2;
    ELSE
      INSERT INTO Users VALUES (CAST(users_seq.NEXTVAL AS VARCHAR2(20)), var_loginName, var_password, var_isAdmin, 'N', 'N');
      var_result := 1;
    END IF;
  EXCEPTION
    WHEN OTHERS THEN var_result := -4;
  END;
  PROCEDURE UPDATEUSER(var_userid VARCHAR2, var_password VARCHAR2, var_isAdmin VARCHAR2, var_void VARCHAR2, var_loginIn VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    UPDATE Users SET Password = var_password, IsAdmin = var_isAdmin, Void = var_void, LoginIn = var_loginIn WHERE UserId = var_userid;
    var_result := CASE WHEN SQL%ROWCOUNT = 0 THEN -3 ELSE 1 END;
  END;
  PROCEDURE DELETEUSER(var_userid VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    DELETE FROM Users WHERE UserId = var_userid;
    var_result := CASE WHEN SQL%ROWCOUNT = 0 THEN -3 ELSE 1 END;
  END;
  PROCEDURE GETUSERBYNAME(var_LoginName VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT UserId, LoginName, Password, IsAdmin, Void, LoginIn FROM Users WHERE LoginName = var_LoginName;
  END;
  PROCEDURE GetAllUserNum(var_num OUT NUMBER, var_result OUT NUMBER) AS
  BEGIN
    SELECT COUNT(*) INTO var_num FROM Users;
    var_result := 1;
  END;
  PROCEDURE GetOnlineUserNum(var_num OUT NUMBER, var_result OUT NUMBER) AS
  BEGIN
    SELECT COUNT(*) INTO var_num FROM Users WHERE LoginIn = 'Y';
    var_result := 1;
  END;
  PROCEDURE GETALLUSERS(var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT UserId, LoginName, Password, IsAdmin, Void, LoginIn FROM Users ORDER BY UserId;
  END;
END;
//
CREATE PACKAGE CATEGORYPROFILE AS
  PROCEDURE GETCATEGORY(var_result OUT NUMBER);
  PROCEDURE GETCATEGORYBYNAME(var_name VARCHAR2, var_result OUT NUMBER);
  PROCEDURE GETCATEGORYBYID(var_categoryid VARCHAR2, var_result OUT NUMBER);
  PROCEDURE ADDCATEGORY(var_name VARCHAR2, var_desc VARCHAR2, var_result OUT NUMBER);
  PROCEDURE SAVECATEGORY(var_categoryid VARCHAR2, var_name VARCHAR2, var_desc VARCHAR2, var_result OUT NUMBER);
  PROCEDURE GetMsgsNum(var_categoryid VARCHAR2, var_num OUT NUMBER, var_result OUT NUMBER);
END;
//
CREATE PACKAGE BODY CATEGORYPROFILE AS
  PROCEDURE GETCATEGORY(var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT CategoryId, Name, Description FROM Category ORDER BY CategoryId;
  END;
  PROCEDURE GETCATEGORYBYNAME(var_name VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT CategoryId, Name, Description FROM Category WHERE Name = var_name;
  END;
  PROCEDURE GETCATEGORYBYID(var_categoryid VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT CategoryId, Name, Description FROM Category WHERE CategoryId = var_categoryid;
  END;
  PROCEDURE ADDCATEGORY(var_name VARCHAR2, var_desc VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    INSERT INTO Category VALUES (CAST(category_seq.NEXTVAL AS VARCHAR2(20)), var_name, var_desc);
    var_result := 1;
  EXCEPTION
    WHEN OTHERS THEN var_result := 0;
  END;
  PROCEDURE SAVECATEGORY(var_categoryid VARCHAR2, var_name VARCHAR2, var_desc VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    UPDATE Category SET Name = var_name, Description = var_desc WHERE CategoryId = var_categoryid;
    var_result := CASE WHEN SQL%ROWCOUNT = 0 THEN 0 ELSE 1 END;
  EXCEPTION
    WHEN OTHERS THEN var_result := 0;
  END;
  PROCEDURE GetMsgsNum(var_categoryid VARCHAR2, var_num OUT NUMBER, var_result OUT NUMBER) AS
  BEGIN
    SELECT COUNT(*) INTO var_num FROM msgs WHERE CategoryId = var_categoryid AND Void = 'N';
    var_result := 1;
  END;
END;
//
CREATE PACKAGE MSGSPROFILE AS
  PROCEDURE GETBYID(var_id VARCHAR2, var_result OUT NUMBER);
  PROCEDURE NEWMSGS(var_msgid OUT VARCHAR2, var_categoryid VARCHAR2, var_author VARCHAR2, var_publishDate VARCHAR2, var_title VARCHAR2, var_content VARCHAR2, var_rootid VARCHAR2, var_result OUT NUMBER);
  PROCEDURE SAVEMSGS(var_msgid VARCHAR2, var_categoryid VARCHAR2, var_author VARCHAR2, var_publishDate VARCHAR2, var_title VARCHAR2, var_content VARCHAR2, var_rootid VARCHAR2, var_void VARCHAR2, var_result OUT NUMBER);
END;
//
CREATE PACKAGE BODY MSGSPROFILE AS
  PROCEDURE GETBYID(var_id VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    var_result := 1;
    SELECT MsgId, CategoryId, Author, PublishDate, Title, Content, RootId, Void FROM msgs WHERE MsgId = var_id;
  END;
  PROCEDURE NEWMSGS(var_msgid OUT VARCHAR2, var_categoryid VARCHAR2, var_author VARCHAR2, var_publishDate VARCHAR2, var_title VARCHAR2, var_content VARCHAR2, var_rootid VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    var_msgid := CAST(msgs_seq.NEXTVAL AS VARCHAR2(20));
    INSERT INTO msgs VALUES (var_msgid, var_categoryid, var_author, TO_DATE(var_publishDate, 'yyyy-mm-dd hh24:mi:ss'), var_title, var_content, var_rootid, 'N');
    var_result := 1;
  EXCEPTION
    WHEN OTHERS THEN var_result := -1;
  END;
  PROCEDURE SAVEMSGS(var_msgid VARCHAR2, var_categoryid VARCHAR2, var_author VARCHAR2, var_publishDate VARCHAR2, var_title VARCHAR2, var_content VARCHAR2, var_rootid VARCHAR2, var_void VARCHAR2, var_result OUT NUMBER) AS
  BEGIN
    UPDATE msgs SET CategoryId = var_categoryid, Author = var_author, PublishDate = TO_DATE(var_publishDate, 'yyyy-mm-dd hh24:mi:ss'),
      Title = var_title, Content = var_content, RootId = var_rootid, Void = var_void WHERE MsgId = var_msgid;
    var_result := CASE WHEN SQL%ROWCOUNT = 0 THEN -1 ELSE 1 END;
  EXCEPTION
    WHEN OTHERS THEN var_result := -1;
  END;
END;
//
DELIMITER ;

INSERT INTO Users VALUES ('1', 'admin', 'admin', 'Y', 'N', 'N');
INSERT INTO Users VALUES ('2', 'user', 'user', 'N', 'N', 'N');
INSERT INTO Category VALUES ('1', '综合讨论', '什么都可以聊');
INSERT INTO msgs VALUES ('1', '1', 'admin', SYSDATE, '欢迎来到论坛', '欢迎大家发言。', NULL, 'N');
