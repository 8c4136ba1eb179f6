-- 操作日志 (operationLog): what administrators (type 0) and users (type 1) did (Admin/ManageOperationLog.aspx).
DELIMITER //

-- searchStr is the page's WHERE fragment ("[type]=0"): brackets become back-quotes.
CREATE PROCEDURE GetOperationLogByPage(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT,
    OUT recordCount INT, OUT pageCount INT)
BEGIN
    SET @w = REPLACE(REPLACE(IF(searchStr = '', '1=1', searchStr), '[', '`'), ']', '`');
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM operationLog WHERE ', @w);
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @c, pageCount = CEIL(@c / GREATEST(pageSize, 1));
    SET @skip = (GREATEST(pageIndex, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT * FROM operationLog WHERE ', @w, ' ORDER BY operationTime DESC, pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @size; DEALLOCATE PREPARE s;
END //

-- @pkId carries the log's type (0 administrators, 1 users).
CREATE PROCEDURE DeleteOperationLogByType(IN pkId INT)
BEGIN
    DELETE FROM operationLog WHERE operationLog.`type` = pkId;
END //

DELIMITER ;
