-- 第三方服务注册 (Service/CommonService.asmx): registrations of an outside system's code for a service
-- of Service/ServiceList.xml, and the columns bound to a registration (serviceClass).
DELIMITER //

CREATE OR REPLACE PROCEDURE GetRegServiceListByRegServiceCodeAndServiceId(IN regServiceCode varchar(250), IN serviceId int)
BEGIN
    SELECT r.pkId, r.serviceId, r.regServiceCode, r.isAllowService, r.regTime, r.auditTime
    FROM regServiceList r WHERE r.regServiceCode = regServiceCode AND r.serviceId = serviceId;
END //

CREATE OR REPLACE PROCEDURE InsertRegServiceList(IN pkId int, IN serviceId int, IN regServiceCode varchar(250),
    IN isAllowService int, IN regTime datetime, IN auditTime datetime)
BEGIN
    INSERT INTO regServiceList (serviceId, regServiceCode, isAllowService, regTime, auditTime)
    VALUES (serviceId, regServiceCode, isAllowService, regTime, auditTime);
END //

CREATE OR REPLACE PROCEDURE UpdateRegServiceList(IN pkId int, IN serviceId int, IN regServiceCode varchar(250),
    IN isAllowService int, IN regTime datetime, IN auditTime datetime)
BEGIN
    UPDATE regServiceList r SET r.serviceId = serviceId, r.regServiceCode = regServiceCode,
        r.isAllowService = isAllowService, r.regTime = regTime, r.auditTime = auditTime
    WHERE r.pkId = pkId;
END //

-- the columns an allowed registration may post into: name of the column and its bigClassId
CREATE OR REPLACE PROCEDURE GetMenuByRegServiceId(IN regServiceId int)
BEGIN
    SELECT m.name, s.bigClassId
    FROM serviceClass s JOIN menu m ON m.bigClassId = s.bigClassId
    WHERE s.regServiceListId = regServiceId
    GROUP BY s.bigClassId, m.name ORDER BY s.bigClassId;
END //

-- the registrations an administrator approves (Admin/manageRegService.aspx)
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

DELIMITER ;
