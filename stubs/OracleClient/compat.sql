-- Stand-in for Oracle's built-ins that MariaDB (Oracle mode) lacks: made in each site's database
-- before its schema. TO_DATE(text, format) reads the numbers of the text in the order of the
-- format's fields, whatever the punctuation between them (so the year-first text that zh-CN
-- writes, such as 2005/3/7 9:05:00, reads with 'rrrr-mm-dd hh24:mi:ss'); TRUNC(date) drops the time.
DELIMITER //
CREATE OR REPLACE FUNCTION TO_DATE(txt VARCHAR2, fmt VARCHAR2) RETURN DATE AS
  f VARCHAR2(100) := LOWER(fmt);
  fields VARCHAR2(20) := '';
  i INT := 1;
  j INT := 1;
  k INT := 0;
  n VARCHAR2(10);
  c CHAR(1);
  yy INT := YEAR(SYSDATE);
  mo INT := MONTH(SYSDATE);
  dd INT := 1;
  hh INT := 0;
  mi INT := 0;
  ss INT := 0;
  res DATE;
BEGIN
  IF txt IS NULL THEN
    RETURN NULL;
  END IF;
  -- the fields of the format, in order: Y (4-digit year), R (2-digit year), M, D, H, I, S
  WHILE i <= LENGTH(f) LOOP
    IF SUBSTR(f, i, 4) IN ('yyyy', 'rrrr') THEN fields := fields || 'Y'; i := i + 4;
    ELSIF SUBSTR(f, i, 4) = 'hh24' THEN fields := fields || 'H'; i := i + 4;
    ELSIF SUBSTR(f, i, 2) IN ('yy', 'rr') THEN fields := fields || 'R'; i := i + 2;
    ELSIF SUBSTR(f, i, 2) = 'mm' THEN fields := fields || 'M'; i := i + 2;
    ELSIF SUBSTR(f, i, 2) = 'dd' THEN fields := fields || 'D'; i := i + 2;
    ELSIF SUBSTR(f, i, 2) IN ('hh', 'mi', 'ss') THEN
      fields := fields || CASE SUBSTR(f, i, 2) WHEN 'hh' THEN 'H' WHEN 'mi' THEN 'I' ELSE 'S' END;
      i := i + 2;
    ELSE i := i + 1;
    END IF;
  END LOOP;
  -- the numbers of the text, each given to the next field
  i := 1;
  WHILE i <= LENGTH(txt) + 1 LOOP
    c := SUBSTR(txt, i, 1);
    IF c BETWEEN '0' AND '9' THEN
      n := CONCAT(IFNULL(n, ''), c);
    ELSIF n IS NOT NULL THEN
      k := k + 1;
      CASE SUBSTR(fields, k, 1)
        WHEN 'Y' THEN yy := n;
        WHEN 'R' THEN yy := CASE WHEN n < 50 THEN 2000 + n ELSE 1900 + n END;
        WHEN 'M' THEN mo := n;
        WHEN 'D' THEN dd := n;
        WHEN 'H' THEN hh := n;
        WHEN 'I' THEN mi := n;
        WHEN 'S' THEN ss := n;
        ELSE SIGNAL SQLSTATE '22007' SET MESSAGE_TEXT = 'ORA-01830: date format picture ends before converting entire input string';
      END CASE;
      n := NULL;
    END IF;
    i := i + 1;
  END LOOP;
  IF (INSTR(txt, '下午') > 0 OR INSTR(UPPER(txt), 'PM') > 0) AND hh < 12 THEN
    hh := hh + 12;
  END IF;
  res := STR_TO_DATE(CONCAT(yy, '-', mo, '-', dd, ' ', hh, ':', mi, ':', ss), '%Y-%m-%d %H:%i:%s');
  IF res IS NULL OR mo NOT BETWEEN 1 AND 12 OR dd NOT BETWEEN 1 AND 31 OR hh > 23 OR mi > 59 OR ss > 59 THEN
    SIGNAL SQLSTATE '22007' SET MESSAGE_TEXT = 'ORA-01839: date not valid';
  END IF;
  RETURN res;
END;
//
DELIMITER ;
-- TRUNC returns MariaDB's own DATE (Oracle mode's DATE keeps the time), made outside Oracle mode
-- for that: two such dates subtract as yyyymmdd numbers, so as days within one month.
SET @mode = @@sql_mode;
SET sql_mode = '';
CREATE OR REPLACE FUNCTION TRUNC(d DATETIME) RETURNS DATE RETURN DATE(d);
SET sql_mode = @mode;
