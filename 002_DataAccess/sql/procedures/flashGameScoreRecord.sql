-- Flash 游戏成绩: flashGameAddScores.aspx keeps a player's best score of a game, ranks it among the other
-- players' best scores and adds the ranking points (60, 55 ... 15 for the first ten) to his total.
DELIMITER //

CREATE PROCEDURE GetFlashGameGetScoreRecord(IN gameId INT, IN userName VARCHAR(50))
BEGIN
    SELECT r.* FROM FlashGameScoreRecord r WHERE r.gameId = gameId AND r.userName = userName;
END //

-- The players whose best score in the game is higher than this player's (his rank is their number + 1).
CREATE PROCEDURE GetFlashGameGetScoreRecordRankByUserName(IN gameId INT, IN userName VARCHAR(50))
BEGIN
    SELECT r.userName, r.score FROM FlashGameScoreRecord r
    WHERE r.gameId = gameId AND r.userName <> userName
        AND r.score > (SELECT m.score FROM FlashGameScoreRecord m WHERE m.gameId = gameId AND m.userName = userName)
    ORDER BY r.score DESC;
END //

-- The player's new best score of the game.
CREATE PROCEDURE UpdateFlashGameScoreRecord(IN userId VARCHAR(50), IN userName VARCHAR(50), IN gameId INT, IN score INT)
BEGIN
    IF EXISTS (SELECT 1 FROM FlashGameScoreRecord r WHERE r.gameId = gameId AND r.userName = userName) THEN
        UPDATE FlashGameScoreRecord r SET r.userId = userId, r.score = score, r.updateTime = NOW()
        WHERE r.gameId = gameId AND r.userName = userName;
    ELSE
        INSERT INTO FlashGameScoreRecord (userId, userName, gameId, score, updateTime)
        VALUES (userId, userName, gameId, score, NOW());
    END IF;
END //

-- Points added to the player's total in the game.
CREATE PROCEDURE UpdateFlashGameAddScore(IN userId VARCHAR(50), IN userName VARCHAR(50), IN gameId INT, IN score INT)
BEGIN
    INSERT INTO FlashGameScore (userId, userName, gameId, score, updateTime) VALUES (userId, userName, gameId, score, NOW());
END //

DELIMITER ;
