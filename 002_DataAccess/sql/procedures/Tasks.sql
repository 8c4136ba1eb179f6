-- 课题 (Tasks): one page of the tasks; @Condition and @Sequence are T-SQL WHERE and ORDER BY
-- pieces ("[Status] = 2 OR [Status] = 3", "[PKID] DESC"), their [names] read as MariaDB's `names`
DELIMITER //

CREATE PROCEDURE TasksList(IN PageIndex INT, IN PageSize INT, IN `Condition` VARCHAR(200), IN Sequence VARCHAR(100),
    IN SequenceHelp VARCHAR(100), OUT RecordCount INT, OUT PageCount INT)
BEGIN
    DECLARE whereSql VARCHAR(300) DEFAULT IF(TRIM(IFNULL(`Condition`, '')) = '', '',
        CONCAT(' WHERE ', REPLACE(REPLACE(`Condition`, '[', '`'), ']', '`')));
    SET @tasksCount = 0;
    SET @tasksSql = CONCAT('SELECT COUNT(*) INTO @tasksCount FROM Tasks', whereSql);
    PREPARE tasksStatement FROM @tasksSql;
    EXECUTE tasksStatement;
    DEALLOCATE PREPARE tasksStatement;
    SET RecordCount = @tasksCount;
    SET PageCount = CEIL(@tasksCount / GREATEST(PageSize, 1));
    SET @tasksSql = CONCAT('SELECT * FROM Tasks', whereSql, ' ORDER BY ',
        IF(TRIM(IFNULL(Sequence, '')) = '', 'PKID DESC', REPLACE(REPLACE(Sequence, '[', '`'), ']', '`')),
        ' LIMIT ', (GREATEST(PageIndex, 1) - 1) * PageSize, ', ', PageSize);
    PREPARE tasksStatement FROM @tasksSql;
    EXECUTE tasksStatement;
    DEALLOCATE PREPARE tasksStatement;
END //

DELIMITER ;
