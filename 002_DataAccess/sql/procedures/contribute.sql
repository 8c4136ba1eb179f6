-- 投稿：contributions of editors (contribute), the columns a contribution column sends to
-- (contributeClass), the remarks an auditor picks from (contributePostil).
-- States: 0 待审核 (added by an auditor), 1 审核通过, 2 待审 (sent by a contributor), 3 退稿,
-- 4 锁定退稿, 5 未投稿 (saved, not yet sent). A page lists newest first.
DELIMITER //

CREATE PROCEDURE GetContributeByPkId(IN pkId INT)
BEGIN
    SELECT c.* FROM contribute c WHERE c.pkId = pkId;
END //

CREATE PROCEDURE InsertContribute(IN pkId INT, IN intactTitle VARCHAR(100), IN Author VARCHAR(100),
    IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100),
    IN pageType INT, IN autoPageCharNum INT, IN content LONGTEXT, IN userId INT, IN updateTime DATETIME,
    IN state INT, IN MenuId INT, IN bigClassId INT, IN updateIp VARCHAR(100), IN contributeId INT,
    IN auditRemark LONGTEXT, IN newsId INT)
BEGIN
    INSERT INTO contribute (intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType,
        autoPageCharNum, content, userId, updateTime, state, MenuId, bigClassId, updateIp, contributeId,
        auditRemark, newsId)
    VALUES (intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType, autoPageCharNum,
        content, userId, updateTime, state, MenuId, bigClassId, updateIp, contributeId,
        IFNULL(auditRemark, ''), IFNULL(newsId, 0));
END //

CREATE PROCEDURE UpdateContribute(IN pkId INT, IN intactTitle VARCHAR(100), IN Author VARCHAR(100),
    IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100),
    IN pageType INT, IN autoPageCharNum INT, IN content LONGTEXT, IN userId INT, IN updateTime DATETIME,
    IN state INT, IN MenuId INT, IN bigClassId INT, IN updateIp VARCHAR(100), IN contributeId INT,
    IN auditRemark LONGTEXT, IN newsId INT)
BEGIN
    UPDATE contribute c SET c.intactTitle = intactTitle, c.Author = Author, c.AuthorMail = AuthorMail,
        c.CopyFrom = CopyFrom, c.copyFromLink = copyFromLink, c.about = about, c.pageType = pageType,
        c.autoPageCharNum = autoPageCharNum, c.content = content, c.userId = userId,
        c.updateTime = updateTime, c.state = state, c.MenuId = MenuId, c.bigClassId = bigClassId,
        c.updateIp = updateIp, c.contributeId = contributeId, c.auditRemark = IFNULL(auditRemark, ''),
        c.newsId = IFNULL(newsId, 0)
    WHERE c.pkId = pkId;
END //

CREATE PROCEDURE DeleteContribute(IN pkId INT)
BEGIN
    DELETE FROM contribute WHERE contribute.pkId = pkId;
END //

-- One page of the contributions of a contribution column: all of them (for its auditors) or one
-- user's, in every state or one; ForAudit: those waiting (0 and 2).
CREATE PROCEDURE GetContributeByMenuIdAndBigClassId(IN menuId INT, IN currentPage INT, IN pageSize INT,
    IN bigClassId INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c WHERE c.MenuId = menuId AND c.bigClassId = bigClassId;
    SELECT c.* FROM contribute c WHERE c.MenuId = menuId AND c.bigClassId = bigClassId
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetContributeByMenuIdAndBigClassIdAndState(IN menuId INT, IN currentPage INT, IN pageSize INT,
    IN bigClassId INT, IN state INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.state = state;
    SELECT c.* FROM contribute c WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.state = state
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetContributeByMenuIdAndBigClassIdForAudit(IN menuId INT, IN currentPage INT, IN pageSize INT,
    IN bigClassId INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.state IN (0, 2);
    SELECT c.* FROM contribute c WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.state IN (0, 2)
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetContributeByMenuIdAndBigClassIdAndUserId(IN menuId INT, IN currentPage INT, IN pageSize INT,
    IN bigClassId INT, IN userId INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId;
    SELECT c.* FROM contribute c WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetContributeByMenuIdAndBigClassIdAndUserIdAndState(IN menuId INT, IN currentPage INT,
    IN pageSize INT, IN bigClassId INT, IN userId INT, IN state INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId AND c.state = state;
    SELECT c.* FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId AND c.state = state
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

CREATE PROCEDURE GetContributeByMenuIdAndBigClassIdAndUserIdForAudit(IN menuId INT, IN currentPage INT,
    IN pageSize INT, IN bigClassId INT, IN userId INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId AND c.state IN (0, 2);
    SELECT c.* FROM contribute c
    WHERE c.MenuId = menuId AND c.bigClassId = bigClassId AND c.userId = userId AND c.state IN (0, 2)
    ORDER BY c.updateTime DESC, c.pkId DESC LIMIT skip, pageSize;
END //

-- The columns a contribution column (its menu pkId) sends to, by name.
CREATE PROCEDURE GetMenuByContributeId(IN contributeId INT, IN gradeId INT)
BEGIN
    SELECT cc.pkId, cc.bigClassId, b.name FROM contributeClass cc JOIN bigClass b ON b.pkId = cc.bigClassId
    WHERE cc.contributeClassId = contributeId ORDER BY cc.pkId;
END //

CREATE PROCEDURE GetContributePostil()
BEGIN
    SELECT p.* FROM contributePostil p ORDER BY p.pkId;
END //

-- The published contributions (the news an audit made of them, contribute.newsId) for the visitors'
-- modules: the latest of all (最新投稿), and one contributor's (moreInfo's unitId, a users pkId).
CREATE PROCEDURE GetContributesByPassed(IN pageIndex INT, IN pageSize INT, IN gradeId INT, IN gateId INT,
    IN passed INT, OUT recordCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM news n JOIN contribute c ON c.newsId = n.pkId
    WHERE n.passed = passed AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0;
    SELECT n.*, IFNULL(d.name, '') AS department, IFNULL(b.name, '') AS bigClassName
    FROM news n JOIN contribute c ON c.newsId = n.pkId LEFT JOIN department d ON d.pkId = n.departmentId
        LEFT JOIN bigClass b ON b.pkId = n.bigClassId
    WHERE n.passed = passed AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetContributesByUserId(IN pageIndex INT, IN pageSize INT, IN gradeId INT, IN gateId INT,
    IN userId INT, OUT recordCount INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM news n JOIN contribute c ON c.newsId = n.pkId
    WHERE c.userId = userId AND n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0;
    SELECT n.*, IFNULL(d.name, '') AS department
    FROM news n JOIN contribute c ON c.newsId = n.pkId LEFT JOIN department d ON d.pkId = n.departmentId
    WHERE c.userId = userId AND n.passed = 1 AND n.gradeId <= gradeId AND n.gate <> gateId AND IFNULL(n.validDays, -1) <> 0
    ORDER BY n.updateTime DESC, n.pkId DESC LIMIT skipRows, pageSize;
END //

-- The contributors' units (a users row: its company, else its full name) with the contributions they
-- sent (every state but 5 未投稿) and those passed (1, 采用); contributeSortType 0 ranks by the first,
-- 1 by the second. ByStatTime: those sent in [beginTime, endTime); ByPage: all.
CREATE PROCEDURE GetContributeByStatTime(IN beginTime DATETIME, IN endTime DATETIME, IN pageIndex INT,
    IN pageSize INT, OUT recordCount INT, IN contributeSortType INT)
BEGIN
    DECLARE skipRows INT DEFAULT (GREATEST(IFNULL(pageIndex, 1), 1) - 1) * pageSize;
    SELECT COUNT(DISTINCT c.userId) INTO recordCount FROM contribute c
    WHERE c.state <> 5 AND c.updateTime >= beginTime AND c.updateTime < endTime;
    SELECT c.userId AS unitId, IFNULL(NULLIF(u.company, ''), u.fullName) AS unitName,
        COUNT(*) AS contributeCount, SUM(c.state = 1) AS adoptCount
    FROM contribute c LEFT JOIN users u ON u.pkId = c.userId
    WHERE c.state <> 5 AND c.updateTime >= beginTime AND c.updateTime < endTime
    GROUP BY c.userId, u.company, u.fullName
    ORDER BY IF(contributeSortType = 1, SUM(c.state = 1), COUNT(*)) DESC, c.userId LIMIT skipRows, pageSize;
END //

CREATE PROCEDURE GetContributesByPage(IN pageIndex INT, IN pageSize INT, IN contributeSortType INT,
    OUT recordCount INT)
BEGIN
    CALL GetContributeByStatTime('1000-01-01', '9999-12-31', pageIndex, pageSize, recordCount, contributeSortType);
END //

DELIMITER ;
