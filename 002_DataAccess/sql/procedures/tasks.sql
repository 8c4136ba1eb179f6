-- 课题（研究任务）：Service/Task/*.asmx read a task with its own SQL text (DataAccess.Model.Task.Tasks.Search)
-- and write it back whole, its participants and results serialized into its text columns.
DELIMITER //

CREATE PROCEDURE TasksUpdate(
    IN PKID INT,
    IN NO VARCHAR(20),
    IN Title VARCHAR(100),
    IN Department VARCHAR(100),
    IN JoinTime DATETIME,
    IN ADUserName1 VARCHAR(20),
    IN ADUserName1Time DATETIME,
    IN UserID INT,
    IN PassTime DATETIME,
    IN PassUserID INT,
    IN LeadingPassUserID INT,
    IN LeadingPassTime DATETIME,
    IN OverTime DATETIME,
    IN OverUserID INT,
    IN ResponsiblePersons VARCHAR(100),
    IN RPSex INT,
    IN RPNational VARCHAR(20),
    IN RPBirthday DATETIME,
    IN RPPositions VARCHAR(20),
    IN RPTitle VARCHAR(20),
    IN RPExpertise VARCHAR(20),
    IN RPEducation VARCHAR(20),
    IN RPWorkDepartment VARCHAR(100),
    IN RPAddress VARCHAR(100),
    IN RPPostCode CHAR(6),
    IN RPPhone VARCHAR(20),
    IN RPEmail VARCHAR(100),
    IN Participants LONGTEXT,
    IN FinalResultsExpected INT,
    IN RelatedResearchResults LONGTEXT,
    IN ResearchUndertakens LONGTEXT,
    IN DesignVerificationIssues LONGTEXT,
    IN CompletedTheFeasibilityAnalysis LONGTEXT,
    IN MainResults LONGTEXT,
    IN FinalResearchResults LONGTEXT,
    IN TaskApplyDepartmentViews LONGTEXT,
    IN ADUserName2 VARCHAR(20),
    IN ADUserName2Time DATETIME,
    IN TotalGroupViews LONGTEXT,
    IN TotalGroupViewsUserName VARCHAR(20),
    IN TotalGroupViewsUserNameTime DATETIME,
    IN LeadingGroupViews LONGTEXT,
    IN LeadingGroupViewsUserName VARCHAR(20),
    IN LeadingGroupViewsUserNameTime DATETIME,
    IN `Status` INT,
    IN DocFile VARCHAR(1000),
    IN BigClassID INT,
    IN Integrity INT)
BEGIN
    UPDATE Tasks t SET
        t.NO = NO,
        t.Title = Title,
        t.Department = Department,
        t.JoinTime = JoinTime,
        t.ADUserName1 = ADUserName1,
        t.ADUserName1Time = ADUserName1Time,
        t.UserID = UserID,
        t.PassTime = PassTime,
        t.PassUserID = PassUserID,
        t.LeadingPassUserID = LeadingPassUserID,
        t.LeadingPassTime = LeadingPassTime,
        t.OverTime = OverTime,
        t.OverUserID = OverUserID,
        t.ResponsiblePersons = ResponsiblePersons,
        t.RPSex = RPSex,
        t.RPNational = RPNational,
        t.RPBirthday = RPBirthday,
        t.RPPositions = RPPositions,
        t.RPTitle = RPTitle,
        t.RPExpertise = RPExpertise,
        t.RPEducation = RPEducation,
        t.RPWorkDepartment = RPWorkDepartment,
        t.RPAddress = RPAddress,
        t.RPPostCode = RPPostCode,
        t.RPPhone = RPPhone,
        t.RPEmail = RPEmail,
        t.Participants = Participants,
        t.FinalResultsExpected = FinalResultsExpected,
        t.RelatedResearchResults = RelatedResearchResults,
        t.ResearchUndertakens = ResearchUndertakens,
        t.DesignVerificationIssues = DesignVerificationIssues,
        t.CompletedTheFeasibilityAnalysis = CompletedTheFeasibilityAnalysis,
        t.MainResults = MainResults,
        t.FinalResearchResults = FinalResearchResults,
        t.TaskApplyDepartmentViews = TaskApplyDepartmentViews,
        t.ADUserName2 = ADUserName2,
        t.ADUserName2Time = ADUserName2Time,
        t.TotalGroupViews = TotalGroupViews,
        t.TotalGroupViewsUserName = TotalGroupViewsUserName,
        t.TotalGroupViewsUserNameTime = TotalGroupViewsUserNameTime,
        t.LeadingGroupViews = LeadingGroupViews,
        t.LeadingGroupViewsUserName = LeadingGroupViewsUserName,
        t.LeadingGroupViewsUserNameTime = LeadingGroupViewsUserNameTime,
        t.`Status` = `Status`,
        t.DocFile = DocFile,
        t.BigClassID = BigClassID,
        t.Integrity = Integrity
    WHERE t.PKID = PKID;
END //

-- A new project (the editors' User/ManageTasks.aspx); PKID gives its key back.
CREATE PROCEDURE TasksInsert(OUT PKID INT,
    IN NO VARCHAR(20),
    IN Title VARCHAR(100),
    IN Department VARCHAR(100),
    IN JoinTime DATETIME,
    IN ADUserName1 VARCHAR(20),
    IN ADUserName1Time DATETIME,
    IN UserID INT,
    IN PassTime DATETIME,
    IN PassUserID INT,
    IN LeadingPassUserID INT,
    IN LeadingPassTime DATETIME,
    IN OverTime DATETIME,
    IN OverUserID INT,
    IN ResponsiblePersons VARCHAR(100),
    IN RPSex INT,
    IN RPNational VARCHAR(20),
    IN RPBirthday DATETIME,
    IN RPPositions VARCHAR(20),
    IN RPTitle VARCHAR(20),
    IN RPExpertise VARCHAR(20),
    IN RPEducation VARCHAR(20),
    IN RPWorkDepartment VARCHAR(100),
    IN RPAddress VARCHAR(100),
    IN RPPostCode CHAR(6),
    IN RPPhone VARCHAR(20),
    IN RPEmail VARCHAR(100),
    IN Participants LONGTEXT,
    IN FinalResultsExpected INT,
    IN RelatedResearchResults LONGTEXT,
    IN ResearchUndertakens LONGTEXT,
    IN DesignVerificationIssues LONGTEXT,
    IN CompletedTheFeasibilityAnalysis LONGTEXT,
    IN MainResults LONGTEXT,
    IN FinalResearchResults LONGTEXT,
    IN TaskApplyDepartmentViews LONGTEXT,
    IN ADUserName2 VARCHAR(20),
    IN ADUserName2Time DATETIME,
    IN TotalGroupViews LONGTEXT,
    IN TotalGroupViewsUserName VARCHAR(20),
    IN TotalGroupViewsUserNameTime DATETIME,
    IN LeadingGroupViews LONGTEXT,
    IN LeadingGroupViewsUserName VARCHAR(20),
    IN LeadingGroupViewsUserNameTime DATETIME,
    IN Status INT,
    IN DocFile VARCHAR(1000),
    IN BigClassID INT,
    IN Integrity INT)
BEGIN
    INSERT INTO Tasks (`NO`, `Title`, `Department`, `JoinTime`, `ADUserName1`, `ADUserName1Time`, `UserID`, `PassTime`, `PassUserID`, `LeadingPassUserID`, `LeadingPassTime`, `OverTime`, `OverUserID`, `ResponsiblePersons`, `RPSex`, `RPNational`, `RPBirthday`, `RPPositions`, `RPTitle`, `RPExpertise`, `RPEducation`, `RPWorkDepartment`, `RPAddress`, `RPPostCode`, `RPPhone`, `RPEmail`, `Participants`, `FinalResultsExpected`, `RelatedResearchResults`, `ResearchUndertakens`, `DesignVerificationIssues`, `CompletedTheFeasibilityAnalysis`, `MainResults`, `FinalResearchResults`, `TaskApplyDepartmentViews`, `ADUserName2`, `ADUserName2Time`, `TotalGroupViews`, `TotalGroupViewsUserName`, `TotalGroupViewsUserNameTime`, `LeadingGroupViews`, `LeadingGroupViewsUserName`, `LeadingGroupViewsUserNameTime`, `Status`, `DocFile`, `BigClassID`, `Integrity`)
    VALUES (NO, Title, Department, JoinTime, ADUserName1, ADUserName1Time, UserID, PassTime, PassUserID, LeadingPassUserID, LeadingPassTime, OverTime, OverUserID, ResponsiblePersons, RPSex, RPNational, RPBirthday, RPPositions, RPTitle, RPExpertise, RPEducation, RPWorkDepartment, RPAddress, RPPostCode, RPPhone, RPEmail, Participants, FinalResultsExpected, RelatedResearchResults, ResearchUndertakens, DesignVerificationIssues, CompletedTheFeasibilityAnalysis, MainResults, FinalResearchResults, TaskApplyDepartmentViews, ADUserName2, ADUserName2Time, TotalGroupViews, TotalGroupViewsUserName, TotalGroupViewsUserNameTime, LeadingGroupViews, LeadingGroupViewsUserName, LeadingGroupViewsUserNameTime, Status, DocFile, BigClassID, Integrity);
    SET PKID = LAST_INSERT_ID();
END //

-- One page of projects; Condition is the caller's WHERE text and Sequence its ORDER BY text, both
-- with T-SQL [names].
CREATE PROCEDURE TasksList(IN PageIndex INT, IN PageSize INT, IN `Condition` VARCHAR(200), IN Sequence VARCHAR(100),
    IN SequenceHelp VARCHAR(100), OUT RecordCount INT, OUT PageCount INT)
BEGIN
    DECLARE whereSql VARCHAR(300) DEFAULT IF(TRIM(IFNULL(`Condition`, '')) = '', '',
        CONCAT(' WHERE ', REPLACE(REPLACE(`Condition`, '[', '`'), ']', '`')));
    SET @tasksCount = 0;
    SET @tasksSql = CONCAT('SELECT COUNT(*) INTO @tasksCount FROM Tasks', whereSql);
    PREPARE tasksStatement FROM @tasksSql;
    EXECUTE tasksStatement;
    DEALLOCATE PREPARE tasksStatement;
    SET RecordCount = @tasksCount;
    SET PageCount = CEIL(@tasksCount / GREATEST(PageSize, 1));
    SET @tasksSql = CONCAT('SELECT * FROM Tasks', whereSql, ' ORDER BY ',
        IF(TRIM(IFNULL(Sequence, '')) = '', 'PKID DESC', REPLACE(REPLACE(Sequence, '[', '`'), ']', '`')),
        ' LIMIT ', (GREATEST(PageIndex, 1) - 1) * PageSize, ', ', PageSize);
    PREPARE tasksStatement FROM @tasksSql;
    EXECUTE tasksStatement;
    DEALLOCATE PREPARE tasksStatement;
END //

DELIMITER ;
