-- 站内搜索与新闻日历 (Module/search, searchResult, newsCalendar; moreInfo's counts; Service/CanlendarService):
-- passed news a visitor may see (gradeId up to his grade, gate not his gateId). @bigClassId is the
-- column chosen in the search box (0: all); with 0, the columns chosen for the search or calendar
-- column @NewSearchbigClassId (searchOptions.OptionsValue, "|id|id|"), or every column when none are.
DELIMITER //

CREATE OR REPLACE FUNCTION NewsInSearchScope(newsBigClassId int, bigClassId int, NewSearchbigClassId int) RETURNS int
READS SQL DATA
BEGIN
    DECLARE v varchar(3500);
    IF bigClassId <> 0 THEN
        RETURN newsBigClassId = bigClassId;
    END IF;
    SELECT o.OptionsValue INTO v FROM searchOptions o WHERE o.bigClassId = NewSearchbigClassId
        ORDER BY o.pkId LIMIT 1;
    IF v IS NULL OR REPLACE(v, '|', '') = '' THEN
        RETURN 1;
    END IF;
    RETURN FIND_IN_SET(newsBigClassId, REPLACE(v, '|', ',')) > 0;
END //

-- type: 0 all, 1 title, 2 author, 3 content, 5 source (as Module/searchResult)
CREATE OR REPLACE FUNCTION NewsMatchesSearch(n_title varchar(500), n_author varchar(100), n_content longtext,
    n_copyFrom varchar(100), searchStr varchar(8000), type int) RETURNS int
DETERMINISTIC
BEGIN
    DECLARE p varchar(8002) DEFAULT CONCAT('%', searchStr, '%');
    RETURN CASE type
        WHEN 1 THEN n_title LIKE p
        WHEN 2 THEN n_author LIKE p
        WHEN 3 THEN n_content LIKE p
        WHEN 5 THEN n_copyFrom LIKE p
        ELSE n_title LIKE p OR n_author LIKE p OR n_content LIKE p OR n_copyFrom LIKE p END;
END //

CREATE OR REPLACE PROCEDURE GetNewsSearchPage(gradeId int, gateId int, searchStr varchar(8000), type int,
    currentPage int, pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    DECLARE skip int DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT n.pkId, n.intactTitle, n.subheading, n.useSubHeading, n.click, n.updateTime, n.Author, n.CopyFrom,
        n.bigClassId, n.MenuId
    FROM news n
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId
        AND NewsInSearchScope(n.bigClassId, bigClassId, NewSearchbigClassId)
        AND NewsMatchesSearch(n.intactTitle, n.Author, n.content, n.CopyFrom, searchStr, type)
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT skip, pageSize;
END //

CREATE OR REPLACE PROCEDURE GetNewsByTitle(gradeId int, gateId int, title varchar(100), currentPage int,
    pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    CALL GetNewsSearchPage(gradeId, gateId, title, 1, currentPage, pageSize, bigClassId, NewSearchbigClassId);
END //

CREATE OR REPLACE PROCEDURE GetNewsByAuthor(gradeId int, gateId int, author varchar(100), currentPage int,
    pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    CALL GetNewsSearchPage(gradeId, gateId, author, 2, currentPage, pageSize, bigClassId, NewSearchbigClassId);
END //

CREATE OR REPLACE PROCEDURE GetNewsByContent(gradeId int, gateId int, content varchar(100), currentPage int,
    pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    CALL GetNewsSearchPage(gradeId, gateId, content, 3, currentPage, pageSize, bigClassId, NewSearchbigClassId);
END //

CREATE OR REPLACE PROCEDURE GetNewsByCopyFrom(gradeId int, gateId int, copyFrom varchar(100), currentPage int,
    pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    CALL GetNewsSearchPage(gradeId, gateId, copyFrom, 5, currentPage, pageSize, bigClassId, NewSearchbigClassId);
END //

CREATE OR REPLACE PROCEDURE GetNewsByAll(gradeId int, gateId int, searchStr varchar(100), currentPage int,
    pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    CALL GetNewsSearchPage(gradeId, gateId, searchStr, 0, currentPage, pageSize, bigClassId, NewSearchbigClassId);
END //

CREATE OR REPLACE PROCEDURE GetNewsSearchCount(gradeId int, gateId int, searchStr varchar(8000), type int,
    bigClassId int, NewSearchbigClassId int, OUT recordCount int)
BEGIN
    SELECT COUNT(*) INTO recordCount FROM news n
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId
        AND NewsInSearchScope(n.bigClassId, bigClassId, NewSearchbigClassId)
        AND NewsMatchesSearch(n.intactTitle, n.Author, n.content, n.CopyFrom, searchStr, type);
END //

-- 日期检索: news updated in [searchTimeBegin, searchTimeEnd)
CREATE OR REPLACE PROCEDURE GetNewsCalendarSearch(gradeId int, gateId int, searchTimeBegin datetime,
    searchTimeEnd datetime, currentPage int, pageSize int, bigClassId int, NewSearchbigClassId int)
BEGIN
    DECLARE skip int DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT n.pkId, n.intactTitle, n.subheading, n.useSubHeading, n.click, n.updateTime, n.Author, n.CopyFrom,
        n.bigClassId, n.MenuId
    FROM news n
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId
        AND n.updateTime >= searchTimeBegin AND n.updateTime < searchTimeEnd
        AND NewsInSearchScope(n.bigClassId, bigClassId, NewSearchbigClassId)
    ORDER BY n.updateTime DESC, n.pkId DESC
    LIMIT skip, pageSize;
END //

CREATE OR REPLACE PROCEDURE GetNewsCalendarSearchCount(gradeId int, gateId int, searchTimeBegin datetime,
    searchTimeEnd datetime, bigClassId int, NewSearchbigClassId int, OUT recordCount int)
BEGIN
    SELECT COUNT(*) INTO recordCount FROM news n
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId
        AND n.updateTime >= searchTimeBegin AND n.updateTime < searchTimeEnd
        AND NewsInSearchScope(n.bigClassId, bigClassId, NewSearchbigClassId);
END //

-- 日历本身: the days of the period that have news, and how many (CanlendarService reads [0] and [1])
CREATE OR REPLACE PROCEDURE GetNewsCalendarByDay(gradeId int, gateId int, searchTimeBegin datetime,
    searchTimeEnd datetime, bigClassId int, NewSearchbigClassId int)
BEGIN
    SELECT CAST(DATE(n.updateTime) AS datetime) AS newsDay, COUNT(*) AS newsCount
    FROM news n
    WHERE n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId
        AND n.updateTime >= searchTimeBegin AND n.updateTime < searchTimeEnd
        AND NewsInSearchScope(n.bigClassId, bigClassId, NewSearchbigClassId)
    GROUP BY DATE(n.updateTime) ORDER BY DATE(n.updateTime);
END //

-- 搜索栏目选项: the column choices of a search (or calendar) column
CREATE OR REPLACE PROCEDURE GetsearchOptions(bigClassId int)
BEGIN
    SELECT o.pkId, o.bigClassId, o.OptionsName, o.OptionsValue FROM searchOptions o WHERE o.bigClassId = bigClassId;
END //

DELIMITER ;
