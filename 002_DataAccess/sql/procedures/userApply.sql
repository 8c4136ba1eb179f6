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

DELIMITER ;
