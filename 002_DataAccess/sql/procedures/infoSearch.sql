-- 信息检索: the query set up for an info-search column (table, conditions, result columns, help).
DELIMITER //

CREATE OR REPLACE PROCEDURE GetInfoSearch(IN BigClassID int)
BEGIN
    SELECT i.pkId, i.MenuID AS menuId, i.BigClassID AS bigClassId, i.`Condition` AS `condition`,
        i.WhereCondition, i.FieldList AS fieldList, i.Result, i.TableName, i.Memo
    FROM infoSearch i WHERE i.BigClassID = BigClassID;
END //

DELIMITER ;
