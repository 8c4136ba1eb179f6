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

DELIMITER ;

-- Whether the user manages a column (the message board and Q&A pages): his assignments of the column's menus.
DELIMITER //

CREATE PROCEDURE GetModuleAssignByusersIdAndBigClassId(IN usersId INT, IN bigClassId INT)
BEGIN
    SELECT a.* FROM moduleAssign a JOIN menu m ON m.pkId = a.menuId
    WHERE a.usersId = usersId AND m.bigClassId = bigClassId;
END //

DELIMITER ;
