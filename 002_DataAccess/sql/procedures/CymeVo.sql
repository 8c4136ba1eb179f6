-- 文件下发 (CymeVo): a file sent to a list of users (Users: the list as XML), open or over.
DELIMITER //

CREATE PROCEDURE CymeVo_Add(OUT PKID INT, IN Title VARCHAR(50), IN FileName VARCHAR(50), IN FileExtension VARCHAR(4),
    IN JoinTime DATETIME, IN UserID INT, IN BigClassID INT, IN Memo LONGTEXT, IN Users LONGTEXT, IN IsOver INT)
BEGIN
    INSERT INTO CymeVo (Title, FileName, FileExtension, JoinTime, UserID, BigClassID, Memo, Users, IsOver)
    VALUES (Title, FileName, FileExtension, JoinTime, UserID, BigClassID, Memo, Users, IsOver);
    SET PKID = LAST_INSERT_ID();
    SELECT PKID;
END //

CREATE PROCEDURE CymeVo_Update(IN PKID INT, IN Title VARCHAR(50), IN FileName VARCHAR(50), IN FileExtension VARCHAR(4),
    IN JoinTime DATETIME, IN UserID INT, IN BigClassID INT, IN Memo LONGTEXT, IN Users LONGTEXT, IN IsOver INT)
BEGIN
    UPDATE CymeVo c SET c.Title = Title, c.FileName = FileName, c.FileExtension = FileExtension, c.JoinTime = JoinTime,
        c.UserID = UserID, c.BigClassID = BigClassID, c.Memo = Memo, c.Users = Users, c.IsOver = IsOver
    WHERE c.PKID = PKID;
END //

-- One page of the files; Condition is the caller's WHERE text (T-SQL [names] allowed), Sequence its
-- ORDER BY text (newest first when empty).
CREATE PROCEDURE CymeVo_Gets(IN PageIndex INT, IN PageSize INT, IN `Condition` VARCHAR(1000), IN Sequence VARCHAR(100),
    IN SequenceHelp VARCHAR(100), OUT RecordCount INT, OUT PageCount INT)
BEGIN
    SET @w = IF(TRIM(IFNULL(`Condition`, '')) = '', '', CONCAT(' WHERE ', REPLACE(REPLACE(`Condition`, '[', '`'), ']', '`')));
    SET @o = IF(TRIM(IFNULL(Sequence, '')) = '', ' ORDER BY PKID DESC', CONCAT(' ORDER BY ', REPLACE(REPLACE(Sequence, '[', '`'), ']', '`')));
    SET @sql = CONCAT('SELECT COUNT(*) INTO @recordCount FROM CymeVo', @w);
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET RecordCount = @recordCount, PageCount = CEILING(@recordCount / PageSize);
    SET @pageSize = PageSize, @skip = (PageIndex - 1) * PageSize;
    SET @sql = CONCAT('SELECT * FROM CymeVo', @w, @o, ' LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @pageSize; DEALLOCATE PREPARE s;
END //

DELIMITER ;
