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
    SELECT m.*, mo.name AS mode, g.name AS grade
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId LEFT JOIN grade g ON g.pkId = m.gradeId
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

-- the menu and channel tree (Admin/privilioLay3.aspx); the tree of an administrator who may not
-- read the others' rows starts with his own top menus
CREATE PROCEDURE GetMenuByParentIdAndAdminId(IN parentId INT, IN gradeId INT, IN adminId INT)
BEGIN
    SELECT m.*, mo.name AS mode
    FROM menu m LEFT JOIN mode mo ON mo.pkId = m.modeId
    WHERE m.parentId = parentId AND m.gradeId <= gradeId AND m.adminId = adminId
    ORDER BY m.ordering, m.pkId;
END //

-- a menu row with the module code of its column (empty for menus that are not columns)
CREATE PROCEDURE GetMenuById(IN pkId INT)
BEGIN
    SELECT m.*, IFNULL(t.code, '') AS code
    FROM menu m LEFT JOIN bigClass b ON b.pkId = m.bigClassId LEFT JOIN template t ON t.pkId = b.templateId
    WHERE m.pkId = pkId;
END //

-- the channels (mode 频道) a link menu may point at
CREATE PROCEDURE GetMenuChannel()
BEGIN
    SELECT m.* FROM menu m WHERE m.modeId = 1 ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetMenuChannelByAdminId(IN adminId INT)
BEGIN
    SELECT m.* FROM menu m WHERE m.modeId = 1 AND m.adminId = adminId ORDER BY m.ordering, m.pkId;
END //

CREATE PROCEDURE GetMode()
BEGIN
    SELECT mo.* FROM mode mo ORDER BY mo.pkId;
END //

-- a channel (mode 频道) is reached at index.aspx?pkId=<its pkId>, which the page can't know before the
-- insert; a column placed on a page (mode 栏目) gets its frame row, titled with its name
-- (Admin/visualArtDesign.aspx and the public pages read it)
CREATE PROCEDURE InsertMenu(IN pkId INT, IN parentId INT, IN name VARCHAR(100), IN remark VARCHAR(100), IN ordering INT, IN address
    VARCHAR(100), IN bigClassId INT, IN modeId INT, IN gradeId INT, IN gate INT, IN recorderNum INT, IN menuPic
    VARCHAR(100), IN itemId VARCHAR(100), IN layoutTemplateId INT, IN adminId INT, IN displayRoot INT, IN
    userIntercept INT, IN interceptNums INT, IN columnNum INT, IN artDesignTemplateId INT, IN contributeSortType
    INT, IN navigate INT)
BEGIN
    INSERT INTO menu (parentId, name, remark, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, menuPic,
        itemId, layoutTemplateId, adminId, displayRoot, userIntercept, interceptNums, columnNum,
        artDesignTemplateId, contributeSortType, navigate)
    VALUES (IFNULL(parentId, 0), IFNULL(name, ''), IFNULL(remark, ''), IFNULL(ordering, 0), IFNULL(address, ''),
        IFNULL(bigClassId, 0), IFNULL(modeId, 0), IFNULL(gradeId, 0), IFNULL(gate, 0), IFNULL(recorderNum,
        0), IFNULL(menuPic, ''), IFNULL(itemId, ''), IFNULL(layoutTemplateId, 0), IFNULL(adminId, 0),
        IFNULL(displayRoot, 0), IFNULL(userIntercept, 0), IFNULL(interceptNums, 0), IFNULL(columnNum, 0),
        IFNULL(artDesignTemplateId, 0), IFNULL(contributeSortType, 0), IFNULL(navigate, 0));
    SET pkId = LAST_INSERT_ID();
    IF modeId = 1 AND (address = 'javascript:#' OR address = '') THEN
        UPDATE menu m SET m.address = CONCAT('index.aspx?pkId=', pkId) WHERE m.pkId = pkId;
    END IF;
    IF modeId = 4 THEN
        INSERT INTO artDesign (name, menuId, leftVert, rightVert, centerTopBackHeight)
        VALUES (name, pkId, 'middle', 'middle', '24');
    END IF;
END //

CREATE PROCEDURE UpDateMenu(IN pkId INT, IN parentId INT, IN name VARCHAR(100), IN remark VARCHAR(100), IN ordering INT, IN address
    VARCHAR(100), IN bigClassId INT, IN modeId INT, IN gradeId INT, IN gate INT, IN recorderNum INT, IN menuPic
    VARCHAR(100), IN itemId VARCHAR(100), IN layoutTemplateId INT, IN adminId INT, IN displayRoot INT, IN
    userIntercept INT, IN interceptNums INT, IN columnNum INT, IN artDesignTemplateId INT, IN contributeSortType
    INT, IN navigate INT)
BEGIN
    UPDATE menu m SET m.parentId = IFNULL(parentId, 0), m.name = IFNULL(name, ''), m.remark = IFNULL(remark, ''),
        m.ordering = IFNULL(ordering, 0), m.address = IFNULL(address, ''), m.bigClassId = IFNULL(bigClassId,
        0), m.modeId = IFNULL(modeId, 0), m.gradeId = IFNULL(gradeId, 0), m.gate = IFNULL(gate, 0),
        m.recorderNum = IFNULL(recorderNum, 0), m.menuPic = IFNULL(menuPic, ''), m.itemId = IFNULL(itemId,
        ''), m.layoutTemplateId = IFNULL(layoutTemplateId, 0), m.adminId = IFNULL(adminId, 0), m.displayRoot
        = IFNULL(displayRoot, 0), m.userIntercept = IFNULL(userIntercept, 0), m.interceptNums =
        IFNULL(interceptNums, 0), m.columnNum = IFNULL(columnNum, 0), m.artDesignTemplateId =
        IFNULL(artDesignTemplateId, 0), m.contributeSortType = IFNULL(contributeSortType, 0), m.navigate =
        IFNULL(navigate, 0)
    WHERE m.pkId = pkId;
    IF modeId = 1 AND (address = 'javascript:#' OR address = '') THEN
        UPDATE menu m SET m.address = CONCAT('index.aspx?pkId=', pkId) WHERE m.pkId = pkId;
    END IF;
END //

-- a menu goes with the menus and columns under it and their frames
CREATE PROCEDURE DeleteMenu(IN pkId INT)
BEGIN
    DELETE FROM menu WHERE menu.pkId = pkId;
    REPEAT
        DELETE c FROM menu c LEFT JOIN menu p ON p.pkId = c.parentId WHERE c.parentId <> 0 AND p.pkId IS NULL;
    UNTIL ROW_COUNT() = 0 END REPEAT;
    DELETE a FROM artDesign a LEFT JOIN menu m ON m.pkId = a.menuId WHERE a.menuId <> 0 AND m.pkId IS NULL;
    DELETE a FROM bigClassAssociate a LEFT JOIN menu m ON m.pkId = a.menuId WHERE m.pkId IS NULL;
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
