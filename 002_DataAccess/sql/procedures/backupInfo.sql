-- 备份包: the backup and template packages listed by Admin/Backup/operate.aspx (isSystem 0) and
-- operateSys.aspx (isSystem <> 0: the edition a system package is for); the zip is ~/Backup/<zipName>
DELIMITER //

CREATE PROCEDURE GetBackupInfo()
BEGIN
    SELECT b.pkId, b.name, b.zipName, b.updateTime, b.isSystem, b.remark, b.type FROM backupInfo b ORDER BY b.pkId;
END //

CREATE PROCEDURE GetBackupInfoByPkId(IN pkId INT)
BEGIN
    SELECT b.pkId, b.name, b.zipName, b.updateTime, b.isSystem, b.remark, b.type FROM backupInfo b WHERE b.pkId = pkId;
END //

CREATE PROCEDURE InsertBackupInfo(IN pkId INT, IN name VARCHAR(100), IN zipName VARCHAR(100), IN updateTime DATETIME,
    IN isSystem INT, IN remark VARCHAR(1000), IN `type` INT)
BEGIN
    INSERT INTO backupInfo (name, zipName, updateTime, isSystem, remark, `type`)
    VALUES (name, zipName, updateTime, IFNULL(isSystem, 0), IFNULL(remark, ''), IFNULL(`type`, 0));
END //

CREATE PROCEDURE UpDateBackupInfo(IN pkId INT, IN name VARCHAR(100), IN zipName VARCHAR(100), IN updateTime DATETIME,
    IN isSystem INT, IN remark VARCHAR(1000), IN `type` INT)
BEGIN
    UPDATE backupInfo b SET b.name = name, b.zipName = zipName, b.updateTime = updateTime, b.isSystem = IFNULL(isSystem, 0),
        b.remark = IFNULL(remark, ''), b.`type` = IFNULL(`type`, 0)
    WHERE b.pkId = pkId;
END //

CREATE PROCEDURE DeleteBackupInfo(IN pkId INT)
BEGIN
    DELETE FROM backupInfo WHERE backupInfo.pkId = pkId;
END //

DELIMITER ;
