-- area: site properties
-- One-row settings tables edited by the admin settings pages and read by webBase.Config
-- (aspProperty is in its own block). Column order is the order ModifyData passes the row.
CREATE TABLE siteBasicProperty (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    grade int NOT NULL DEFAULT 0,
    defaultPassed int NOT NULL DEFAULT 1,
    review int NOT NULL DEFAULT 1,
    showIp int NOT NULL DEFAULT 0,
    reviewCheck int NOT NULL DEFAULT 1,
    reviewFiltrate varchar(100) NOT NULL DEFAULT '',
    reviewAlternation int NOT NULL DEFAULT 0,
    showClick int NOT NULL DEFAULT 1,
    navGate int NOT NULL DEFAULT 0,
    navPage varchar(100) NOT NULL DEFAULT '',
    pageSize int NOT NULL DEFAULT 20,
    shareNewsUrl varchar(100) NOT NULL DEFAULT '',
    shareNewsLayoutTemplateID int NOT NULL DEFAULT 0,
    outputCacheTime int NOT NULL DEFAULT 0,
    newsOpenMode int NOT NULL DEFAULT 0,
    IsAllowContribute int NOT NULL DEFAULT 0,
    IsAllowCopy int NOT NULL DEFAULT 1,
    SensitiveWordMonitorEnable tinyint(1) NULL,
    SensitiveWordMonitorPostPlatform tinyint(1) NULL,
    SensitiveWordMonitorPostPlatformServiceUrl varchar(100) NULL
);

CREATE TABLE siteOtherProperty (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    newsDefaultClick int NOT NULL DEFAULT 0,
    showNewHours int NOT NULL DEFAULT 24,
    showHotClick int NOT NULL DEFAULT 100
);

-- Sizes in KB, 0 = no limit; types are "|"-separated extensions. The two watermark sizes are
-- text (ModifyData passes them as VarChar).
CREATE TABLE uploadFilesProperty (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    picSize int NOT NULL DEFAULT 0,
    flashSize int NOT NULL DEFAULT 0,
    mediaSize int NOT NULL DEFAULT 0,
    otherSize int NOT NULL DEFAULT 0,
    remoteSize int NOT NULL DEFAULT 0,
    picType varchar(1000) NOT NULL DEFAULT '',
    flashType varchar(1000) NOT NULL DEFAULT '',
    mediaType varchar(1000) NOT NULL DEFAULT '',
    otherType varchar(1000) NOT NULL DEFAULT '',
    remoteType varchar(1000) NOT NULL DEFAULT '',
    watermarkStat int NOT NULL DEFAULT 0,
    watermarkText varchar(100) NOT NULL DEFAULT '',
    watermarkFontColor varchar(100) NOT NULL DEFAULT '#FFFFFF',
    watermarkShadowColor varchar(100) NOT NULL DEFAULT '#000000',
    watermarkShadowSize varchar(100) NOT NULL DEFAULT '1',
    watermarkFontSize varchar(100) NOT NULL DEFAULT '12',
    watermarkFont varchar(100) NOT NULL DEFAULT 'Arial',
    watermarkPic varchar(100) NOT NULL DEFAULT '',
    watermarkPlace varchar(100) NOT NULL DEFAULT 'RB',
    watermarkUseMode int NOT NULL DEFAULT 0,
    watermarkClarity int NOT NULL DEFAULT 10
);

CREATE TABLE unitInfo (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    siteName varchar(100) NOT NULL DEFAULT '',
    siteUrl varchar(100) NOT NULL DEFAULT '',
    unitName varchar(100) NOT NULL DEFAULT '',
    unitAddress varchar(100) NOT NULL DEFAULT '',
    Phone varchar(100) NOT NULL DEFAULT '',
    mailName varchar(100) NOT NULL DEFAULT '',
    mail varchar(100) NOT NULL DEFAULT '',
    copyright varchar(100) NOT NULL DEFAULT '',
    version varchar(100) NOT NULL DEFAULT '',
    versionId varchar(100) NOT NULL DEFAULT ''
);

CREATE TABLE regUserInfo (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    regProtocol longtext NOT NULL,
    forbidLoginExplain longtext NOT NULL,
    allowReg int NOT NULL DEFAULT 1,
    point int NOT NULL DEFAULT 0,
    days int NOT NULL DEFAULT 0,
    allowLogin int NOT NULL DEFAULT 1,
    examine int NOT NULL DEFAULT 0,
    readInfoType int NOT NULL DEFAULT 0
);

-- admin: back-office accounts. ModifyData.admin reads a row back by position (row[0..8]); the
-- read procedures also return isSbwAdmin under its other name isCalderoAdmin.
CREATE TABLE admin (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    adminName VARCHAR(100) NOT NULL,
    fullName VARCHAR(100) NULL,
    password VARCHAR(100) NULL,
    allowAllAssign INT NULL DEFAULT 0,
    allowEditOthersAdmin INT NULL DEFAULT 0,
    isEqualAdmin INT NULL DEFAULT 0,
    allowLogin INT NULL DEFAULT 0,
    isSbwAdmin INT NULL DEFAULT 0
);

-- aspProperty: hosting properties, one row (sbwFunctionControle reads Rows[0]); SQL Server's
-- float is MariaDB's DOUBLE.
CREATE TABLE aspProperty (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    url VARCHAR(100) NULL,
    space INT NULL DEFAULT 0,
    usedImagesSpace DOUBLE NULL DEFAULT 0,
    usedBackupSpace DOUBLE NULL DEFAULT 0,
    usedSpace DOUBLE NULL DEFAULT 0,
    buildByAsp VARCHAR(200) NULL
);

-- board: 公告 (Model/Boards.cs reads pkid, name, BoardContent). Columns in the order ModifyData.board
-- reads them back by position.
CREATE TABLE board (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(500) NOT NULL DEFAULT '',
    boardContent LONGTEXT NULL,
    bigClassId INT NOT NULL DEFAULT 0,
    ordering INT NOT NULL DEFAULT 0,
    IsTop INT NOT NULL DEFAULT 0,
    showDay INT NOT NULL DEFAULT 0,
    gate INT NOT NULL DEFAULT 0,
    gradeId INT NOT NULL DEFAULT 1,
    userId INT NOT NULL DEFAULT 0,
    updateIp VARCHAR(100) NOT NULL DEFAULT '',
    updateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    passed INT NOT NULL DEFAULT 0,
    isDuplicated INT NOT NULL DEFAULT 0,
    duplicateFrom VARCHAR(100) NOT NULL DEFAULT '',
    duplicatedPkId INT NOT NULL DEFAULT 0
);

-- area: sign-up tables
-- signUpBuildField: the fields of each sign-up table (signup_<n>, made at run time by User/SignUpBuild).
-- Column order is the order ModifyData.SignUpBuildField reads the row.
CREATE TABLE signUpBuildField (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName varchar(100) NOT NULL,
    Name varchar(50) NOT NULL,
    Type varchar(50) NOT NULL,
    Size int NOT NULL DEFAULT 0,
    ShowName varchar(500) NOT NULL DEFAULT '',
    ShowType varchar(250) NOT NULL DEFAULT '',
    ShowValue varchar(1024) NOT NULL DEFAULT '',
    ShowComments varchar(1024) NOT NULL DEFAULT '',
    AllowNull int NOT NULL DEFAULT 1,
    IsSystem int NOT NULL DEFAULT 0,
    IsOnly int NOT NULL DEFAULT 0,
    IsAddMark int NOT NULL DEFAULT 0,
    AddMarkField varchar(50) NOT NULL DEFAULT ''
);

-- area: start and home page (stat, messageBoardProperty, grade, usersGroup, special, template, mode,
-- bigClass, menu, layoutTemplate, menuSet, banner, librariesTemplate, popWindow).
-- Columns in the order ModifyData reads them back by position (row[i]).

CREATE TABLE stat (
    time INT NOT NULL DEFAULT 0
);

CREATE TABLE messageBoardProperty (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    allowAnonymityAppear INT NOT NULL DEFAULT 0,
    isAllowAnonymityAppearSecrecy INT NOT NULL DEFAULT 0,
    isAnonymityAuditing INT NOT NULL DEFAULT 0,
    isRegisterAuditing INT NOT NULL DEFAULT 0,
    isShowIp INT NOT NULL DEFAULT 0,
    suspendUseMessageBoard INT NOT NULL DEFAULT 0,
    isShowRespondFlag INT NOT NULL DEFAULT 0,
    showParticularListWidth INT NOT NULL DEFAULT 0
);

CREATE TABLE grade (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL
);

CREATE TABLE usersGroup (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    readInfoType INT NOT NULL DEFAULT 0,
    Auditing INT NOT NULL DEFAULT 0,
    topRight INT NOT NULL DEFAULT 0,
    recommandRight INT NOT NULL DEFAULT 0,
    allowLogin INT NOT NULL DEFAULT 0,
    `explain` VARCHAR(100) NOT NULL DEFAULT '',
    groupName VARCHAR(100) NOT NULL
);

CREATE TABLE special (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL
);

-- 栏目模块：code is the module's file name under Module/ (code.ascx)
CREATE TABLE template (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    code VARCHAR(100) NOT NULL,
    typeId INT NOT NULL DEFAULT 0
);

-- 菜单模式：频道、菜单、链接、栏目
CREATE TABLE mode (
    pkId INT PRIMARY KEY,
    name VARCHAR(100) NOT NULL
);

CREATE TABLE bigClass (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    remark VARCHAR(100) NOT NULL DEFAULT '',
    templateId INT NOT NULL,
    adminId INT NOT NULL DEFAULT 0,
    updateTime DATETIME NULL,
    isSystemItem INT NOT NULL DEFAULT 0,
    cssName VARCHAR(100) NOT NULL DEFAULT '',
    morePageSize INT NOT NULL DEFAULT 0
);

-- gradeId: lowest grade that sees the menu; gate: 0 everyone, 1 only the internal network,
-- 2 only outside it (the pages pass as gateId the gate a visitor may not see)
CREATE TABLE menu (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    parentId INT NOT NULL DEFAULT 0,
    name VARCHAR(100) NOT NULL,
    remark VARCHAR(100) NOT NULL DEFAULT '',
    ordering INT NOT NULL DEFAULT 0,
    address VARCHAR(100) NOT NULL DEFAULT '',
    bigClassId INT NOT NULL DEFAULT 0,
    modeId INT NOT NULL,
    gradeId INT NOT NULL DEFAULT 1,
    gate INT NOT NULL DEFAULT 0,
    recorderNum INT NOT NULL DEFAULT 0,
    menuPic VARCHAR(100) NOT NULL DEFAULT '',
    itemId VARCHAR(100) NOT NULL DEFAULT '',
    layoutTemplateId INT NOT NULL DEFAULT 0,
    adminId INT NOT NULL DEFAULT 0,
    displayRoot INT NOT NULL DEFAULT 0,
    userIntercept INT NOT NULL DEFAULT 0,
    interceptNums INT NOT NULL DEFAULT 0,
    columnNum INT NOT NULL DEFAULT 1,
    artDesignTemplateId INT NOT NULL DEFAULT 0,
    contributeSortType INT NOT NULL DEFAULT 0,
    navigate INT NOT NULL DEFAULT 0
);

-- layoutTemplateType: 0 新闻网页, 1 更多网页, 2 频道网页
CREATE TABLE layoutTemplate (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    template MEDIUMTEXT NOT NULL,
    simple MEDIUMTEXT NOT NULL,
    itemNum INT NOT NULL DEFAULT 0,
    itemName VARCHAR(8000) NOT NULL DEFAULT '',
    isArtDesign INT NOT NULL DEFAULT 0,
    layoutTemplateType INT NOT NULL DEFAULT 0,
    isSystem INT NOT NULL DEFAULT 0,
    adminId INT NOT NULL DEFAULT 0,
    bgpic VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE menuSet (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    BgPic VARCHAR(100) NOT NULL DEFAULT '',
    backGroundPic VARCHAR(100) NOT NULL DEFAULT '',
    width INT NOT NULL DEFAULT 0,
    Effect VARCHAR(100) NOT NULL DEFAULT '',
    BackgroundColor VARCHAR(100) NOT NULL DEFAULT '',
    SelectedColor VARCHAR(100) NOT NULL DEFAULT '',
    OuterHighlightColor VARCHAR(100) NOT NULL DEFAULT '',
    InnerShadowColor VARCHAR(100) NOT NULL DEFAULT '',
    InnerHighlightColor VARCHAR(100) NOT NULL DEFAULT '',
    OuterShadowColor VARCHAR(100) NOT NULL DEFAULT '',
    SelectedTextColor VARCHAR(100) NOT NULL DEFAULT '',
    fontSize VARCHAR(100) NOT NULL DEFAULT '',
    fontColor VARCHAR(100) NOT NULL DEFAULT '',
    Direction VARCHAR(100) NOT NULL DEFAULT '',
    menuDirection VARCHAR(100) NOT NULL DEFAULT '',
    itemBgPic VARCHAR(100) NOT NULL DEFAULT '',
    itemIconWidth INT NOT NULL DEFAULT 0,
    itemIconHeight INT NOT NULL DEFAULT 0,
    itemIconRightWidth INT NOT NULL DEFAULT 0,
    PaddingLeft INT NOT NULL DEFAULT 0,
    DividerHeight INT NOT NULL DEFAULT 0,
    DividerColor VARCHAR(100) NOT NULL DEFAULT '',
    DividerImageAlignment VARCHAR(100) NOT NULL DEFAULT '',
    MenuShow INT NOT NULL DEFAULT 0,
    adminId INT NOT NULL DEFAULT 0,
    isSystem INT NOT NULL DEFAULT 0,
    rowNum INT NOT NULL DEFAULT 0,
    fontWeight VARCHAR(100) NOT NULL DEFAULT '',
    subMenuFontSize VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE banner (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    `explain` VARCHAR(100) NOT NULL DEFAULT '',
    material VARCHAR(100) NOT NULL DEFAULT '',
    background VARCHAR(100) NOT NULL DEFAULT '',
    url VARCHAR(100) NOT NULL DEFAULT '',
    notInRandom INT NOT NULL DEFAULT 0,
    grouping INT NOT NULL DEFAULT 0,
    isSystem INT NOT NULL DEFAULT 0,
    adminId INT NOT NULL DEFAULT 0
);

CREATE TABLE librariesTemplate (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    library MEDIUMTEXT NOT NULL,
    adminId INT NOT NULL DEFAULT 0,
    isSystem INT NOT NULL DEFAULT 0
);

-- passed 1 = 已审核; popDay: days the window still pops up (Common.Utility.oneDay counts it down)
CREATE TABLE popWindow (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    title VARCHAR(100) NOT NULL,
    content MEDIUMTEXT NOT NULL,
    ordering INT NOT NULL DEFAULT 0,
    popDay INT NOT NULL DEFAULT 0,
    passed INT NOT NULL DEFAULT 0,
    popLocation VARCHAR(100) NOT NULL DEFAULT '',
    width INT NOT NULL DEFAULT 0,
    height INT NOT NULL DEFAULT 0,
    gradeId INT NOT NULL DEFAULT 1,
    gate INT NOT NULL DEFAULT 0,
    userId INT NOT NULL DEFAULT 0,
    updateTime DATETIME NULL,
    updateIp VARCHAR(100) NOT NULL DEFAULT '',
    isTop INT NOT NULL DEFAULT 0
);

-- area: 内网IP地址管理 (lockIp), read by Common.Utility.internalNetwork on every public page.
-- Addresses as numbers (webBase.ConvertString.stringToIp). ModifyData.LockIp reads ipString1 and
-- ipString2 at ordinals 6 and 7; the column at ordinal 5 is not known from the code.
CREATE TABLE lockIp (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    ip1 DOUBLE NOT NULL,
    ip2 DOUBLE NOT NULL,
    sip1 VARCHAR(50) NOT NULL DEFAULT '',
    sip2 VARCHAR(50) NOT NULL DEFAULT '',
    ipString1 VARCHAR(100) NOT NULL DEFAULT '',
    ipString2 VARCHAR(100) NOT NULL DEFAULT ''
);
