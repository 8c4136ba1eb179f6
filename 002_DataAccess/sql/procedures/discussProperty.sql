-- 讨论属性 (discussProperty): the settings of a discussion topic (Module/discussReview).
DELIMITER //

-- 讨论属性: whether a discussion topic takes comments from members only and whether they wait for audit
CREATE PROCEDURE GetdiscussPropertyByPkId(IN pkId INT)
BEGIN
    SELECT d.pkId, d.discussId, d.mustLogin AS mustlogin, d.mustCheckPass FROM discussProperty d WHERE d.discussId = pkId;
END //

DELIMITER ;
