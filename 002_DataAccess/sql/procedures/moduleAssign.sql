-- moduleAssign: the menus (channels and columns) an editor is given, with the privilegeSet text
-- ("canAdd=1|canEdit=1|...") that PurviewUtility reads. The rows are read with the menu's id third
-- (row[2]), the ordinal that ModifyData.moduleAssign passes back as @moduleId.
DELIMITER //

-- The editor's menu (Module/menuout): the menus assigned to the user that the user's grade sees.
CREATE PROCEDURE GetMenuAssign(IN gradeId INT, IN userId INT)
BEGIN
    SELECT m.*, mo.name AS mode
    FROM menu m JOIN moduleAssign a ON a.menuId = m.pkId AND a.usersId = userId
        LEFT JOIN mode mo ON mo.pkId = m.modeId
    WHERE m.gradeId <= gradeId
    ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetMenuAssignAndParentId(IN gradeId INT, IN parentId INT, IN userId INT)
BEGIN
    SELECT m.*, mo.name AS mode
    FROM menu m JOIN moduleAssign a ON a.menuId = m.pkId AND a.usersId = userId
        LEFT JOIN mode mo ON mo.pkId = m.modeId
    WHERE m.parentId = parentId AND m.gradeId <= gradeId
    ORDER BY m.ordering, m.pkId;
END //

-- area: administrators grant rights (admin1): @moduleId is the menu given; it is kept as menuId too,
-- which the editors' menus read.
CREATE PROCEDURE InsertModuleAssign(IN pkId INT, IN usersId INT, IN moduleId INT, IN privilegeSet VARCHAR(1000))
BEGIN
    INSERT INTO moduleAssign (usersId, moduleId, menuId, privilegeSet) VALUES (usersId, moduleId, moduleId, privilegeSet);
END //

CREATE PROCEDURE UpDateModuleAssign(IN pkId INT, IN usersId INT, IN moduleId INT, IN privilegeSet VARCHAR(1000))
BEGIN
    UPDATE moduleAssign a SET a.usersId = usersId, a.moduleId = moduleId, a.menuId = moduleId, a.privilegeSet = privilegeSet
    WHERE a.pkId = pkId;
END //

CREATE PROCEDURE DeleteModuleAssign(IN usersId INT, IN ModuleId INT)
BEGIN
    DELETE FROM moduleAssign WHERE moduleAssign.usersId = usersId AND moduleAssign.menuId = ModuleId;
END //

-- The menus an administrator may hand out: every menu (Accredit) or those of the administrator's scope.
CREATE PROCEDURE GetAccredit()
BEGIN
    SELECT m.pkId, m.name, m.parentId AS ParentId, m.modeId FROM menu m ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetAccreditByAdminId(IN adminId INT)
BEGIN
    SELECT m.pkId, m.name, m.parentId AS ParentId, m.modeId
    FROM menu m JOIN adminAssign a ON a.menuId = m.pkId AND a.adminId = adminId
    ORDER BY m.ordering, m.pkId;
END //

-- Each right once, with its values and their names (Admin/ImportUserPrivilege.aspx names the values).
CREATE PROCEDURE GetPrivilege()
BEGIN
    SELECT p.privilegeName AS name, MIN(p.nameRemark) AS nameRemark, MIN(p.accreditValue) AS accreditValue,
        MIN(p.accreditRemark) AS accreditRemark
    FROM templatePrivilegeSet p GROUP BY p.privilegeName ORDER BY MIN(p.pkId);
END //

DELIMITER ;

-- Whether the user manages a column (the message board and Q&A pages): his assignments of the column's menus.
DELIMITER //

CREATE PROCEDURE GetModuleAssignByusersIdAndBigClassId(IN usersId INT, IN bigClassId INT)
BEGIN
    SELECT a.* FROM moduleAssign a JOIN menu m ON m.pkId = a.menuId
    WHERE a.usersId = usersId AND m.bigClassId = bigClassId;
END //

DELIMITER ;
