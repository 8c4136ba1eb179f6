-- 留言板 (message board, Q&A): a visitor posts, reads and searches; a secret message is read with its
-- 查看编号/查看密码 (username/password). gradeId: the reader's grade (rows up to it); gateId: the gate the
-- reader may not see. Pages count from 1. A visitor's lists hold passed, not secret messages only.
DELIMITER //

CREATE PROCEDURE GetMessageBoardProperty()
BEGIN
    SELECT p.* FROM messageBoardProperty p ORDER BY p.pkId LIMIT 1;
END //

-- Every column in table order: the page writes the row back through ModifyData.MessageBoard by position.
CREATE PROCEDURE GetMessagesByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.* FROM messageBoard m WHERE m.pkId = pkId AND m.gradeId <= gradeId AND m.gate <> gateId;
END //

CREATE PROCEDURE InsertMessageBoard(IN pkId INT, IN title VARCHAR(100), IN checked INT, IN author VARCHAR(100),
    IN tel VARCHAR(100), IN isSecrecy INT, IN email VARCHAR(100), IN sex VARCHAR(10), IN homePage VARCHAR(100),
    IN Content LONGTEXT, IN reContent LONGTEXT, IN userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100),
    IN click INT, IN isTop INT, IN MenuId INT, IN gradeId INT, IN bigClassId INT, IN gate INT,
    IN username VARCHAR(100), IN password VARCHAR(50), IN retime DATETIME)
BEGIN
    INSERT INTO messageBoard (title, checked, author, tel, isSecrecy, email, sex, homePage, Content, reContent,
        userId, updateTime, updateIp, click, isTop, MenuId, gradeId, bigClassId, gate, username, password, retime)
    VALUES (title, checked, author, tel, isSecrecy, email, sex, homePage, Content, reContent,
        userId, updateTime, updateIp, click, isTop, MenuId, gradeId, bigClassId, gate, username, password, retime);
END //

CREATE PROCEDURE UpDateMessageBoard(IN pkId INT, IN title VARCHAR(100), IN checked INT, IN author VARCHAR(100),
    IN tel VARCHAR(100), IN isSecrecy INT, IN email VARCHAR(100), IN sex VARCHAR(10), IN homePage VARCHAR(100),
    IN Content LONGTEXT, IN reContent LONGTEXT, IN userId INT, IN updateTime DATETIME, IN updateIp VARCHAR(100),
    IN click INT, IN isTop INT, IN MenuId INT, IN gradeId INT, IN bigClassId INT, IN gate INT,
    IN username VARCHAR(100), IN password VARCHAR(50), IN retime DATETIME)
BEGIN
    UPDATE messageBoard m SET m.title = title, m.checked = checked, m.author = author, m.tel = tel,
        m.isSecrecy = isSecrecy, m.email = email, m.sex = sex, m.homePage = homePage, m.Content = Content,
        m.reContent = reContent, m.userId = userId, m.updateTime = updateTime, m.updateIp = updateIp,
        m.click = click, m.isTop = isTop, m.MenuId = MenuId, m.gradeId = gradeId, m.bigClassId = bigClassId,
        m.gate = gate, m.username = username, m.password = password, m.retime = retime
    WHERE m.pkId = pkId;
END //

-- A column's messages for its managers (every one, passed or not).
CREATE PROCEDURE GetMessageBoardByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT,
    IN pageSize INT)
BEGIN
    DECLARE skip INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT m.* FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.isTop DESC, m.updateTime DESC, m.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetMessageBoardByBigClassIdAndpassed(IN gradeId INT, IN gateId INT, IN bigClassId INT,
    IN currentPage INT, IN pageSize INT, IN passed INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.checked = passed AND m.isSecrecy = 0 AND m.gradeId <= gradeId AND m.gate <> gateId;
    SELECT m.* FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.checked = passed AND m.isSecrecy = 0 AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.isTop DESC, m.updateTime DESC, m.pkId DESC LIMIT skip, pageSize;
END //

-- bigClassIds: column ids between pipes ("|12|13|").
CREATE PROCEDURE GetMessageBoardByBigClassIds(IN bigClassIds VARCHAR(250), IN pageSize INT)
BEGIN
    SELECT m.* FROM messageBoard m
    WHERE LOCATE(CONCAT('|', m.bigClassId, '|'), bigClassIds) > 0 AND m.checked = 1 AND m.isSecrecy = 0
    ORDER BY m.isTop DESC, m.updateTime DESC, m.pkId DESC LIMIT pageSize;
END //

CREATE PROCEDURE GetLatestMessageBoardByPassed(IN gradeId INT, IN gateId INT, IN currentPage INT, IN pageSize INT,
    IN passed INT)
BEGIN
    DECLARE skip INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT m.*, b.name AS bigClassName FROM messageBoard m LEFT JOIN bigClass b ON b.pkId = m.bigClassId
    WHERE m.checked = passed AND m.isSecrecy = 0 AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.updateTime DESC, m.pkId DESC LIMIT skip, pageSize;
END //

-- Every message of a column the searcher may read (the page filters them).
CREATE PROCEDURE GetMessageBoardBySearch(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN isManage INT)
BEGIN
    SELECT m.* FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.gradeId <= gradeId AND m.gate <> gateId
        AND (isManage = 1 OR (m.checked = 1 AND m.isSecrecy = 0))
    ORDER BY m.isTop DESC, m.updateTime DESC, m.pkId DESC;
END //

-- Secret messages opened with their 查看编号 and 查看密码 (a member's own name and password).
CREATE PROCEDURE GetMessageBoardByNameAndPwd(IN username VARCHAR(100), IN password VARCHAR(100))
BEGIN
    SELECT m.* FROM messageBoard m
    WHERE m.isSecrecy = 1 AND m.username = username AND m.password = password AND username <> ''
    ORDER BY m.updateTime DESC, m.pkId DESC;
END //

-- The message before (older) and after (newer) a message in its column, for the detail page's links.
CREATE PROCEDURE GetMessageBoardByBeforePkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.pkId FROM messageBoard m
    WHERE m.pkId < pkId AND m.bigClassId = (SELECT c.bigClassId FROM messageBoard c WHERE c.pkId = pkId)
        AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.pkId DESC LIMIT 1;
END //

CREATE PROCEDURE GetMessageBoardByAfterPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.pkId FROM messageBoard m
    WHERE m.pkId > pkId AND m.bigClassId = (SELECT c.bigClassId FROM messageBoard c WHERE c.pkId = pkId)
        AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.pkId LIMIT 1;
END //

CREATE PROCEDURE GetMessageBoardByBeforePkIdAndPassed(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.pkId FROM messageBoard m
    WHERE m.pkId < pkId AND m.bigClassId = (SELECT c.bigClassId FROM messageBoard c WHERE c.pkId = pkId)
        AND m.checked = 1 AND m.isSecrecy = 0 AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.pkId DESC LIMIT 1;
END //

CREATE PROCEDURE GetMessageBoardByAfterPkIdAndPassed(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.pkId FROM messageBoard m
    WHERE m.pkId > pkId AND m.bigClassId = (SELECT c.bigClassId FROM messageBoard c WHERE c.pkId = pkId)
        AND m.checked = 1 AND m.isSecrecy = 0 AND m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.pkId LIMIT 1;
END //

DELIMITER ;

-- area: editors publish — the message board as its editors moderate it, and messages forwarded to other
-- users (messageForward: messageId, ForwardToUserName, Status).
DELIMITER //

CREATE PROCEDURE DeleteMessageBoard(IN pkId INT)
BEGIN
    DELETE FROM messageForward WHERE messageForward.messageId = pkId;
    DELETE FROM messageBoard WHERE messageBoard.pkId = pkId;
END //

CREATE PROCEDURE InsertMessageForward(IN messageId INT, IN ForwardToUserName VARCHAR(50), IN `Status` INT)
BEGIN
    INSERT INTO messageForward (messageId, ForwardToUserName, `Status`) VALUES (messageId, ForwardToUserName, IFNULL(`Status`, 0));
END //

-- the messages of a column forwarded to a user; isReply 1: unanswered ones (messageForwardShowReply), 0: answered, else all
CREATE PROCEDURE GetMessageBoardByBigClassIdAndForwardUser(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT,
    IN pageSize INT, IN userName VARCHAR(250), IN isReply INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT m.* FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.gradeId <= gradeId AND m.gate <> gateId
        AND EXISTS (SELECT 1 FROM messageForward f WHERE f.messageId = m.pkId AND f.ForwardToUserName = userName)
        AND (isReply IS NULL OR isReply NOT IN (0, 1) OR (isReply = 1) = (IFNULL(m.reContent, '') = ''))
    ORDER BY m.isTop DESC, m.updateTime DESC, m.pkId DESC LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetMessageForwardUserCount(IN bigClassId INT, IN gradeId INT, IN gateId INT, OUT `count` INT, IN isForeGround INT,
    IN searchStr VARCHAR(100), IN userName VARCHAR(250))
BEGIN
    SELECT COUNT(*) INTO `count` FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.gradeId <= gradeId AND m.gate <> gateId
        AND EXISTS (SELECT 1 FROM messageForward f WHERE f.messageId = m.pkId AND f.ForwardToUserName = userName);
END //

DELIMITER ;
