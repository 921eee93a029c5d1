-- StudentMS: students, teachers, courses, the courses each student chose, and package studentprofile.
-- Parameters stand in the order the pages add them; getstudentprofile hands its row back as its SELECT.

CREATE TABLE students (
  studentcode VARCHAR2(20) PRIMARY KEY,
  loginname VARCHAR2(20) NOT NULL UNIQUE,
  password VARCHAR2(20),
  name VARCHAR2(20),
  sex VARCHAR2(20),
  birthdate DATE NOT NULL,
  province VARCHAR2(20),
  grade VARCHAR2(20),
  description VARCHAR2(200),
  void VARCHAR2(1)
);

CREATE TABLE teachers (
  teachercode VARCHAR2(20) PRIMARY KEY,
  loginname VARCHAR2(20) NOT NULL UNIQUE,
  password VARCHAR2(20),
  name VARCHAR2(20)
);

CREATE TABLE courses (
  coursecode VARCHAR2(20) PRIMARY KEY,
  name VARCHAR2(50),
  teachercode VARCHAR2(20)
);

CREATE TABLE students_course_list (
  studentcode VARCHAR2(20) NOT NULL,
  coursecode VARCHAR2(20) NOT NULL,
  score NUMBER(5,1),
  secondscore NUMBER(5,1),
  PRIMARY KEY (studentcode, coursecode)
);

CREATE VIEW stu_crs_detail AS
  SELECT s.name studentname, l.studentcode, c.name coursename, l.coursecode, l.score, l.secondscore
  FROM students_course_list l JOIN students s ON s.studentcode = l.studentcode
  JOIN courses c ON c.coursecode = l.coursecode;

CREATE SEQUENCE student_seq START WITH 1001;

DELIMITER //
CREATE PACKAGE studentprofile AS
  PROCEDURE login(var_loginName IN VARCHAR2, var_password IN VARCHAR2, Code OUT VARCHAR2, result OUT NUMBER);
  PROCEDURE saveStudentProfile(varStudentCode OUT VARCHAR2, varLoginName IN VARCHAR2, varPassword IN VARCHAR2,
    varName IN VARCHAR2, varSex IN VARCHAR2, varBirthDate IN DATE, varProvince IN VARCHAR2, varGrade IN VARCHAR2,
    varDescription IN VARCHAR2, varVoid IN VARCHAR2, result OUT NUMBER);
  PROCEDURE getstudentprofile(varStudentCode IN VARCHAR2);
  PROCEDURE resetCourses(vstudentCode IN VARCHAR2);
  PROCEDURE saveCourse(vstudentCode IN VARCHAR2, vscore IN FLOAT, vsecondScore IN FLOAT, result OUT INT,
    vcourseCode IN VARCHAR2);
END;
//
CREATE PACKAGE BODY studentprofile AS
  -- 1: a student (Code = student code), 2: a teacher (Code = teacher code), -1: no such login
  PROCEDURE login(var_loginName IN VARCHAR2, var_password IN VARCHAR2, Code OUT VARCHAR2, result OUT NUMBER) AS
  BEGIN
    result := -1;
    FOR s IN (SELECT studentcode FROM students
              WHERE loginname = var_loginName AND password = var_password AND NVL(void, 'N') <> 'Y') LOOP
      Code := s.studentcode;
      result := 1;
    END LOOP;
    IF result = -1 THEN
      FOR t IN (SELECT teachercode FROM teachers WHERE loginname = var_loginName AND password = var_password) LOOP
        Code := t.teachercode;
        result := 2;
      END LOOP;
    END IF;
  END;

  -- 1: saved, -1: login name in use, -2: database error
  PROCEDURE saveStudentProfile(varStudentCode OUT VARCHAR2, varLoginName IN VARCHAR2, varPassword IN VARCHAR2,
    varName IN VARCHAR2, varSex IN VARCHAR2, varBirthDate IN DATE, varProvince IN VARCHAR2, varGrade IN VARCHAR2,
    varDescription IN VARCHAR2, varVoid IN VARCHAR2, result OUT NUMBER) AS
    n INT;
  BEGIN
    SELECT (SELECT COUNT(*) FROM students WHERE loginname = varLoginName)
         + (SELECT COUNT(*) FROM teachers WHERE loginname = varLoginName) INTO n FROM DUAL;
    IF n > 0 THEN
      result := -1;
    ELSE
      varStudentCode := 'S' || student_seq.NEXTVAL;
      INSERT INTO students VALUES (varStudentCode, varLoginName, varPassword, varName, varSex, varBirthDate,
        varProvince, varGrade, varDescription, varVoid);
      result := 1;
    END IF;
  EXCEPTION
    WHEN OTHERS THEN
      result := -2;
  END;

  PROCEDURE getstudentprofile(varStudentCode IN VARCHAR2) AS
  BEGIN
    SELECT * FROM students WHERE lower(studentcode) = lower(varStudentCode);
  END;

  PROCEDURE resetCourses(vstudentCode IN VARCHAR2) AS
  BEGIN
    DELETE FROM students_course_list WHERE lower(studentcode) = lower(vstudentCode);
  END;

  -- a course already chosen keeps its row and its scores
  PROCEDURE saveCourse(vstudentCode IN VARCHAR2, vscore IN FLOAT, vsecondScore IN FLOAT, result OUT INT,
    vcourseCode IN VARCHAR2) AS
    n INT;
  BEGIN
    SELECT COUNT(*) INTO n FROM students_course_list
    WHERE lower(studentcode) = lower(vstudentCode) AND lower(coursecode) = lower(vcourseCode);
    IF n = 0 THEN
      INSERT INTO students_course_list (studentcode, coursecode, score, secondscore)
      VALUES (vstudentCode, vcourseCode, vscore, vsecondScore);
    END IF;
    result := 1;
  END;
END;
//
DELIMITER ;

INSERT INTO teachers VALUES ('T001', 'teacher', 'teacher', '王老师');
INSERT INTO courses VALUES ('C001', '数据库原理', 'T001');
INSERT INTO courses VALUES ('C002', '操作系统', NULL);
