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
    SELECT l.pkId, l.bigClassId, l.questionnaireSpecialName, l.ItemType, lt.name AS ItemTypeName
    FROM webResearList l LEFT JOIN layoutTemplate lt ON lt.pkId = l.ItemType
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
-- (FirstResearCounter, SecondResearCounter: the votes of the schools of department 1 and 2)
CREATE OR REPLACE PROCEDURE GetWebResearOptionsBypkId(IN pkId int)
BEGIN
    SELECT o.pkId, o.questionId, o.IsTextbox, o.optionsName,
        (SELECT COUNT(*) FROM webResearAnswer a WHERE a.optionsId = o.pkId AND a.IsSaved = 0) AS counter,
        o.isPic, o.txtName,
        (SELECT COUNT(*) FROM webResearAnswer a JOIN users u ON u.userName = a.userName
            JOIN WebResearSchoolUser s ON s.UserId = u.pkId
         WHERE a.optionsId = o.pkId AND a.IsSaved = 0 AND s.Department = 1) AS FirstResearCounter,
        (SELECT COUNT(*) FROM webResearAnswer a JOIN users u ON u.userName = a.userName
            JOIN WebResearSchoolUser s ON s.UserId = u.pkId
         WHERE a.optionsId = o.pkId AND a.IsSaved = 0 AND s.Department = 2) AS SecondResearCounter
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

-- answers a school only saved (WebResear/WebResearVote.aspx?IsSaved=1): kept apart from the votes
CREATE OR REPLACE PROCEDURE InsertWebResearAnswerForSave(IN pkId int, IN questionId int, IN optionsId int, IN userId int,
    IN IP varchar(20), IN `date` datetime, IN Message longtext, IN userName varchar(100))
BEGIN
    INSERT INTO webResearAnswer (questionId, optionsId, userId, IP, `date`, Message, userName, ResearId, IsSaved)
    SELECT questionId, optionsId, userId, IP, `date`, IFNULL(Message, ''), IFNULL(userName, ''),
        IFNULL((SELECT q.questionnaireSpecialId FROM webResear q WHERE q.pkId = questionId), 0), 1;
END //

-- a school's answers to a questionnaire are replaced when it saves or submits again
CREATE OR REPLACE PROCEDURE DeleteWebResearAnswerByResearIdAndUserName(IN ResearId int, IN UserName varchar(100))
BEGIN
    DELETE FROM webResearAnswer WHERE webResearAnswer.ResearId = ResearId AND webResearAnswer.userName = UserName;
END //

-- the school account has submitted the part ResearName (First, Second ... FirstSchoolInfo, SecondResear)
CREATE OR REPLACE PROCEDURE UpdateWebResearState(IN ResearName nvarchar(20), IN UserName varchar(100))
BEGIN
    UPDATE WebResearSchoolUser s JOIN users u ON u.pkId = s.UserId
    SET s.`First` = IF(ResearName = 'First', 1, s.`First`), s.`Second` = IF(ResearName = 'Second', 1, s.`Second`),
        s.Third = IF(ResearName = 'Third', 1, s.Third), s.Forth = IF(ResearName = 'Forth', 1, s.Forth),
        s.Fifth = IF(ResearName = 'Fifth', 1, s.Fifth), s.Sixth = IF(ResearName = 'Sixth', 1, s.Sixth),
        s.SecondResear = IF(ResearName = 'SecondResear', 1, s.SecondResear),
        s.FirstSchoolInfo = IF(ResearName = 'FirstSchoolInfo', 1, s.FirstSchoolInfo)
    WHERE u.userName = UserName;
END //

CREATE OR REPLACE PROCEDURE GetWebResearSchoolUserDetails(IN UserId int)
BEGIN
    SELECT s.UserId, s.SchoolId, s.SchoolName, s.CanVoteFirst, s.CanVoteSecond, s.FirstSchoolInfo, s.`First`,
        s.`Second`, s.Third, s.Forth, s.Fifth, s.Sixth, s.SecondResear, s.Department, s.IsAdmin
    FROM WebResearSchoolUser s WHERE s.UserId = UserId;
END //

-- the school accounts answering the first (CanVoteFirst) or the second (CanVoteSecond) survey, a page of them
CREATE OR REPLACE PROCEDURE GetWebResearSummaryFirstResear(IN PageSize int, IN PageIndex int, OUT PageCount int,
    OUT RecordCount int)
BEGIN
    DECLARE skip int DEFAULT (GREATEST(PageIndex, 1) - 1) * PageSize;
    SELECT COUNT(*) INTO RecordCount FROM WebResearSchoolUser s WHERE s.CanVoteFirst = 1 AND s.IsAdmin = 0;
    SET PageCount = IF(PageSize > 0, CEILING(RecordCount / PageSize), 0);
    SELECT s.UserId, s.SchoolId, s.SchoolName, s.CanVoteFirst, s.CanVoteSecond, s.FirstSchoolInfo, s.`First`,
        s.`Second`, s.Third, s.Forth, s.Fifth, s.Sixth, s.SecondResear, s.Department, s.IsAdmin
    FROM WebResearSchoolUser s WHERE s.CanVoteFirst = 1 AND s.IsAdmin = 0 ORDER BY s.SchoolId, s.pkId
    LIMIT skip, PageSize;
END //

CREATE OR REPLACE PROCEDURE GetWebResearSummarySecondResear(IN PageSize int, IN PageIndex int, OUT PageCount int,
    OUT RecordCount int)
BEGIN
    DECLARE skip int DEFAULT (GREATEST(PageIndex, 1) - 1) * PageSize;
    SELECT COUNT(*) INTO RecordCount FROM WebResearSchoolUser s WHERE s.CanVoteSecond = 1 AND s.IsAdmin = 0;
    SET PageCount = IF(PageSize > 0, CEILING(RecordCount / PageSize), 0);
    SELECT s.UserId, s.SchoolId, s.SchoolName, s.CanVoteFirst, s.CanVoteSecond, s.FirstSchoolInfo, s.`First`,
        s.`Second`, s.Third, s.Forth, s.Fifth, s.Sixth, s.SecondResear, s.Department, s.IsAdmin
    FROM WebResearSchoolUser s WHERE s.CanVoteSecond = 1 AND s.IsAdmin = 0 ORDER BY s.SchoolId, s.pkId
    LIMIT skip, PageSize;
END //

-- a school's answers (saved or submitted) to a questionnaire
CREATE OR REPLACE PROCEDURE GetWebResearVoteByUserId(IN userId int, IN BigClassId int)
BEGIN
    SELECT a.questionId, a.optionsId, a.Message, q.optionsType
    FROM webResearAnswer a JOIN webResear q ON q.pkId = a.questionId JOIN users u ON u.userName = a.userName
    WHERE u.pkId = userId AND a.ResearId = BigClassId ORDER BY a.questionId, a.optionsId;
END //

CREATE OR REPLACE PROCEDURE GetWebResearVoteSchoolInfoByUserId(IN userId int, IN BigClassId int)
BEGIN
    SELECT a.optionsId, a.Message
    FROM webResearAnswer a JOIN users u ON u.userName = a.userName
    WHERE u.pkId = userId AND a.ResearId = BigClassId ORDER BY a.optionsId;
END //

-- summaries for the administrator: the average of the numbers written in each text option, and the
-- share (percent) of the schools' votes each choice got within its question
CREATE OR REPLACE PROCEDURE GetWebResearVoteSummaryNum(IN BigClassId int)
BEGIN
    SELECT a.optionsId, AVG(CAST(a.Message AS decimal(18, 4))) AS average
    FROM webResearAnswer a WHERE a.ResearId = BigClassId AND a.IsSaved = 0 AND a.Message <> ''
    GROUP BY a.optionsId ORDER BY a.optionsId;
END //

CREATE OR REPLACE PROCEDURE GetWebResearVoteSummaryCheck(IN BigClassId int)
BEGIN
    SELECT a.questionId, a.optionsId,
        COUNT(*) * 100.0 / (SELECT COUNT(*) FROM webResearAnswer b
            WHERE b.questionId = a.questionId AND b.IsSaved = 0 AND b.Message = '') AS per
    FROM webResearAnswer a WHERE a.ResearId = BigClassId AND a.IsSaved = 0 AND a.Message = ''
    GROUP BY a.questionId, a.optionsId ORDER BY a.questionId, a.optionsId;
END //


-- area: editors publish — building a survey (User/manageWebResear, manageWebResearQuestion,
-- manageWebResearOptions) and reviewing its written answers (User/VoteReview): a survey
-- (webResearList) of a column, its settings (webResearTitle, by the survey's pkId in bigClassId), its
-- questions (webResear, questionnaireSpecialId = the survey) and their options.
CREATE PROCEDURE InsertWebResearList(IN pkId INT, IN bigClassId INT, IN questionnaireSpecialName VARCHAR(1000), IN ItemType INT)
BEGIN
    INSERT INTO webResearList (bigClassId, questionnaireSpecialName, ItemType) VALUES (bigClassId, questionnaireSpecialName, ItemType);
END //

CREATE PROCEDURE UpdateWebResearList(IN pkId INT, IN bigClassId INT, IN questionnaireSpecialName VARCHAR(1000), IN ItemType INT)
BEGIN
    UPDATE webResearList l SET l.questionnaireSpecialName = questionnaireSpecialName, l.ItemType = ItemType WHERE l.pkId = pkId;
END //

-- a survey goes with its settings, questions, options and answers
CREATE PROCEDURE DeleteWebResearList(IN pkId INT)
BEGIN
    DELETE o FROM webResearOptions o JOIN webResear q ON q.pkId = o.questionId WHERE q.questionnaireSpecialId = pkId;
    DELETE FROM webResearAnswer WHERE webResearAnswer.ResearId = pkId;
    DELETE FROM webResear WHERE webResear.questionnaireSpecialId = pkId;
    DELETE FROM webResearTitle WHERE webResearTitle.bigClassId = pkId;
    DELETE FROM webResearList WHERE webResearList.pkId = pkId;
END //

CREATE PROCEDURE InsertWebResearByTitle(IN bigClassId INT, IN questionnaireSpecialName VARCHAR(1000), IN validDays INT, IN gate INT,
    IN gradeId INT, IN IsAnonymity INT, IN restrictObject INT, IN restrictMode INT, IN restrictTime INT, IN IsVerify INT,
    IN generateDate DATETIME, IN IsShow INT, IN IsShowNumber INT)
BEGIN
    INSERT INTO webResearTitle (bigClassId, questionnaireSpecialName, validDays, gate, gradeId, IsAnonymity, restrictObject,
        restrictMode, restrictTime, IsVerify, generateDate, IsShow, IsShowNumber)
    VALUES (bigClassId, questionnaireSpecialName, validDays, gate, gradeId, IsAnonymity, restrictObject, restrictMode,
        restrictTime, IsVerify, generateDate, IsShow, IsShowNumber);
END //

CREATE PROCEDURE UpdateWebResearByTitle(IN pkId INT, IN questionnaireSpecialName VARCHAR(1000), IN validDays INT, IN gate INT,
    IN gradeId INT, IN IsAnonymity INT, IN restrictObject INT, IN restrictMode INT, IN restrictTime INT, IN IsVerify INT,
    IN generateDate DATETIME, IN IsShow INT, IN IsShowNumber INT)
BEGIN
    UPDATE webResearTitle t SET t.questionnaireSpecialName = questionnaireSpecialName, t.validDays = validDays, t.gate = gate,
        t.gradeId = gradeId, t.IsAnonymity = IsAnonymity, t.restrictObject = restrictObject, t.restrictMode = restrictMode,
        t.restrictTime = restrictTime, t.IsVerify = IsVerify, t.generateDate = generateDate, t.IsShow = IsShow,
        t.IsShowNumber = IsShowNumber
    WHERE t.bigClassId = pkId;
END //

CREATE PROCEDURE InsertWebResear(IN pkId INT, IN questionnaireSpecialId INT, IN questionName VARCHAR(1000), IN NotNull INT,
    IN optionsType INT, IN optionsCount INT)
BEGIN
    INSERT INTO webResear (questionnaireSpecialId, questionName, NotNull, optionsType, optionsCount)
    VALUES (questionnaireSpecialId, questionName, IFNULL(NotNull, 0), IFNULL(optionsType, 1), IFNULL(optionsCount, 0));
END //

CREATE PROCEDURE UpdateWebResear(IN pkId INT, IN questionnaireSpecialId INT, IN questionName VARCHAR(1000), IN NotNull INT,
    IN optionsType INT, IN optionsCount INT)
BEGIN
    UPDATE webResear q SET q.questionnaireSpecialId = questionnaireSpecialId, q.questionName = questionName, q.NotNull = NotNull,
        q.optionsType = optionsType, q.optionsCount = optionsCount
    WHERE q.pkId = pkId;
END //

CREATE PROCEDURE DeleteWebResear(IN pkId INT)
BEGIN
    DELETE FROM webResearOptions WHERE webResearOptions.questionId = pkId;
    DELETE FROM webResearAnswer WHERE webResearAnswer.questionId = pkId;
    DELETE FROM webResear WHERE webResear.pkId = pkId;
END //

CREATE PROCEDURE GetWebResearOptionsByOptionsId(IN pkId INT)
BEGIN
    SELECT o.* FROM webResearOptions o WHERE o.pkId = pkId;
END //

-- a question's options count follows its options
CREATE PROCEDURE InsertWebResearOptions(IN pkId INT, IN questionId INT, IN IsTextbox INT, IN optionsName VARCHAR(1000), IN counter INT,
    IN isPic INT, IN txtName VARCHAR(1000))
BEGIN
    INSERT INTO webResearOptions (questionId, IsTextbox, optionsName, counter, isPic, txtName)
    VALUES (questionId, IFNULL(IsTextbox, 0), optionsName, IFNULL(counter, 0), IFNULL(isPic, 0), IFNULL(txtName, ''));
    UPDATE webResear q SET q.optionsCount = (SELECT COUNT(*) FROM webResearOptions o WHERE o.questionId = q.pkId) WHERE q.pkId = questionId;
END //

CREATE PROCEDURE UpdateWebResearOptions(IN pkId INT, IN questionId INT, IN IsTextbox INT, IN optionsName VARCHAR(1000), IN counter INT,
    IN isPic INT, IN txtName VARCHAR(1000))
BEGIN
    UPDATE webResearOptions o SET o.questionId = questionId, o.IsTextbox = IsTextbox, o.optionsName = optionsName,
        o.counter = counter, o.isPic = isPic, o.txtName = IFNULL(txtName, '')
    WHERE o.pkId = pkId;
END //

CREATE PROCEDURE DeleteWebResearOptions(IN pkId INT)
BEGIN
    DECLARE q INT DEFAULT (SELECT o.questionId FROM webResearOptions o WHERE o.pkId = pkId);
    DELETE FROM webResearAnswer WHERE webResearAnswer.optionsId = pkId;
    DELETE FROM webResearOptions WHERE webResearOptions.pkId = pkId;
    UPDATE webResear r SET r.optionsCount = (SELECT COUNT(*) FROM webResearOptions o WHERE o.questionId = r.pkId) WHERE r.pkId = q;
END //

-- the written answers of a question (VoteReview passes the question's pkId)
CREATE PROCEDURE GetWebResearAnswerByBigClassId(IN BigClassId INT)
BEGIN
    SELECT a.pkId, a.questionId, a.Message, a.userName, a.IP, a.IsSaved, a.`date`, a.optionsId
    FROM webResearAnswer a WHERE a.questionId = BigClassId AND IFNULL(a.Message, '') <> '' ORDER BY a.pkId;
END //

CREATE PROCEDURE DeleteWebResearAnswerBypkId(IN pkId INT)
BEGIN
    DELETE FROM webResearAnswer WHERE webResearAnswer.pkId = pkId;
END //

DELIMITER ;
