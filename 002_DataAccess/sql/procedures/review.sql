-- 评论 (Module/itemReview on an article, Module/discussReview on a discussion topic): the comments a
-- visitor writes and the passed ones shown under the article.
DELIMITER //

CREATE PROCEDURE InsertReview(IN pkId INT, IN newsId INT, IN name VARCHAR(100), IN content LONGTEXT, IN title VARCHAR(100),
    IN updateTime DATETIME, IN ipAddress VARCHAR(100), IN gradeId INT, IN passed INT, IN userPhoto VARCHAR(100))
BEGIN
    INSERT INTO review (newsId, name, `content`, title, updateTime, ipAddress, gradeId, passed, userPhoto)
    VALUES (newsId, name, content, title, updateTime, ipAddress, gradeId, passed, IFNULL(userPhoto, ''));
END //

-- the passed comments of an article a visitor of this grade may read, oldest first
CREATE PROCEDURE GetReviewByNewsIdAndPassed(IN NewsId INT, IN gradeId INT)
BEGIN
    SELECT r.pkId, r.newsId, r.name, r.`content`, r.title, r.updateTime, r.ipAddress, r.gradeId, r.passed, r.userPhoto
    FROM review r WHERE r.newsId = NewsId AND r.passed = 1 AND r.gradeId <= gradeId
    ORDER BY r.updateTime, r.pkId;
END //

-- a page of the comments of a discussion topic; searchStr is the condition Module/discussReview writes
-- (" newsId = N and gradeId <= 1 and passed = 1 ")
CREATE PROCEDURE GetTopicReviewByNewsId(IN searchStr VARCHAR(500), IN pageIndex INT, IN pageSize INT,
    OUT recordCount INT, OUT pageCount INT)
BEGIN
    SET @topicReviewCount = 0;
    SET @topicReviewSql = CONCAT('SELECT COUNT(*) INTO @topicReviewCount FROM review WHERE ', searchStr);
    PREPARE s FROM @topicReviewSql; EXECUTE s; DEALLOCATE PREPARE s;
    SET recordCount = @topicReviewCount;
    SET pageCount = IF(pageSize > 0, CEILING(recordCount / pageSize), 0);
    SET @topicReviewSql = CONCAT('SELECT pkId, newsId, name, content, title, updateTime, ipAddress, gradeId, passed, userPhoto ',
        'FROM review WHERE ', searchStr, ' ORDER BY updateTime, pkId LIMIT ',
        (GREATEST(pageIndex, 1) - 1) * pageSize, ', ', pageSize);
    PREPARE s FROM @topicReviewSql; EXECUTE s; DEALLOCATE PREPARE s;
END //

DELIMITER ;

-- area: editors publish — an article's comments as its editor moderates them (User/manageReview.aspx)
DELIMITER //

CREATE PROCEDURE GetReviewByNewsId(IN NewsId INT, IN gradeId INT)
BEGIN
    SELECT r.* FROM review r WHERE r.newsId = NewsId AND r.gradeId <= gradeId ORDER BY r.updateTime DESC, r.pkId DESC;
END //

CREATE PROCEDURE GetReviewByPkId(IN pkId INT, IN gradeId INT)
BEGIN
    SELECT r.* FROM review r WHERE r.pkId = pkId AND r.gradeId <= gradeId;
END //

CREATE PROCEDURE UpDateReview(IN pkId INT, IN newsId INT, IN name VARCHAR(100), IN content LONGTEXT, IN title VARCHAR(100),
    IN updateTime DATETIME, IN ipAddress VARCHAR(100), IN gradeId INT, IN passed INT, IN userPhoto VARCHAR(100))
BEGIN
    UPDATE review r SET r.newsId = newsId, r.name = name, r.`content` = content, r.title = title, r.updateTime = updateTime,
        r.ipAddress = ipAddress, r.gradeId = gradeId, r.passed = passed, r.userPhoto = IFNULL(userPhoto, '')
    WHERE r.pkId = pkId;
END //

CREATE PROCEDURE DeleteReview(IN pkId INT)
BEGIN
    DELETE FROM review WHERE review.pkId = pkId;
END //

DELIMITER ;
