-- 大学生调查 (BigResearVerify.aspx, BigResear.aspx): one registration a phone number; the row that
-- carries a Date holds the closing date of the survey.
DELIMITER //

CREATE OR REPLACE PROCEDURE GetBigResearVerify(IN Phone varchar(100))
BEGIN
    SELECT b.pkId FROM bigResear b WHERE b.Phone = Phone ORDER BY b.pkId;
END //

CREATE OR REPLACE PROCEDURE GetBigResearDate()
BEGIN
    SELECT b.`Date` FROM bigResear b WHERE b.`Date` IS NOT NULL ORDER BY b.pkId LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE GetBigResearAllInfo(IN pkId int)
BEGIN
    SELECT b.pkId, b.Area, b.Address, b.Zipcode, b.`Name`, b.Department, b.Duty, b.Phone, b.DateY, b.DateM,
        b.DateD, b.Answer
    FROM bigResear b WHERE b.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE InsertBigResear(IN Area nvarchar(50), IN Address nvarchar(50), IN Zipcode nvarchar(6),
    IN `Name` nvarchar(50), IN Department nvarchar(50), IN Duty nvarchar(50), IN Phone nvarchar(15),
    IN DateY nvarchar(5), IN DateM nvarchar(5), IN DateD nvarchar(5), IN Answer longtext)
BEGIN
    INSERT INTO bigResear (Area, Address, Zipcode, `Name`, Department, Duty, Phone, DateY, DateM, DateD, Answer)
    VALUES (Area, Address, Zipcode, `Name`, Department, Duty, Phone, DateY, DateM, DateD, Answer);
END //

CREATE OR REPLACE PROCEDURE UpdateBigResear(IN pkId int, IN Area nvarchar(50), IN Address nvarchar(50),
    IN Zipcode nvarchar(6), IN `Name` nvarchar(50), IN Department nvarchar(50), IN Duty nvarchar(50),
    IN Phone nvarchar(15), IN DateY nvarchar(5), IN DateM nvarchar(5), IN DateD nvarchar(5), IN Answer longtext)
BEGIN
    UPDATE bigResear b SET b.Area = Area, b.Address = Address, b.Zipcode = Zipcode, b.`Name` = `Name`,
        b.Department = Department, b.Duty = Duty, b.Phone = Phone, b.DateY = DateY, b.DateM = DateM,
        b.DateD = DateD, b.Answer = Answer
    WHERE b.pkId = pkId;
END //

DELIMITER ;
