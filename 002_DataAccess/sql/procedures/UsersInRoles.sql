-- UsersInRoles: the role of a user added in Admin/reg2.aspx (DataAccess.Model.UsersInRoles).
DELIMITER //

CREATE PROCEDURE UsersInRolesInsert(OUT pkId INT, IN UserID INT, IN RoleID INT)
BEGIN
    INSERT INTO UsersInRoles (UserID, RoleID) VALUES (UserID, RoleID);
    SET pkId = LAST_INSERT_ID();
END //

DELIMITER ;
