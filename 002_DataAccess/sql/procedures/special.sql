-- 专题 (special): the topics articles are filed under (Admin/special.aspx).
DELIMITER //

CREATE PROCEDURE GetSpecialByPkId(IN pkId INT)
BEGIN
    SELECT s.pkId, s.name FROM special s WHERE s.pkId = pkId;
END //

CREATE PROCEDURE InsertSpecial(IN pkId INT, IN name VARCHAR(100))
BEGIN
    INSERT INTO special (name) VALUES (name);
END //

CREATE PROCEDURE UpDateSpecial(IN pkId INT, IN name VARCHAR(100))
BEGIN
    UPDATE special s SET s.name = name WHERE s.pkId = pkId;
END //

CREATE PROCEDURE DeleteSpecial(IN pkId INT)
BEGIN
    DELETE FROM special WHERE special.pkId = pkId;
END //

DELIMITER ;
