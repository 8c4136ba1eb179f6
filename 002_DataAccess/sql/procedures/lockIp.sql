-- 内网IP地址管理: the internal-network ranges holding an address
DELIMITER //

CREATE PROCEDURE GetLockIpByIp(IN ip DOUBLE)
BEGIN
    SELECT l.* FROM lockIp l WHERE ip BETWEEN l.ip1 AND l.ip2;
END //

-- area: administrators (admin1): Admin/bigClass.aspx keeps the ranges; ip1/ip2 are the numbers of
-- sip1/sip2, ipString1/2 the addresses as typed.
CREATE PROCEDURE GetLockIp()
BEGIN
    SELECT l.* FROM lockIp l ORDER BY l.pkId;
END //

CREATE PROCEDURE GetLockIpByPkId(IN pkId INT)
BEGIN
    SELECT l.pkId, l.ip1, l.ip2, l.sip1, l.sip2, 0 AS unused, l.ipString1, l.ipString2 FROM lockIp l WHERE l.pkId = pkId;
END //

CREATE PROCEDURE InsertLockIp(IN pkId INT, IN ip1 DOUBLE, IN ip2 DOUBLE, IN sip1 VARCHAR(50), IN sip2 VARCHAR(50),
    IN ipString1 VARCHAR(100), IN ipString2 VARCHAR(100))
BEGIN
    INSERT INTO lockIp (ip1, ip2, sip1, sip2, ipString1, ipString2) VALUES (ip1, ip2, sip1, sip2, ipString1, ipString2);
END //

CREATE PROCEDURE UpDateLockIp(IN pkId INT, IN ip1 DOUBLE, IN ip2 DOUBLE, IN sip1 VARCHAR(50), IN sip2 VARCHAR(50),
    IN ipString1 VARCHAR(100), IN ipString2 VARCHAR(100))
BEGIN
    UPDATE lockIp l SET l.ip1 = ip1, l.ip2 = ip2, l.sip1 = sip1, l.sip2 = sip2, l.ipString1 = ipString1,
        l.ipString2 = ipString2
    WHERE l.pkId = pkId;
END //

CREATE PROCEDURE DeleteLockIP(IN pkId INT)
BEGIN
    DELETE FROM lockIp WHERE lockIp.pkId = pkId;
END //

DELIMITER ;
