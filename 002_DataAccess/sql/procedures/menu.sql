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

-- the menu styles (Admin/menuSet.aspx, the picker privilioItemMenu.aspx); the manager rewrites
-- columns 2 and 3 (the pictures) for display
CREATE PROCEDURE GetMenuSet()
BEGIN
    SELECT s.* FROM menuSet s ORDER BY s.pkId;
END //

CREATE PROCEDURE GetMenuSetByAdminId(IN AdminId INT)
BEGIN
    SELECT s.* FROM menuSet s WHERE s.adminId = AdminId OR s.isSystem = 1 ORDER BY s.pkId;
END //

CREATE PROCEDURE InsertMenuSet(IN pkId INT, IN name VARCHAR(100), IN bgPic VARCHAR(100), IN backGroundPic VARCHAR(100), IN width INT, IN effect
    VARCHAR(100), IN BackgroundColor VARCHAR(100), IN SelectedColor VARCHAR(100), IN OuterHighlightColor
    VARCHAR(100), IN InnerShadowColor VARCHAR(100), IN InnerHighlightColor VARCHAR(100), IN OuterShadowColor
    VARCHAR(100), IN SelectedTextColor VARCHAR(100), IN fontSize VARCHAR(100), IN fontColor VARCHAR(100), IN
    direction VARCHAR(100), IN menuDirection VARCHAR(100), IN itemBgPic VARCHAR(100), IN itemIconWidth INT, IN
    itemIconHeight INT, IN itemIconRightWidth INT, IN PaddingLeft INT, IN DividerHeight INT, IN DividerColor
    VARCHAR(100), IN DividerImageAlignment VARCHAR(100), IN MenuShow INT, IN adminId INT, IN rowNum INT, IN
    fontWeight VARCHAR(100), IN subMenuFontSize VARCHAR(100))
BEGIN
    INSERT INTO menuSet (name, BgPic, backGroundPic, width, Effect, BackgroundColor, SelectedColor, OuterHighlightColor,
        InnerShadowColor, InnerHighlightColor, OuterShadowColor, SelectedTextColor, fontSize, fontColor,
        Direction, menuDirection, itemBgPic, itemIconWidth, itemIconHeight, itemIconRightWidth, PaddingLeft,
        DividerHeight, DividerColor, DividerImageAlignment, MenuShow, adminId, rowNum, fontWeight,
        subMenuFontSize, isSystem)
    VALUES (IFNULL(name, ''), IFNULL(bgPic, ''), IFNULL(backGroundPic, ''), IFNULL(width, 0), IFNULL(effect,
        ''), IFNULL(BackgroundColor, ''), IFNULL(SelectedColor, ''), IFNULL(OuterHighlightColor, ''),
        IFNULL(InnerShadowColor, ''), IFNULL(InnerHighlightColor, ''), IFNULL(OuterShadowColor, ''),
        IFNULL(SelectedTextColor, ''), IFNULL(fontSize, ''), IFNULL(fontColor, ''), IFNULL(direction, ''),
        IFNULL(menuDirection, ''), IFNULL(itemBgPic, ''), IFNULL(itemIconWidth, 0), IFNULL(itemIconHeight,
        0), IFNULL(itemIconRightWidth, 0), IFNULL(PaddingLeft, 0), IFNULL(DividerHeight, 0),
        IFNULL(DividerColor, ''), IFNULL(DividerImageAlignment, ''), IFNULL(MenuShow, 0), IFNULL(adminId,
        0), IFNULL(rowNum, 0), IFNULL(fontWeight, ''), IFNULL(subMenuFontSize, ''), 0);
END //

CREATE PROCEDURE UpDateMenuSet(IN pkId INT, IN name VARCHAR(100), IN bgPic VARCHAR(100), IN backGroundPic VARCHAR(100), IN width INT, IN effect
    VARCHAR(100), IN BackgroundColor VARCHAR(100), IN SelectedColor VARCHAR(100), IN OuterHighlightColor
    VARCHAR(100), IN InnerShadowColor VARCHAR(100), IN InnerHighlightColor VARCHAR(100), IN OuterShadowColor
    VARCHAR(100), IN SelectedTextColor VARCHAR(100), IN fontSize VARCHAR(100), IN fontColor VARCHAR(100), IN
    direction VARCHAR(100), IN menuDirection VARCHAR(100), IN itemBgPic VARCHAR(100), IN itemIconWidth INT, IN
    itemIconHeight INT, IN itemIconRightWidth INT, IN PaddingLeft INT, IN DividerHeight INT, IN DividerColor
    VARCHAR(100), IN DividerImageAlignment VARCHAR(100), IN MenuShow INT, IN adminId INT, IN rowNum INT, IN
    fontWeight VARCHAR(100), IN subMenuFontSize VARCHAR(100))
BEGIN
    UPDATE menuSet s SET s.name = IFNULL(name, ''), s.BgPic = IFNULL(bgPic, ''), s.backGroundPic = IFNULL(backGroundPic, ''),
        s.width = IFNULL(width, 0), s.Effect = IFNULL(effect, ''), s.BackgroundColor =
        IFNULL(BackgroundColor, ''), s.SelectedColor = IFNULL(SelectedColor, ''), s.OuterHighlightColor =
        IFNULL(OuterHighlightColor, ''), s.InnerShadowColor = IFNULL(InnerShadowColor, ''),
        s.InnerHighlightColor = IFNULL(InnerHighlightColor, ''), s.OuterShadowColor =
        IFNULL(OuterShadowColor, ''), s.SelectedTextColor = IFNULL(SelectedTextColor, ''), s.fontSize =
        IFNULL(fontSize, ''), s.fontColor = IFNULL(fontColor, ''), s.Direction = IFNULL(direction, ''),
        s.menuDirection = IFNULL(menuDirection, ''), s.itemBgPic = IFNULL(itemBgPic, ''), s.itemIconWidth =
        IFNULL(itemIconWidth, 0), s.itemIconHeight = IFNULL(itemIconHeight, 0), s.itemIconRightWidth =
        IFNULL(itemIconRightWidth, 0), s.PaddingLeft = IFNULL(PaddingLeft, 0), s.DividerHeight =
        IFNULL(DividerHeight, 0), s.DividerColor = IFNULL(DividerColor, ''), s.DividerImageAlignment =
        IFNULL(DividerImageAlignment, ''), s.MenuShow = IFNULL(MenuShow, 0), s.adminId = IFNULL(adminId, 0),
        s.rowNum = IFNULL(rowNum, 0), s.fontWeight = IFNULL(fontWeight, ''), s.subMenuFontSize =
        IFNULL(subMenuFontSize, '')
    WHERE s.pkId = pkId;
END //

CREATE PROCEDURE DeleteMenuSet(IN pkId INT)
BEGIN
    DELETE FROM menuSet WHERE menuSet.pkId = pkId;
END //

DELIMITER ;
