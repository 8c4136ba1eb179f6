-- 链接 (link), 链接组 (linkGroup) and the links of a group (linkGang). The link modules keep only
-- the passed rows themselves (RowFilter passed=1); the group lists are what a visitor sees.
DELIMITER //

CREATE PROCEDURE GetLinkByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT l.* FROM link l
    WHERE l.bigClassId = bigClassId AND l.gradeId <= gradeId AND l.gate <> gateId
    ORDER BY l.isTop DESC, l.priority DESC, l.ordering, l.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGroupByBigClassId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN bigClassId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT g.* FROM linkGroup g
    WHERE g.bigClassId = bigClassId AND g.gradeId <= gradeId AND g.gate <> gateId
    ORDER BY g.priority DESC, g.ordering, g.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGangsByGroupId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT,
    IN groupId INT, OUT recordCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM linkGang k
    WHERE k.groupId = groupId AND k.passed = 1 AND k.gradeId <= gradeId AND k.gate <> gateId;
    SELECT k.* FROM linkGang k
    WHERE k.groupId = groupId AND k.passed = 1 AND k.gradeId <= gradeId AND k.gate <> gateId
    ORDER BY k.isTop DESC, k.priority DESC, k.ordering, k.pkId
    LIMIT skipRows, pageSize;
END //

DELIMITER ;
