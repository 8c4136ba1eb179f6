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

DELIMITER ;
