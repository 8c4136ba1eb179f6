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

-- the more page of a column: the layout of the column's menu
CREATE PROCEDURE GetLayoutTemplateByBigClassId(IN bigClassId INT)
BEGIN
    SELECT l.pkId FROM layoutTemplate l JOIN menu m ON m.layoutTemplateId = l.pkId
    WHERE m.bigClassId = bigClassId ORDER BY m.pkId LIMIT 1;
END //

DELIMITER ;
