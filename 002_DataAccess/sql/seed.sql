-- admin: the account "admin" (pkId 1, never deleted; password "admin", stored as the upper-case MD5
-- hex that FormsAuthentication.HashPasswordForStoringInConfigFile gives).
INSERT INTO admin (pkId, adminName, fullName, password, allowAllAssign, allowEditOthersAdmin, isEqualAdmin, allowLogin, isSbwAdmin)
VALUES (1, 'admin', 'admin', '21232F297A57A5A743894A0E4A801FC3', 1, 1, 1, 1, 0);

-- aspProperty: the one row; buildByAsp '0' (not built by an ASP provider).
INSERT INTO aspProperty (pkId, url, space, usedImagesSpace, usedBackupSpace, usedSpace, buildByAsp)
VALUES (1, 'http://localhost', 0, 0, 0, 0, '0');
