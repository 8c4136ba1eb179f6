-- users: members and editors (User/Login, Service/LoginService, WebResear/Login, registration,
-- profile). Passwords are kept as typed; the login pages pass the name and password lower-cased and
-- the comparison ignores case.
DELIMITER //

-- A login by name and password; the row found gets the login address, time and count.
CREATE PROCEDURE GetUsersByNameAndPassword(IN userName VARCHAR(100), IN password VARCHAR(100), IN loginIp VARCHAR(100))
BEGIN
    UPDATE users u SET u.loginIp = loginIp, u.loginTime = NOW(), u.loginNum = IFNULL(u.loginNum, 0) + 1
    WHERE u.userName = userName AND u.`password` = password;
    SELECT u.* FROM users u WHERE u.userName = userName AND u.`password` = password;
END //

DELIMITER ;
