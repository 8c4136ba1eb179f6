-- 主机属性 (aspProperty): one row, read by sbwFunctionControle and manageUnitInfo.
DELIMITER //

CREATE PROCEDURE GetAspProperty()
BEGIN
    SELECT p.pkId, p.url, p.space, p.usedImagesSpace, p.usedBackupSpace, p.usedSpace, p.buildByAsp
    FROM aspProperty p ORDER BY p.pkId;
END //

-- pkId is 0 here: the new row takes the next key.
CREATE PROCEDURE InsertAspProperty(IN pkId INT, IN url VARCHAR(100), IN space INT, IN usedImagesSpace DOUBLE,
    IN usedBackupSpace DOUBLE, IN usedSpace DOUBLE, IN buildByAsp VARCHAR(200))
BEGIN
    INSERT INTO aspProperty (url, space, usedImagesSpace, usedBackupSpace, usedSpace, buildByAsp)
    VALUES (url, space, usedImagesSpace, usedBackupSpace, usedSpace, buildByAsp);
END //

CREATE PROCEDURE UpdateAspProperty(IN pkId INT, IN url VARCHAR(100), IN space INT, IN usedImagesSpace DOUBLE,
    IN usedBackupSpace DOUBLE, IN usedSpace DOUBLE, IN buildByAsp VARCHAR(200))
BEGIN
    UPDATE aspProperty p SET p.url = url, p.space = space, p.usedImagesSpace = usedImagesSpace,
        p.usedBackupSpace = usedBackupSpace, p.usedSpace = usedSpace, p.buildByAsp = buildByAsp
    WHERE p.pkId = pkId;
END //

DELIMITER ;
