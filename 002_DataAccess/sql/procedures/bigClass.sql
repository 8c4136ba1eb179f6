-- 栏目 (bigClass): a column shows its rows through a module template (template.code = Module/<code>.ascx).
-- The column manager (Admin/BigClass.aspx) lists them with the template's name and code.
DELIMITER //

CREATE PROCEDURE GetBigClass()
BEGIN
    SELECT b.*, t.name AS template, t.code, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    ORDER BY b.pkId;
END //

CREATE PROCEDURE GetBigClassByAdminId(IN adminId INT)
BEGIN
    SELECT b.*, t.name AS template, t.code, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    WHERE b.adminId = adminId
    ORDER BY b.pkId;
END //

-- the row ModifyData.bigClass writes back: the table's columns first, in their order
CREATE PROCEDURE GetBigClassByPkId(IN pkId INT)
BEGIN
    SELECT b.*, t.name AS template, t.code, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    WHERE b.pkId = pkId;
END //

CREATE PROCEDURE InsertBigClass(IN pkId INT, IN name VARCHAR(100), IN remark VARCHAR(100), IN templateId INT,
    IN adminId INT, IN updateTime DATETIME, IN isSystemItem INT, IN cssName VARCHAR(100), IN morePageSize INT)
BEGIN
    INSERT INTO bigClass (name, remark, templateId, adminId, updateTime, isSystemItem, cssName, morePageSize)
    VALUES (name, IFNULL(remark, ''), templateId, adminId, updateTime, IFNULL(isSystemItem, 0), IFNULL(cssName, ''),
        IFNULL(morePageSize, 0));
END //

CREATE PROCEDURE UpDateBigClass(IN pkId INT, IN name VARCHAR(100), IN remark VARCHAR(100), IN templateId INT,
    IN adminId INT, IN updateTime DATETIME, IN isSystemItem INT, IN cssName VARCHAR(100), IN morePageSize INT)
BEGIN
    UPDATE bigClass b SET b.name = name, b.remark = IFNULL(remark, ''), b.templateId = templateId, b.adminId = adminId,
        b.updateTime = updateTime, b.isSystemItem = IFNULL(isSystemItem, 0), b.cssName = IFNULL(cssName, ''),
        b.morePageSize = IFNULL(morePageSize, 0)
    WHERE b.pkId = pkId;
END //

-- a column goes with its associations (a column still placed on a menu is refused by the page)
CREATE PROCEDURE DeleteBigClass(IN pkId INT)
BEGIN
    DELETE FROM bigClassAssociate WHERE bigClassAssociate.bigClassId = pkId;
    DELETE FROM bigClass WHERE bigClass.pkId = pkId;
END //

CREATE PROCEDURE GetTemplateType()
BEGIN
    SELECT tt.* FROM templateType tt ORDER BY tt.pkId;
END //

CREATE PROCEDURE GetSignUpRelationByBigClassId(IN BigClassId INT)
BEGIN
    SELECT r.* FROM signUpRelation r WHERE r.BigClassId = BigClassId;
END //

CREATE PROCEDURE DeleteInfoSearch(IN BigClassID INT)
BEGIN
    DELETE FROM infoSearch WHERE infoSearch.BigClassID = BigClassID;
END //

-- tables made by the program (sign-up and info-search tables): names kept for backup and restore
CREATE PROCEDURE DynamicTableList()
BEGIN
    SELECT d.* FROM DynamicTable d ORDER BY d.PkId;
END //

CREATE PROCEDURE DynamicTableDeleteByTableName(IN TableName VARCHAR(255))
BEGIN
    DELETE FROM DynamicTable WHERE DynamicTable.TableName = TableName;
END //

-- the columns an aggregate module (LatestNews, LatestImageNews, ArticleStatistics...) placed as the
-- menu row menuId reads from (Admin/SelectBigClassItem.aspx and the like)
CREATE PROCEDURE GetBigClassAssociateByMenuId(IN menuId INT, IN gradeId INT)
BEGIN
    SELECT a.pkId, a.menuId, a.bigClassId, b.name
    FROM bigClassAssociate a JOIN bigClass b ON b.pkId = a.bigClassId
    WHERE a.menuId = menuId ORDER BY a.pkId;
END //

CREATE PROCEDURE GetBigClassAssocateByPkId(IN pkId INT)
BEGIN
    SELECT a.pkId, a.menuId, a.bigClassId FROM bigClassAssociate a WHERE a.pkId = pkId;
END //

CREATE PROCEDURE InsertBigClassAssociation(IN pkId INT, IN menuId INT, IN bigClassId INT)
BEGIN
    INSERT INTO bigClassAssociate (menuId, bigClassId) VALUES (menuId, bigClassId);
END //

CREATE PROCEDURE DeleteBigClassAssociateByMenuIdAndBigClassId(IN menuId INT, IN bigClassId INT)
BEGIN
    DELETE FROM bigClassAssociate WHERE bigClassAssociate.menuId = menuId AND bigClassAssociate.bigClassId = bigClassId;
END //

DELIMITER ;
