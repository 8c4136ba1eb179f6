-- 投稿：a visitor reads a contribution (ShowContribute.aspx, User/ShwContribute.aspx) or its audit remark
DELIMITER //

CREATE PROCEDURE GetContributeByPkId(IN pkId INT)
BEGIN
    SELECT c.* FROM contribute c WHERE c.pkId = pkId;
END //

DELIMITER ;
