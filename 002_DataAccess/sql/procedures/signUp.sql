-- 报名表 (sign-up tables): the field list and the records of a table made at run time.
DELIMITER //

-- PkId is 0 here: the new field takes the next key.
CREATE PROCEDURE InsertSignUpBuildField(IN PkId INT, IN TableName VARCHAR(100), IN Name VARCHAR(50),
    IN Type VARCHAR(50), IN Size INT, IN ShowName VARCHAR(500), IN ShowType VARCHAR(250),
    IN ShowValue VARCHAR(1024), IN ShowComments VARCHAR(1024), IN AllowNull INT, IN IsSystem INT,
    IN IsOnly INT, IN IsAddMark INT, IN AddMarkField VARCHAR(50))
BEGIN
    INSERT INTO signUpBuildField (TableName, Name, Type, Size, ShowName, ShowType, ShowValue, ShowComments,
        AllowNull, IsSystem, IsOnly, IsAddMark, AddMarkField)
    VALUES (TableName, Name, Type, Size, ShowName, ShowType, ShowValue, ShowComments,
        AllowNull, IsSystem, IsOnly, IFNULL(IsAddMark, 0), IFNULL(AddMarkField, ''));
END //

CREATE PROCEDURE GetSignUpBuildFieldByTableName(IN TableName VARCHAR(100))
BEGIN
    SELECT f.* FROM signUpBuildField f WHERE f.TableName = TableName ORDER BY f.PkId;
END //

CREATE PROCEDURE DeleteSignUpBuildFieldByTableName(IN TableName VARCHAR(100))
BEGIN
    DELETE FROM signUpBuildField WHERE signUpBuildField.TableName = TableName;
END //

-- One page (currentPage from 1) of the records of a sign-up table, and the number of records.
CREATE PROCEDURE GetAllSignUpTable(IN currentPage INT, IN pageSize INT, IN tableName VARCHAR(255), OUT recordCount INT)
BEGIN
    SET @pageSize = pageSize, @skip = (currentPage - 1) * pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @recordCount FROM `', REPLACE(tableName, '`', '``'), '`');
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @recordCount;
    SET @sql = CONCAT('SELECT * FROM `', REPLACE(tableName, '`', '``'), '` ORDER BY PkId LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @pageSize; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetSignUpBuildField(IN PkId INT)
BEGIN
    SELECT f.* FROM signUpBuildField f WHERE f.PkId = PkId;
END //

-- The fields of the sign-up table of a column (signUpRelation names the table).
CREATE PROCEDURE GetSignUpBuildFieldByBigClassId(IN BigClassId INT)
BEGIN
    SELECT f.* FROM signUpBuildField f JOIN signUpRelation r ON r.TableName = f.TableName
    WHERE r.BigClassId = BigClassId ORDER BY f.PkId;
END //

CREATE PROCEDURE UpdateSignUpBuildField(IN PkId INT, IN TableName VARCHAR(100), IN Name VARCHAR(50),
    IN Type VARCHAR(50), IN Size INT, IN ShowName VARCHAR(500), IN ShowType VARCHAR(250),
    IN ShowValue VARCHAR(1024), IN ShowComments VARCHAR(1024), IN AllowNull INT, IN IsSystem INT,
    IN IsOnly INT, IN IsAddMark INT, IN AddMarkField VARCHAR(50))
BEGIN
    UPDATE signUpBuildField f SET f.TableName = TableName, f.Name = Name, f.Type = Type, f.Size = Size,
        f.ShowName = ShowName, f.ShowType = ShowType, f.ShowValue = ShowValue, f.ShowComments = ShowComments,
        f.AllowNull = AllowNull, f.IsSystem = IsSystem, f.IsOnly = IsOnly, f.IsAddMark = IFNULL(IsAddMark, 0),
        f.AddMarkField = IFNULL(AddMarkField, '')
    WHERE f.PkId = PkId;
END //

CREATE PROCEDURE DeleteSignUpBuildFieldByPkId(IN pkId INT)
BEGIN
    DELETE FROM signUpBuildField WHERE signUpBuildField.PkId = pkId;
END //

CREATE PROCEDURE DeleteSignUpBuildFieldByName(IN tableName VARCHAR(100), IN name VARCHAR(50))
BEGIN
    DELETE FROM signUpBuildField WHERE signUpBuildField.TableName = tableName AND signUpBuildField.Name = name;
END //

-- signUpRelation: the sign-up table of a column ("SignUp_" and its bigClass pkId).
CREATE PROCEDURE InsertSignUpRelation(IN PkId INT, IN BigClassId INT, IN TableName VARCHAR(100))
BEGIN
    INSERT INTO signUpRelation (BigClassId, TableName) VALUES (BigClassId, TableName);
END //

CREATE PROCEDURE UpdateSignUpRelation(IN PkId INT, IN BigClassId INT, IN TableName VARCHAR(100))
BEGIN
    UPDATE signUpRelation r SET r.BigClassId = BigClassId, r.TableName = TableName WHERE r.PkId = PkId;
END //

DELIMITER ;
