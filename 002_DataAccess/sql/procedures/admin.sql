-- 管理员 (admin). Parameters are named as the callers name them; columns are qualified because
-- a bare name that is also a parameter's means the parameter.
DELIMITER //

CREATE PROCEDURE GetAdmin()
BEGIN
    SELECT a.pkId, a.adminName, a.fullName, a.password, a.allowAllAssign, a.allowEditOthersAdmin,
        a.isEqualAdmin, a.allowLogin, a.isSbwAdmin
    FROM admin a ORDER BY a.pkId;
END //

CREATE PROCEDURE GetAdminByPkId(IN pkId INT)
BEGIN
    SELECT a.pkId, a.adminName, a.fullName, a.password, a.allowAllAssign, a.allowEditOthersAdmin,
        a.isEqualAdmin, a.allowLogin, a.isSbwAdmin
    FROM admin a WHERE a.pkId = pkId;
END //

CREATE PROCEDURE GetAdminByAdminName(IN adminName VARCHAR(100))
BEGIN
    SELECT a.pkId, a.adminName, a.fullName, a.password, a.allowAllAssign, a.allowEditOthersAdmin,
        a.isEqualAdmin, a.allowLogin, a.isSbwAdmin
    FROM admin a WHERE a.adminName = adminName;
END //

CREATE PROCEDURE GetAdminByAdminNameAndPassword(IN adminName VARCHAR(100), IN password VARCHAR(100))
BEGIN
    SELECT a.pkId, a.adminName, a.fullName, a.password, a.allowAllAssign, a.allowEditOthersAdmin,
        a.isEqualAdmin, a.allowLogin, a.isSbwAdmin
    FROM admin a WHERE a.adminName = adminName AND a.password = password;
END //

-- pkId is 0 here: the new row takes the next key.
CREATE PROCEDURE InsertAdmin(IN pkId INT, IN adminName VARCHAR(100), IN fullName VARCHAR(100),
    IN password VARCHAR(100), IN allowAllAssign INT, IN allowEditOthersAdmin INT, IN isEqualAdmin INT,
    IN allowLogin INT, IN isSbwAdmin INT)
BEGIN
    INSERT INTO admin (adminName, fullName, password, allowAllAssign, allowEditOthersAdmin, isEqualAdmin, allowLogin, isSbwAdmin)
    VALUES (adminName, fullName, password, allowAllAssign, allowEditOthersAdmin, isEqualAdmin, allowLogin, isSbwAdmin);
END //

CREATE PROCEDURE UpDateAdmin(IN pkId INT, IN adminName VARCHAR(100), IN fullName VARCHAR(100),
    IN password VARCHAR(100), IN allowAllAssign INT, IN allowEditOthersAdmin INT, IN isEqualAdmin INT,
    IN allowLogin INT, IN isSbwAdmin INT)
BEGIN
    UPDATE admin a SET a.adminName = adminName, a.fullName = fullName, a.password = password,
        a.allowAllAssign = allowAllAssign, a.allowEditOthersAdmin = allowEditOthersAdmin,
        a.isEqualAdmin = isEqualAdmin, a.allowLogin = allowLogin, a.isSbwAdmin = isSbwAdmin
    WHERE a.pkId = pkId;
END //

CREATE PROCEDURE DeleteAdmin(IN pkId INT)
BEGIN
    DELETE FROM admin WHERE admin.pkId = pkId;
END //

DELIMITER ;
