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

-- the library (HTML snippet) templates (Admin/managerLibrariesTemplate.aspx, addlibrariesTemplate.aspx)
CREATE PROCEDURE GetLibrariesTemplate()
BEGIN
    SELECT l.* FROM librariesTemplate l ORDER BY l.pkId;
END //

CREATE PROCEDURE GetLibrariesTemplateByAdminId(IN adminId INT)
BEGIN
    SELECT l.* FROM librariesTemplate l WHERE l.adminId = adminId OR l.isSystem = 1 ORDER BY l.pkId;
END //

CREATE PROCEDURE InsertlibrariesTemplate(IN pkId INT, IN name VARCHAR(100), IN library MEDIUMTEXT, IN adminId INT)
BEGIN
    INSERT INTO librariesTemplate (name, library, adminId, isSystem) VALUES (name, library, adminId, 0);
END //

CREATE PROCEDURE UpDatelibrariesTemplate(IN pkId INT, IN name VARCHAR(100), IN library MEDIUMTEXT, IN adminId INT)
BEGIN
    UPDATE librariesTemplate l SET l.name = name, l.library = library, l.adminId = adminId WHERE l.pkId = pkId;
END //

CREATE PROCEDURE DeleteLibrariesTemplate(IN pkId INT)
BEGIN
    DELETE FROM librariesTemplate WHERE librariesTemplate.pkId = pkId;
END //

-- the more page of a column: the layout of the column's menu
CREATE PROCEDURE GetLayoutTemplateByBigClassId(IN bigClassId INT)
BEGIN
    SELECT l.pkId FROM layoutTemplate l JOIN menu m ON m.layoutTemplateId = l.pkId
    WHERE m.bigClassId = bigClassId ORDER BY m.pkId LIMIT 1;
END //

-- the article (news page) layouts, type 0; CommonService gives a posted article the first
CREATE PROCEDURE GetNewsLayoutTemplate()
BEGIN
    SELECT l.pkId, l.name FROM layoutTemplate l WHERE l.layoutTemplateType = 0 ORDER BY l.pkId;
END //

DELIMITER ;
