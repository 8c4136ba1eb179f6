-- adminAssign: the menus an ordinary administrator manages (Admin/managerAccredit.aspx).
DELIMITER //

CREATE PROCEDURE GetAdminAssignByAdminId(IN adminId INT)
BEGIN
    SELECT a.pkId, a.adminId, a.menuId FROM adminAssign a WHERE a.adminId = adminId ORDER BY a.pkId;
END //

CREATE PROCEDURE InsertAdminAssign(IN pkId INT, IN adminId INT, IN menuId INT)
BEGIN
    INSERT INTO adminAssign (adminId, menuId) VALUES (adminId, menuId);
END //

CREATE PROCEDURE UpDateAdminAssign(IN pkId INT, IN adminId INT, IN menuId INT)
BEGIN
    UPDATE adminAssign a SET a.adminId = adminId, a.menuId = menuId WHERE a.pkId = pkId;
END //

-- @pkId carries the administrator's id.
CREATE PROCEDURE DeleteAdminAssignByAdminId(IN pkId INT)
BEGIN
    DELETE FROM adminAssign WHERE adminAssign.adminId = pkId;
END //

DELIMITER ;
