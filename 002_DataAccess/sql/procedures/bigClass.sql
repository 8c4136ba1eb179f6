-- bigClass: 栏目 (a column: a module template with its name and settings).
DELIMITER //

-- code is the module's template code (the editor's menu links to user/manage<code>.aspx).
CREATE PROCEDURE GetBigClassByPkId(IN pkId INT)
BEGIN
    SELECT b.*, t.name AS template, t.code, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    WHERE b.pkId = pkId;
END //

DELIMITER ;
