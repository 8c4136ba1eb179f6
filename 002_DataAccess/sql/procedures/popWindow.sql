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

-- editors publish: the windows an editor maintains (User/managePopWindow, addpopWindow)
CREATE PROCEDURE GetPopWindow(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM popWindow x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.gradeId <= gradeId AND x.gate <> gateId ORDER BY x.isTop DESC, x.ordering, x.pkId DESC LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetPopWindowByUserId(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM popWindow x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId ORDER BY x.isTop DESC, x.ordering, x.pkId DESC LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE InsertpopWindow(IN pkId INT, IN title VARCHAR(100), IN content LONGTEXT, IN ordering INT, IN popDay INT, IN passed INT, IN
        popLocation VARCHAR(100), IN width INT, IN height INT, IN gradeId INT, IN gate INT, IN userId INT, IN
        updateTime DATETIME, IN updateIp VARCHAR(100), IN isTop INT)
BEGIN
    INSERT INTO popWindow (`title`, `content`, `ordering`, `popDay`, `passed`, `popLocation`, `width`, `height`,
        `gradeId`, `gate`, `userId`, `updateTime`, `updateIp`, `isTop`) VALUES (IFNULL(title, ''),
        IFNULL(content, ''), IFNULL(ordering, 0), IFNULL(popDay, 0), IFNULL(passed, 0), IFNULL(popLocation, ''),
        IFNULL(width, 0), IFNULL(height, 0), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(userId, 0),
        IFNULL(updateTime, NOW()), IFNULL(updateIp, ''), IFNULL(isTop, 0));
END //

CREATE PROCEDURE UpDatePopWindow(IN pkId INT, IN title VARCHAR(100), IN content LONGTEXT, IN ordering INT, IN popDay INT, IN passed INT, IN
        popLocation VARCHAR(100), IN width INT, IN height INT, IN gradeId INT, IN gate INT, IN userId INT, IN
        updateTime DATETIME, IN updateIp VARCHAR(100), IN isTop INT)
BEGIN
    UPDATE popWindow x SET x.`title` = IFNULL(title, ''), x.`content` = IFNULL(content, ''), x.`ordering` =
        IFNULL(ordering, 0), x.`popDay` = IFNULL(popDay, 0), x.`passed` = IFNULL(passed, 0), x.`popLocation` =
        IFNULL(popLocation, ''), x.`width` = IFNULL(width, 0), x.`height` = IFNULL(height, 0), x.`gradeId` =
        IFNULL(gradeId, 0), x.`gate` = IFNULL(gate, 0), x.`userId` = IFNULL(userId, 0), x.`updateTime` =
        IFNULL(updateTime, NOW()), x.`updateIp` = IFNULL(updateIp, ''), x.`isTop` = IFNULL(isTop, 0) WHERE
        x.pkId = pkId;
END //

CREATE PROCEDURE DeletePopWindow(IN pkId INT)
BEGIN
    DELETE FROM popWindow WHERE popWindow.pkId = pkId;
END //

DELIMITER ;
