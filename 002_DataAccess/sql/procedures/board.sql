-- area: editors publish — announcements (User/manageBoard.aspx, addBoard.aspx) and their copies in other
-- columns (duplicateFrom 'board'); a copy's own name and content stay empty, the reader fills them in.
DELIMITER //

CREATE PROCEDURE GetBoardByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT)
BEGIN
    SELECT b.* FROM board b WHERE b.bigClassId = bigClassId AND b.gradeId <= gradeId AND b.gate <> gateId
    ORDER BY b.IsTop DESC, b.updateTime DESC, b.pkId DESC;
END //

CREATE PROCEDURE GetBoardByBigClassIdAndUserId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN userId INT)
BEGIN
    SELECT b.* FROM board b
    WHERE b.bigClassId = bigClassId AND b.gradeId <= gradeId AND b.gate <> gateId AND b.userId = userId
    ORDER BY b.IsTop DESC, b.updateTime DESC, b.pkId DESC;
END //

CREATE PROCEDURE GetBoardByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT b.*, g.name AS grade FROM board b LEFT JOIN grade g ON g.pkId = b.gradeId
    WHERE b.pkId = pkId AND b.gradeId <= gradeId AND b.gate <> gateId;
END //

CREATE PROCEDURE InsertBoard(INOUT pkId INT, IN name VARCHAR(500), IN boardContent LONGTEXT, IN bigClassId INT, IN ordering INT,
    IN IsTop INT, IN showDay INT, IN gate INT, IN gradeId INT, IN userId INT, IN updateIp VARCHAR(100), IN updateTime DATETIME,
    IN passed INT, IN isDuplicated INT, IN duplicateFrom VARCHAR(100), IN duplicatedPkId INT)
BEGIN
    INSERT INTO board (name, boardContent, bigClassId, ordering, IsTop, showDay, gate, gradeId, userId, updateIp, updateTime,
        passed, isDuplicated, duplicateFrom, duplicatedPkId)
    VALUES (IFNULL(name, ''), IFNULL(boardContent, ''), bigClassId, IFNULL(ordering, 0), IFNULL(IsTop, 0), IFNULL(showDay, 0),
        IFNULL(gate, 0), IFNULL(gradeId, 1), IFNULL(userId, 0), IFNULL(updateIp, ''), IFNULL(updateTime, NOW()), IFNULL(passed, 0),
        IFNULL(isDuplicated, 0), IFNULL(duplicateFrom, ''), IFNULL(duplicatedPkId, 0));
    SET pkId = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpDateBoard(IN pkId INT, IN name VARCHAR(500), IN boardContent LONGTEXT, IN bigClassId INT, IN ordering INT,
    IN IsTop INT, IN showDay INT, IN gate INT, IN gradeId INT, IN userId INT, IN updateIp VARCHAR(100), IN updateTime DATETIME,
    IN passed INT, IN isDuplicated INT, IN duplicateFrom VARCHAR(100), IN duplicatedPkId INT)
BEGIN
    UPDATE board b SET b.name = name, b.boardContent = boardContent, b.bigClassId = bigClassId, b.ordering = ordering,
        b.IsTop = IsTop, b.showDay = showDay, b.gate = gate, b.gradeId = gradeId, b.userId = userId, b.updateIp = updateIp,
        b.updateTime = updateTime, b.passed = passed, b.isDuplicated = isDuplicated, b.duplicateFrom = duplicateFrom,
        b.duplicatedPkId = duplicatedPkId
    WHERE b.pkId = pkId;
END //

-- an announcement goes with its copies
CREATE PROCEDURE DeleteBoard(IN pkId INT)
BEGIN
    DELETE FROM board WHERE board.isDuplicated = 1 AND board.duplicateFrom = 'board' AND board.duplicatedPkId = pkId;
    DELETE FROM news WHERE news.isDuplicated = 1 AND news.duplicateFrom = 'board' AND news.duplicatedPkId = pkId;
    DELETE FROM board WHERE board.pkId = pkId;
END //

CREATE PROCEDURE GetBigClassForDuplicatedBoard(IN pkId INT)
BEGIN
    SELECT c.name, c.pkId FROM board d JOIN bigClass c ON c.pkId = d.bigClassId
    WHERE d.isDuplicated = 1 AND d.duplicateFrom = 'board' AND d.duplicatedPkId = pkId
    UNION
    SELECT c.name, c.pkId FROM news n JOIN bigClass c ON c.pkId = n.bigClassId
    WHERE n.isDuplicated = 1 AND n.duplicateFrom = 'board' AND n.duplicatedPkId = pkId;
END //

CREATE PROCEDURE GetBoardByBigClassIdAndDuplicatedPkId(IN bigClassId INT, IN duplicatedPkId INT, IN duplicatedFrom VARCHAR(100))
BEGIN
    SELECT b.* FROM board b
    WHERE b.bigClassId = bigClassId AND b.isDuplicated = 1 AND b.duplicatedPkId = duplicatedPkId AND b.duplicateFrom = duplicatedFrom;
END //

CREATE PROCEDURE DeleteDuplicatedInfoByBoardIdAndBigClassId(IN pkId INT, IN bigClassId INT)
BEGIN
    DELETE FROM board WHERE board.isDuplicated = 1 AND board.duplicateFrom = 'board' AND board.duplicatedPkId = pkId AND board.bigClassId = bigClassId;
    DELETE FROM news WHERE news.isDuplicated = 1 AND news.duplicateFrom = 'board' AND news.duplicatedPkId = pkId AND news.bigClassId = bigClassId;
END //

-- area: read — the passed notices of a column a visitor may see (Module/board), top ones first
CREATE PROCEDURE GetBoardByBigClassIdAndPassed(IN gradeId INT, IN gateId INT, IN bigClassId INT)
BEGIN
    SELECT b.* FROM board b
    WHERE b.bigClassId = bigClassId AND b.passed = 1 AND b.gradeId <= gradeId AND b.gate <> gateId
    ORDER BY b.IsTop DESC, b.ordering, b.updateTime DESC, b.pkId DESC;
END //

-- the source of a copy (no grade or gate filter)
CREATE PROCEDURE GetBoardByPkIdForDuplicating(IN pkId INT)
BEGIN
    SELECT b.* FROM board b WHERE b.pkId = pkId;
END //

DELIMITER ;
