-- Once-a-day jobs: Common.Utility.oneDay() and InfoValidUpdate(), run on the first home page
-- request of each day (index.aspx, DomainIndex.aspx, GenerateDefault.aspx).
DELIMITER //

-- popWindow.popDay counts the days a pop-up window still opens; 0 opens no more.
CREATE OR REPLACE PROCEDURE UpDatePopWindowPopDay()
BEGIN
    UPDATE popWindow SET popDay = popDay - 1 WHERE popDay > 0;
END //

-- news.validDays counts the days an item is still valid: -1 for ever, 0 expired.
CREATE OR REPLACE PROCEDURE UpDateNewsValidDays()
BEGIN
    UPDATE news SET validDays = validDays - 1 WHERE validDays > 0;
END //

DELIMITER ;
