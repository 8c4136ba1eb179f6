-- 用户申请：applications for an account sent from the site (Module/userApply), as the editors
-- review them.
DELIMITER //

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
