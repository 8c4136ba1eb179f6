-- 投稿批注: the remarks an auditor may pick for a contribution (Admin/contributePostil.aspx)
DELIMITER //

CREATE PROCEDURE GetContributePostilByPkId(IN pkId INT)
BEGIN
    SELECT c.pkId, c.title, c.content, c.isSystem FROM contributePostil c WHERE c.pkId = pkId;
END //

CREATE PROCEDURE InsertContributePostil(IN pkId INT, IN title VARCHAR(250), IN content LONGTEXT, IN isSystem INT)
BEGIN
    INSERT INTO contributePostil (title, content, isSystem) VALUES (title, content, IFNULL(isSystem, 0));
END //

CREATE PROCEDURE UpdateContributePostil(IN pkId INT, IN title VARCHAR(250), IN content LONGTEXT, IN isSystem INT)
BEGIN
    UPDATE contributePostil c SET c.title = title, c.content = content, c.isSystem = IFNULL(isSystem, 0) WHERE c.pkId = pkId;
END //

CREATE PROCEDURE DeleteContributePostil(IN pkId INT)
BEGIN
    DELETE FROM contributePostil WHERE contributePostil.pkId = pkId;
END //

DELIMITER ;
