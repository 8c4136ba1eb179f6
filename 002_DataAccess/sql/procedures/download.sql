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

DELIMITER ;
