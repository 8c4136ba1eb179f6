-- area: editors publish — the lists and lookups every editor page reads (grades, specials,
-- departments, templates of a column, rights of an editor on a column, the operation log).
DELIMITER //

CREATE PROCEDURE GetGrade()
BEGIN
    SELECT g.pkId, g.name FROM grade g ORDER BY g.pkId;
END //

CREATE PROCEDURE GetSpecial()
BEGIN
    SELECT s.pkId, s.name FROM special s ORDER BY s.pkId;
END //

CREATE PROCEDURE GetLayoutTemplate()
BEGIN
    SELECT l.* FROM layoutTemplate l ORDER BY l.pkId;
END //

CREATE PROCEDURE GetTemplate()
BEGIN
    SELECT t.* FROM template t ORDER BY t.pkId;
END //

-- the module (template) of the column a menu shows
CREATE PROCEDURE GetTemplateByMenuId(IN menuId INT)
BEGIN
    SELECT t.pkId AS templateId, t.name AS templateName, t.code AS templateCode, b.pkId AS bigClassId, m.name AS menuName
    FROM menu m JOIN bigClass b ON b.pkId = m.bigClassId JOIN template t ON t.pkId = b.templateId
    WHERE m.pkId = menuId;
END //

-- the menus that show a column
CREATE PROCEDURE GetMenuByBigClassId(IN bigClassId INT)
BEGIN
    SELECT m.* FROM menu m WHERE m.bigClassId = bigClassId ORDER BY m.pkId;
END //

CREATE PROCEDURE GetMenuAndGate(IN gradeId INT, IN gate INT)
BEGIN
    SELECT m.* FROM menu m WHERE m.gradeId <= gradeId AND m.gate <> gate ORDER BY m.ordering, m.pkId;
END //

-- the rights names of each module: itemChinese names the values of the list pages' state drop-downs
CREATE PROCEDURE GetTemplatePrivilegeSet()
BEGIN
    SELECT p.* FROM templatePrivilegeSet p ORDER BY p.templateId, p.pkId;
END //

-- the columns assigned to an editor, with their rights (privilegeSet "canAdd=1|canEdit=1|...")
-- The menu's id third: Admin/accredit and quickAccredit fill row["menuId"] of a new row and
-- ModifyData.moduleAssign passes row[2] as @moduleId.
CREATE PROCEDURE GetModuleAssignByusersId(IN usersId INT)
BEGIN
    SELECT a.pkId, a.usersId, a.menuId, a.privilegeSet, m.parentId AS ParentId, m.name, m.modeId
    FROM moduleAssign a JOIN menu m ON m.pkId = a.menuId
    WHERE a.usersId = usersId ORDER BY a.pkId;
END //

CREATE PROCEDURE GetModuleAssignByusersIdAndMenuId(IN usersId INT, IN menuId INT)
BEGIN
    SELECT a.* FROM moduleAssign a WHERE a.usersId = usersId AND a.menuId = menuId;
END //

CREATE PROCEDURE GetOperationLogByPkId(IN pkId INT)
BEGIN
    SELECT o.pkId, o.operation, o.operationUserName, o.operationIp, o.operationTime, o.remark, o.`type`, o.operationResult
    FROM operationLog o WHERE o.pkId = pkId;
END //

CREATE PROCEDURE InsertOperationLog(IN pkId INT, IN operation VARCHAR(255), IN operationUserName VARCHAR(100),
    IN operationIp VARCHAR(100), IN operationTime DATETIME, IN remark LONGTEXT, IN `type` INT, IN operationResult VARCHAR(100))
BEGIN
    INSERT INTO operationLog (operation, operationUserName, operationIp, operationTime, remark, `type`, operationResult)
    VALUES (operation, operationUserName, operationIp, operationTime, remark, `type`, operationResult);
END //


-- the columns of a module that an editor may copy an item into (his assigned menus)
CREATE PROCEDURE GetDuplicateBigClassByUserIdAndTemplateId(IN userId INT, IN templateId INT)
BEGIN
    SELECT DISTINCT b.pkId, b.name, b.templateId
    FROM moduleAssign a JOIN menu m ON m.pkId = a.menuId JOIN bigClass b ON b.pkId = m.bigClassId
    WHERE a.usersId = userId AND b.templateId = templateId;
END //

DELIMITER ;
