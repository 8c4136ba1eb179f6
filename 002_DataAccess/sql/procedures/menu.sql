-- 菜单：a menu row is seen by visitors whose grade is at least its gradeId and whose gateId
-- (the gate they may not see) differs from its gate; mode and grade are the joined names.
DELIMITER //

CREATE PROCEDURE GetMenu(IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.*, mo.name AS mode, g.name AS grade
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId LEFT JOIN grade g ON g.pkId = m.gradeId
    WHERE m.gradeId <= gradeId AND m.gate <> gateId
    ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetMenuByPkId(IN pkId INT, IN gradeId INT)
BEGIN
    SELECT m.*, mo.name AS mode, g.name AS grade
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId LEFT JOIN grade g ON g.pkId = m.gradeId
    WHERE m.pkId = pkId AND m.gradeId <= gradeId;
END //

CREATE PROCEDURE GetMenuByParentId(IN parentId INT, IN gradeId INT)
BEGIN
    SELECT m.*, mo.name AS mode
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId
    WHERE m.parentId = parentId AND m.gradeId <= gradeId
    ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetMenuByParentIdAndGradeIdAndGate(IN parentId INT, IN gradeId INT, IN gate INT)
BEGIN
    SELECT m.*, mo.name AS mode
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId
    WHERE m.parentId = parentId AND m.gradeId <= gradeId AND m.gate <> gate
    ORDER BY m.ordering, m.pkId;
END //

-- the columns placed on a channel page, with the code of their module (bigClass -> template)
CREATE PROCEDURE GetShowItem(IN parentId INT, IN gradeId INT, IN gateId INT)
BEGIN
    SELECT m.*, t.code
    FROM menu m LEFT JOIN bigClass b ON b.pkId = m.bigClassId LEFT JOIN template t ON t.pkId = b.templateId
    WHERE m.parentId = parentId AND m.gradeId <= gradeId AND m.gate <> gateId;
END //

CREATE PROCEDURE GetMenuSetByPkId(IN pkId INT)
BEGIN
    SELECT s.* FROM menuSet s WHERE s.pkId = pkId;
END //

-- the module template of a column's menu (UserPageBase.authorizationUser, PurviewUtility)
-- the menus of a column: navigate 1 marks the one whose path the more and article pages show
CREATE PROCEDURE GetMenuByBigClassidAndNavigate(IN bigClassId INT, IN navigate INT)
BEGIN
    SELECT m.* FROM menu m WHERE m.bigClassId = bigClassId AND m.navigate = navigate ORDER BY m.pkId;
END //

CREATE PROCEDURE GetMenuByBigClassidAndLayouttemplateid(IN bigClassId INT, IN layouttemplateid INT)
BEGIN
    SELECT m.* FROM menu m WHERE m.bigClassId = bigClassId AND m.layoutTemplateId = layouttemplateid ORDER BY m.pkId;
END //

DELIMITER ;
