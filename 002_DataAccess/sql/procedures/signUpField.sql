-- 报名字段库 (the administrator's library of sign-up fields) as the editors' field picker reads it.
DELIMITER //

CREATE PROCEDURE GetAllSignUpField()
BEGIN
    SELECT f.* FROM signUpField f ORDER BY f.PkId;
END //

CREATE PROCEDURE GetSignUpFieldByName(IN Name VARCHAR(100))
BEGIN
    SELECT f.* FROM signUpField f WHERE f.Name = Name;
END //

DELIMITER ;

-- 报名字段库: the reusable fields of sign-up forms (Admin/ManageSignUpField.aspx, Admin/FieldView.aspx)
DELIMITER //

CREATE PROCEDURE GetSignUpFieldByPkId(IN PkId INT)
BEGIN
    SELECT f.* FROM signUpField f WHERE f.PkId = PkId;
END //

CREATE PROCEDURE InsertSignUpField(IN PkId INT, IN Name VARCHAR(50), IN Type VARCHAR(50), IN Size INT,
    IN ShowName VARCHAR(500), IN ShowType VARCHAR(250), IN ShowValue VARCHAR(1024), IN ShowComments VARCHAR(1024),
    IN AllowNull INT, IN IsSystem INT, IN IsOnly INT)
BEGIN
    INSERT INTO signUpField (`Name`, `Type`, Size, ShowName, ShowType, ShowValue, ShowComments, AllowNull, IsSystem, IsOnly)
    VALUES (Name, Type, Size, ShowName, ShowType, IFNULL(ShowValue, ''), IFNULL(ShowComments, ''), AllowNull,
        IFNULL(IsSystem, 0), IsOnly);
END //

CREATE PROCEDURE UpdateSignUpField(IN PkId INT, IN Name VARCHAR(50), IN Type VARCHAR(50), IN Size INT,
    IN ShowName VARCHAR(500), IN ShowType VARCHAR(250), IN ShowValue VARCHAR(1024), IN ShowComments VARCHAR(1024),
    IN AllowNull INT, IN IsSystem INT, IN IsOnly INT)
BEGIN
    UPDATE signUpField f SET f.`Name` = Name, f.`Type` = Type, f.Size = Size, f.ShowName = ShowName,
        f.ShowType = ShowType, f.ShowValue = IFNULL(ShowValue, ''), f.ShowComments = IFNULL(ShowComments, ''),
        f.AllowNull = AllowNull, f.IsSystem = IFNULL(IsSystem, 0), f.IsOnly = IsOnly
    WHERE f.PkId = PkId;
END //

CREATE PROCEDURE DeleteSignUpField(IN PkId INT)
BEGIN
    DELETE FROM signUpField WHERE signUpField.PkId = PkId;
END //

DELIMITER ;
