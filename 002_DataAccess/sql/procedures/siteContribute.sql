-- 网站投稿：contributions that sub-sites send through Service/Contribute.asmx, their target columns,
-- and the audit remark a sub-site reads (User/viewSiteAuditRemark.aspx)
DELIMITER //

CREATE PROCEDURE GetSiteContributeByPkId(IN pkId INT)
BEGIN
    SELECT s.* FROM siteContribute s WHERE s.pkId = pkId;
END //

CREATE PROCEDURE GetSiteContributeClass()
BEGIN
    SELECT s.pkId, s.bigClassId, b.name
    FROM siteContributeClass s JOIN bigClass b ON b.pkId = s.bigClassId
    ORDER BY s.pkId;
END //

CREATE PROCEDURE InsertSiteContribute(IN pkId INT, IN intactTitle VARCHAR(100), IN Author VARCHAR(100),
    IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100),
    IN pageType INT, IN autoPageCharNum INT, IN content LONGTEXT, IN updateTime DATETIME, IN state INT,
    IN bigClassId INT, IN updateIp VARCHAR(100), IN auditRemark LONGTEXT, IN userName VARCHAR(100),
    IN newsId INT, IN originalNewsId INT)
BEGIN
    INSERT INTO siteContribute (intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType,
        autoPageCharNum, content, updateTime, state, bigClassId, updateIp, auditRemark, userName, newsId, originalNewsId)
    VALUES (intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType,
        autoPageCharNum, content, updateTime, state, bigClassId, updateIp, auditRemark, userName, newsId, originalNewsId);
END //

CREATE PROCEDURE UpdateSiteContribute(IN pkId INT, IN intactTitle VARCHAR(100), IN Author VARCHAR(100),
    IN AuthorMail VARCHAR(100), IN CopyFrom VARCHAR(100), IN copyFromLink VARCHAR(100), IN about VARCHAR(100),
    IN pageType INT, IN autoPageCharNum INT, IN content LONGTEXT, IN updateTime DATETIME, IN state INT,
    IN bigClassId INT, IN updateIp VARCHAR(100), IN auditRemark LONGTEXT, IN userName VARCHAR(100),
    IN newsId INT, IN originalNewsId INT)
BEGIN
    UPDATE siteContribute s SET s.intactTitle = intactTitle, s.Author = Author, s.AuthorMail = AuthorMail,
        s.CopyFrom = CopyFrom, s.copyFromLink = copyFromLink, s.about = about, s.pageType = pageType,
        s.autoPageCharNum = autoPageCharNum, s.content = content, s.updateTime = updateTime, s.state = state,
        s.bigClassId = bigClassId, s.updateIp = updateIp, s.auditRemark = auditRemark, s.userName = userName,
        s.newsId = newsId, s.originalNewsId = originalNewsId
    WHERE s.pkId = pkId;
END //

-- One page of the sub-site contributions in a state (0 未审核, 1 审核通过, 2 审核未通过), newest first.
CREATE PROCEDURE GetSiteContributeByState(IN currentPage INT, IN pageSize INT, IN state INT, OUT recordCount INT)
BEGIN
    DECLARE skip INT DEFAULT (currentPage - 1) * pageSize;
    SELECT COUNT(*) INTO recordCount FROM siteContribute s WHERE s.state = state;
    SELECT s.* FROM siteContribute s WHERE s.state = state
    ORDER BY s.updateTime DESC, s.pkId DESC LIMIT skip, pageSize;
END //

DELIMITER ;
