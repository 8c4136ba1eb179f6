-- 历史上的今天 (todayInHistory): the passed rows whose happenDate falls on a day of the year
-- (happenDate "MMdd"), a visitor's grade and gate as for news
DELIMITER //

CREATE PROCEDURE GetTodayInHistoryByBigClassIdAndpassed(IN gradeId INT, IN gateId INT, IN bigClassId INT,
    IN currentPage INT, IN pageSize INT, IN passed INT, IN happenDate VARCHAR(100))
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT t.*, '' AS department FROM todayInHistory t
    WHERE t.bigClassId = bigClassId AND t.passed = passed AND DATE_FORMAT(t.happenDate, '%m%d') = happenDate
        AND t.gradeId <= gradeId AND t.gate <> gateId
    ORDER BY t.isTop DESC, t.happenDate DESC, t.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetTodayInHistoryByBigClassIdAndisImageNewsAndPassed(IN gradeId INT, IN gateId INT,
    IN currentPage INT, IN pageSize INT, IN happenDate VARCHAR(200))
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT t.* FROM todayInHistory t
    WHERE t.isImageNews = 1 AND t.passed = 1 AND DATE_FORMAT(t.happenDate, '%m%d') = happenDate
        AND t.gradeId <= gradeId AND t.gate <> gateId
    ORDER BY t.isTop DESC, t.happenDate DESC, t.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetTodayInHistoryShortByPassed(IN gradeId INT, IN gateId INT, IN currentPage INT,
    IN pageSize INT, IN passed INT, IN happenDate VARCHAR(100))
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT t.*, '' AS department FROM todayInHistory t
    WHERE t.passed = passed AND DATE_FORMAT(t.happenDate, '%m%d') = happenDate
        AND t.gradeId <= gradeId AND t.gate <> gateId
    ORDER BY t.isTop DESC, t.happenDate DESC, t.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetTodayInHistoryByBigClassIdCount(IN bigClassId INT, IN gradeId INT, IN gateId INT,
    IN happenDate VARCHAR(100), OUT `count` INT, IN isForeGround INT)
BEGIN
    SELECT COUNT(*) INTO `count` FROM todayInHistory t
    WHERE t.bigClassId = bigClassId AND DATE_FORMAT(t.happenDate, '%m%d') = happenDate
        AND (IFNULL(isForeGround, 0) <> 1 OR t.passed = 1) AND t.gradeId <= gradeId AND t.gate <> gateId;
END //

DELIMITER ;
