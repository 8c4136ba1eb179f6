-- 公告 (board): the passed notices of a column a visitor may see, top ones first
DELIMITER //

CREATE PROCEDURE GetBoardByBigClassIdAndPassed(IN gradeId INT, IN gateId INT, IN bigClassId INT)
BEGIN
    SELECT b.* FROM board b
    WHERE b.bigClassId = bigClassId AND b.passed = 1 AND b.gradeId <= gradeId AND b.gate <> gateId
    ORDER BY b.IsTop DESC, b.ordering, b.updateTime DESC, b.pkId DESC;
END //

DELIMITER ;
