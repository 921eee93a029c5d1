-- Personal assistant (PAObject): users, their events, and the two packages the code calls.
-- Columns in the order the readers take them; dates travel as zh-CN text (TO_DATE) or 'sysdate'.
CREATE TABLE users (
  userid    VARCHAR2(20) PRIMARY KEY,
  loginname VARCHAR2(20) NOT NULL UNIQUE,
  password  VARCHAR2(20) NOT NULL,
  name      VARCHAR2(50) NOT NULL,
  userdesc  VARCHAR2(200) NOT NULL
);

CREATE TABLE events (
  eventid         VARCHAR2(20) PRIMARY KEY,
  eventname       VARCHAR2(200),
  eventcontent    CLOB,
  eventdesc       CLOB,
  eventexer       VARCHAR2(20) REFERENCES users (userid),
  planbegintime   DATE,
  planfinishtime  DATE,
  finalfinishtime DATE,
  actbegintime    DATE,
  actfinishtime   DATE,
  isfinished      CHAR(1) DEFAULT 'N',
  isexpired       CHAR(1) DEFAULT 'N',
  isdeleted       CHAR(1) DEFAULT 'N'
);

CREATE SEQUENCE events_seq START WITH 1;

INSERT INTO users VALUES ('1', 'admin', 'admin', '管理员', '个人助理用户');

DELIMITER //
CREATE OR REPLACE PACKAGE users_pkgs AS
  PROCEDURE getUsers(var_loginName VARCHAR2, var_password VARCHAR2, result OUT INT);
END;
//
CREATE OR REPLACE PACKAGE BODY users_pkgs AS
  -- result 1 when login and password match; the user's row is the cursor
  PROCEDURE getUsers(var_loginName VARCHAR2, var_password VARCHAR2, result OUT INT) AS
  BEGIN
    SELECT COUNT(*) INTO result FROM users
     WHERE loginname = var_loginName AND password = var_password;
    SELECT userid, loginname, password, name, userdesc FROM users
     WHERE loginname = var_loginName AND password = var_password;
  END;
END;
//
CREATE OR REPLACE PACKAGE eventsProfile AS
  PROCEDURE GetEventById(var_eventId VARCHAR2, result OUT INT);
  PROCEDURE EventsToBeDoneToday(executer VARCHAR2);
  PROCEDURE EventsFinishedToday(executer VARCHAR2);
  PROCEDURE EventsUnFinished(executer VARCHAR2);
  PROCEDURE EventsExpired(executer VARCHAR2);
  PROCEDURE EventsDeleted(executer VARCHAR2);
  PROCEDURE EventHasFinished(executer VARCHAR2);
  PROCEDURE NewEventSave(eventName VARCHAR2, eventContent VARCHAR2, eventDesc VARCHAR2, eventExer VARCHAR2,
    planBeginTime DATE, planFinishTime DATE, finalFinishTime DATE,
    isFinished VARCHAR2, isExpired VARCHAR2, isDeleted VARCHAR2, result OUT INT);
  PROCEDURE SaveEventStatus(var_eventid VARCHAR2, var_actbegintime VARCHAR2, var_actfinishtime VARCHAR2,
    var_isfinished VARCHAR2, var_isexpired VARCHAR2, var_isdeleted VARCHAR2, result OUT INT);
  PROCEDURE SaveEvent(var_eventId VARCHAR2, var_eventName VARCHAR2, var_eventContent VARCHAR2,
    var_eventDesc VARCHAR2, var_eventExer VARCHAR2, var_planBeginTime VARCHAR2, var_planFinishTime VARCHAR2,
    var_finalFinishTime VARCHAR2, var_actBeginTime VARCHAR2, var_actFinishTime VARCHAR2,
    var_isFinished VARCHAR2, var_isExpired VARCHAR2, var_isDeleted VARCHAR2, result OUT INT);
END;
//
CREATE OR REPLACE PACKAGE BODY eventsProfile AS
  FUNCTION toDate(txt VARCHAR2) RETURN DATE AS
  BEGIN
    IF txt = 'sysdate' THEN
      RETURN SYSDATE;
    END IF;
    RETURN TO_DATE(txt, 'yyyy-mm-dd hh24:mi:ss');
  END;

  PROCEDURE GetEventById(var_eventId VARCHAR2, result OUT INT) AS
  BEGIN
    result := 1;
    SELECT * FROM events WHERE eventid = var_eventId;
  END;

  -- not finished, expired or deleted, and today lies within the planned days
  PROCEDURE EventsToBeDoneToday(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer
       AND isfinished = 'N' AND isexpired = 'N' AND isdeleted = 'N' AND finalfinishtime >= SYSDATE
       AND TRUNC(planbegintime) <= TRUNC(SYSDATE) AND TRUNC(planfinishtime) >= TRUNC(SYSDATE)
     ORDER BY planbegintime;
  END;

  PROCEDURE EventsFinishedToday(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer
       AND isfinished = 'Y' AND isdeleted = 'N' AND TRUNC(actfinishtime) = TRUNC(SYSDATE)
     ORDER BY actfinishtime;
  END;

  PROCEDURE EventsUnFinished(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer
       AND isfinished = 'N' AND isexpired = 'N' AND isdeleted = 'N' AND finalfinishtime >= SYSDATE
     ORDER BY planbegintime;
  END;

  -- nothing marks an event expired: an unfinished one whose final finish time has passed is
  PROCEDURE EventsExpired(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer
       AND isfinished = 'N' AND isdeleted = 'N' AND (isexpired = 'Y' OR finalfinishtime < SYSDATE)
     ORDER BY finalfinishtime;
  END;

  PROCEDURE EventsDeleted(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer AND isdeleted = 'Y'
     ORDER BY planbegintime;
  END;

  PROCEDURE EventHasFinished(executer VARCHAR2) AS
  BEGIN
    SELECT * FROM events WHERE eventexer = executer AND isfinished = 'Y' AND isdeleted = 'N'
     ORDER BY actfinishtime;
  END;

  PROCEDURE NewEventSave(eventName VARCHAR2, eventContent VARCHAR2, eventDesc VARCHAR2, eventExer VARCHAR2,
    planBeginTime DATE, planFinishTime DATE, finalFinishTime DATE,
    isFinished VARCHAR2, isExpired VARCHAR2, isDeleted VARCHAR2, result OUT INT) AS
  BEGIN
    INSERT INTO events VALUES (events_seq.NEXTVAL, eventName, eventContent, eventDesc, eventExer,
      planBeginTime, planFinishTime, finalFinishTime, NULL, NULL, isFinished, isExpired, isDeleted);
    result := 1;
  END;

  PROCEDURE SaveEventStatus(var_eventid VARCHAR2, var_actbegintime VARCHAR2, var_actfinishtime VARCHAR2,
    var_isfinished VARCHAR2, var_isexpired VARCHAR2, var_isdeleted VARCHAR2, result OUT INT) AS
  BEGIN
    UPDATE events SET actbegintime = toDate(var_actbegintime), actfinishtime = toDate(var_actfinishtime),
           isfinished = var_isfinished, isexpired = var_isexpired, isdeleted = var_isdeleted
     WHERE eventid = var_eventid;
    result := 1;
  END;

  PROCEDURE SaveEvent(var_eventId VARCHAR2, var_eventName VARCHAR2, var_eventContent VARCHAR2,
    var_eventDesc VARCHAR2, var_eventExer VARCHAR2, var_planBeginTime VARCHAR2, var_planFinishTime VARCHAR2,
    var_finalFinishTime VARCHAR2, var_actBeginTime VARCHAR2, var_actFinishTime VARCHAR2,
    var_isFinished VARCHAR2, var_isExpired VARCHAR2, var_isDeleted VARCHAR2, result OUT INT) AS
  BEGIN
    UPDATE events SET eventname = var_eventName, eventcontent = var_eventContent, eventdesc = var_eventDesc,
           eventexer = var_eventExer, planbegintime = toDate(var_planBeginTime),
           planfinishtime = toDate(var_planFinishTime), finalfinishtime = toDate(var_finalFinishTime),
           actbegintime = toDate(var_actBeginTime), actfinishtime = toDate(var_actFinishTime),
           isfinished = var_isFinished, isexpired = var_isExpired, isdeleted = var_isDeleted
     WHERE eventid = var_eventId;
    result := 1;
  END;
END;
//
DELIMITER ;
