-- 等级 (grade). A visitor or editor of grade g sees rows whose gradeId <= g.
DELIMITER //

-- The grade of a signed-in administrator: the highest, so every row is seen.
CREATE PROCEDURE GetGradeByAdmin()
BEGIN
    SELECT g.pkId, g.name FROM grade g ORDER BY g.pkId DESC LIMIT 1;
END //

DELIMITER ;
