-- 注册服务: the registrations an administrator approves (Admin/manageRegService.aspx)
DELIMITER //

CREATE OR REPLACE PROCEDURE GetRegServiceList()
BEGIN
    SELECT r.pkId, r.serviceId, r.regServiceCode, r.isAllowService, r.regTime, r.auditTime
    FROM regServiceList r ORDER BY r.pkId;
END //

CREATE OR REPLACE PROCEDURE GetRegServiceListByPkId(IN pkId INT)
BEGIN
    SELECT r.pkId, r.serviceId, r.regServiceCode, r.isAllowService, r.regTime, r.auditTime
    FROM regServiceList r WHERE r.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE DeleteRegServiceList(IN pkId INT)
BEGIN
    DELETE FROM serviceClass WHERE serviceClass.regServiceListId = pkId;
    DELETE FROM regServiceList WHERE regServiceList.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE InsertRegServiceList(IN pkId INT, IN serviceId INT, IN regServiceCode VARCHAR(250),
    IN isAllowService INT, IN regTime DATETIME, IN auditTime DATETIME)
BEGIN
    INSERT INTO regServiceList (serviceId, regServiceCode, isAllowService, regTime, auditTime)
    VALUES (serviceId, regServiceCode, isAllowService, regTime, auditTime);
END //

CREATE OR REPLACE PROCEDURE UpdateRegServiceList(IN pkId INT, IN serviceId INT, IN regServiceCode VARCHAR(250),
    IN isAllowService INT, IN regTime DATETIME, IN auditTime DATETIME)
BEGIN
    UPDATE regServiceList r SET r.serviceId = serviceId, r.regServiceCode = regServiceCode,
        r.isAllowService = isAllowService, r.regTime = regTime, r.auditTime = auditTime
    WHERE r.pkId = pkId;
END //

DELIMITER ;
