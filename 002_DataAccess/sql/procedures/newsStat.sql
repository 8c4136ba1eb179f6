-- 发文统计 and 信息查询 over the news of the site: counts by auditor and by unit (an article's
-- CopyFrom holds the id of its unit, config/edu_unitinfo.xml names the units), and an editor's
-- search through every article of the columns he may manage.
DELIMITER //

-- The editors who have audited articles.
CREATE PROCEDURE GetAuditUserName()
BEGIN
    SELECT DISTINCT u.userName AS UserName FROM news n JOIN users u ON u.pkId = n.AuditUserID
    WHERE n.AuditUserID > 0 ORDER BY u.userName;
END //

-- One page of the articles audited in [StartTime, EndTime] (by one auditor, or by all when UserName
-- is empty), newest first.
CREATE PROCEDURE GetAssessorNewsStat(IN PageIndex INT, IN PageSize INT, IN StartTime DATETIME, IN EndTime DATETIME,
    IN UserName VARCHAR(50), OUT Totalnews INT)
BEGIN
    DECLARE skip INT DEFAULT (PageIndex - 1) * PageSize;
    SELECT COUNT(*) INTO Totalnews FROM news n JOIN users u ON u.pkId = n.AuditUserID
    WHERE n.updateTime BETWEEN StartTime AND EndTime AND (IFNULL(UserName, '') = '' OR u.userName = UserName);
    SELECT b.name AS bigClassName, n.intactTitle, n.updateTime AS times, n.Author, n.CopyFrom AS UnitId,
        n.passed AS pass
    FROM news n JOIN users u ON u.pkId = n.AuditUserID LEFT JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.updateTime BETWEEN StartTime AND EndTime AND (IFNULL(UserName, '') = '' OR u.userName = UserName)
    ORDER BY n.updateTime DESC, n.pkId DESC LIMIT skip, PageSize;
END //

-- One page of the articles of some units (ids joined with ','; '0' for every unit) in the time
-- span, with the number of them and of those passed.
CREATE PROCEDURE GetUnitsNewsList(IN PageIndex INT, IN PageSize INT, IN StartTime DATETIME, IN EndTime DATETIME,
    IN UnitIds VARCHAR(2000), OUT Totalpass INT, OUT Totalnews INT)
BEGIN
    DECLARE skip INT DEFAULT (PageIndex - 1) * PageSize;
    SELECT COUNT(*), IFNULL(SUM(n.passed = 1), 0) INTO Totalnews, Totalpass FROM news n
    WHERE n.updateTime BETWEEN StartTime AND EndTime AND n.CopyFrom <> ''
      AND (UnitIds = '0' OR FIND_IN_SET(n.CopyFrom, UnitIds) > 0);
    SELECT b.name AS bigClassName, n.intactTitle, n.updateTime AS times, n.Author, n.passed AS pass,
        IFNULL(u.userName, '') AS UserName
    FROM news n LEFT JOIN users u ON u.pkId = n.AuditUserID LEFT JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.updateTime BETWEEN StartTime AND EndTime AND n.CopyFrom <> ''
      AND (UnitIds = '0' OR FIND_IN_SET(n.CopyFrom, UnitIds) > 0)
    ORDER BY n.updateTime DESC, n.pkId DESC LIMIT skip, PageSize;
END //

-- Per unit: its articles and its media articles (columns of the mediaNews module) in the time span,
-- both, and a score of one point an article; with the totals.
CREATE PROCEDURE GetNewsUnitStat(IN StartTime DATETIME, IN EndTime DATETIME, IN UnitIds VARCHAR(2000),
    OUT TotalUnits INT, OUT Totalnews INT, OUT Totalmedias INT, OUT Totalnums INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS unitStat;
    CREATE TEMPORARY TABLE unitStat AS
    SELECT n.CopyFrom AS UnitId, CAST(SUM(IFNULL(t.code, '') <> 'mediaNews') AS SIGNED) AS articlenum,
        CAST(SUM(IFNULL(t.code, '') = 'mediaNews') AS SIGNED) AS medianum, COUNT(*) AS num, COUNT(*) AS score
    FROM news n LEFT JOIN bigClass b ON b.pkId = n.bigClassId LEFT JOIN template t ON t.pkId = b.templateId
    WHERE n.updateTime BETWEEN StartTime AND EndTime AND n.CopyFrom <> ''
      AND (UnitIds = '0' OR FIND_IN_SET(n.CopyFrom, UnitIds) > 0)
    GROUP BY n.CopyFrom;
    SELECT COUNT(*), IFNULL(SUM(articlenum), 0), IFNULL(SUM(medianum), 0), IFNULL(SUM(num), 0)
    INTO TotalUnits, Totalnews, Totalmedias, Totalnums FROM unitStat;
    SELECT * FROM unitStat ORDER BY score DESC, UnitId;
    DROP TEMPORARY TABLE unitStat;
END //

-- One page of the articles an editor may manage (manageAll: the caller's condition on alias n),
-- within his grade and gate, narrowed by searchStr (" and <column> like '%...%'"), newest first.
CREATE PROCEDURE GetSearchAllNewsByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT, IN searchStr VARCHAR(8000))
BEGIN
    SET @w = CONCAT(' WHERE n.gradeId <= ', gradeId, ' AND n.gate <> ', gateId, ' AND ', manageAll, ' ', IFNULL(searchStr, ''));
    SET @sql = CONCAT('SELECT COUNT(*) INTO @recordCount FROM news n', @w);
    PREPARE s FROM @sql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @recordCount;
    SET @pageSize = pageSize, @skip = (currentPage - 1) * pageSize;
    SET @sql = CONCAT('SELECT n.*, t.code FROM news n LEFT JOIN bigClass b ON b.pkId = n.bigClassId',
        ' LEFT JOIN template t ON t.pkId = b.templateId', @w, ' ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @skip, @pageSize; DEALLOCATE PREPARE s;
END //

DELIMITER ;
