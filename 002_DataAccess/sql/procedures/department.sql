-- department: the departments a user belongs to (registration and profile lists).
DELIMITER //

CREATE PROCEDURE GetDepartment()
BEGIN
    SELECT d.pkId, d.name FROM department d ORDER BY d.pkId;
END //

-- area: administrators (admin1)
CREATE PROCEDURE GetDepartmentByPkId(IN pkId INT)
BEGIN
    SELECT d.pkId, d.name FROM department d WHERE d.pkId = pkId;
END //

CREATE PROCEDURE InsertDepartment(IN pkId INT, IN name VARCHAR(100))
BEGIN
    INSERT INTO department (name) VALUES (name);
END //

CREATE PROCEDURE UpDateDepartment(IN pkId INT, IN name VARCHAR(100))
BEGIN
    UPDATE department d SET d.name = name WHERE d.pkId = pkId;
END //

-- A department that users belong to is kept.
CREATE PROCEDURE DeleteDepartment(IN pkId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM users u WHERE u.departmentId = pkId) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'the department has users';
    END IF;
    DELETE FROM department WHERE department.pkId = pkId;
END //

DELIMITER ;
