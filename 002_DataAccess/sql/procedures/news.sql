-- 新闻 (news): what a visitor reads. A row is shown to visitors whose grade is at least its gradeId
-- and whose gate (the gate they may not see) differs from its gate; lists show passed rows, newest
-- first with the top rows ahead, and only while valid (validDays: -1 for ever, n days left, 0 expired);
-- department is the name of the row's department.
DELIMITER //

CREATE PROCEDURE GetNewsByBigClassIdAndpassed(IN gradeId INT, IN gateId INT, IN bigClassId INT,
    IN currentPage INT, IN pageSize INT, IN passed INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE n.bigClassId = bigClassId AND n.passed = passed AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetNewsByBigClassIdAndisImageNewsAndPassed(IN gradeId INT, IN gateId INT, IN bigClassId INT,
    IN currentPage INT, IN pageSize INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE n.bigClassId = bigClassId AND n.isImageNews = 1 AND n.passed = 1
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
END //

-- torsanex 图片新闻: the newest pageSize passed picture news of a column
CREATE PROCEDURE GetNewsByBigClassIdAndisImageNewsAndPassed2(IN bigClassId INT, IN pageSize INT)
BEGIN
    SELECT n.* FROM news n
    WHERE n.bigClassId = bigClassId AND n.isImageNews = 1 AND n.passed = 1 AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- the number of rows of a column (moreInfo's page numbers); @table is the column's module code:
-- the picture modules count picture news only. isForeGround 1 counts passed rows only.
CREATE PROCEDURE GetNewsByBigClassIdCount(IN bigClassId INT, IN gradeId INT, IN gateId INT, IN `table` VARCHAR(100),
    OUT `count` INT, IN isForeGround INT, IN searchStr VARCHAR(200), IN usersId INT)
BEGIN
    SELECT COUNT(*) INTO `count` FROM news n
    WHERE n.bigClassId = bigClassId
        AND (gradeId IS NULL OR n.gradeId <= gradeId) AND (gateId IS NULL OR n.gate <> gateId)
        AND (IFNULL(isForeGround, 0) <> 1 OR (n.passed = 1 AND IFNULL(n.validDays, -1) <> 0))
        AND (usersId IS NULL OR n.usersId = usersId)
        AND (IFNULL(searchStr, '') = '' OR n.intactTitle LIKE CONCAT('%', searchStr, '%'))
        AND (LOWER(IFNULL(`table`, '')) NOT IN ('picnews', 'picnews1', 'picnews2', 'gamepiclist') OR n.isImageNews = 1);
END //

-- the article: one more click each read (whether it may be read, newsInfo decides from passed)
CREATE PROCEDURE GetNewsByPkIdAndClick(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    UPDATE news n SET n.click = n.click + 1 WHERE n.pkId = pkId AND n.gradeId <= gradeId AND n.gate <> gateId;
    SELECT n.* FROM news n WHERE n.pkId = pkId AND n.gradeId <= gradeId AND n.gate <> gateId;
END //

-- the module code of the article's column
CREATE PROCEDURE GetTemplateBypkId(IN newsId INT)
BEGIN
    SELECT t.code AS Code
    FROM news n JOIN bigClass b ON b.pkId = n.bigClassId JOIN template t ON t.pkId = b.templateId
    WHERE n.pkId = newsId;
END //

-- 上一条 / 下一条: the passed neighbours of an article in its column
CREATE PROCEDURE GetNewsByBeforePkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n JOIN news c ON c.pkId = pkId
    WHERE n.bigClassId = c.bigClassId AND n.pkId < c.pkId AND n.passed = 1
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.pkId DESC LIMIT 1;
END //

CREATE PROCEDURE GetNewsByAfterPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n JOIN news c ON c.pkId = pkId
    WHERE n.bigClassId = c.bigClassId AND n.pkId > c.pkId AND n.passed = 1
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.pkId LIMIT 1;
END //

-- 新闻摘要 and RssMulti: the newest passed rows of several columns ("1,2,3" or "|1|2|3|")
CREATE PROCEDURE GetNewsByBigClassIds(IN bigClassIds VARCHAR(250), IN pageSize INT)
BEGIN
    SELECT n.* FROM news n
    WHERE FIND_IN_SET(n.bigClassId, REPLACE(REPLACE(bigClassIds, '|', ','), ' ', '')) > 0 AND n.passed = 1 AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- 热点文章排行: the most read passed rows of the columns placed under a menu's channel
CREATE PROCEDURE GetNewsByClick(IN gradeId INT, IN gateId INT, IN pageSize INT, IN menuId INT)
BEGIN
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.click DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- 导航: the recommended passed rows
CREATE PROCEDURE GetNewsByRecommand(IN pageSize INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n
    WHERE n.isRecommand = 1 AND n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT pageSize;
END //

CREATE PROCEDURE GetImageNewsByRecommand(IN pageSize INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n
    WHERE n.isRecommand = 1 AND n.isImageNews = 1 AND n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- 最新信息: the newest passed rows of every column, with the name of their column
CREATE PROCEDURE GetLatestNewsByPassed(IN gradeId INT, IN gateId INT, IN pageIndex INT, IN pageSize INT,
    IN passed INT, IN recordCount INT, IN pageCount INT, IN menuId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department, b.name AS bigClassName
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId LEFT JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.passed = passed AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
END //

-- 专题: the passed rows of a special topic
CREATE PROCEDURE GetNewsBySpecialAndpassed(IN gradeId INT, IN gateId INT, IN special INT,
    IN currentPage INT, IN pageSize INT, IN passed INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(currentPage, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE (n.specialId = special OR n.specialId1 = special) AND n.passed = passed
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
END //

-- 相关文章: @about is the whole statement that Module/correlation builds ("select top N * from
-- news where ... order by pkId desc"); its TOP N becomes MariaDB's LIMIT N
CREATE PROCEDURE GetNewsByAbout(IN about VARCHAR(3000))
BEGIN
    SET @aboutSql = CONCAT(REGEXP_REPLACE(about, '(?i)^\\s*select\\s+top\\s+[0-9]+', 'select'), ' LIMIT ',
        REGEXP_REPLACE(about, '(?is)^\\s*select\\s+top\\s+([0-9]+)\\s.*$', '\\1'));
    PREPARE aboutStatement FROM @aboutSql;
    EXECUTE aboutStatement;
    DEALLOCATE PREPARE aboutStatement;
END //

-- 游戏: the news of the game columns (gameList, gameTitleList, gamePicList). The latest: two
-- result sets of the same columns, the plain rows and then the picture rows.
CREATE PROCEDURE GetLatestGameByPassed(IN gradeId INT, IN gateId INT, IN pageIndex INT, IN pageSize INT,
    IN passed INT, IN recordCount INT, IN pageCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n JOIN bigClass b ON b.pkId = n.bigClassId JOIN template t ON t.pkId = b.templateId
        LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE t.code IN ('gameList', 'gameTitleList', 'gamePicList') AND n.isImageNews = 0 AND n.passed = passed
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n JOIN bigClass b ON b.pkId = n.bigClassId JOIN template t ON t.pkId = b.templateId
        LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE t.code IN ('gameList', 'gameTitleList', 'gamePicList') AND n.isImageNews = 1 AND n.passed = passed
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetGameByClick(IN gradeId INT, IN gateId INT, IN pageSize INT)
BEGIN
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n JOIN bigClass b ON b.pkId = n.bigClassId JOIN template t ON t.pkId = b.templateId
        LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE t.code IN ('gameList', 'gameTitleList', 'gamePicList') AND n.passed = 1
        AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.click DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- 文章统计: the number of passed rows a visitor may read in the columns of the channel that
-- holds the menu
CREATE PROCEDURE GetArticleStatistics(IN menuId INT, IN passed INT, IN gradeid INT, IN gateid INT)
BEGIN
    SELECT COUNT(*) FROM news n
    WHERE n.bigClassId IN (SELECT c.bigClassId FROM menu c JOIN menu m ON m.parentId = c.parentId WHERE m.pkId = menuId)
        AND n.passed = passed AND n.gradeId <= gradeid AND n.gate <> gateid
        AND IFNULL(n.validDays, -1) <> 0;
END //

-- one page of the rows a T-SQL WHERE piece picks ("pkId>0"; [names] read as `names`), newest
-- first, with the number of rows and pages
CREATE PROCEDURE GetNewsByPage(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT, OUT recordCount INT, OUT pageCount INT)
BEGIN
    DECLARE whereSql VARCHAR(600) DEFAULT IF(TRIM(IFNULL(searchStr, '')) = '', '',
        CONCAT(' WHERE ', REPLACE(REPLACE(searchStr, '[', '`'), ']', '`')));
    SET @newsCount = 0;
    SET @newsSql = CONCAT('SELECT COUNT(*) INTO @newsCount FROM news', whereSql);
    PREPARE newsStatement FROM @newsSql;
    EXECUTE newsStatement;
    DEALLOCATE PREPARE newsStatement;
    SET recordCount = @newsCount;
    SET pageCount = CEIL(@newsCount / GREATEST(pageSize, 1));
    SET @newsSql = CONCAT('SELECT * FROM news', whereSql, ' ORDER BY updateTime DESC, pkId DESC LIMIT ',
        (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize, ', ', pageSize);
    PREPARE newsStatement FROM @newsSql;
    EXECUTE newsStatement;
    DEALLOCATE PREPARE newsStatement;
END //

-- one row (the article of the mobile player), whether passed or not
CREATE PROCEDURE GetNewsByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n WHERE n.pkId = pkId AND (gradeId IS NULL OR n.gradeId <= gradeId) AND (gateId IS NULL OR n.gate <> gateId);
END //

-- raltania 文章统计: per user (fullName containing FullName), the rows written in the columns
-- BigClassIDs ("1,2"; empty for all) between two days and how many of them passed; one page of
-- users, with the number of users, rows and passed rows
CREATE PROCEDURE GetUserNewsStatistics(IN PageIndex INT, IN PageSize INT, IN BigClassIDs VARCHAR(4000),
    IN StartTime DATETIME, IN EndTime DATETIME, IN FullName VARCHAR(50),
    OUT TotalRecords INT, OUT TotalNews INT, OUT TotalPassed INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * PageSize;
    CREATE TEMPORARY TABLE userNewsStatistics AS
        SELECT u.pkId, u.userName, u.fullName, COUNT(*) AS newsCount, SUM(n.passed = 1) AS passedCount
        FROM news n JOIN users u ON u.pkId = n.usersId
        WHERE (TRIM(IFNULL(BigClassIDs, '')) = '' OR FIND_IN_SET(n.bigClassId, REPLACE(BigClassIDs, ' ', '')) > 0)
            AND n.updateTime >= DATE(StartTime) AND n.updateTime < DATE(EndTime) + INTERVAL 1 DAY
            AND u.fullName LIKE CONCAT('%', IFNULL(FullName, ''), '%')
        GROUP BY u.pkId, u.userName, u.fullName;
    SELECT COUNT(*), IFNULL(SUM(newsCount), 0), IFNULL(SUM(passedCount), 0) INTO TotalRecords, TotalNews, TotalPassed
    FROM userNewsStatistics;
    SELECT * FROM userNewsStatistics ORDER BY newsCount DESC, pkId LIMIT skipRows, PageSize;
    DROP TEMPORARY TABLE userNewsStatistics;
END //

DELIMITER ;
