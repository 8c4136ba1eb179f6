-- 页面布局模板 and 库模板
DELIMITER //

CREATE PROCEDURE GetLayoutTemplateByPkId(IN pkId INT)
BEGIN
    SELECT l.* FROM layoutTemplate l WHERE l.pkId = pkId;
END //

CREATE PROCEDURE GetLibrariesTemplateByPkId(IN pkId INT)
BEGIN
    SELECT l.* FROM librariesTemplate l WHERE l.pkId = pkId;
END //

DELIMITER ;
