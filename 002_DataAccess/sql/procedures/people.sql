-- 人物 (people): the passed people of a column a visitor may see, and one person
DELIMITER //

CREATE PROCEDURE GetPeopleByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT p.* FROM people p
    WHERE p.bigClassId = bigClassId AND p.passed = 1 AND p.gradeId <= gradeId AND p.gate <> gateId
    ORDER BY p.isTop DESC, p.ordering, p.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetPeopleByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT p.* FROM people p WHERE p.pkId = pkId AND p.gradeId <= gradeId AND p.gate <> gateId;
END //

DELIMITER ;
