-- 搜索栏目：the editor chooses the columns a search (or calendar) module of a column searches in, by
-- name and bigClass pkId, each list joined with '|' (GetsearchOptions is in newsSearch.sql).
DELIMITER //

CREATE PROCEDURE UpdateSearchOptions(IN bigClassId INT, IN OptionsName VARCHAR(3500), IN OptionsValue VARCHAR(3500))
BEGIN
    IF EXISTS (SELECT 1 FROM searchOptions o WHERE o.bigClassId = bigClassId) THEN
        UPDATE searchOptions o SET o.OptionsName = OptionsName, o.OptionsValue = OptionsValue
        WHERE o.bigClassId = bigClassId;
    ELSE
        INSERT INTO searchOptions (bigClassId, OptionsName, OptionsValue) VALUES (bigClassId, OptionsName, OptionsValue);
    END IF;
END //

DELIMITER ;
