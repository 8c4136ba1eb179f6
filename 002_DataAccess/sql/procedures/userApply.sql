-- 用户申请 (user applications): a visitor's application from Module/userApply.ascx.
DELIMITER //

CREATE PROCEDURE UserApplyInsert(OUT PkId INT, IN UnitName VARCHAR(150), IN IBE VARCHAR(150), IN UserName VARCHAR(20),
    IN Password VARCHAR(18), IN Province VARCHAR(150), IN City VARCHAR(150), IN County VARCHAR(150), IN UnitType INT,
    IN Phone VARCHAR(50), IN Email VARCHAR(80), IN AllowSendSms BIT, IN AllowSmsRemind BIT, IN Memo LONGTEXT)
BEGIN
    INSERT INTO UserApply (UnitName, IBE, UserName, Password, Province, City, County, UnitType, Phone, Email,
        AllowSendSms, AllowSmsRemind, Memo)
    VALUES (UnitName, IBE, UserName, Password, Province, City, County, UnitType, Phone, Email,
        AllowSendSms, AllowSmsRemind, Memo);
    SET PkId = LAST_INSERT_ID();
END //

-- The editors' review of the applications (User/manageUserApply.aspx).
CREATE PROCEDURE UserApplyList(IN PageSize INT, IN PageIndex INT, OUT PageCount INT, OUT RecordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (PageIndex - 1) * PageSize;
    SELECT COUNT(*) INTO RecordCount FROM UserApply;
    SET PageCount = CEILING(RecordCount / PageSize);
    SELECT a.* FROM UserApply a ORDER BY a.PkId DESC LIMIT skip, PageSize;
END //

CREATE PROCEDURE UserApplyDetails(IN PkId INT)
BEGIN
    SELECT a.* FROM UserApply a WHERE a.PkId = PkId;
END //

CREATE PROCEDURE UserApplyUpdate(IN PkId INT, IN UnitName VARCHAR(150), IN IBE VARCHAR(150), IN UserName VARCHAR(20),
    IN Province VARCHAR(150), IN City VARCHAR(150), IN County VARCHAR(150), IN UnitType INT, IN Phone VARCHAR(50),
    IN Email VARCHAR(80), IN AllowSendSms BIT, IN AllowSmsRemind BIT, IN Memo LONGTEXT)
BEGIN
    UPDATE UserApply a SET a.UnitName = UnitName, a.IBE = IBE, a.UserName = UserName, a.Province = Province,
        a.City = City, a.County = County, a.UnitType = UnitType, a.Phone = Phone, a.Email = Email,
        a.AllowSendSms = AllowSendSms, a.AllowSmsRemind = AllowSmsRemind, a.Memo = Memo
    WHERE a.PkId = PkId;
END //

CREATE PROCEDURE UserApplyDelete(IN PkId INT)
BEGIN
    DELETE FROM UserApply WHERE UserApply.PkId = PkId;
END //

DELIMITER ;
