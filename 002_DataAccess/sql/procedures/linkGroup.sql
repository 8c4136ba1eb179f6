-- area: editors publish — link groups of a column and the links of a group (User/manageLinkGroup, manageLinkGang and
-- their add pages); a group goes with its links.
DELIMITER //

CREATE PROCEDURE GetLinkGroupByBigClassId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN bigClassId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM linkGroup x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId
    ORDER BY x.ordering, x.priority DESC, x.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGroupByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN bigClassId INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM linkGroup x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.ordering, x.priority DESC, x.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGroupByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM linkGroup x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertLinkGroup(IN pkId INT, IN groupname VARCHAR(100), IN remark VARCHAR(100), IN ordering INT, IN isShow INT, IN userId INT,
        IN updateTime DATETIME, IN updateIp VARCHAR(100), IN gradeId INT, IN gate INT, IN bigClassId INT, IN
        menuId INT, IN priority INT)
BEGIN
    INSERT INTO linkGroup (`groupname`, `remark`, `ordering`, `isShow`, `userId`, `updateTime`, `updateIp`,
        `gradeId`, `gate`, `bigClassId`, `menuId`, `priority`) VALUES (IFNULL(groupname, ''), IFNULL(remark,
        ''), IFNULL(ordering, 0), IFNULL(isShow, 0), IFNULL(userId, 0), IFNULL(updateTime, NOW()),
        IFNULL(updateIp, ''), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(bigClassId, 0), IFNULL(menuId, 0),
        IFNULL(priority, 0));
END //

CREATE PROCEDURE UpDateLinkGroup(IN pkId INT, IN groupname VARCHAR(100), IN remark VARCHAR(100), IN ordering INT, IN isShow INT, IN userId INT,
        IN updateTime DATETIME, IN updateIp VARCHAR(100), IN gradeId INT, IN gate INT, IN bigClassId INT, IN
        menuId INT, IN priority INT)
BEGIN
    UPDATE linkGroup x SET x.`groupname` = IFNULL(groupname, ''), x.`remark` = IFNULL(remark, ''), x.`ordering` =
        IFNULL(ordering, 0), x.`isShow` = IFNULL(isShow, 0), x.`userId` = IFNULL(userId, 0), x.`updateTime` =
        IFNULL(updateTime, NOW()), x.`updateIp` = IFNULL(updateIp, ''), x.`gradeId` = IFNULL(gradeId, 0),
        x.`gate` = IFNULL(gate, 0), x.`bigClassId` = IFNULL(bigClassId, 0), x.`menuId` = IFNULL(menuId, 0),
        x.`priority` = IFNULL(priority, 0) WHERE x.pkId = pkId;
END //

CREATE PROCEDURE DeleteLinkGroup(IN pkId INT)
BEGIN
    DELETE FROM linkGang WHERE linkGang.groupId = pkId;
    DELETE FROM linkGroup WHERE linkGroup.pkId = pkId;
END //

-- the links of a group: every one for the back office (gate id -1), the passed ones for a visitor
CREATE PROCEDURE GetLinkGangsByGroupId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN groupId INT, OUT recordCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM linkGang x WHERE x.groupId = groupId AND x.gradeId <= gradeId AND x.gate <> gateId
        AND (gateId = -1 OR x.passed = 1);
    SELECT x.*, g.name AS grade FROM linkGang x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.groupId = groupId AND x.gradeId <= gradeId AND x.gate <> gateId AND (gateId = -1 OR x.passed = 1)
    ORDER BY x.isTop DESC, x.ordering, x.priority DESC, x.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGangsByGroupIdAndUserId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN groupId INT, IN userId INT, OUT
        recordCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM linkGang x WHERE x.groupId = groupId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId;
    SELECT x.*, g.name AS grade FROM linkGang x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.groupId = groupId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.isTop DESC, x.ordering, x.priority DESC, x.pkId
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetLinkGangByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM linkGang x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertLinkGang(IN pkId INT, IN name VARCHAR(100), IN pic VARCHAR(100), IN url VARCHAR(100), IN passed INT, IN ordering INT, IN
        isTop INT, IN userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100), IN gradeId INT, IN gate INT,
        IN isPicLink INT, IN menuId INT, IN height INT, IN width INT, IN groupId INT, IN priority INT)
BEGIN
    INSERT INTO linkGang (`name`, `pic`, `url`, `passed`, `ordering`, `isTop`, `userId`, `updateTime`, `updateIp`,
        `gradeId`, `gate`, `isPicLink`, `menuId`, `height`, `width`, `groupId`, `priority`) VALUES (IFNULL(name,
        ''), IFNULL(pic, ''), IFNULL(url, ''), IFNULL(passed, 0), IFNULL(ordering, 0), IFNULL(isTop, 0),
        IFNULL(userId, 0), IFNULL(updateTime, NOW()), IFNULL(updateIp, ''), IFNULL(gradeId, 0), IFNULL(gate, 0),
        IFNULL(isPicLink, 0), IFNULL(menuId, 0), IFNULL(height, 0), IFNULL(width, 0), IFNULL(groupId, 0),
        IFNULL(priority, 0));
END //

CREATE PROCEDURE UpdateLinkGang(IN pkId INT, IN name VARCHAR(100), IN pic VARCHAR(100), IN url VARCHAR(100), IN passed INT, IN ordering INT, IN
        isTop INT, IN userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100), IN gradeId INT, IN gate INT,
        IN isPicLink INT, IN menuId INT, IN height INT, IN width INT, IN groupId INT, IN priority INT)
BEGIN
    UPDATE linkGang x SET x.`name` = IFNULL(name, ''), x.`pic` = IFNULL(pic, ''), x.`url` = IFNULL(url, ''),
        x.`passed` = IFNULL(passed, 0), x.`ordering` = IFNULL(ordering, 0), x.`isTop` = IFNULL(isTop, 0),
        x.`userId` = IFNULL(userId, 0), x.`updateTime` = IFNULL(updateTime, NOW()), x.`updateIp` =
        IFNULL(updateIp, ''), x.`gradeId` = IFNULL(gradeId, 0), x.`gate` = IFNULL(gate, 0), x.`isPicLink` =
        IFNULL(isPicLink, 0), x.`menuId` = IFNULL(menuId, 0), x.`height` = IFNULL(height, 0), x.`width` =
        IFNULL(width, 0), x.`groupId` = IFNULL(groupId, 0), x.`priority` = IFNULL(priority, 0) WHERE x.pkId =
        pkId;
END //

CREATE PROCEDURE DeleteLinkGang(IN pkId INT)
BEGIN
    DELETE FROM linkGang WHERE linkGang.pkId = pkId;
END //

DELIMITER ;
