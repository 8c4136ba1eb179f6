-- 投稿栏目: the news columns a contribution column (its menu pkId, contributeClassId) sends to
-- (Admin/selectContributeItem.aspx)
DELIMITER //

CREATE PROCEDURE GetContributeClassById(IN pkId INT)
BEGIN
    SELECT cc.pkId, cc.contributeClassId, cc.bigClassId FROM contributeClass cc WHERE cc.pkId = pkId;
END //

CREATE PROCEDURE InsertContributeClass(IN pkId INT, IN contributeClassId INT, IN bigClassId INT)
BEGIN
    INSERT INTO contributeClass (contributeClassId, bigClassId) VALUES (contributeClassId, bigClassId);
END //

CREATE PROCEDURE DeleteContributeClassByContributeClassIdAndBigClassId(IN contributeClassId INT, IN bigClassId INT)
BEGIN
    DELETE FROM contributeClass
    WHERE contributeClass.contributeClassId = contributeClassId AND contributeClass.bigClassId = bigClassId;
END //

DELIMITER ;
