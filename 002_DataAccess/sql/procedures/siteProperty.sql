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

DELIMITER ;
