-- 页面布局模板 (layoutTemplate): how many columns (menu rows) use a template; Admin/
-- managerPageLayoutTemplate deletes none that is used.
DELIMITER //

CREATE PROCEDURE QueryLayoutTemplateUsedCount(IN LayoutTemplateId INT, OUT `count` INT)
BEGIN
    SELECT COUNT(*) INTO `count` FROM menu m WHERE m.layoutTemplateId = LayoutTemplateId;
END //

DELIMITER ;
