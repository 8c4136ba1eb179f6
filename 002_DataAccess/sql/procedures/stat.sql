-- 本站访问人次：one row in stat, one more visit for every new session (Global.asax Session_Start)
DELIMITER //

CREATE PROCEDURE GetStat()
BEGIN
    SELECT s.time FROM stat s;
END //

CREATE PROCEDURE UpDateStat()
BEGIN
    UPDATE stat SET time = time + 1;
END //

-- Admin/manageSiteOtherProperty sets the count.
CREATE PROCEDURE UpdateStatForTime(IN time INT)
BEGIN
    UPDATE stat s SET s.time = time;
END //

DELIMITER ;
