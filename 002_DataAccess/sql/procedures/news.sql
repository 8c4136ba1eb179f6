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
    OUT `count` INT, IN isForeGround INT, IN searchStr VARCHAR(200))
BEGIN
    -- @table is a table of items (ad, link...) or the module code of a news column (news, picNews...);
    -- searchStr is the " and ..." condition the back-office lists compose
    SET @t = IF(LOWER(`table`) IN ('ad', 'link', 'linkgroup', 'includepage', 'messageboard', 'people', 'popwindow'), `table`, 'news');
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM `', @t, '` WHERE ', IF(@t = 'popwindow', '? IS NOT NULL', 'bigClassId = ?'),
        ' AND gradeId <= ? AND gate <> ?',
        IF(@t = 'news' AND IFNULL(isForeGround, 0) = 1, ' AND passed = 1 AND IFNULL(validDays, -1) <> 0', ''),
        IF(LOWER(`table`) IN ('picnews', 'picnews1', 'picnews2', 'gamepiclist'), ' AND isImageNews = 1', ''),
        IFNULL(searchStr, ''));
    SET @b = bigClassId, @g = IFNULL(gradeId, 2147483647), @gt = IFNULL(gateId, -1);
    PREPARE s FROM @sql; EXECUTE s USING @b, @g, @gt; DEALLOCATE PREPARE s;
    SET `count` = @c;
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
    SELECT n.*, IFNULL(d.name, '') AS department FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE FIND_IN_SET(n.bigClassId, REPLACE(REPLACE(bigClassIds, '|', ','), ' ', '')) > 0 AND n.passed = 1 AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.isTop DESC, n.updateTime DESC, n.pkId DESC
    LIMIT pageSize;
END //

-- 热点文章排行: the most read passed rows of the columns associated with the module's menu
-- (bigClassAssociate, chosen on Admin/SelectBigClassItem)
CREATE PROCEDURE GetNewsByClick(IN gradeId INT, IN gateId INT, IN pageSize INT, IN menuId INT)
BEGIN
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE n.bigClassId IN (SELECT a.bigClassId FROM bigClassAssociate a WHERE a.menuId = menuId) AND n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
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

-- 最新信息 / 最新图片新闻: the newest passed rows of the columns associated with the module's menu
-- (bigClassAssociate, chosen on Admin/SelectBigClassItem and selectImageNewsBigClassItem), with the
-- name of their column
CREATE PROCEDURE GetLatestNewsByPassed(IN gradeId INT, IN gateId INT, IN pageIndex INT, IN pageSize INT,
    IN passed INT, IN recordCount INT, IN pageCount INT, IN menuId INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT n.*, IFNULL(d.name, '') AS department, b.name AS bigClassName
    FROM news n LEFT JOIN department d ON d.pkId = n.departmentId LEFT JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.bigClassId IN (SELECT a.bigClassId FROM bigClassAssociate a WHERE a.menuId = menuId) AND n.passed = passed AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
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

-- 文章统计: the number of passed rows a visitor may read in the columns associated with the module's
-- menu (bigClassAssociate, chosen on Admin/GetArticleStatistics); the module asks with gate id 0, every gate
CREATE PROCEDURE GetArticleStatistics(IN menuId INT, IN passed INT, IN gradeid INT, IN gateid INT)
BEGIN
    SELECT COUNT(*) FROM news n
    WHERE n.bigClassId IN (SELECT a.bigClassId FROM bigClassAssociate a WHERE a.menuId = menuId)
        AND n.passed = passed AND n.gradeId <= gradeid AND (gateid = 0 OR n.gate <> gateid)
        AND IFNULL(n.validDays, -1) <> 0;
END //

-- one page of the rows a T-SQL WHERE piece picks ("pkId>0"; [names] read as `names`), newest
-- first, with the number of rows and pages
CREATE PROCEDURE GetNewsByPage(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT, OUT recordCount INT, OUT pageCount INT)
BEGIN
    DECLARE whereSql VARCHAR(600) DEFAULT IF(TRIM(IFNULL(searchStr, '')) = '', '',
        CONCAT(' WHERE ', REPLACE(REPLACE(searchStr, '[', '`'), ']', '`')));
    -- Admin/UserInfoSearch's datediff(d, updateTime,'M/d/yyyy' or 'y-M-d'): MariaDB's DATEDIFF(date, updateTime)
    SET whereSql = REGEXP_REPLACE(whereSql, 'datediff\\(d, *([A-Za-z]+) *, *\'([0-9]{1,2})/([0-9]{1,2})/([0-9]{4})\'\\)', 'DATEDIFF(\'\\4-\\2-\\3\', \\1)');
    SET whereSql = REGEXP_REPLACE(whereSql, 'datediff\\(d, *([A-Za-z]+) *, *\'([0-9]{4})[-/]([0-9]{1,2})[-/]([0-9]{1,2})\'\\)', 'DATEDIFF(\'\\2-\\3-\\4\', \\1)');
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

-- area: editors publish (news lists, add and edit pages, copies into other columns)
-- A news row is listed to an editor whose grade is at least its gradeId and whose gateId differs from
-- its gate; Valid is 0 once validDays (>= 0) days have passed since updateTime; userName is the poster.
-- searchStr is the condition the list pages build (" and intactTitle like '%..%'"), appended as is.
DELIMITER //

CREATE PROCEDURE GetNewsByBigClassId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT,
    IN pageSize INT, IN searchStr VARCHAR(200))
BEGIN
    SET @sql = CONCAT('SELECT n.*, u.userName,',
        ' CASE WHEN n.validDays < 0 OR DATE_ADD(n.updateTime, INTERVAL n.validDays DAY) > NOW() THEN 1 ELSE 0 END AS Valid',
        ' FROM news n LEFT JOIN users u ON u.pkId = n.usersId',
        ' WHERE n.bigClassId = ? AND n.gradeId <= ? AND n.gate <> ?', IFNULL(searchStr, ''),
        ' ORDER BY n.isTop DESC, n.Priority DESC, n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    SET @b = bigClassId, @g = IFNULL(gradeId, 2147483647), @t = gateId,
        @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    PREPARE s FROM @sql; EXECUTE s USING @b, @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetNewsByBigClassIdAndUsersId(IN gradeId INT, IN gateId INT, IN bigClassId INT, IN currentPage INT,
    IN pageSize INT, IN usersId INT, IN searchStr VARCHAR(200))
BEGIN
    SET @sql = CONCAT('SELECT n.*, u.userName,',
        ' CASE WHEN n.validDays < 0 OR DATE_ADD(n.updateTime, INTERVAL n.validDays DAY) > NOW() THEN 1 ELSE 0 END AS Valid',
        ' FROM news n LEFT JOIN users u ON u.pkId = n.usersId',
        ' WHERE n.bigClassId = ? AND n.gradeId <= ? AND n.gate <> ? AND n.usersId = ?', IFNULL(searchStr, ''),
        ' ORDER BY n.isTop DESC, n.Priority DESC, n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    SET @b = bigClassId, @g = gradeId, @t = gateId, @u = usersId,
        @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    PREPARE s FROM @sql; EXECUTE s USING @b, @g, @t, @u, @skip, @size; DEALLOCATE PREPARE s;
END //

-- the number of rows of a column in the table named by `table` (news, messageBoard...)
CREATE PROCEDURE GetNewsByBigClassIdAndusersIdCount(IN bigClassId INT, IN gradeId INT, IN gateId INT, IN usersId INT,
    IN `table` VARCHAR(100), IN searchStr VARCHAR(200), OUT `count` INT)
BEGIN
    -- as GetNewsByBigClassIdCount, the rows of one poster (usersId in news, userId in the tables of items)
    SET @t = IF(LOWER(`table`) IN ('ad', 'link', 'linkgroup', 'includepage', 'messageboard', 'people', 'popwindow'), LOWER(`table`), 'news');
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM `', @t, '` WHERE ', IF(@t = 'popwindow', '? IS NOT NULL', 'bigClassId = ?'),
        ' AND gradeId <= ? AND gate <> ? AND ', IF(@t = 'news', 'usersId', 'userId'), ' = ?', IFNULL(searchStr, ''));
    SET @b = bigClassId, @g = gradeId, @gt = gateId, @u = usersId;
    PREPARE s FROM @sql; EXECUTE s USING @b, @g, @gt, @u; DEALLOCATE PREPARE s;
    SET `count` = @c;
END //

CREATE PROCEDURE GetNewsByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT n.* FROM news n WHERE n.pkId = pkId AND n.gradeId <= gradeId AND n.gate <> gateId;
END //

CREATE PROCEDURE InsertNews(INOUT pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT,
    IN listTitle VARCHAR(1000), IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop INT,
    IN useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100),
    IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN autoPageCharNum INT, IN readPoint INT,
    IN itemType INT, IN content LONGTEXT, IN descript VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT,
    IN updateTime DATETIME, IN passed INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT,
    IN bigClassId INT, IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT,
    IN duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN validDays INT, IN AuditUserID INT, IN Priority INT)
BEGIN
    INSERT INTO news (specialId, gradeId, gate, departmentId, listTitle, intactTitle, subheading, isRecommand, isTop,
        useListTitle, showReviewLink, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType, autoPageCharNum,
        readPoint, itemType, `content`, descript, usersId, editor, click, updateTime, passed, isReview, isImageNews,
        imageName, MenuId, bigClassId, width, height, updateIp, useSubHeading, isDuplicated, duplicateFrom,
        duplicatedPkId, validDays, AuditUserID, Priority)
    VALUES (IFNULL(specialId, 0), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(departmentId, 0), IFNULL(listTitle, ''),
        IFNULL(intactTitle, ''), IFNULL(subheading, ''), IFNULL(isRecommand, 0), IFNULL(isTop, 0), IFNULL(useListTitle, 0),
        IFNULL(showReviewLink, 0), IFNULL(Author, ''), IFNULL(AuthorMail, ''), IFNULL(CopyFrom, ''), IFNULL(copyFromLink, ''),
        IFNULL(about, ''), IFNULL(pageType, 0), IFNULL(autoPageCharNum, 0), IFNULL(readPoint, 0), IFNULL(itemType, 0),
        IFNULL(content, ''), IFNULL(descript, ''), IFNULL(usersId, 0), IFNULL(editor, ''), IFNULL(click, 0),
        IFNULL(updateTime, NOW()), IFNULL(passed, 0), IFNULL(isReview, 0), IFNULL(isImageNews, 0), IFNULL(imageName, ''),
        IFNULL(MenuId, 0), IFNULL(bigClassId, 0), IFNULL(width, 0), IFNULL(height, 0), IFNULL(updateIp, ''),
        IFNULL(useSubHeading, 0), IFNULL(isDuplicated, 0), IFNULL(duplicateFrom, ''), IFNULL(duplicatedPkId, 0),
        IFNULL(validDays, -1), IFNULL(AuditUserID, 0), IFNULL(Priority, 0));
    SET pkId = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpDateNews(IN pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT,
    IN listTitle VARCHAR(1000), IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop INT,
    IN useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100),
    IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN autoPageCharNum INT, IN readPoint INT,
    IN itemType INT, IN content LONGTEXT, IN descript VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT,
    IN updateTime DATETIME, IN passed INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT,
    IN bigClassId INT, IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT,
    IN duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN validDays INT, IN AuditUserID INT, IN Priority INT)
BEGIN
    UPDATE news n SET n.specialId = specialId, n.gradeId = gradeId, n.gate = gate, n.departmentId = departmentId,
        n.listTitle = listTitle, n.intactTitle = intactTitle, n.subheading = subheading, n.isRecommand = isRecommand,
        n.isTop = isTop, n.useListTitle = useListTitle, n.showReviewLink = showReviewLink, n.Author = Author,
        n.AuthorMail = AuthorMail, n.CopyFrom = CopyFrom, n.copyFromLink = copyFromLink, n.about = about,
        n.pageType = pageType, n.autoPageCharNum = autoPageCharNum, n.readPoint = readPoint, n.itemType = itemType,
        n.`content` = content, n.descript = descript, n.usersId = usersId, n.editor = editor, n.click = click,
        n.updateTime = updateTime, n.passed = passed, n.isReview = isReview, n.isImageNews = isImageNews,
        n.imageName = imageName, n.MenuId = MenuId, n.bigClassId = bigClassId, n.width = width, n.height = height,
        n.updateIp = updateIp, n.useSubHeading = useSubHeading, n.isDuplicated = isDuplicated,
        n.duplicateFrom = duplicateFrom, n.duplicatedPkId = duplicatedPkId, n.validDays = validDays,
        n.AuditUserID = IFNULL(AuditUserID, 0), n.Priority = IFNULL(Priority, 0)
    WHERE n.pkId = pkId;
    -- a today-in-history item's own row (same pkId) takes what its list and the audit set
    UPDATE todayInHistory h SET h.passed = passed, h.isTop = isTop, h.gradeId = gradeId, h.gate = gate,
        h.isRecommand = isRecommand WHERE h.pkId = pkId;
END //

-- an article goes with its copies in other columns and its comments
CREATE PROCEDURE DeleteNews(IN pkId INT)
BEGIN
    DELETE FROM review WHERE newsId = pkId;
    DELETE FROM news WHERE duplicatedPkId = pkId AND isDuplicated = 1 AND duplicateFrom = 'news';
    DELETE FROM board WHERE duplicatedPkId = pkId AND isDuplicated = 1 AND duplicateFrom = 'news';
    DELETE FROM todayInHistory WHERE todayInHistory.pkId = pkId;
    DELETE FROM news WHERE news.pkId = pkId;
END //

-- the columns an article was copied into (as news or as announcements)
CREATE PROCEDURE GetBigClassForDuplicatedNews(IN pkId INT)
BEGIN
    SELECT b.name, b.pkId FROM news n JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.isDuplicated = 1 AND n.duplicateFrom = 'news' AND n.duplicatedPkId = pkId
    UNION
    SELECT b.name, b.pkId FROM board d JOIN bigClass b ON b.pkId = d.bigClassId
    WHERE d.isDuplicated = 1 AND d.duplicateFrom = 'news' AND d.duplicatedPkId = pkId;
END //

CREATE PROCEDURE GetNewsByBigClassIdAndDuplicatedPkId(IN bigClassId INT, IN duplicatedPkId INT, IN duplicatedFrom VARCHAR(100))
BEGIN
    SELECT n.* FROM news n
    WHERE n.bigClassId = bigClassId AND n.isDuplicated = 1 AND n.duplicatedPkId = duplicatedPkId AND n.duplicateFrom = duplicatedFrom;
END //

CREATE PROCEDURE DeleteDuplicatedInfoByNewsIdAndBigClassId(IN pkId INT, IN bigClassId INT)
BEGIN
    DELETE FROM news WHERE news.isDuplicated = 1 AND news.duplicateFrom = 'news' AND news.duplicatedPkId = pkId AND news.bigClassId = bigClassId;
    DELETE FROM board WHERE board.isDuplicated = 1 AND board.duplicateFrom = 'news' AND board.duplicatedPkId = pkId AND board.bigClassId = bigClassId;
END //

-- media news: the news row with mediaAutostart (the player starts by itself)
CREATE PROCEDURE InsertMediaNews(INOUT pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT, IN listTitle
        VARCHAR(1000), IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop
        INT, IN useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100),
        IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN
        autoPageCharNum INT, IN readPoint INT, IN itemType INT, IN content LONGTEXT, IN descript
        VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT, IN updateTime DATETIME, IN passed
        INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT, IN bigClassId INT,
        IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT, IN
        duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN validDays INT, IN mediaAutostart INT, IN
        AuditUserID INT)
BEGIN
    INSERT INTO news (specialId, gradeId, gate, departmentId, listTitle, intactTitle, subheading, isRecommand,
        isTop, useListTitle, showReviewLink, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType,
        autoPageCharNum, readPoint, itemType, `content`, descript, usersId, editor, click, updateTime, passed,
        isReview, isImageNews, imageName, MenuId, bigClassId, width, height, updateIp, useSubHeading,
        isDuplicated, duplicateFrom, duplicatedPkId, validDays, mediaAutostart, AuditUserID) VALUES
        (IFNULL(specialId, 0), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(departmentId, 0), IFNULL(listTitle,
        ''), IFNULL(intactTitle, ''), IFNULL(subheading, ''), IFNULL(isRecommand, 0), IFNULL(isTop, 0),
        IFNULL(useListTitle, 0), IFNULL(showReviewLink, 0), IFNULL(Author, ''), IFNULL(AuthorMail, ''),
        IFNULL(CopyFrom, ''), IFNULL(copyFromLink, ''), IFNULL(about, ''), IFNULL(pageType, 0),
        IFNULL(autoPageCharNum, 0), IFNULL(readPoint, 0), IFNULL(itemType, 0), IFNULL(content, ''),
        IFNULL(descript, ''), IFNULL(usersId, 0), IFNULL(editor, ''), IFNULL(click, 0), IFNULL(updateTime,
        NOW()), IFNULL(passed, 0), IFNULL(isReview, 0), IFNULL(isImageNews, 0), IFNULL(imageName, ''),
        IFNULL(MenuId, 0), IFNULL(bigClassId, 0), IFNULL(width, 0), IFNULL(height, 0), IFNULL(updateIp, ''),
        IFNULL(useSubHeading, 0), IFNULL(isDuplicated, 0), IFNULL(duplicateFrom, ''), IFNULL(duplicatedPkId,
        0), IFNULL(validDays, -1), IFNULL(mediaAutostart, 0), IFNULL(AuditUserID, 0));
    SET pkId = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpDateMediaNews(IN pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT, IN listTitle VARCHAR(1000),
        IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop INT, IN
        useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100), IN
        CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN
        autoPageCharNum INT, IN readPoint INT, IN itemType INT, IN content LONGTEXT, IN descript
        VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT, IN updateTime DATETIME, IN passed
        INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT, IN bigClassId INT,
        IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT, IN
        duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN validDays INT, IN mediaAutostart INT, IN
        AuditUserID INT)
BEGIN
    UPDATE news n SET n.specialId = specialId, n.gradeId = gradeId, n.gate = gate, n.departmentId = departmentId,
        n.listTitle = listTitle, n.intactTitle = intactTitle, n.subheading = subheading, n.isRecommand =
        isRecommand, n.isTop = isTop, n.useListTitle = useListTitle, n.showReviewLink = showReviewLink,
        n.Author = Author, n.AuthorMail = AuthorMail, n.CopyFrom = CopyFrom, n.copyFromLink = copyFromLink,
        n.about = about, n.pageType = pageType, n.autoPageCharNum = autoPageCharNum, n.readPoint = readPoint,
        n.itemType = itemType, n.`content` = content, n.descript = descript, n.usersId = usersId, n.editor =
        editor, n.click = click, n.updateTime = updateTime, n.passed = passed, n.isReview = isReview,
        n.isImageNews = isImageNews, n.imageName = imageName, n.MenuId = MenuId, n.bigClassId = bigClassId,
        n.width = width, n.height = height, n.updateIp = updateIp, n.useSubHeading = useSubHeading,
        n.isDuplicated = isDuplicated, n.duplicateFrom = duplicateFrom, n.duplicatedPkId = duplicatedPkId,
        n.validDays = validDays, n.mediaAutostart = mediaAutostart, n.AuditUserID = AuditUserID WHERE n.pkId =
        pkId;
END //

-- today in history: the article is a news row (the column's list and newsInfo read it) and its
-- todayInHistory row of the same pkId adds the day it happened (the modules read that table)
CREATE PROCEDURE InsertTodayInHistory(INOUT pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT, IN listTitle
        VARCHAR(1000), IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop
        INT, IN useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100),
        IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN
        autoPageCharNum INT, IN readPoint INT, IN itemType INT, IN content LONGTEXT, IN descript
        VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT, IN updateTime DATETIME, IN passed
        INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT, IN bigClassId INT,
        IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT, IN
        duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN happenType INT, IN happenDate DATETIME)
BEGIN
    INSERT INTO news (specialId, gradeId, gate, departmentId, listTitle, intactTitle, subheading, isRecommand,
        isTop, useListTitle, showReviewLink, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType,
        autoPageCharNum, readPoint, itemType, `content`, descript, usersId, editor, click, updateTime, passed,
        isReview, isImageNews, imageName, MenuId, bigClassId, width, height, updateIp, useSubHeading,
        isDuplicated, duplicateFrom, duplicatedPkId, validDays) VALUES (IFNULL(specialId, 0), IFNULL(gradeId,
        0), IFNULL(gate, 0), IFNULL(departmentId, 0), IFNULL(listTitle, ''), IFNULL(intactTitle, ''),
        IFNULL(subheading, ''), IFNULL(isRecommand, 0), IFNULL(isTop, 0), IFNULL(useListTitle, 0),
        IFNULL(showReviewLink, 0), IFNULL(Author, ''), IFNULL(AuthorMail, ''), IFNULL(CopyFrom, ''),
        IFNULL(copyFromLink, ''), IFNULL(about, ''), IFNULL(pageType, 0), IFNULL(autoPageCharNum, 0),
        IFNULL(readPoint, 0), IFNULL(itemType, 0), IFNULL(content, ''), IFNULL(descript, ''), IFNULL(usersId,
        0), IFNULL(editor, ''), IFNULL(click, 0), IFNULL(updateTime, NOW()), IFNULL(passed, 0),
        IFNULL(isReview, 0), IFNULL(isImageNews, 0), IFNULL(imageName, ''), IFNULL(MenuId, 0),
        IFNULL(bigClassId, 0), IFNULL(width, 0), IFNULL(height, 0), IFNULL(updateIp, ''),
        IFNULL(useSubHeading, 0), IFNULL(isDuplicated, 0), IFNULL(duplicateFrom, ''), IFNULL(duplicatedPkId,
        0), -1);
    SET pkId = LAST_INSERT_ID();
    INSERT INTO todayInHistory (pkId, specialId, gradeId, gate, departmentId, listTitle, intactTitle, subheading,
        isRecommand, isTop, useListTitle, showReviewLink, Author, AuthorMail, CopyFrom, copyFromLink, about,
        pageType, autoPageCharNum, readPoint, itemType, `content`, descript, usersId, editor, click,
        updateTime, passed, isReview, isImageNews, imageName, MenuId, bigClassId, width, height, updateIp,
        useSubHeading, isDuplicated, duplicateFrom, duplicatedPkId, happenType, happenDate, validDays) SELECT
        pkId, n.specialId, n.gradeId, n.gate, n.departmentId, n.listTitle, n.intactTitle, n.subheading,
        n.isRecommand, n.isTop, n.useListTitle, n.showReviewLink, n.Author, n.AuthorMail, n.CopyFrom,
        n.copyFromLink, n.about, n.pageType, n.autoPageCharNum, n.readPoint, n.itemType, n.`content`,
        n.descript, n.usersId, n.editor, n.click, n.updateTime, n.passed, n.isReview, n.isImageNews,
        n.imageName, n.MenuId, n.bigClassId, n.width, n.height, n.updateIp, n.useSubHeading, n.isDuplicated,
        n.duplicateFrom, n.duplicatedPkId, happenType, happenDate, -1 FROM news n WHERE n.pkId = pkId;
END //

CREATE PROCEDURE UpDateTodayInHistory(IN pkId INT, IN specialId INT, IN gradeId INT, IN gate INT, IN departmentId INT, IN listTitle VARCHAR(1000),
        IN intactTitle VARCHAR(500), IN subheading VARCHAR(500), IN isRecommand INT, IN isTop INT, IN
        useListTitle INT, IN showReviewLink INT, IN Author VARCHAR(100), IN AuthorMail VARCHAR(100), IN
        CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100), IN pageType INT, IN
        autoPageCharNum INT, IN readPoint INT, IN itemType INT, IN content LONGTEXT, IN descript
        VARCHAR(1000), IN usersId INT, IN editor VARCHAR(100), IN click INT, IN updateTime DATETIME, IN passed
        INT, IN isReview INT, IN isImageNews INT, IN imageName VARCHAR(100), IN MenuId INT, IN bigClassId INT,
        IN width INT, IN height INT, IN updateIp VARCHAR(100), IN useSubHeading INT, IN isDuplicated INT, IN
        duplicateFrom VARCHAR(100), IN duplicatedPkId INT, IN happenType INT, IN happenDate DATETIME)
BEGIN
    UPDATE news n SET n.specialId = specialId, n.gradeId = gradeId, n.gate = gate, n.departmentId = departmentId,
        n.listTitle = listTitle, n.intactTitle = intactTitle, n.subheading = subheading, n.isRecommand =
        isRecommand, n.isTop = isTop, n.useListTitle = useListTitle, n.showReviewLink = showReviewLink,
        n.Author = Author, n.AuthorMail = AuthorMail, n.CopyFrom = CopyFrom, n.copyFromLink = copyFromLink,
        n.about = about, n.pageType = pageType, n.autoPageCharNum = autoPageCharNum, n.readPoint = readPoint,
        n.itemType = itemType, n.`content` = content, n.descript = descript, n.usersId = usersId, n.editor =
        editor, n.click = click, n.updateTime = updateTime, n.passed = passed, n.isReview = isReview,
        n.isImageNews = isImageNews, n.imageName = imageName, n.MenuId = MenuId, n.bigClassId = bigClassId,
        n.width = width, n.height = height, n.updateIp = updateIp, n.useSubHeading = useSubHeading,
        n.isDuplicated = isDuplicated, n.duplicateFrom = duplicateFrom, n.duplicatedPkId = duplicatedPkId
        WHERE n.pkId = pkId;
    UPDATE todayInHistory h SET h.specialId = specialId, h.gradeId = gradeId, h.gate = gate, h.departmentId =
        departmentId, h.listTitle = listTitle, h.intactTitle = intactTitle, h.subheading = subheading,
        h.isRecommand = isRecommand, h.isTop = isTop, h.useListTitle = useListTitle, h.showReviewLink =
        showReviewLink, h.Author = Author, h.AuthorMail = AuthorMail, h.CopyFrom = CopyFrom, h.copyFromLink =
        copyFromLink, h.about = about, h.pageType = pageType, h.autoPageCharNum = autoPageCharNum, h.readPoint
        = readPoint, h.itemType = itemType, h.`content` = content, h.descript = descript, h.usersId = usersId,
        h.editor = editor, h.click = click, h.updateTime = updateTime, h.passed = passed, h.isReview =
        isReview, h.isImageNews = isImageNews, h.imageName = imageName, h.MenuId = MenuId, h.bigClassId =
        bigClassId, h.width = width, h.height = height, h.updateIp = updateIp, h.useSubHeading =
        useSubHeading, h.isDuplicated = isDuplicated, h.duplicateFrom = duplicateFrom, h.duplicatedPkId =
        duplicatedPkId, h.happenType = happenType, h.happenDate = happenDate WHERE h.pkId = pkId;
END //

-- picture news: a slide column (scrollFlashNews) keeps every picture the size of its first one
CREATE PROCEDURE GetIsFlippy(IN bigClassId INT)
BEGIN
    SELECT b.pkId FROM bigClass b JOIN template t ON t.pkId = b.templateId
    WHERE b.pkId = bigClassId AND t.code = 'scrollFlashNews';
END //

CREATE PROCEDURE GetTopOneNewsByBigClassId(IN bigClassId INT)
BEGIN
    SELECT n.width, n.height FROM news n WHERE n.bigClassId = bigClassId AND n.isImageNews = 1
    ORDER BY n.updateTime, n.pkId LIMIT 1;
END //

CREATE PROCEDURE GetTodayInHistoryByPkId(IN pkId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT h.* FROM todayInHistory h WHERE h.pkId = pkId AND h.gradeId <= gradeId AND h.gate <> gateId;
END //

-- discussions: whether a topic needs a signed-in visitor and whether its posts wait for audit
CREATE PROCEDURE UpDatediscussProperty(IN discussId INT, IN mustLogin INT, IN mustCheckPass INT)
BEGIN
    IF EXISTS (SELECT 1 FROM discussProperty d WHERE d.discussId = discussId) THEN
        UPDATE discussProperty d SET d.mustLogin = mustLogin, d.mustCheckPass = mustCheckPass WHERE d.discussId = discussId;
    ELSE
        INSERT INTO discussProperty (discussId, mustLogin, mustCheckPass) VALUES (discussId, mustLogin, mustCheckPass);
    END IF;
END //

CREATE PROCEDURE DeletediscussProperty(IN discussId INT)
BEGIN
    DELETE FROM discussProperty WHERE discussProperty.discussId = discussId;
END //


-- the source of a copy (no grade or gate filter): GetData fills a copied row in from it
CREATE PROCEDURE GetNewsByPkIdForDuplicating(IN pkId INT)
BEGIN
    SELECT n.* FROM news n WHERE n.pkId = pkId;
END //

DELIMITER ;
