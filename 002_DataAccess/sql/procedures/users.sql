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

-- The single sign-on, passport and mobile logins: the user by name alone (the platform checked the
-- password); the row found gets the login address, time and count.
CREATE PROCEDURE GetUsersByNameForLogin(IN userName VARCHAR(100), IN loginIp VARCHAR(100))
BEGIN
    UPDATE users u SET u.loginIp = loginIp, u.loginTime = NOW(), u.loginNum = IFNULL(u.loginNum, 0) + 1
    WHERE u.userName = userName;
    SELECT u.* FROM users u WHERE u.userName = userName;
END //

-- A name taken or not (registration), and the question, answer and e-mail of retake.aspx.
CREATE PROCEDURE GetUsersByName(IN userName VARCHAR(100))
BEGIN
    SELECT u.* FROM users u WHERE u.userName = userName;
END //

CREATE PROCEDURE GetUsersByPkId(IN pkId INT)
BEGIN
    SELECT u.* FROM users u WHERE u.pkId = pkId;
END //

-- A new user (reg.aspx, reg2.aspx, the admin's pages). What the page leaves empty follows the
-- registration settings (regUserInfo): when registrations are examined (regUserInfo.examine 1) the
-- new user's examine is 0 (refused until an administrator passes him), else 1; readInfoType; the
-- user gets the rights set for new users (moduleAssign rows of user -1) and the points and days of
-- regUserInfo in riches.
CREATE PROCEDURE Insertusers(OUT pkId INT, IN userName VARCHAR(100), IN fullName VARCHAR(100), IN password VARCHAR(100),
    IN question VARCHAR(100), IN answer VARCHAR(100), IN sex VARCHAR(10), IN born VARCHAR(100),
    IN QQ VARCHAR(100), IN email VARCHAR(100), IN intro VARCHAR(100), IN loginIp VARCHAR(100),
    IN loginNum INT, IN loginTime DATETIME, IN logIp VARCHAR(100), IN logTime DATETIME,
    IN tel VARCHAR(100), IN photo VARCHAR(100), IN examine INT, IN gradeId INT, IN departmentId INT,
    IN company VARCHAR(100), IN appear INT, IN networkTest INT, IN Auditing INT, IN manageAll INT,
    IN usersGroupId INT, IN readInfoType INT, IN topRight INT, IN recommandRight INT,
    IN isSbwUser INT, IN isDel INT)
BEGIN
    INSERT INTO users (userName, fullName, `password`, question, answer, sex, born, QQ, email, intro, loginIp,
        loginNum, loginTime, logIp, logTime, tel, photo, examine, gradeId, departmentId, company,
        appear, networkTest, Auditing, manageAll, usersGroupId, readInfoType, topRight,
        recommandRight, isSbwUser, isDel)
    SELECT userName, fullName, password, question, answer, sex, born, QQ, email, intro, loginIp,
        IFNULL(loginNum, 0), loginTime, logIp, logTime, tel, photo, IFNULL(examine, 1 - r.examine),
        IFNULL(gradeId, 1), IFNULL(departmentId, 0), company, IFNULL(appear, 0),
        IFNULL(networkTest, 0), IFNULL(Auditing, 0), IFNULL(manageAll, 0), IFNULL(usersGroupId, 0),
        IFNULL(readInfoType, r.readInfoType), IFNULL(topRight, 0), IFNULL(recommandRight, 0),
        IFNULL(isSbwUser, 0), IFNULL(isDel, 0)
    FROM regUserInfo r ORDER BY r.pkId LIMIT 1;
    SET pkId = LAST_INSERT_ID();
    INSERT INTO moduleAssign (usersId, moduleId, privilegeSet, menuId, parentId, `name`, modeId)
    SELECT pkId, a.moduleId, a.privilegeSet, a.menuId, a.parentId, a.`name`, a.modeId FROM moduleAssign a WHERE a.usersId = -1;
    INSERT INTO riches (usersId, addPoint, subPoint, updateTime, remark, addDays, subDays)
    SELECT pkId, r.point, 0, NOW(), '注册', r.days, 0 FROM regUserInfo r WHERE r.point <> 0 OR r.days <> 0 ORDER BY r.pkId LIMIT 1;
END //

CREATE PROCEDURE UpDateusers(IN pkId INT, IN userName VARCHAR(100), IN fullName VARCHAR(100), IN password VARCHAR(100),
    IN question VARCHAR(100), IN answer VARCHAR(100), IN sex VARCHAR(10), IN born VARCHAR(100),
    IN QQ VARCHAR(100), IN email VARCHAR(100), IN intro VARCHAR(100), IN loginIp VARCHAR(100),
    IN loginNum INT, IN loginTime DATETIME, IN logIp VARCHAR(100), IN logTime DATETIME,
    IN tel VARCHAR(100), IN photo VARCHAR(100), IN examine INT, IN gradeId INT, IN departmentId INT,
    IN company VARCHAR(100), IN appear INT, IN networkTest INT, IN Auditing INT, IN manageAll INT,
    IN usersGroupId INT, IN readInfoType INT, IN topRight INT, IN recommandRight INT,
    IN isSbwUser INT, IN isDel INT)
BEGIN
    UPDATE users u SET u.userName = userName, u.fullName = fullName, u.`password` = password,
        u.question = question, u.answer = answer, u.sex = sex, u.born = born, u.QQ = QQ,
        u.email = email, u.intro = intro, u.loginIp = loginIp, u.loginNum = loginNum,
        u.loginTime = loginTime, u.logIp = logIp, u.logTime = logTime, u.tel = tel, u.photo = photo,
        u.examine = examine, u.gradeId = gradeId, u.departmentId = departmentId,
        u.company = company, u.appear = appear, u.networkTest = networkTest, u.Auditing = Auditing,
        u.manageAll = manageAll, u.usersGroupId = usersGroupId, u.readInfoType = readInfoType,
        u.topRight = topRight, u.recommandRight = recommandRight, u.isSbwUser = isSbwUser,
        u.isDel = isDel
    WHERE u.pkId = pkId;
END //

-- area: administrators manage users (admin1). searchStr is the page's WHERE fragment over alias u in
-- T-SQL ("u.pkId<>-1 and u.isDel<>1 and u.[isSbwUser]=1"): its brackets become back-quotes.
CREATE PROCEDURE GetUsersByPage(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT,
    OUT recordCount INT, OUT pageCount INT)
BEGIN
    SET @w = REPLACE(REPLACE(IF(searchStr = '', '1=1', searchStr), '[', '`'), ']', '`');
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM users u WHERE ', @w);
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @c, pageCount = CEIL(@c / GREATEST(pageSize, 1));
    SET @skip = (GREATEST(pageIndex, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT u.*, d.name AS departmentName, g.name AS gradeName FROM users u ',
        'LEFT JOIN department d ON d.pkId = u.departmentId LEFT JOIN grade g ON g.pkId = u.gradeId WHERE ', @w,
        ' ORDER BY u.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetUsersByPageSize(IN currentPage INT, IN pageSize INT, IN searchStr VARCHAR(100))
BEGIN
    SET @w = REPLACE(REPLACE(IF(searchStr = '', '1=1', searchStr), '[', '`'), ']', '`');
    SET @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT u.* FROM users u WHERE ', @w, ' ORDER BY u.pkId LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @size; DEALLOCATE PREPARE s;
END //

-- blur 1: the name anywhere in the user name; 0: the whole name.
CREATE PROCEDURE GetUsersSearchByNameAndBlur(IN blur INT, IN name VARCHAR(100))
BEGIN
    SELECT u.*, d.name AS departmentName, g.name AS gradeName FROM users u
        LEFT JOIN department d ON d.pkId = u.departmentId LEFT JOIN grade g ON g.pkId = u.gradeId
    WHERE u.pkId <> -1 AND u.isDel <> 1
        AND (u.userName = name OR (blur = 1 AND u.userName LIKE CONCAT('%', name, '%')))
    ORDER BY u.pkId DESC;
END //

-- A user with articles or rights is kept: the page says the data is linked.
CREATE PROCEDURE DeleteUsers(IN pkId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM news n WHERE n.usersId = pkId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'the user has articles';
    END IF;
    DELETE FROM moduleAssign WHERE moduleAssign.usersId = pkId;
    DELETE FROM riches WHERE riches.usersId = pkId;
    DELETE FROM users WHERE users.pkId = pkId;
END //
-- every user (LoginService's user pickers filter them by name or full name)
CREATE PROCEDURE GetUsers()
BEGIN
    SELECT u.* FROM users u ORDER BY u.pkId;
END //

DELIMITER ;
