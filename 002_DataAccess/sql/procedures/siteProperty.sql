-- Site properties: the one-row settings tables that webBase.Config loads (init, configXxx) and
-- the admin settings pages read and write back (DataAccess.GetData / ModifyData).
DELIMITER //

CREATE OR REPLACE PROCEDURE GetSiteBasicProperty()
BEGIN
    SELECT pkId, grade, defaultPassed, review, showIp, reviewCheck, reviewFiltrate, reviewAlternation,
        showClick, navGate, navPage, pageSize, shareNewsUrl, shareNewsLayoutTemplateID, outputCacheTime,
        newsOpenMode, IsAllowContribute, IsAllowCopy, SensitiveWordMonitorEnable,
        SensitiveWordMonitorPostPlatform, SensitiveWordMonitorPostPlatformServiceUrl
    FROM siteBasicProperty ORDER BY pkId;
END //

CREATE OR REPLACE PROCEDURE GetSiteOtherProperty()
BEGIN
    SELECT pkId, newsDefaultClick, showNewHours, showHotClick FROM siteOtherProperty ORDER BY pkId;
END //

-- Admin/manageSiteOtherProperty saves the row here, then calls Config.configSiteOtherProperty().
CREATE OR REPLACE PROCEDURE UpdateSiteOtherProperty(pkId int, newsDefaultClick int, showNewHours int,
    showHotClick int)
BEGIN
    UPDATE siteOtherProperty t SET t.newsDefaultClick = newsDefaultClick, t.showNewHours = showNewHours,
        t.showHotClick = showHotClick
    WHERE t.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE GetUploadFilesProperty()
BEGIN
    SELECT pkId, picSize, flashSize, mediaSize, otherSize, remoteSize, picType, flashType, mediaType,
        otherType, remoteType, watermarkStat, watermarkText, watermarkFontColor, watermarkShadowColor,
        watermarkShadowSize, watermarkFontSize, watermarkFont, watermarkPic, watermarkPlace,
        watermarkUseMode, watermarkClarity
    FROM uploadFilesProperty ORDER BY pkId;
END //

CREATE OR REPLACE PROCEDURE GetUnitInfo()
BEGIN
    SELECT pkId, siteName, siteUrl, unitName, unitAddress, Phone, mailName, mail, copyright, version,
        versionId
    FROM unitInfo ORDER BY pkId;
END //

-- Registration and login switches; the login and registration pages read them on every request.
CREATE OR REPLACE PROCEDURE GetRegUserInfo()
BEGIN
    SELECT pkId, regProtocol, forbidLoginExplain, allowReg, point, days, allowLogin, examine, readInfoType
    FROM regUserInfo ORDER BY pkId;
END //

-- area: administrators' settings pages (admin1). Each page reads its one row, changes its fields and
-- writes it back through ModifyData by position.
CREATE OR REPLACE PROCEDURE UpDateUnitInfo(pkId int, siteName varchar(100), siteUrl varchar(100),
    unitName varchar(100), unitAddress varchar(100), Phone varchar(100), mailName varchar(100),
    mail varchar(100), copyright varchar(100), version varchar(100), versionId varchar(100))
BEGIN
    UPDATE unitInfo t SET t.siteName = siteName, t.siteUrl = siteUrl, t.unitName = unitName,
        t.unitAddress = unitAddress, t.Phone = Phone, t.mailName = mailName, t.mail = mail,
        t.copyright = copyright, t.version = version, t.versionId = versionId
    WHERE t.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE UpDateSiteBasicProperty(pkId int, grade int, defaultPassed int, review int,
    showIp int, reviewCheck int, reviewFiltrate varchar(100), reviewAlternation int, showClick int,
    navGate int, navPage varchar(100), pagesize int, shareNewsUrl varchar(100), shareNewsLayoutTemplateID int,
    outputCacheTime int, newsOpenMode int, IsAllowContribute int, IsAllowCopy int,
    SensitiveWordMonitorEnable tinyint(1), SensitiveWordMonitorPostPlatform tinyint(1),
    SensitiveWordMonitorPostPlatformServiceUrl varchar(100))
BEGIN
    UPDATE siteBasicProperty t SET t.grade = grade, t.defaultPassed = defaultPassed, t.review = review,
        t.showIp = showIp, t.reviewCheck = reviewCheck, t.reviewFiltrate = reviewFiltrate,
        t.reviewAlternation = reviewAlternation, t.showClick = showClick, t.navGate = navGate,
        t.navPage = navPage, t.pageSize = pagesize, t.shareNewsUrl = shareNewsUrl,
        t.shareNewsLayoutTemplateID = shareNewsLayoutTemplateID, t.outputCacheTime = outputCacheTime,
        t.newsOpenMode = newsOpenMode, t.IsAllowContribute = IsAllowContribute, t.IsAllowCopy = IsAllowCopy,
        t.SensitiveWordMonitorEnable = SensitiveWordMonitorEnable,
        t.SensitiveWordMonitorPostPlatform = SensitiveWordMonitorPostPlatform,
        t.SensitiveWordMonitorPostPlatformServiceUrl = SensitiveWordMonitorPostPlatformServiceUrl
    WHERE t.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE UpDateUploadFilesProperty(pkId int, picSize int, flashSize int, mediaSize int,
    otherSize int, remoteSize int, picType varchar(1000), flashType varchar(1000), mediaType varchar(1000),
    otherType varchar(1000), remoteType varchar(1000), watermarkStat int, watermarkText varchar(100),
    watermarkFontColor varchar(100), watermarkShadowColor varchar(100), watermarkShadowSize varchar(100),
    watermarkFontSize varchar(100), watermarkFont varchar(100), watermarkPic varchar(100),
    watermarkPlace varchar(100), watermarkUseMode int, watermarkClarity int)
BEGIN
    UPDATE uploadFilesProperty t SET t.picSize = picSize, t.flashSize = flashSize, t.mediaSize = mediaSize,
        t.otherSize = otherSize, t.remoteSize = remoteSize, t.picType = picType, t.flashType = flashType,
        t.mediaType = mediaType, t.otherType = otherType, t.remoteType = remoteType,
        t.watermarkStat = watermarkStat, t.watermarkText = watermarkText,
        t.watermarkFontColor = watermarkFontColor, t.watermarkShadowColor = watermarkShadowColor,
        t.watermarkShadowSize = watermarkShadowSize, t.watermarkFontSize = watermarkFontSize,
        t.watermarkFont = watermarkFont, t.watermarkPic = watermarkPic, t.watermarkPlace = watermarkPlace,
        t.watermarkUseMode = watermarkUseMode, t.watermarkClarity = watermarkClarity
    WHERE t.pkId = pkId;
END //

CREATE OR REPLACE PROCEDURE UpDateRegUserInfo(pkId int, regProtocol longtext, forbidLoginExplain longtext,
    allowReg int, point int, days int, allowLogin int, examine int, readInfoType int)
BEGIN
    UPDATE regUserInfo t SET t.regProtocol = regProtocol, t.forbidLoginExplain = forbidLoginExplain,
        t.allowReg = allowReg, t.point = point, t.days = days, t.allowLogin = allowLogin,
        t.examine = examine, t.readInfoType = readInfoType
    WHERE t.pkId = pkId;
END //

-- Admin/ManageMessageBoardProperty: a new row when there is none (pkId 0), else the row changed.
CREATE OR REPLACE PROCEDURE InsertMessageBoardProperty(pkId int, allowAnonymityAppear int,
    isAllowAnonymityAppearSecrecy int, isAnonymityAuditing int, isRegisterAuditing int, isShowIp int,
    suspendUseMessageBoard int, isShowRespondFlag int, showParticularListWidth int)
BEGIN
    INSERT INTO messageBoardProperty (allowAnonymityAppear, isAllowAnonymityAppearSecrecy, isAnonymityAuditing,
        isRegisterAuditing, isShowIp, suspendUseMessageBoard, isShowRespondFlag, showParticularListWidth)
    VALUES (allowAnonymityAppear, isAllowAnonymityAppearSecrecy, isAnonymityAuditing, isRegisterAuditing,
        isShowIp, suspendUseMessageBoard, isShowRespondFlag, showParticularListWidth);
END //

CREATE OR REPLACE PROCEDURE UpDateMessageBoardProperty(pkId int, allowAnonymityAppear int,
    isAllowAnonymityAppearSecrecy int, isAnonymityAuditing int, isRegisterAuditing int, isShowIp int,
    suspendUseMessageBoard int, isShowRespondFlag int, showParticularListWidth int)
BEGIN
    UPDATE messageBoardProperty t SET t.allowAnonymityAppear = allowAnonymityAppear,
        t.isAllowAnonymityAppearSecrecy = isAllowAnonymityAppearSecrecy, t.isAnonymityAuditing = isAnonymityAuditing,
        t.isRegisterAuditing = isRegisterAuditing, t.isShowIp = isShowIp,
        t.suspendUseMessageBoard = suspendUseMessageBoard, t.isShowRespondFlag = isShowRespondFlag,
        t.showParticularListWidth = showParticularListWidth
    WHERE t.pkId = pkId;
END //

DELIMITER ;
