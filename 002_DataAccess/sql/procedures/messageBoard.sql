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

-- the messages of a column forwarded to a user; isReply 1: answered ones, 0: unanswered, else all
CREATE PROCEDURE GetMessageBoardByBigClassIdAndForwardUser(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT,
    IN pageSize INT, IN userName VARCHAR(250), IN isReply INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT m.* FROM messageBoard m
    WHERE m.bigClassId = bigClassId AND m.gradeId <= gradeId AND m.gate <> gateId
        AND EXISTS (SELECT 1 FROM messageForward f WHERE f.messageId = m.pkId AND f.ForwardToUserName = userName)
        AND (isReply IS NULL OR isReply NOT IN (0, 1) OR (isReply = 1) = (IFNULL(m.reContent, '') <> ''))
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
