-- 积分 (riches): points and days given to or taken from a user (Admin/addRiches.aspx).
DELIMITER //

CREATE PROCEDURE GetRichesByUsersId(IN usersId INT)
BEGIN
    SELECT r.pkId, r.usersId, r.addPoint, r.subPoint, r.updateTime, r.remark, r.addDays, r.subDays
    FROM riches r WHERE r.usersId = usersId ORDER BY r.updateTime DESC, r.pkId DESC;
END //

CREATE PROCEDURE InsertRiches(IN pkId INT, IN usersId INT, IN addPoint INT, IN subPoint INT, IN updateTime DATETIME,
    IN remark VARCHAR(100), IN addDays INT, IN subDays INT)
BEGIN
    INSERT INTO riches (usersId, addPoint, subPoint, updateTime, remark, addDays, subDays)
    VALUES (usersId, addPoint, subPoint, updateTime, remark, addDays, subDays);
END //

CREATE PROCEDURE UpDateRiches(IN pkId INT, IN usersId INT, IN addPoint INT, IN subPoint INT, IN updateTime DATETIME,
    IN remark VARCHAR(100), IN addDays INT, IN subDays INT)
BEGIN
    UPDATE riches r SET r.usersId = usersId, r.addPoint = addPoint, r.subPoint = subPoint, r.updateTime = updateTime,
        r.remark = remark, r.addDays = addDays, r.subDays = subDays
    WHERE r.pkId = pkId;
END //

DELIMITER ;
