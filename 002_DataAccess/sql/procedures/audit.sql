-- area: editors publish — the pending items of every column an editor audits (User/manageMain.aspx and
-- the Auditing* pages). manageAll is the condition the pages build over n.menuId and n.usersId
-- ("n.menuId in (..)" or "(n.menuId=.. and n.usersId=..)"); each table is seen as n with those names.
DELIMITER //

CREATE PROCEDURE GetAuditingNewsByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.* FROM news x) n WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName, t.code AS templateCode FROM (SELECT x.* FROM news x) n LEFT JOIN menu m ON m.pkId = n.MenuId LEFT JOIN bigClass b ON b.pkId = n.bigClassId LEFT JOIN template t ON t.pkId = b.templateId WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingReviewsByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.* FROM news x WHERE EXISTS (SELECT 1 FROM review r WHERE r.newsId = x.pkId AND r.passed = 0)) n WHERE n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName, t.code AS templateCode, (SELECT COUNT(*) FROM review r WHERE r.newsId = n.pkId AND r.passed = 0) AS reviewCount FROM (SELECT x.* FROM news x WHERE EXISTS (SELECT 1 FROM review r WHERE r.newsId = x.pkId AND r.passed = 0)) n LEFT JOIN menu m ON m.pkId = n.MenuId LEFT JOIN bigClass b ON b.pkId = n.bigClassId LEFT JOIN template t ON t.pkId = b.templateId WHERE n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingMessageBoardByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.*, x.userId AS usersId FROM messageBoard x) n WHERE n.checked = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName, t.code AS templateCode, t.pkId AS templateId FROM (SELECT x.*, x.userId AS usersId FROM messageBoard x) n LEFT JOIN menu m ON m.pkId = n.MenuId LEFT JOIN bigClass b ON b.pkId = n.bigClassId LEFT JOIN template t ON t.pkId = b.templateId WHERE n.checked = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingLinkByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.*, x.userId AS usersId FROM link x) n WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName FROM (SELECT x.*, x.userId AS usersId FROM link x) n LEFT JOIN menu m ON m.pkId = n.menuId WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingPeopleByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.*, x.userId AS usersId FROM people x) n WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName FROM (SELECT x.*, x.userId AS usersId FROM people x) n LEFT JOIN menu m ON m.pkId = n.menuId WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingBoardByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.*, x.userId AS usersId, (SELECT MIN(y.pkId) FROM menu y WHERE y.bigClassId = x.bigClassId) AS menuId FROM board x) n WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName FROM (SELECT x.*, x.userId AS usersId, (SELECT MIN(y.pkId) FROM menu y WHERE y.bigClassId = x.bigClassId) AS menuId FROM board x) n LEFT JOIN menu m ON m.pkId = n.menuId WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

CREATE PROCEDURE GetAuditingLinkGangByUserId(IN gradeId INT, IN gateId INT, IN manageAll VARCHAR(8000), IN currentPage INT,
    IN pageSize INT, IN userId INT, OUT recordCount INT)
BEGIN
    SET @g = gradeId, @t = gateId, @skip = (GREATEST(currentPage, 1) - 1) * pageSize, @size = pageSize;
    SET @sql = CONCAT('SELECT COUNT(*) INTO @c FROM (SELECT x.*, x.userId AS usersId, g.bigClassId FROM linkGang x LEFT JOIN linkGroup g ON g.pkId = x.groupId) n WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ')');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t; DEALLOCATE PREPARE s;
    SET recordCount = @c;
    SET @sql = CONCAT('SELECT n.*, m.name AS menuName, g2.groupname FROM (SELECT x.*, x.userId AS usersId, g.bigClassId FROM linkGang x LEFT JOIN linkGroup g ON g.pkId = x.groupId) n LEFT JOIN menu m ON m.pkId = n.menuId LEFT JOIN linkGroup g2 ON g2.pkId = n.groupId WHERE n.passed = 0 AND n.gradeId <= ? AND n.gate <> ? AND (', manageAll, ') ORDER BY n.updateTime DESC, n.pkId DESC LIMIT ?, ?');
    PREPARE s FROM @sql; EXECUTE s USING @g, @t, @skip, @size; DEALLOCATE PREPARE s;
END //

DELIMITER ;
