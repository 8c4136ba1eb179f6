-- 页面布局模板 (layoutTemplate): how many columns (menu rows) use a template; Admin/
-- managerPageLayoutTemplate deletes none that is used.
DELIMITER //

CREATE PROCEDURE QueryLayoutTemplateUsedCount(IN LayoutTemplateId INT, OUT `count` INT)
BEGIN
    SELECT COUNT(*) INTO `count` FROM menu m WHERE m.layoutTemplateId = LayoutTemplateId;
END //

CREATE PROCEDURE GetLayoutTemplateByAdminId(IN adminId INT)
BEGIN
    SELECT l.* FROM layoutTemplate l WHERE l.adminId = adminId OR l.isSystem = 1 ORDER BY l.pkId;
END //

CREATE PROCEDURE GetLayoutTemplateByName(IN name VARCHAR(250), IN `type` INT)
BEGIN
    SELECT l.pkId FROM layoutTemplate l WHERE l.name = name AND l.layoutTemplateType = `type`;
END //

-- the layout of a channel page: its regions (itemName) and how many column regions it has
CREATE PROCEDURE GetLayoutTemplateByMenuId(IN menuId INT)
BEGIN
    SELECT l.* FROM layoutTemplate l JOIN menu m ON m.layoutTemplateId = l.pkId WHERE m.pkId = menuId;
END //

CREATE PROCEDURE InsertlayoutTemplate(OUT pkId INT, IN name VARCHAR(100), IN template MEDIUMTEXT, IN simple MEDIUMTEXT,
    IN itemNum INT, IN itemName VARCHAR(8000), IN isArtDesign INT, IN layoutTemplateType INT, IN adminId INT, IN bgpic VARCHAR(100))
BEGIN
    INSERT INTO layoutTemplate (name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
    VALUES (name, template, IFNULL(simple, ''), itemNum, itemName, isArtDesign, layoutTemplateType, 0, adminId, IFNULL(bgpic, ''));
    SET pkId = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpDatelayoutTemplate(IN pkId INT, IN name VARCHAR(100), IN template MEDIUMTEXT, IN simple MEDIUMTEXT,
    IN itemNum INT, IN itemName VARCHAR(8000), IN isArtDesign INT, IN layoutTemplateType INT, IN adminId INT, IN bgpic VARCHAR(100))
BEGIN
    UPDATE layoutTemplate l SET l.name = name, l.template = template, l.simple = IFNULL(simple, ''), l.itemNum = itemNum,
        l.itemName = itemName, l.isArtDesign = isArtDesign, l.layoutTemplateType = layoutTemplateType, l.adminId = adminId,
        l.bgpic = IFNULL(bgpic, '')
    WHERE l.pkId = pkId;
END //

CREATE PROCEDURE DeleteLayoutTemplate(IN pkId INT)
BEGIN
    DELETE FROM layoutTemplate WHERE layoutTemplate.pkId = pkId;
END //

DELIMITER ;
