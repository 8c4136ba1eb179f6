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

DELIMITER ;
