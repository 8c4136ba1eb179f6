-- area: editors publish — people profiles of a column (User/managePeople, addPeople). The back office
-- (gate id -1) lists every row, a visitor (Module/people) the passed ones.
DELIMITER //

CREATE PROCEDURE GetPeopleByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM people x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND (gateId = -1 OR x.passed = 1)
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetPeopleByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT, IN pageSize INT, IN userId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT x.*, g.name AS grade FROM people x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.bigClassId = bigClassId AND x.gradeId <= gradeId AND x.gate <> gateId AND x.userId = userId
    ORDER BY x.isTop DESC, x.updateTime DESC, x.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetPeopleByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT x.*, g.name AS grade FROM people x LEFT JOIN grade g ON g.pkId = x.gradeId
    WHERE x.pkId = pkId AND x.gradeId <= gradeId AND x.gate <> gateId;
END //

CREATE PROCEDURE InsertPeople(IN pkId INT, IN introduceType INT, IN name VARCHAR(100), IN sex VARCHAR(10), IN department VARCHAR(100), IN pic
        VARCHAR(100), IN introduce LONGTEXT, IN honorType VARCHAR(100), IN honorGrade VARCHAR(100), IN ordering
        INT, IN userId INT, IN updateIp VARCHAR(100), IN isTop INT, IN passed INT, IN gradeId INT, IN menuId
        INT, IN bigClassId INT, IN width INT, IN height INT, IN gate INT)
BEGIN
    INSERT INTO people (`updateTime`, `introduceType`, `name`, `sex`, `department`, `pic`, `introduce`, `honorType`, `honorGrade`,
        `ordering`, `userId`, `updateIp`, `isTop`, `passed`, `gradeId`, `menuId`, `bigClassId`, `width`,
        `height`, `gate`) VALUES (NOW(), IFNULL(introduceType, 0), IFNULL(name, ''), IFNULL(sex, ''),
        IFNULL(department, ''), IFNULL(pic, ''), IFNULL(introduce, ''), IFNULL(honorType, ''),
        IFNULL(honorGrade, ''), IFNULL(ordering, 0), IFNULL(userId, 0), IFNULL(updateIp, ''), IFNULL(isTop, 0),
        IFNULL(passed, 0), IFNULL(gradeId, 0), IFNULL(menuId, 0), IFNULL(bigClassId, 0), IFNULL(width, 0),
        IFNULL(height, 0), IFNULL(gate, 0));
END //

CREATE PROCEDURE UpDatePeople(IN pkId INT, IN introduceType INT, IN name VARCHAR(100), IN sex VARCHAR(10), IN department VARCHAR(100), IN pic
        VARCHAR(100), IN introduce LONGTEXT, IN honorType VARCHAR(100), IN honorGrade VARCHAR(100), IN ordering
        INT, IN userId INT, IN updateIp VARCHAR(100), IN isTop INT, IN passed INT, IN gradeId INT, IN menuId
        INT, IN bigClassId INT, IN width INT, IN height INT, IN gate INT)
BEGIN
    UPDATE people x SET x.`updateTime` = NOW(), x.`introduceType` = IFNULL(introduceType, 0), x.`name` = IFNULL(name, ''), x.`sex` =
        IFNULL(sex, ''), x.`department` = IFNULL(department, ''), x.`pic` = IFNULL(pic, ''), x.`introduce` =
        IFNULL(introduce, ''), x.`honorType` = IFNULL(honorType, ''), x.`honorGrade` = IFNULL(honorGrade, ''),
        x.`ordering` = IFNULL(ordering, 0), x.`userId` = IFNULL(userId, 0), x.`updateIp` = IFNULL(updateIp, ''),
        x.`isTop` = IFNULL(isTop, 0), x.`passed` = IFNULL(passed, 0), x.`gradeId` = IFNULL(gradeId, 0),
        x.`menuId` = IFNULL(menuId, 0), x.`bigClassId` = IFNULL(bigClassId, 0), x.`width` = IFNULL(width, 0),
        x.`height` = IFNULL(height, 0), x.`gate` = IFNULL(gate, 0) WHERE x.pkId = pkId;
END //

CREATE PROCEDURE DeletePeople(IN pkId INT)
BEGIN
    DELETE FROM people WHERE people.pkId = pkId;
END //

DELIMITER ;
