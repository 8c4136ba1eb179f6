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
