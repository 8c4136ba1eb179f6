-- 信息查询 (infoSearch): a table imported from Excel for a column, its query form (conditions,
-- result fields and their format, help text), and the list of tables made that way (DynamicTable).
DELIMITER //

CREATE OR REPLACE PROCEDURE GetInfoSearch(IN BigClassID int)
BEGIN
    SELECT i.pkId, i.MenuID AS menuId, i.BigClassID AS bigClassId, i.`Condition` AS `condition`,
        i.WhereCondition, i.FieldList AS fieldList, i.Result, i.TableName, i.Memo
    FROM infoSearch i WHERE i.BigClassID = BigClassID;
END //

CREATE PROCEDURE InsertInfoSearch(OUT pkId INT, IN MenuID INT, IN BigClassID INT, IN `Condition` VARCHAR(1500),
    IN WhereCondition VARCHAR(1500), IN FieldList VARCHAR(2000), IN Result VARCHAR(2000), IN TableName VARCHAR(255),
    IN Memo LONGTEXT)
BEGIN
    INSERT INTO infoSearch (MenuID, BigClassID, `Condition`, WhereCondition, FieldList, Result, TableName, Memo)
    VALUES (MenuID, BigClassID, `Condition`, WhereCondition, FieldList, Result, TableName, Memo);
    SET pkId = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateInfoSearch(IN pkId INT, IN MenuID INT, IN BigClassID INT, IN `Condition` VARCHAR(1500),
    IN WhereCondition VARCHAR(1500), IN FieldList VARCHAR(2000), IN Result VARCHAR(2000), IN TableName VARCHAR(255),
    IN Memo LONGTEXT)
BEGIN
    UPDATE infoSearch i SET i.MenuID = MenuID, i.BigClassID = BigClassID, i.`Condition` = `Condition`,
        i.WhereCondition = WhereCondition, i.FieldList = FieldList, i.Result = Result, i.TableName = TableName,
        i.Memo = Memo
    WHERE i.pkId = pkId;
END //

-- One page (PageIndex from 1) of an imported table, with the number of its rows and pages.
CREATE PROCEDURE GetInfoList(IN TableName VARCHAR(500), IN PageSize INT, IN PageIndex INT, OUT PageCount INT,
    OUT RecordCount INT)
BEGIN
    SET @pageSize = PageSize, @skip = (PageIndex - 1) * PageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @recordCount FROM `', REPLACE(TableName, '`', '``'), '`');
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET RecordCount = @recordCount;
    SET PageCount = CEILING(@recordCount / PageSize);
    SET @sql = CONCAT('SELECT * FROM `', REPLACE(TableName, '`', '``'), '` ORDER BY pkId LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @pageSize; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE DynamicTableInsert(OUT PkId INT, IN TableName VARCHAR(255), IN CreateTable LONGTEXT)
BEGIN
    INSERT INTO DynamicTable (TableName, CreateTable) VALUES (TableName, CreateTable);
    SET PkId = LAST_INSERT_ID();
END //

DELIMITER ;
