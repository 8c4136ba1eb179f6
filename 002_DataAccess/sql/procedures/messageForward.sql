-- 留言转发: messages of the board forwarded to a user (Service/ForwardMessageService, CommonService):
-- per column, how many forwarded messages of the given status he has.
DELIMITER //

CREATE OR REPLACE PROCEDURE GetMessageForwardByUserName(IN ForwardToUserName varchar(250), IN `Status` int,
    OUT recordCount int)
BEGIN
    SELECT m.MenuId AS menuId, m.bigClassId, IFNULL(mn.name, b.name) AS name, b.templateId, COUNT(*) AS `count`
    FROM messageForward f JOIN messageBoard m ON m.pkId = f.messageId
        JOIN bigClass b ON b.pkId = m.bigClassId LEFT JOIN menu mn ON mn.pkId = m.MenuId
    WHERE f.ForwardToUserName = ForwardToUserName AND f.`Status` = `Status`
    GROUP BY m.MenuId, m.bigClassId, mn.name, b.name, b.templateId
    ORDER BY m.bigClassId;
    SELECT COUNT(*) INTO recordCount FROM messageForward f
    WHERE f.ForwardToUserName = ForwardToUserName AND f.`Status` = `Status`;
END //

DELIMITER ;
