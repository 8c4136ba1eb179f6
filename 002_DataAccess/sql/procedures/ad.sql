-- 广告 (ad) and 包含页面 (includePage): the passed rows of a column a visitor may see; type 0 asks
-- for ads of every type
DELIMITER //

CREATE PROCEDURE GetAdByBigClassIdAndType(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN `type` INT)
BEGIN
    SELECT a.* FROM ad a
    WHERE a.bigClassId = bigClassId AND (`type` = 0 OR a.`type` = `type`) AND a.passed = 1
        AND a.gradeId <= gradeId AND a.gate <> gateId
    ORDER BY a.isTop DESC, a.ordering, a.pkId;
END //

CREATE PROCEDURE GetIncludePageByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT i.* FROM includePage i
    WHERE i.bigClassId = bigClassId AND i.passed = 1 AND i.gradeId <= gradeId AND i.gate <> gateId
    ORDER BY i.isTop DESC, i.ordering, i.pkId
    LIMIT skipRows, pageSize;
END //

DELIMITER ;
