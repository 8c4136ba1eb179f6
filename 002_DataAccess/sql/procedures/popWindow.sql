-- 弹出窗口：the home page opens every passed window with days left (popDay, counted down daily)
DELIMITER //

CREATE PROCEDURE GetPopWindowByPassed(IN gradeId INT, IN gateId INT)
BEGIN
    SELECT p.* FROM popWindow p
    WHERE p.passed = 1 AND p.popDay > 0 AND p.gradeId <= gradeId AND p.gate <> gateId
    ORDER BY p.isTop DESC, p.ordering, p.pkId;
END //

CREATE PROCEDURE GetPopWindowByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT p.*, g.name AS grade
    FROM popWindow p LEFT JOIN grade g ON g.pkId = p.gradeId
    WHERE p.pkId = pkId AND p.gradeId <= gradeId AND p.gate <> gateId;
END //

DELIMITER ;
