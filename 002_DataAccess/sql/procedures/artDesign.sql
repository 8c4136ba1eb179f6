-- 美工 (art frames): the frame drawn around a column on a page. artDesign holds one row a column
-- (menuId); artDesignTemplate the frames an administrator picks from.
DELIMITER //

CREATE PROCEDURE GetArtDesignByMenuId(IN menuId INT)
BEGIN
    SELECT a.* FROM artDesign a WHERE a.menuId = menuId;
END //

CREATE PROCEDURE GetArtDesignByPkId(IN pkId INT)
BEGIN
    SELECT a.* FROM artDesign a WHERE a.pkId = pkId;
END //

CREATE PROCEDURE GetArtDesignTemplate()
BEGIN
    SELECT a.* FROM artDesignTemplate a ORDER BY a.pkId;
END //

CREATE PROCEDURE GetArtDesignTemplateByPkId(IN pkId INT)
BEGIN
    SELECT a.* FROM artDesignTemplate a WHERE a.pkId = pkId;
END //

-- saveMode (Admin/itemSave.aspx): 0 the column menuId; -1 every column of the page parentId; -2 every
-- column of the site; n > 0 the columns of the page placed in its region n. Each column keeps its own
-- title, but the column menuId takes the given one.
CREATE PROCEDURE UpdateArtDesign(IN pkId INT, IN name VARCHAR(2000), IN leftTopFrontImageVar VARCHAR(100), IN leftMiddleFrontImageVar
    VARCHAR(100), IN leftMiddleBackImageVar VARCHAR(100), IN leftVert VARCHAR(100), IN leftMiddleFrontWidth
    VARCHAR(100), IN leftMiddleFrontHeight VARCHAR(100), IN leftMiddleFrontLink VARCHAR(100), IN
    leftBottomFrontImageVar VARCHAR(100), IN centerTopFrontImageVar VARCHAR(100), IN centerTopBackImageVar
    VARCHAR(100), IN centerTopFrontWidth VARCHAR(100), IN centerTopFrontHeight VARCHAR(100), IN
    centerTopFrontLink VARCHAR(100), IN centerMiddleBackImageVar VARCHAR(100), IN itemImageVar VARCHAR(100), IN
    centerBottomBackImageVar VARCHAR(100), IN rightTopFrontImageVar VARCHAR(100), IN rightMiddleFrontImageVar
    VARCHAR(100), IN rightMiddleBackImageVar VARCHAR(100), IN rightVert VARCHAR(100), IN rightMiddleFrontWidth
    VARCHAR(100), IN rightMiddleFrontHeight VARCHAR(100), IN rightMiddleFrontLink VARCHAR(100), IN
    rightBottomFrontImageVar VARCHAR(100), IN fontPosition VARCHAR(100), IN color VARCHAR(100), IN size
    VARCHAR(100), IN space VARCHAR(100), IN font VARCHAR(100), IN bold VARCHAR(100), IN italic VARCHAR(100), IN
    topColor VARCHAR(100), IN middleColor VARCHAR(100), IN bottomColor VARCHAR(100), IN border VARCHAR(100), IN
    cellPad VARCHAR(100), IN cellSpace VARCHAR(100), IN brdrColor VARCHAR(100), IN centerBottomFrontImageVar
    VARCHAR(100), IN centerTopBackHeight VARCHAR(100), IN menuId INT, IN middleTableBorderColor VARCHAR(100), IN
    middleTableBorderShow VARCHAR(100), IN releaseDateVar INT, IN releaseDepartmentVar INT, IN click INT, IN
    newImageVar VARCHAR(100), IN topImageVar VARCHAR(100), IN showTopMoreInfo INT, IN topMoreInfoImageVar
    VARCHAR(100), IN showBottomMoreInfo INT, IN bottomMoreInfoImageVar VARCHAR(100), IN parentId INT, IN
    saveMode INT, IN hotImageVar VARCHAR(100))
BEGIN
    CREATE TEMPORARY TABLE artDesignTarget (menuId INT PRIMARY KEY, title VARCHAR(2000));
    IF saveMode = 0 THEN
        INSERT INTO artDesignTarget VALUES (menuId, name);
    ELSE
        INSERT INTO artDesignTarget
        SELECT m.pkId, IFNULL((SELECT a.name FROM artDesign a WHERE a.menuId = m.pkId LIMIT 1), m.name)
        FROM menu m
        WHERE m.modeId = 4 AND (saveMode = -2 OR (m.parentId = parentId AND (saveMode = -1 OR m.itemId = CAST(saveMode AS CHAR))));
        UPDATE artDesignTarget SET title = name WHERE artDesignTarget.menuId = menuId;
    END IF;
    DELETE a FROM artDesign a JOIN artDesignTarget t ON t.menuId = a.menuId;
    INSERT INTO artDesign (name, menuId, leftTopFrontImageVar, leftMiddleFrontImageVar, leftMiddleBackImageVar, leftVert,
        leftMiddleFrontWidth, leftMiddleFrontHeight, leftMiddleFrontLink, leftBottomFrontImageVar,
        centerTopFrontImageVar, centerTopBackImageVar, centerTopFrontWidth, centerTopFrontHeight,
        centerTopFrontLink, centerMiddleBackImageVar, itemImageVar, centerBottomBackImageVar,
        rightTopFrontImageVar, rightMiddleFrontImageVar, rightMiddleBackImageVar, rightVert,
        rightMiddleFrontWidth, rightMiddleFrontHeight, rightMiddleFrontLink, rightBottomFrontImageVar,
        fontPosition, color, size, space, font, bold, italic, topColor, middleColor, bottomColor, border,
        cellPad, cellSpace, brdrColor, centerBottomFrontImageVar, centerTopBackHeight,
        middleTableBorderColor, middleTableBorderShow, releaseDateVar, releaseDepartmentVar, click,
        newImageVar, topImageVar, showTopMoreInfo, topMoreInfoImageVar, showBottomMoreInfo,
        bottomMoreInfoImageVar, hotImageVar)
    SELECT t.title, t.menuId, leftTopFrontImageVar, leftMiddleFrontImageVar, leftMiddleBackImageVar, leftVert,
        leftMiddleFrontWidth, leftMiddleFrontHeight, leftMiddleFrontLink, leftBottomFrontImageVar,
        centerTopFrontImageVar, centerTopBackImageVar, centerTopFrontWidth, centerTopFrontHeight,
        centerTopFrontLink, centerMiddleBackImageVar, itemImageVar, centerBottomBackImageVar,
        rightTopFrontImageVar, rightMiddleFrontImageVar, rightMiddleBackImageVar, rightVert,
        rightMiddleFrontWidth, rightMiddleFrontHeight, rightMiddleFrontLink, rightBottomFrontImageVar,
        fontPosition, color, size, space, font, bold, italic, topColor, middleColor, bottomColor, border,
        cellPad, cellSpace, brdrColor, centerBottomFrontImageVar, centerTopBackHeight,
        middleTableBorderColor, middleTableBorderShow, releaseDateVar, releaseDepartmentVar, click,
        newImageVar, topImageVar, showTopMoreInfo, topMoreInfoImageVar, showBottomMoreInfo,
        bottomMoreInfoImageVar, hotImageVar
    FROM artDesignTarget t;
    DROP TEMPORARY TABLE artDesignTarget;
END //

-- the frame template a column was last given (0: its own frame)
CREATE PROCEDURE UpdateMenuArtDesign(IN menuId INT, IN templateId INT)
BEGIN
    UPDATE menu m SET m.artDesignTemplateId = templateId WHERE m.pkId = menuId;
END //

DELIMITER ;
