-- 栏目 (bigClass): a column with the code and name of its module (template)
DELIMITER //

CREATE PROCEDURE GetBigClassByPkId(IN pkId INT)
BEGIN
    SELECT b.*, t.code, t.name AS template, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    WHERE b.pkId = pkId;
END //

CREATE PROCEDURE GetBigClass()
BEGIN
    SELECT b.*, t.code, t.name AS template, t.typeId
    FROM bigClass b LEFT JOIN template t ON t.pkId = b.templateId
    ORDER BY b.pkId;
END //

DELIMITER ;
