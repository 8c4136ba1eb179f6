-- area: editors publish — the simple poll of a column (User/manageResear.aspx): its options (name, counter)
-- all carry the poll's subject (title); a new subject starts the poll again (counters back to 0).
DELIMITER //

CREATE PROCEDURE GetResearByBigClassId(IN bigClassId INT)
BEGIN
    SELECT r.* FROM resear r WHERE r.bigClassId = bigClassId ORDER BY r.pkId;
END //

CREATE PROCEDURE GetResearByPkId(IN pkId INT)
BEGIN
    SELECT r.* FROM resear r WHERE r.pkId = pkId;
END //

CREATE PROCEDURE UpdateResearByTitle(IN title VARCHAR(100), IN bigClassId INT)
BEGIN
    UPDATE resear r SET r.counter = 0 WHERE r.bigClassId = bigClassId AND r.title <> title;
    UPDATE resear r SET r.title = title WHERE r.bigClassId = bigClassId;
END //

CREATE PROCEDURE DeleteResear(IN pkId INT)
BEGIN
    DELETE FROM resear WHERE resear.pkId = pkId;
END //

DELIMITER ;
