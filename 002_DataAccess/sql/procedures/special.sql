-- 专题 (special)
DELIMITER //

CREATE PROCEDURE GetSpecial()
BEGIN
    SELECT s.* FROM special s ORDER BY s.pkId;
END //

DELIMITER ;
