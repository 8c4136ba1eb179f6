-- area: editors publish — embedded pages of a column (User/manageIncludePage, addIncludePage).
DELIMITER //

-- every row for the back office (gate id -1), the passed ones for a visitor (Module/includePage)
CREATE PROCEDURE GetIncludePageByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM includePage x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND (gateId = -1 OR x.passed = 1)
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetIncludePageByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM includePage x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetIncludePageByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM includePage x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertIncludePage(IN pkId INT, IN pageUrl VARCHAR(100), IN updatetime DATETIME, IN updateIp VARCHAR(100), IN bigClassId INT, IN
        menuId INT, IN gradeId INT, IN gate INT, IN userId INT, IN isTop INT, IN ordering INT, IN passed INT, IN
        height INT, IN iframeborder INT, IN iframescroll INT)
BEGIN
    INSERT INTO includePage (`pageUrl`, `updatetime`, `updateIp`, `bigClassId`, `menuId`, `gradeId`, `gate`,
        `userId`, `isTop`, `ordering`, `passed`, `height`, `iframeborder`, `iframescroll`) VALUES
        (IFNULL(pageUrl, ''), IFNULL(updatetime, NOW()), IFNULL(updateIp, ''), IFNULL(bigClassId, 0),
        IFNULL(menuId, 0), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(userId, 0), IFNULL(isTop, 0),
        IFNULL(ordering, 0), IFNULL(passed, 0), IFNULL(height, 0), IFNULL(iframeborder, 0), IFNULL(iframescroll,
        0));
END //

CREATE PROCEDURE UpDateIncludePage(IN pkId INT, IN pageUrl VARCHAR(100), IN updatetime DATETIME, IN updateIp VARCHAR(100), IN bigClassId INT, IN
        menuId INT, IN gradeId INT, IN gate INT, IN userId INT, IN isTop INT, IN ordering INT, IN passed INT, IN
        height INT, IN iframeborder INT, IN iframescroll INT)
BEGIN
    UPDATE includePage x SET x.`pageUrl` = IFNULL(pageUrl, ''), x.`updatetime` = IFNULL(updatetime, NOW()),
        x.`updateIp` = IFNULL(updateIp, ''), x.`bigClassId` = IFNULL(bigClassId, 0), x.`menuId` = IFNULL(menuId,
        0), x.`gradeId` = IFNULL(gradeId, 0), x.`gate` = IFNULL(gate, 0), x.`userId` = IFNULL(userId, 0),
        x.`isTop` = IFNULL(isTop, 0), x.`ordering` = IFNULL(ordering, 0), x.`passed` = IFNULL(passed, 0),
        x.`height` = IFNULL(height, 0), x.`iframeborder` = IFNULL(iframeborder, 0), x.`iframescroll` =
        IFNULL(iframescroll, 0) WHERE x.pkId = pkId;
END //

CREATE PROCEDURE DeleteIncludePage(IN pkId INT)
BEGIN
    DELETE FROM includePage WHERE includePage.pkId = pkId;
END //

DELIMITER ;
