-- area: site properties
-- One row each, with the plain settings of a site run on this machine. reviewFiltrate must not be
-- empty: the comment pages treat an empty filter word as found in every comment.
INSERT INTO siteBasicProperty (grade, defaultPassed, review, showIp, reviewCheck, reviewFiltrate,
    reviewAlternation, showClick, navGate, navPage, pageSize, shareNewsUrl, shareNewsLayoutTemplateID,
    outputCacheTime, newsOpenMode, IsAllowContribute, IsAllowCopy, SensitiveWordMonitorEnable,
    SensitiveWordMonitorPostPlatform, SensitiveWordMonitorPostPlatformServiceUrl)
VALUES (0, 1, 1, 0, 1, '<script|<iframe', 0, 1, 0, '', 20, '', 0, 0, 0, 0, 1, 0, 0, '');

INSERT INTO siteOtherProperty (newsDefaultClick, showNewHours, showHotClick) VALUES (0, 24, 100);

INSERT INTO uploadFilesProperty (picType, flashType, mediaType, otherType, remoteType)
VALUES ('gif|jpg|jpeg|png|bmp', 'swf', 'mp3|wma|wmv|avi|flv|mpg', 'doc|xls|ppt|zip|rar|txt|pdf', 'gif|jpg|jpeg|png|bmp');

INSERT INTO unitInfo (siteName, siteUrl, unitName, versionId)
VALUES ('本机测试网站', 'http://localhost/', '本机测试单位', 'v1.0');

INSERT INTO regUserInfo (regProtocol, forbidLoginExplain) VALUES ('', '');

-- admin: the account "admin" (pkId 1, never deleted; password "admin", stored as the upper-case MD5
-- hex that FormsAuthentication.HashPasswordForStoringInConfigFile gives).
INSERT INTO admin (pkId, adminName, fullName, password, allowAllAssign, allowEditOthersAdmin, isEqualAdmin, allowLogin, isSbwAdmin)
VALUES (1, 'admin', 'admin', '21232F297A57A5A743894A0E4A801FC3', 1, 1, 1, 1, 0);

-- aspProperty: the one row; buildByAsp '0' (not built by an ASP provider).
INSERT INTO aspProperty (pkId, url, space, usedImagesSpace, usedBackupSpace, usedSpace, buildByAsp)
VALUES (1, 'http://localhost', 0, 0, 0, 0, '0');
