-- Flash 游戏积分: the points of the players of a game (Service/FlashGameGetRankService).
DELIMITER //

-- 某个游戏得分排行: the first topNumber players by their total points in the game
CREATE OR REPLACE PROCEDURE GetFlashGameGetRank(IN gameId int, IN topNumber int)
BEGIN
    SELECT s.userId, s.userName, SUM(s.score) AS TotalScore
    FROM FlashGameScore s WHERE s.gameId = gameId
    GROUP BY s.userId, s.userName
    ORDER BY TotalScore DESC, MIN(s.pkId)
    LIMIT topNumber;
END //

-- 某用户得分: the player's total points in the game (no row when he has none)
CREATE OR REPLACE PROCEDURE GetFlashGameGetScore(IN gameId int, IN userName varchar(100))
BEGIN
    SELECT s.userName, SUM(s.score) AS TotalScore
    FROM FlashGameScore s WHERE s.gameId = gameId AND s.userName = userName
    GROUP BY s.userName;
END //

DELIMITER ;
