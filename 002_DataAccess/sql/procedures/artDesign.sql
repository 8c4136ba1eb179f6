-- 图文编辑 (artDesign): the box a column is drawn in on a channel page, one row a menu; the
-- templates of such boxes (artDesignTemplate) for the more and article pages
DELIMITER //

CREATE PROCEDURE GetArtDesignByMenuId(IN menuId INT)
BEGIN
    SELECT a.* FROM artDesign a WHERE a.menuId = menuId;
END //

CREATE PROCEDURE GetArtDesignTemplateByPkId(IN pkId INT)
BEGIN
    SELECT a.* FROM artDesignTemplate a WHERE a.pkId = pkId;
END //

DELIMITER ;
