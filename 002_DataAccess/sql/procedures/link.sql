-- area: editors publish — text and picture links of a column (User/manageLetterLink, managePicLink, addLetterLink, addPicLink);
-- the lists give every row, the modules keep passed ones and pick IsPicLink.
DELIMITER //

CREATE PROCEDURE GetLinkByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM link x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId
    ORDER BY x.isTop DESC, x.priority DESC, x.ordering, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM link x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.isTop DESC, x.priority DESC, x.ordering, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM link x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertLink(IN pkId INT, IN name VARCHAR(100), IN pic VARCHAR(100), IN url VARCHAR(100), IN ordering INT, IN isTop INT, IN
        userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100), IN passed INT, IN gradeId INT, IN gate
        INT, IN bigClassId INT, IN menuId INT, IN IsPicLink INT, IN height INT, IN width INT, IN priority INT)
BEGIN
    INSERT INTO link (`name`, `pic`, `url`, `ordering`, `isTop`, `userId`, `updateTime`, `updateIp`, `passed`,
        `gradeId`, `gate`, `bigClassId`, `menuId`, `IsPicLink`, `height`, `width`, `priority`) VALUES
        (IFNULL(name, ''), IFNULL(pic, ''), IFNULL(url, ''), IFNULL(ordering, 0), IFNULL(isTop, 0),
        IFNULL(userId, 0), IFNULL(updateTime, NOW()), IFNULL(updateIp, ''), IFNULL(passed, 0), IFNULL(gradeId,
        0), IFNULL(gate, 0), IFNULL(bigClassId, 0), IFNULL(menuId, 0), IFNULL(IsPicLink, 0), IFNULL(height, 0),
        IFNULL(width, 0), IFNULL(priority, 0));
END //

CREATE PROCEDURE UpDateLink(IN pkId INT, IN name VARCHAR(100), IN pic VARCHAR(100), IN url VARCHAR(100), IN ordering INT, IN isTop INT, IN
        userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100), IN passed INT, IN gradeId INT, IN gate
        INT, IN bigClassId INT, IN menuId INT, IN IsPicLink INT, IN height INT, IN width INT, IN priority INT)
BEGIN
    UPDATE link x SET x.`name` = IFNULL(name, ''), x.`pic` = IFNULL(pic, ''), x.`url` = IFNULL(url, ''),
        x.`ordering` = IFNULL(ordering, 0), x.`isTop` = IFNULL(isTop, 0), x.`userId` = IFNULL(userId, 0),
        x.`updateTime` = IFNULL(updateTime, NOW()), x.`updateIp` = IFNULL(updateIp, ''), x.`passed` =
        IFNULL(passed, 0), x.`gradeId` = IFNULL(gradeId, 0), x.`gate` = IFNULL(gate, 0), x.`bigClassId` =
        IFNULL(bigClassId, 0), x.`menuId` = IFNULL(menuId, 0), x.`IsPicLink` = IFNULL(IsPicLink, 0), x.`height`
        = IFNULL(height, 0), x.`width` = IFNULL(width, 0), x.`priority` = IFNULL(priority, 0) WHERE x.pkId =
        pkId;
END //

CREATE PROCEDURE DeleteLink(IN pkId INT)
BEGIN
    DELETE FROM link WHERE link.pkId = pkId;
END //

DELIMITER ;
