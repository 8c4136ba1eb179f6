-- 等级 (grade). A visitor or editor of grade g sees rows whose gradeId <= g.
DELIMITER //

-- The grade of a signed-in administrator: the highest, so every row is seen.
CREATE PROCEDURE GetGradeByAdmin()
BEGIN
    SELECT g.pkId, g.name FROM grade g ORDER BY g.pkId DESC LIMIT 1;
END //

CREATE PROCEDURE GetGradeByPkId(IN pkId INT)
BEGIN
    SELECT g.pkId, g.name FROM grade g WHERE g.pkId = pkId;
END //

CREATE PROCEDURE InsertGrade(IN pkId INT, IN name VARCHAR(100))
BEGIN
    INSERT INTO grade (name) VALUES (name);
END //

CREATE PROCEDURE UpDateGrade(IN pkId INT, IN name VARCHAR(100))
BEGIN
    UPDATE grade g SET g.name = name WHERE g.pkId = pkId;
END //

-- A grade that users, channels or articles are given is kept (the page says the data is linked).
CREATE PROCEDURE DeleteGrade(IN pkId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM users u WHERE u.gradeId = pkId) OR EXISTS (SELECT 1 FROM menu m WHERE m.gradeId = pkId)
        OR EXISTS (SELECT 1 FROM news n WHERE n.gradeId = pkId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'the grade is in use';
    END IF;
    DELETE FROM grade WHERE grade.pkId = pkId;
END //

DELIMITER ;
