-- department: the departments a user belongs to (registration and profile lists).
DELIMITER //

CREATE PROCEDURE GetDepartment()
BEGIN
    SELECT d.pkId, d.name FROM department d ORDER BY d.pkId;
END //

DELIMITER ;
