-- 报名字段库 (the administrator's library of sign-up fields) as the editors' field picker reads it.
DELIMITER //

CREATE PROCEDURE GetAllSignUpField()
BEGIN
    SELECT f.* FROM signUpField f ORDER BY f.PkId;
END //

CREATE PROCEDURE GetSignUpFieldByName(IN Name VARCHAR(100))
BEGIN
    SELECT f.* FROM signUpField f WHERE f.Name = Name;
END //

DELIMITER ;
