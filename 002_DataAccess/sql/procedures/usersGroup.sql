-- 用户组 (usersGroup): the rights a group of users shares (Admin/manageUsersGroup.aspx).
DELIMITER //

CREATE PROCEDURE GetUsersGroup()
BEGIN
    SELECT g.* FROM usersGroup g ORDER BY g.pkId;
END //

CREATE PROCEDURE GetUsersGroupByPkId(IN pkId INT)
BEGIN
    SELECT g.pkId, g.readInfoType, g.Auditing, g.topRight, g.recommandRight, g.allowLogin, g.`explain`, g.groupName
    FROM usersGroup g WHERE g.pkId = pkId;
END //

CREATE PROCEDURE InsertUsersGroup(IN pkId INT, IN readInfoType INT, IN Auditing INT, IN topRight INT,
    IN recommandRight INT, IN allowLogin INT, IN `explain` VARCHAR(100), IN groupName VARCHAR(100))
BEGIN
    INSERT INTO usersGroup (readInfoType, Auditing, topRight, recommandRight, allowLogin, `explain`, groupName)
    VALUES (readInfoType, Auditing, topRight, recommandRight, allowLogin, `explain`, groupName);
END //

CREATE PROCEDURE UpDateUsersGroup(IN pkId INT, IN readInfoType INT, IN Auditing INT, IN topRight INT,
    IN recommandRight INT, IN allowLogin INT, IN `explain` VARCHAR(100), IN groupName VARCHAR(100))
BEGIN
    UPDATE usersGroup g SET g.readInfoType = readInfoType, g.Auditing = Auditing, g.topRight = topRight,
        g.recommandRight = recommandRight, g.allowLogin = allowLogin, g.`explain` = `explain`, g.groupName = groupName
    WHERE g.pkId = pkId;
END //

-- A group that has users is kept.
CREATE PROCEDURE DeleteUsersGroup(IN pkId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM users u WHERE u.usersGroupId = pkId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'the group has users';
    END IF;
    DELETE FROM usersGroup WHERE usersGroup.pkId = pkId;
END //

DELIMITER ;
