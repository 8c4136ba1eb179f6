-- 敏感词 (DataAccess.Model.SensitiveWords; Service/SensitiveWordMonitor.asmx keeps them in step with the
-- monitor platform): a word of the platform (ID), its level (1 record, 2 mask, 3 refuse) and text.
DELIMITER //

-- gives the new pkId (read with ExecuteScalar)
CREATE OR REPLACE PROCEDURE SensitiveWords_Insert(IN ID char(32), IN `Level` int, IN Word nvarchar(50))
BEGIN
    INSERT INTO SensitiveWords (ID, `Level`, Word) VALUES (ID, `Level`, Word);
    SELECT LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE SensitiveWords_Update(IN pkId int, IN ID char(32), IN `Level` int, IN Word nvarchar(50))
BEGIN
    UPDATE SensitiveWords s SET s.ID = ID, s.`Level` = `Level`, s.Word = Word WHERE s.pkId = pkId;
END //

DELIMITER ;
