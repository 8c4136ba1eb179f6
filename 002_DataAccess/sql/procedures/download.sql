-- 下载 (downloads): a visitor searches a download column's resources (jak.aspx, Module/download.ascx)
-- and downloads one (downloadFile.aspx), which counts the download.
DELIMITER //

CREATE PROCEDURE GetSpecialShowTypeBybigClassId(IN bigClassId INT)
BEGIN
    SELECT s.* FROM specialShowType s WHERE s.bigClassId = bigClassId;
END //

CREATE PROCEDURE GetDownloadFileBypkId(IN pkId INT)
BEGIN
    SELECT r.* FROM ResourceList r WHERE r.pkId = pkId;
END //

-- searchStr: the page's WHERE text over ResourceList and ResourceClick, as SQL Server reads it (jak.aspx
-- writes "DownloadSpecialId=7and grade like ...": a number ends before a letter); pages count from 1.
CREATE PROCEDURE GetDownloadFileListBypkId(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT,
    OUT recordCount INT, OUT pageCount INT)
BEGIN
    SET searchStr = REGEXP_REPLACE(searchStr, '([0-9])(and )', '\\1 \\2');
    SET @sql = CONCAT('SELECT COUNT(*) INTO @recordCount FROM ResourceList, ResourceClick WHERE ', searchStr);
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @recordCount, pageCount = CEILING(@recordCount / pageSize);
    SET @skip = (GREATEST(pageIndex, 1) - 1) * pageSize, @pageSize = pageSize;
    SET @sql = CONCAT('SELECT ResourceList.*, ResourceClick.Click FROM ResourceList, ResourceClick WHERE ', searchStr,
        ' ORDER BY ResourceList.updatetime DESC, ResourceList.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @pageSize; DEALLOCATE PREPARE s;
END //

-- One more download of a resource.
CREATE PROCEDURE InsertResourceClick(IN pkId INT)
BEGIN
    INSERT INTO ResourceClick (ResourceId, Click) VALUES (pkId, 1) ON DUPLICATE KEY UPDATE Click = Click + 1;
END //


-- area: editors publish — the resources of a download column as its editor keeps them
-- (User/managedownload.aspx); each has its click counter row, which the lists join.
CREATE PROCEDURE InsertDownloadFile(IN DownloadSpecialId INT, IN FileSize INT, IN FileName VARCHAR(1000), IN FilePath VARCHAR(1000),
    IN Grade VARCHAR(100), IN Subject VARCHAR(100), IN AutoType VARCHAR(100), IN createtime DATETIME, IN updatetime DATETIME, IN pkId INT)
BEGIN
    INSERT INTO ResourceList (DownloadSpecialId, FileSize, FileName, FilePath, Grade, Subject, AutoType, createtime, updatetime)
    VALUES (DownloadSpecialId, IFNULL(FileSize, 0), FileName, FilePath, IFNULL(Grade, ''), IFNULL(Subject, ''), IFNULL(AutoType, ''),
        IFNULL(createtime, NOW()), IFNULL(updatetime, IFNULL(createtime, NOW())));
    INSERT INTO ResourceClick (ResourceId, Click) VALUES (LAST_INSERT_ID(), 0);
END //

CREATE PROCEDURE UpdateDownloadFile(IN DownloadSpecialId INT, IN FileSize INT, IN FileName VARCHAR(1000), IN FilePath VARCHAR(1000),
    IN Grade VARCHAR(100), IN Subject VARCHAR(100), IN AutoType VARCHAR(100), IN createtime DATETIME, IN updatetime DATETIME, IN pkId INT)
BEGIN
    UPDATE ResourceList r SET r.DownloadSpecialId = DownloadSpecialId, r.FileSize = FileSize, r.FileName = FileName,
        r.FilePath = FilePath, r.Grade = IFNULL(Grade, ''), r.Subject = IFNULL(Subject, ''), r.AutoType = IFNULL(AutoType, ''),
        r.updatetime = IFNULL(updatetime, NOW())
    WHERE r.pkId = pkId;
END //

CREATE PROCEDURE DeleteDownloadFileBypkId(IN pkId INT)
BEGIN
    DELETE FROM ResourceClick WHERE ResourceClick.ResourceId = pkId;
    DELETE FROM ResourceList WHERE ResourceList.pkId = pkId;
END //

DELIMITER ;
