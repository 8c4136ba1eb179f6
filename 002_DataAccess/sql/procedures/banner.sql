-- 广告横幅
DELIMITER //

CREATE PROCEDURE GetBannerByPkId(IN pkId INT)
BEGIN
    SELECT b.* FROM banner b WHERE b.pkId = pkId;
END //

-- the banners a random pick of the group chooses from
CREATE PROCEDURE GetBannerByGroupingId(IN groupingId INT)
BEGIN
    SELECT b.* FROM banner b WHERE b.grouping = groupingId AND b.notInRandom = 0;
END //

-- the banner manager (Admin/managerBanner.aspx) and its layout picker (privilioItemBanner.aspx);
-- material is column 3, which the manager rewrites for display
CREATE PROCEDURE GetBanner()
BEGIN
    SELECT b.* FROM banner b ORDER BY b.pkId;
END //

CREATE PROCEDURE GetBannerByAdminId(IN adminId INT)
BEGIN
    SELECT b.* FROM banner b WHERE b.adminId = adminId OR b.isSystem = 1 ORDER BY b.pkId;
END //

CREATE PROCEDURE GetBannerGroup()
BEGIN
    SELECT DISTINCT b.grouping FROM banner b WHERE b.grouping <> 0 ORDER BY b.grouping;
END //

CREATE PROCEDURE GetBannerGroupByAdminId(IN adminId INT)
BEGIN
    SELECT DISTINCT b.grouping FROM banner b
    WHERE b.grouping <> 0 AND (b.adminId = adminId OR b.isSystem = 1) ORDER BY b.grouping;
END //

CREATE PROCEDURE InsertBanner(IN pkId INT, IN name VARCHAR(100), IN `explain` VARCHAR(100), IN material VARCHAR(100),
    IN background VARCHAR(100), IN url VARCHAR(100), IN notInRandom INT, IN grouping INT, IN isSystem INT, IN adminId INT)
BEGIN
    INSERT INTO banner (name, `explain`, material, background, url, notInRandom, grouping, isSystem, adminId)
    VALUES (name, `explain`, material, background, url, notInRandom, grouping, isSystem, adminId);
END //

CREATE PROCEDURE UpDateBanner(IN pkId INT, IN name VARCHAR(100), IN `explain` VARCHAR(100), IN material VARCHAR(100),
    IN background VARCHAR(100), IN url VARCHAR(100), IN notInRandom INT, IN grouping INT, IN isSystem INT, IN adminId INT)
BEGIN
    UPDATE banner b SET b.name = name, b.`explain` = `explain`, b.material = material, b.background = background,
        b.url = url, b.notInRandom = notInRandom, b.grouping = grouping, b.isSystem = isSystem, b.adminId = adminId
    WHERE b.pkId = pkId;
END //

CREATE PROCEDURE DeleteBanner(IN pkId INT)
BEGIN
    DELETE FROM banner WHERE banner.pkId = pkId;
END //

DELIMITER ;
