-- 网上调查 (Module/WebResear, WebResearVote.aspx, WebResearResultPole/Cake, newsInfo.aspx?IsWebResear=1):
-- the questionnaires of a column, their settings, questions and options, and the answers given.
DELIMITER //

-- the questionnaires of a WebResear column that a visitor of this grade may see, a page of them
CREATE OR REPLACE PROCEDURE GetWebResearList(IN gradeId int, IN gateId int, IN bigClassPkId int, IN currentPage int,
    IN pageSize int)
BEGIN
    DECLARE skip int DEFAULT (GREATEST(currentPage, 1) - 1) * pageSize;
    SELECT l.pkId, l.bigClassId, l.questionnaireSpecialName, l.ItemType, t.generateDate
    FROM webResearList l LEFT JOIN webResearTitle t ON t.bigClassId = l.pkId
    WHERE l.bigClassId = bigClassPkId AND IFNULL(t.gradeId, 0) <= gradeId AND IFNULL(t.gate, 0) <> gateId
    ORDER BY l.pkId DESC
    LIMIT skip, pageSize;
END //

CREATE OR REPLACE PROCEDURE GetWebResearListUser(IN bigClassPkId int)
BEGIN
    SELECT l.pkId, l.bigClassId, l.questionnaireSpecialName, l.ItemType FROM webResearList l
    WHERE l.bigClassId = bigClassPkId ORDER BY l.pkId DESC;
END //

CREATE OR REPLACE PROCEDURE GetWebResearListByPkId(IN PkId int)
BEGIN
    SELECT l.pkId, l.bigClassId, l.questionnaireSpecialName, l.ItemType FROM webResearList l WHERE l.pkId = PkId;
END //

-- the settings of a questionnaire (bigClassId: the questionnaire's pkId)
CREATE OR REPLACE PROCEDURE GetWebResearSpecialNameByBigClassId(IN bigClassId int)
BEGIN
    SELECT t.pkId, t.bigClassId, t.questionnaireSpecialName, t.validDays, t.gate, t.gradeId, t.IsAnonymity,
        t.restrictObject, t.restrictMode, t.restrictTime, t.IsVerify, t.generateDate, t.IsShow, t.IsShowNumber
    FROM webResearTitle t WHERE t.bigClassId = bigClassId;
END //

CREATE OR REPLACE PROCEDURE GetWebResearTitle(IN bigClassPkId int)
BEGIN
    SELECT t.questionnaireSpecialName, t.IsShow FROM webResearTitle t WHERE t.bigClassId = bigClassPkId;
END //

-- the questions of a questionnaire (bigClassId: the questionnaire's pkId), in their order
CREATE OR REPLACE PROCEDURE GetWebResearQuestionByBigClassId(IN bigClassId int)
BEGIN
    SELECT q.pkId, q.questionnaireSpecialId, q.questionName, q.NotNull, q.optionsType, q.optionsCount
    FROM webResear q WHERE q.questionnaireSpecialId = bigClassId ORDER BY q.pkId;
END //

CREATE OR REPLACE PROCEDURE GetWebResearByPkId(IN pkId int)
BEGIN
    SELECT q.pkId, q.questionnaireSpecialId, q.questionName, q.NotNull, q.optionsType, q.optionsCount
    FROM webResear q WHERE q.pkId = pkId;
END //

-- the options of a question (pkId: the question), with the votes they have
CREATE OR REPLACE PROCEDURE GetWebResearOptionsBypkId(IN pkId int)
BEGIN
    SELECT o.pkId, o.questionId, o.IsTextbox, o.optionsName,
        (SELECT COUNT(*) FROM webResearAnswer a WHERE a.optionsId = o.pkId AND a.IsSaved = 0) AS counter,
        o.isPic, o.txtName
    FROM webResearOptions o WHERE o.questionId = pkId ORDER BY o.pkId;
END //

CREATE OR REPLACE PROCEDURE GetWebResearOptionsBybigClassID(IN bigClassId int)
BEGIN
    CALL GetWebResearOptionsBypkId(bigClassId);
END //

-- when this address last answered the questionnaire
CREATE OR REPLACE PROCEDURE GetWebResearVoteIPByPkId(IN bigClassPkId int, IN IP bigint)
BEGIN
    SELECT i.`date` FROM webResearAnswerIP i WHERE i.questionnaireSpecialId = bigClassPkId AND i.IP = IP
    ORDER BY i.`date` DESC LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE InsertWebResearAnswer(IN pkId int, IN questionId int, IN optionsId int, IN userId int,
    IN IP varchar(20), IN `date` datetime, IN Message longtext, IN userName varchar(100))
BEGIN
    INSERT INTO webResearAnswer (questionId, optionsId, userId, IP, `date`, Message, userName, ResearId, IsSaved)
    SELECT questionId, optionsId, userId, IP, `date`, IFNULL(Message, ''), IFNULL(userName, ''),
        IFNULL((SELECT q.questionnaireSpecialId FROM webResear q WHERE q.pkId = questionId), 0), 0;
END //

CREATE OR REPLACE PROCEDURE InsertWebResearAnswerIP(IN pkId int, IN questionnaireSpecialId int, IN IP varchar(20),
    IN `date` datetime)
BEGIN
    INSERT INTO webResearAnswerIP (questionnaireSpecialId, IP, `date`) VALUES (questionnaireSpecialId, IP, `date`);
END //

-- the text answers to a question (WebResear/viewWebResearDetail)
CREATE OR REPLACE PROCEDURE GetWebResearAnswerByQuestionId(IN pkId int)
BEGIN
    SELECT a.pkId, a.questionId, a.optionsId, a.userName, a.`date`, a.Message FROM webResearAnswer a
    WHERE a.questionId = pkId AND a.IsSaved = 0 AND a.Message <> '' ORDER BY a.`date`, a.pkId;
END //

DELIMITER ;
