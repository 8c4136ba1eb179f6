-- 调查 (simple poll): the options of a poll column, one row an option with its votes (Module/resear,
-- User/resear.aspx); every row of the column carries the poll's title.
DELIMITER //

CREATE OR REPLACE PROCEDURE GetResearByBigClassId(IN bigClassId int)
BEGIN
    SELECT r.pkId, r.title, r.name, r.counter, r.bigClassId, r.menuId
    FROM resear r WHERE r.bigClassId = bigClassId ORDER BY r.pkId;
END //

CREATE OR REPLACE PROCEDURE GetResearByPkId(IN pkId int)
BEGIN
    SELECT r.pkId, r.title, r.name, r.counter, r.bigClassId, r.menuId AS MenuId FROM resear r WHERE r.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE InsertResear(IN pkId int, IN title varchar(100), IN name varchar(100), IN counter int,
    IN bigClassId int, IN menuId int)
BEGIN
    INSERT INTO resear (title, name, counter, bigClassId, menuId) VALUES (title, name, counter, bigClassId, menuId);
END //

CREATE OR REPLACE PROCEDURE UpDateResear(IN pkId int, IN title varchar(100), IN name varchar(100), IN counter int,
    IN bigClassId int, IN menuId int)
BEGIN
    UPDATE resear r SET r.title = title, r.name = name, r.counter = counter, r.bigClassId = bigClassId,
        r.menuId = menuId
    WHERE r.pkId = pkId;
END //

DELIMITER ;

-- area: editors publish — the simple poll of a column (User/manageResear.aspx): its options (name, counter)
-- all carry the poll's subject (title); a new subject starts the poll again (counters back to 0).
DELIMITER //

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
