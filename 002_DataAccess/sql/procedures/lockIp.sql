-- 内网IP地址管理: the internal-network ranges holding an address
DELIMITER //

CREATE PROCEDURE GetLockIpByIp(IN ip DOUBLE)
BEGIN
    SELECT l.* FROM lockIp l WHERE ip BETWEEN l.ip1 AND l.ip2;
END //

DELIMITER ;
