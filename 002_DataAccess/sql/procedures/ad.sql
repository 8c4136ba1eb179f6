-- area: editors publish — advertisements of a column (User/manageAd, addAd).
DELIMITER //

CREATE PROCEDURE GetAdByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM ad x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetAdByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM ad x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetAdByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM ad x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertAd(IN pkId INT, IN title VARCHAR(100), IN type INT, IN updatetime DATETIME, IN speed INT, IN click INT, IN width
        INT, IN height INT, IN righter INT, IN toper INT, IN dating INT, IN timing INT, IN insertNews INT, IN
        url VARCHAR(100), IN updateIp VARCHAR(100), IN bigClassId INT, IN menuId INT, IN gradeId INT, IN gate
        INT, IN userId INT, IN isTop INT, IN ordering INT, IN passed INT, IN showUrl VARCHAR(100), IN showClose
        INT)
BEGIN
    INSERT INTO ad (`title`, `type`, `updatetime`, `speed`, `click`, `width`, `height`, `righter`, `toper`,
        `dating`, `timing`, `insertNews`, `url`, `updateIp`, `bigClassId`, `menuId`, `gradeId`, `gate`,
        `userId`, `isTop`, `ordering`, `passed`, `showUrl`, `showClose`) VALUES (IFNULL(title, ''), IFNULL(type,
        0), IFNULL(updatetime, NOW()), IFNULL(speed, 0), IFNULL(click, 0), IFNULL(width, 0), IFNULL(height, 0),
        IFNULL(righter, 0), IFNULL(toper, 0), IFNULL(dating, 0), IFNULL(timing, 0), IFNULL(insertNews, 0),
        IFNULL(url, ''), IFNULL(updateIp, ''), IFNULL(bigClassId, 0), IFNULL(menuId, 0), IFNULL(gradeId, 0),
        IFNULL(gate, 0), IFNULL(userId, 0), IFNULL(isTop, 0), IFNULL(ordering, 0), IFNULL(passed, 0),
        IFNULL(showUrl, ''), IFNULL(showClose, 0));
END //

CREATE PROCEDURE UpDateAd(IN pkId INT, IN title VARCHAR(100), IN type INT, IN updatetime DATETIME, IN speed INT, IN click INT, IN width
        INT, IN height INT, IN righter INT, IN toper INT, IN dating INT, IN timing INT, IN insertNews INT, IN
        url VARCHAR(100), IN updateIp VARCHAR(100), IN bigClassId INT, IN menuId INT, IN gradeId INT, IN gate
        INT, IN userId INT, IN isTop INT, IN ordering INT, IN passed INT, IN showUrl VARCHAR(100), IN showClose
        INT)
BEGIN
    UPDATE ad x SET x.`title` = IFNULL(title, ''), x.`type` = IFNULL(type, 0), x.`updatetime` = IFNULL(updatetime,
        NOW()), x.`speed` = IFNULL(speed, 0), x.`click` = IFNULL(click, 0), x.`width` = IFNULL(width, 0),
        x.`height` = IFNULL(height, 0), x.`righter` = IFNULL(righter, 0), x.`toper` = IFNULL(toper, 0),
        x.`dating` = IFNULL(dating, 0), x.`timing` = IFNULL(timing, 0), x.`insertNews` = IFNULL(insertNews, 0),
        x.`url` = IFNULL(url, ''), x.`updateIp` = IFNULL(updateIp, ''), x.`bigClassId` = IFNULL(bigClassId, 0),
        x.`menuId` = IFNULL(menuId, 0), x.`gradeId` = IFNULL(gradeId, 0), x.`gate` = IFNULL(gate, 0), x.`userId`
        = IFNULL(userId, 0), x.`isTop` = IFNULL(isTop, 0), x.`ordering` = IFNULL(ordering, 0), x.`passed` =
        IFNULL(passed, 0), x.`showUrl` = IFNULL(showUrl, ''), x.`showClose` = IFNULL(showClose, 0) WHERE x.pkId
        = pkId;
END //

CREATE PROCEDURE DeleteAd(IN pkId INT)
BEGIN
    DELETE FROM ad WHERE ad.pkId = pkId;
END //

-- area: read — the passed ads of a column a visitor may see (Module/ad); type 0 asks for every type
CREATE PROCEDURE GetAdByBigClassIdAndType(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN `type` INT)
BEGIN
    SELECT a.* FROM ad a
    WHERE a.bigClassId = bigClassId AND (`type` = 0 OR a.`type` = `type`) AND a.passed = 1
        AND a.gradeId <= gradeId AND a.gate <> gateId
    ORDER BY a.isTop DESC, a.ordering, a.pkId;
END //

DELIMITER ;
