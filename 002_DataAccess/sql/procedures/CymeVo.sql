-- 文件分发 (CymeVo): one page of the files; @Condition and @Sequence are the T-SQL WHERE and ORDER
-- BY pieces the callers build ("BigClassID = 5"), their [names] read as MariaDB's `names`
DELIMITER //

CREATE PROCEDURE CymeVo_Gets(IN PageIndex INT, IN PageSize INT, IN `Condition` VARCHAR(1000), IN Sequence VARCHAR(100),
    IN SequenceHelp VARCHAR(100), OUT RecordCount INT, OUT PageCount INT)
BEGIN
    DECLARE whereSql VARCHAR(1100) DEFAULT IF(TRIM(IFNULL(`Condition`, '')) = '', '',
        CONCAT(' WHERE ', REPLACE(REPLACE(`Condition`, '[', '`'), ']', '`')));
    SET @cymeVoCount = 0;
    SET @cymeVoSql = CONCAT('SELECT COUNT(*) INTO @cymeVoCount FROM CymeVo', whereSql);
    PREPARE cymeVoStatement FROM @cymeVoSql;
    EXECUTE cymeVoStatement;
    DEALLOCATE PREPARE cymeVoStatement;
    SET RecordCount = @cymeVoCount;
    SET PageCount = CEIL(@cymeVoCount / GREATEST(PageSize, 1));
    SET @cymeVoSql = CONCAT('SELECT * FROM CymeVo', whereSql, ' ORDER BY ',
        IF(TRIM(IFNULL(Sequence, '')) = '', 'PKID DESC', REPLACE(REPLACE(Sequence, '[', '`'), ']', '`')),
        ' LIMIT ', (GREATEST(PageIndex, 1) - 1) * PageSize, ', ', PageSize);
    PREPARE cymeVoStatement FROM @cymeVoSql;
    EXECUTE cymeVoStatement;
    DEALLOCATE PREPARE cymeVoStatement;
END //

-- a recipient's upload marks him submitted in Users (the XML list of recipients)
CREATE PROCEDURE CymeVo_Update(IN PKID INT, IN Title VARCHAR(50), IN FileName VARCHAR(50), IN FileExtension VARCHAR(4),
    IN JoinTime DATETIME, IN UserID INT, IN BigClassID INT, IN Memo LONGTEXT, IN Users LONGTEXT, IN IsOver INT)
BEGIN
    UPDATE CymeVo c SET c.Title = Title, c.FileName = FileName, c.FileExtension = FileExtension, c.JoinTime = JoinTime,
        c.UserID = UserID, c.BigClassID = BigClassID, c.Memo = Memo, c.Users = Users, c.IsOver = IsOver
    WHERE c.PKID = PKID;
END //

DELIMITER ;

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

-- One page of the files; Condition is the caller's WHERE text (T-SQL [names] allowed), Sequence its
-- ORDER BY text (newest first when empty).
DELIMITER ;
