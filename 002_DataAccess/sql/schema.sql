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

-- admin: back-office accounts. ModifyData.admin reads a row back by position (row[0..8]).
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

-- area: every other table of the program, from the names its procedures and statements read and
-- write; columns in the order ModifyData passes a row back (row[i]). Areas adjust their own tables.
CREATE TABLE adminAssign (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    adminId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0
);

CREATE TABLE department (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(100) NULL DEFAULT ''
);

CREATE TABLE users (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    userName varchar(100) NULL DEFAULT '',
    fullName varchar(100) NULL DEFAULT '',
    `password` varchar(100) NULL DEFAULT '',
    question varchar(100) NULL DEFAULT '',
    answer varchar(100) NULL DEFAULT '',
    sex varchar(10) NULL DEFAULT '',
    born varchar(100) NULL DEFAULT '',
    QQ varchar(100) NULL DEFAULT '',
    email varchar(100) NULL DEFAULT '',
    intro varchar(100) NULL DEFAULT '',
    loginIp varchar(100) NULL DEFAULT '',
    loginNum int NULL DEFAULT 0,
    loginTime datetime NULL,
    logIp varchar(100) NULL DEFAULT '',
    logTime datetime NULL,
    tel varchar(100) NULL DEFAULT '',
    photo varchar(100) NULL DEFAULT '',
    examine int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    departmentId int NULL DEFAULT 0,
    company varchar(100) NULL DEFAULT '',
    appear int NULL DEFAULT 0,
    networkTest int NULL DEFAULT 0,
    Auditing int NULL DEFAULT 0,
    manageAll int NULL DEFAULT 0,
    usersGroupId int NULL DEFAULT 0,
    readInfoType int NULL DEFAULT 0,
    topRight int NULL DEFAULT 0,
    recommandRight int NULL DEFAULT 0,
    isSbwUser int NULL DEFAULT 0,
    isDel int NULL DEFAULT 0,
    isCalderoUser int NULL DEFAULT 0,
    postcode varchar(1000) NULL DEFAULT '',
    address varchar(1000) NULL DEFAULT '',
    fax varchar(1000) NULL DEFAULT '',
    department int NULL DEFAULT 0
);

CREATE TABLE signUpField (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` varchar(50) NULL DEFAULT '',
    `Type` varchar(50) NULL DEFAULT '',
    Size int NULL DEFAULT 0,
    ShowName varchar(500) NULL DEFAULT '',
    ShowType varchar(250) NULL DEFAULT '',
    ShowValue varchar(1024) NULL DEFAULT '',
    ShowComments varchar(1024) NULL DEFAULT '',
    AllowNull int NULL DEFAULT 0,
    IsSystem int NULL DEFAULT 0,
    IsOnly int NULL DEFAULT 0
);

CREATE TABLE signUpRelation (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BigClassId int NULL DEFAULT 0,
    TableName varchar(100) NULL DEFAULT ''
);

CREATE TABLE templateType (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `type` varchar(100) NULL DEFAULT ''
);

CREATE TABLE file (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    fileName varchar(1000) NULL DEFAULT '',
    TableName varchar(100) NULL DEFAULT '',
    Id int NULL DEFAULT 0
);

CREATE TABLE moduleAssign (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    usersId int NULL DEFAULT 0,
    moduleId int NULL DEFAULT 0,
    privilegeSet varchar(1000) NULL DEFAULT '',
    menuId int NULL DEFAULT 0,
    parentId int NULL DEFAULT 0,
    `name` int NULL DEFAULT 0,
    modeId int NULL DEFAULT 0
);

CREATE TABLE riches (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    usersId int NULL DEFAULT 0,
    addPoint int NULL DEFAULT 0,
    subPoint int NULL DEFAULT 0,
    updateTime datetime NULL,
    remark varchar(100) NULL DEFAULT '',
    addDays int NULL DEFAULT 0,
    subDays int NULL DEFAULT 0
);

CREATE TABLE messageBoard (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    title varchar(100) NULL DEFAULT '',
    checked int NULL DEFAULT 0,
    author varchar(100) NULL DEFAULT '',
    tel varchar(100) NULL DEFAULT '',
    isSecrecy int NULL DEFAULT 0,
    email varchar(100) NULL DEFAULT '',
    sex varchar(10) NULL DEFAULT '',
    homePage varchar(100) NULL DEFAULT '',
    `Content` longtext NULL DEFAULT '',
    reContent longtext NULL DEFAULT '',
    userId int NULL DEFAULT 0,
    updateTime datetime NULL,
    updateIp varchar(100) NULL DEFAULT '',
    click int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    MenuId int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    username varchar(100) NULL DEFAULT '',
    `password` varchar(50) NULL DEFAULT '',
    retime datetime NULL
);

CREATE TABLE messageForward (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    messageId int NULL DEFAULT 0,
    ForwardToUserName varchar(50) NULL DEFAULT '',
    `Status` int NULL DEFAULT 0
);

CREATE TABLE news (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    specialId int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    departmentId int NULL DEFAULT 0,
    listTitle varchar(1000) NULL DEFAULT '',
    intactTitle varchar(500) NULL DEFAULT '',
    subheading varchar(500) NULL DEFAULT '',
    isRecommand int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    useListTitle int NULL DEFAULT 0,
    showReviewLink int NULL DEFAULT 0,
    Author varchar(100) NULL DEFAULT '',
    AuthorMail varchar(100) NULL DEFAULT '',
    CopyFrom varchar(100) NULL DEFAULT '',
    copyFromLink varchar(100) NULL DEFAULT '',
    about varchar(100) NULL DEFAULT '',
    pageType int NULL DEFAULT 0,
    autoPageCharNum int NULL DEFAULT 0,
    readPoint int NULL DEFAULT 0,
    itemType int NULL DEFAULT 0,
    `content` longtext NULL DEFAULT '',
    descript varchar(1000) NULL DEFAULT '',
    usersId int NULL DEFAULT 0,
    editor varchar(100) NULL DEFAULT '',
    click int NULL DEFAULT 0,
    updateTime datetime NULL,
    passed int NULL DEFAULT 0,
    isReview int NULL DEFAULT 0,
    isImageNews int NULL DEFAULT 0,
    imageName varchar(100) NULL DEFAULT '',
    MenuId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    updateIp varchar(100) NULL DEFAULT '',
    useSubHeading int NULL DEFAULT 0,
    isDuplicated int NULL DEFAULT 0,
    duplicateFrom varchar(100) NULL DEFAULT '',
    duplicatedPkId int NULL DEFAULT 0,
    validDays int NULL DEFAULT 0,
    mediaAutostart int NULL DEFAULT 0,
    AuditUserID int NULL DEFAULT 0,
    Priority int NULL DEFAULT 0,
    specialId1 int NULL DEFAULT 0
);

CREATE TABLE todayInHistory (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    specialId int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    departmentId int NULL DEFAULT 0,
    listTitle varchar(1000) NULL DEFAULT '',
    intactTitle varchar(500) NULL DEFAULT '',
    subheading varchar(500) NULL DEFAULT '',
    isRecommand int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    useListTitle int NULL DEFAULT 0,
    showReviewLink int NULL DEFAULT 0,
    Author varchar(100) NULL DEFAULT '',
    AuthorMail varchar(100) NULL DEFAULT '',
    CopyFrom varchar(100) NULL DEFAULT '',
    copyFromLink varchar(100) NULL DEFAULT '',
    about varchar(100) NULL DEFAULT '',
    pageType int NULL DEFAULT 0,
    autoPageCharNum int NULL DEFAULT 0,
    readPoint int NULL DEFAULT 0,
    itemType int NULL DEFAULT 0,
    `content` longtext NULL DEFAULT '',
    descript varchar(1000) NULL DEFAULT '',
    usersId int NULL DEFAULT 0,
    editor varchar(100) NULL DEFAULT '',
    click int NULL DEFAULT 0,
    updateTime datetime NULL,
    passed int NULL DEFAULT 0,
    isReview int NULL DEFAULT 0,
    isImageNews int NULL DEFAULT 0,
    imageName varchar(100) NULL DEFAULT '',
    MenuId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    updateIp varchar(100) NULL DEFAULT '',
    useSubHeading int NULL DEFAULT 0,
    isDuplicated int NULL DEFAULT 0,
    duplicateFrom varchar(100) NULL DEFAULT '',
    duplicatedPkId int NULL DEFAULT 0,
    happenType int NULL DEFAULT 0,
    happenDate datetime NULL,
    specialId1 int NULL DEFAULT 0,
    validDays int NULL DEFAULT 0
);

CREATE TABLE artDesign (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(2000) NULL DEFAULT '',
    leftTopFrontImageVar varchar(100) NULL DEFAULT '',
    leftMiddleFrontImageVar varchar(100) NULL DEFAULT '',
    leftMiddleBackImageVar varchar(100) NULL DEFAULT '',
    leftVert varchar(100) NULL DEFAULT '',
    leftMiddleFrontWidth varchar(100) NULL DEFAULT '',
    leftMiddleFrontHeight varchar(100) NULL DEFAULT '',
    leftMiddleFrontLink varchar(100) NULL DEFAULT '',
    leftBottomFrontImageVar varchar(100) NULL DEFAULT '',
    centerTopFrontImageVar varchar(100) NULL DEFAULT '',
    centerTopBackImageVar varchar(100) NULL DEFAULT '',
    centerTopFrontWidth varchar(100) NULL DEFAULT '',
    centerTopFrontHeight varchar(100) NULL DEFAULT '',
    centerTopFrontLink varchar(100) NULL DEFAULT '',
    centerMiddleBackImageVar varchar(100) NULL DEFAULT '',
    itemImageVar varchar(100) NULL DEFAULT '',
    centerBottomBackImageVar varchar(100) NULL DEFAULT '',
    rightTopFrontImageVar varchar(100) NULL DEFAULT '',
    rightMiddleFrontImageVar varchar(100) NULL DEFAULT '',
    rightMiddleBackImageVar varchar(100) NULL DEFAULT '',
    rightVert varchar(100) NULL DEFAULT '',
    rightMiddleFrontWidth varchar(100) NULL DEFAULT '',
    rightMiddleFrontHeight varchar(100) NULL DEFAULT '',
    rightMiddleFrontLink varchar(100) NULL DEFAULT '',
    rightBottomFrontImageVar varchar(100) NULL DEFAULT '',
    fontPosition varchar(100) NULL DEFAULT '',
    color varchar(100) NULL DEFAULT '',
    size varchar(100) NULL DEFAULT '',
    space varchar(100) NULL DEFAULT '',
    font varchar(100) NULL DEFAULT '',
    bold varchar(100) NULL DEFAULT '',
    italic varchar(100) NULL DEFAULT '',
    topColor varchar(100) NULL DEFAULT '',
    middleColor varchar(100) NULL DEFAULT '',
    bottomColor varchar(100) NULL DEFAULT '',
    border varchar(100) NULL DEFAULT '',
    cellPad varchar(100) NULL DEFAULT '',
    cellSpace varchar(100) NULL DEFAULT '',
    brdrColor varchar(100) NULL DEFAULT '',
    centerBottomFrontImageVar varchar(100) NULL DEFAULT '',
    menuId int NULL DEFAULT 0,
    centerTopBackHeight varchar(100) NULL DEFAULT '',
    middleTableBorderColor varchar(100) NULL DEFAULT '',
    middleTableBorderShow varchar(100) NULL DEFAULT '',
    releaseDateVar int NULL DEFAULT 0,
    releaseDepartmentVar int NULL DEFAULT 0,
    click int NULL DEFAULT 0,
    newImageVar varchar(100) NULL DEFAULT '',
    topImageVar varchar(100) NULL DEFAULT '',
    showTopMoreInfo int NULL DEFAULT 0,
    topMoreInfoImageVar varchar(100) NULL DEFAULT '',
    showBottomMoreInfo int NULL DEFAULT 0,
    bottomMoreInfoImageVar varchar(100) NULL DEFAULT '',
    hotImageVar varchar(100) NULL DEFAULT '',
    parentId int NULL DEFAULT 0,
    saveMode int NULL DEFAULT 0
);

CREATE TABLE artDesignTemplate (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(2000) NULL DEFAULT '',
    leftTopFrontImageVar varchar(100) NULL DEFAULT '',
    leftMiddleFrontImageVar varchar(100) NULL DEFAULT '',
    leftMiddleBackImageVar varchar(100) NULL DEFAULT '',
    leftVert varchar(100) NULL DEFAULT '',
    leftMiddleFrontWidth varchar(100) NULL DEFAULT '',
    leftMiddleFrontHeight varchar(100) NULL DEFAULT '',
    leftMiddleFrontLink varchar(100) NULL DEFAULT '',
    leftBottomFrontImageVar varchar(100) NULL DEFAULT '',
    centerTopFrontImageVar varchar(100) NULL DEFAULT '',
    centerTopBackImageVar varchar(100) NULL DEFAULT '',
    centerTopFrontWidth varchar(100) NULL DEFAULT '',
    centerTopFrontHeight varchar(100) NULL DEFAULT '',
    centerTopFrontLink varchar(100) NULL DEFAULT '',
    centerMiddleBackImageVar varchar(100) NULL DEFAULT '',
    itemImageVar varchar(100) NULL DEFAULT '',
    centerBottomBackImageVar varchar(100) NULL DEFAULT '',
    rightTopFrontImageVar varchar(100) NULL DEFAULT '',
    rightMiddleFrontImageVar varchar(100) NULL DEFAULT '',
    rightMiddleBackImageVar varchar(100) NULL DEFAULT '',
    rightVert varchar(100) NULL DEFAULT '',
    rightMiddleFrontWidth varchar(100) NULL DEFAULT '',
    rightMiddleFrontHeight varchar(100) NULL DEFAULT '',
    rightMiddleFrontLink varchar(100) NULL DEFAULT '',
    rightBottomFrontImageVar varchar(100) NULL DEFAULT '',
    fontPosition varchar(100) NULL DEFAULT '',
    color varchar(100) NULL DEFAULT '',
    size varchar(100) NULL DEFAULT '',
    space varchar(100) NULL DEFAULT '',
    font varchar(100) NULL DEFAULT '',
    bold varchar(100) NULL DEFAULT '',
    italic varchar(100) NULL DEFAULT '',
    topColor varchar(100) NULL DEFAULT '',
    middleColor varchar(100) NULL DEFAULT '',
    bottomColor varchar(100) NULL DEFAULT '',
    border varchar(100) NULL DEFAULT '',
    cellPad varchar(100) NULL DEFAULT '',
    cellSpace varchar(100) NULL DEFAULT '',
    brdrColor varchar(100) NULL DEFAULT '',
    centerBottomFrontImageVar varchar(100) NULL DEFAULT '',
    centerTopBackHeight varchar(100) NULL DEFAULT '',
    middleTableBorderColor varchar(100) NULL DEFAULT '',
    middleTableBorderShow varchar(100) NULL DEFAULT '',
    releaseDateVar int NULL DEFAULT 0,
    releaseDepartmentVar int NULL DEFAULT 0,
    click int NULL DEFAULT 0,
    newImageVar varchar(100) NULL DEFAULT '',
    topImageVar varchar(100) NULL DEFAULT '',
    showTopMoreInfo int NULL DEFAULT 0,
    topMoreInfoImageVar varchar(100) NULL DEFAULT '',
    showBottomMoreInfo int NULL DEFAULT 0,
    bottomMoreInfoImageVar varchar(100) NULL DEFAULT '',
    hotImageVar varchar(100) NULL DEFAULT ''
);

CREATE TABLE link (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(100) NULL DEFAULT '',
    pic varchar(100) NULL DEFAULT '',
    url varchar(100) NULL DEFAULT '',
    ordering int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    updateTime datetime NULL,
    updateIp varchar(100) NULL DEFAULT '',
    passed int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    IsPicLink int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    priority int NULL DEFAULT 0,
    grade int NULL DEFAULT 0
);

CREATE TABLE linkGroup (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    groupname varchar(100) NULL DEFAULT '',
    remark varchar(100) NULL DEFAULT '',
    ordering int NULL DEFAULT 0,
    isShow int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    updateTime datetime NULL,
    updateIp varchar(100) NULL DEFAULT '',
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    priority int NULL DEFAULT 0,
    grade int NULL DEFAULT 0
);

CREATE TABLE linkGang (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(100) NULL DEFAULT '',
    pic varchar(100) NULL DEFAULT '',
    url varchar(100) NULL DEFAULT '',
    passed int NULL DEFAULT 0,
    ordering int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    updateTime datetime NULL,
    updateIp varchar(100) NULL DEFAULT '',
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    isPicLink int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    groupId int NULL DEFAULT 0,
    priority int NULL DEFAULT 0,
    grade int NULL DEFAULT 0
);

CREATE TABLE people (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    introduceType int NULL DEFAULT 0,
    `name` varchar(100) NULL DEFAULT '',
    sex varchar(10) NULL DEFAULT '',
    department varchar(100) NULL DEFAULT '',
    pic varchar(100) NULL DEFAULT '',
    introduce longtext NULL DEFAULT '',
    honorType varchar(100) NULL DEFAULT '',
    honorGrade varchar(100) NULL DEFAULT '',
    ordering int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    grade int NULL DEFAULT 0,
    updateIp varchar(100) NULL DEFAULT '',
    isTop int NULL DEFAULT 0,
    passed int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    updateTime datetime NULL
);

CREATE TABLE review (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    newsId int NULL DEFAULT 0,
    `name` varchar(100) NULL DEFAULT '',
    `content` longtext NULL DEFAULT '',
    title varchar(100) NULL DEFAULT '',
    updateTime datetime NULL,
    ipAddress varchar(100) NULL DEFAULT '',
    gradeId int NULL DEFAULT 0,
    passed int NULL DEFAULT 0,
    userPhoto varchar(100) NULL DEFAULT ''
);

CREATE TABLE ad (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    title varchar(100) NULL DEFAULT '',
    `type` int NULL DEFAULT 0,
    updatetime datetime NULL,
    speed int NULL DEFAULT 0,
    click int NULL DEFAULT 0,
    width int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    righter int NULL DEFAULT 0,
    toper int NULL DEFAULT 0,
    dating int NULL DEFAULT 0,
    timing int NULL DEFAULT 0,
    insertNews int NULL DEFAULT 0,
    url varchar(100) NULL DEFAULT '',
    updateIp varchar(100) NULL DEFAULT '',
    bigClassId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    ordering int NULL DEFAULT 0,
    passed int NULL DEFAULT 0,
    showUrl varchar(100) NULL DEFAULT '',
    showClose int NULL DEFAULT 0,
    grade int NULL DEFAULT 0,
    url1 varchar(1000) NULL DEFAULT ''
);

CREATE TABLE includePage (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    pageUrl varchar(100) NULL DEFAULT '',
    updatetime datetime NULL,
    updateIp varchar(100) NULL DEFAULT '',
    bigClassId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    isTop int NULL DEFAULT 0,
    ordering int NULL DEFAULT 0,
    passed int NULL DEFAULT 0,
    height int NULL DEFAULT 0,
    iframeborder int NULL DEFAULT 0,
    iframescroll int NULL DEFAULT 0,
    grade int NULL DEFAULT 0,
    url1 varchar(1000) NULL DEFAULT ''
);

CREATE TABLE backupInfo (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `name` varchar(100) NULL DEFAULT '',
    zipName varchar(100) NULL DEFAULT '',
    updateTime datetime NULL,
    isSystem int NULL DEFAULT 0,
    remark varchar(1000) NULL DEFAULT '',
    `type` int NULL DEFAULT 0
);

CREATE TABLE contributePostil (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    title varchar(250) NULL DEFAULT '',
    `content` longtext NULL DEFAULT '',
    isSystem int NULL DEFAULT 0
);

CREATE TABLE resear (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    title varchar(100) NULL DEFAULT '',
    `name` varchar(100) NULL DEFAULT '',
    counter int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    menuId int NULL DEFAULT 0
);

CREATE TABLE contribute (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    intactTitle varchar(100) NULL DEFAULT '',
    Author varchar(100) NULL DEFAULT '',
    AuthorMail varchar(100) NULL DEFAULT '',
    CopyFrom varchar(100) NULL DEFAULT '',
    copyFromLink varchar(100) NULL DEFAULT '',
    about varchar(100) NULL DEFAULT '',
    pageType int NULL DEFAULT 0,
    autoPageCharNum int NULL DEFAULT 0,
    `content` longtext NULL DEFAULT '',
    userId int NULL DEFAULT 0,
    updateTime datetime NULL,
    state int NULL DEFAULT 0,
    MenuId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    updateIp varchar(100) NULL DEFAULT '',
    contributeId int NULL DEFAULT 0,
    auditRemark longtext NULL DEFAULT '',
    newsId int NULL DEFAULT 0
);

CREATE TABLE siteContribute (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    intactTitle varchar(100) NULL DEFAULT '',
    Author varchar(100) NULL DEFAULT '',
    AuthorMail varchar(100) NULL DEFAULT '',
    CopyFrom varchar(100) NULL DEFAULT '',
    copyFromLink varchar(100) NULL DEFAULT '',
    about varchar(100) NULL DEFAULT '',
    pageType int NULL DEFAULT 0,
    autoPageCharNum int NULL DEFAULT 0,
    `content` longtext NULL DEFAULT '',
    updateTime datetime NULL,
    state int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0,
    updateIp varchar(100) NULL DEFAULT '',
    auditRemark longtext NULL DEFAULT '',
    userName varchar(100) NULL DEFAULT '',
    newsId int NULL DEFAULT 0,
    originalNewsId int NULL DEFAULT 0
);

CREATE TABLE contributeClass (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    contributeClassId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0
);

CREATE TABLE bigClassAssociate (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    menuId int NULL DEFAULT 0,
    bigClassId int NULL DEFAULT 0
);

CREATE TABLE siteContributeClass (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0
);

CREATE TABLE infoSearch (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MenuID int NULL DEFAULT 0,
    BigClassID int NULL DEFAULT 0,
    `Condition` varchar(1500) NULL DEFAULT '',
    WhereCondition varchar(1500) NULL DEFAULT '',
    FieldList varchar(2000) NULL DEFAULT '',
    Result varchar(2000) NULL DEFAULT '',
    TableName varchar(255) NULL DEFAULT '',
    Memo longtext NULL DEFAULT ''
);

CREATE TABLE regServiceList (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    serviceId int NULL DEFAULT 0,
    regServiceCode varchar(250) NULL DEFAULT '',
    isAllowService int NULL DEFAULT 0,
    regTime datetime NULL,
    auditTime datetime NULL
);

CREATE TABLE serviceClass (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0,
    regServiceListId int NULL DEFAULT 0,
    regServiceId int NULL DEFAULT 0
);

CREATE TABLE DynamicTable (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName varchar(255) NULL DEFAULT '',
    CreateTable longtext NULL DEFAULT ''
);

CREATE TABLE UserApply (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UnitName varchar(150) NULL DEFAULT '',
    IBE varchar(150) NULL DEFAULT '',
    UserName varchar(20) NULL DEFAULT '',
    `Password` varchar(18) NULL DEFAULT '',
    Province varchar(150) NULL DEFAULT '',
    City varchar(150) NULL DEFAULT '',
    County varchar(150) NULL DEFAULT '',
    UnitType int NULL DEFAULT 0,
    Phone varchar(50) NULL DEFAULT '',
    Email varchar(80) NULL DEFAULT '',
    AllowSendSms bit NULL DEFAULT 0,
    AllowSmsRemind bit NULL DEFAULT 0,
    Memo longtext NULL DEFAULT ''
);

CREATE TABLE operationLog (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    operation varchar(255) NULL DEFAULT '',
    operationUserName varchar(100) NULL DEFAULT '',
    operationIp varchar(100) NULL DEFAULT '',
    operationTime datetime NULL,
    remark longtext NULL DEFAULT '',
    `type` int NULL DEFAULT 0,
    operationResult varchar(100) NULL DEFAULT ''
);

CREATE TABLE webResearOptions (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    questionId int NULL DEFAULT 0,
    IsTextbox int NULL DEFAULT 0,
    optionsName varchar(1000) NULL DEFAULT '',
    counter int NULL DEFAULT 0,
    isPic int NULL DEFAULT 0,
    txtName varchar(1000) NULL DEFAULT ''
);

CREATE TABLE webResearAnswer (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    questionId int NULL DEFAULT 0,
    optionsId int NULL DEFAULT 0,
    userId int NULL DEFAULT 0,
    IP varchar(20) NULL DEFAULT '',
    `date` datetime NULL,
    Message longtext NULL DEFAULT '',
    userName varchar(100) NULL DEFAULT '',
    ResearId int NULL DEFAULT 0,
    IsSaved int NULL DEFAULT 0
);

CREATE TABLE webResearAnswerIP (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    questionnaireSpecialId int NULL DEFAULT 0,
    IP varchar(20) NULL DEFAULT '',
    `date` datetime NULL
);

CREATE TABLE webResearList (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0,
    questionnaireSpecialName varchar(1000) NULL DEFAULT '',
    ItemType int NULL DEFAULT 0
);

CREATE TABLE searchOptions (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0,
    OptionsName varchar(3500) NULL DEFAULT '',
    OptionsValue varchar(3500) NULL DEFAULT ''
);

CREATE TABLE specialShowType (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0,
    GradeList varchar(1000) NULL DEFAULT '',
    SubjectList varchar(1000) NULL DEFAULT '',
    AutoTypeList varchar(1000) NULL DEFAULT '',
    SpecialName varchar(1000) NULL DEFAULT ''
);

CREATE TABLE discussProperty (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    discussId int NULL DEFAULT 0,
    mustLogin int NULL DEFAULT 0,
    mustCheckPass int NULL DEFAULT 0
);

CREATE TABLE bigResear (
    Area varchar(50) NULL DEFAULT '',
    Address varchar(50) NULL DEFAULT '',
    Zipcode varchar(6) NULL DEFAULT '',
    `Name` varchar(50) NULL DEFAULT '',
    Department varchar(50) NULL DEFAULT '',
    Duty varchar(50) NULL DEFAULT '',
    Phone varchar(15) NULL DEFAULT '',
    DateY varchar(5) NULL DEFAULT '',
    DateM varchar(5) NULL DEFAULT '',
    DateD varchar(5) NULL DEFAULT '',
    Answer longtext NULL DEFAULT '',
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Date` datetime NULL
);

CREATE TABLE SensitiveWords (
    ID char(32) NULL DEFAULT '',
    `Level` int NULL DEFAULT 0,
    Word varchar(50) NULL DEFAULT '',
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE CymeVo (
    PKID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Title varchar(50) NULL DEFAULT '',
    FileName varchar(50) NULL DEFAULT '',
    FileExtension varchar(4) NULL DEFAULT '',
    JoinTime datetime NULL,
    UserID int NULL DEFAULT 0,
    BigClassID int NULL DEFAULT 0,
    Memo longtext NULL DEFAULT '',
    Users longtext NULL DEFAULT '',
    IsOver int NULL DEFAULT 0
);

CREATE TABLE Tasks (
    PKID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NO varchar(20) NULL DEFAULT '',
    Title varchar(100) NULL DEFAULT '',
    Department varchar(100) NULL DEFAULT '',
    JoinTime datetime NULL,
    ADUserName1 varchar(20) NULL DEFAULT '',
    ADUserName1Time datetime NULL,
    UserID int NULL DEFAULT 0,
    PassTime datetime NULL,
    PassUserID int NULL DEFAULT 0,
    LeadingPassUserID int NULL DEFAULT 0,
    LeadingPassTime datetime NULL,
    OverTime datetime NULL,
    OverUserID int NULL DEFAULT 0,
    ResponsiblePersons varchar(100) NULL DEFAULT '',
    RPSex int NULL DEFAULT 0,
    RPNational varchar(20) NULL DEFAULT '',
    RPBirthday datetime NULL,
    RPPositions varchar(20) NULL DEFAULT '',
    RPTitle varchar(20) NULL DEFAULT '',
    RPExpertise varchar(20) NULL DEFAULT '',
    RPEducation varchar(20) NULL DEFAULT '',
    RPWorkDepartment varchar(100) NULL DEFAULT '',
    RPAddress varchar(100) NULL DEFAULT '',
    RPPostCode char(6) NULL DEFAULT '',
    RPPhone varchar(20) NULL DEFAULT '',
    RPEmail varchar(100) NULL DEFAULT '',
    Participants longtext NULL DEFAULT '',
    FinalResultsExpected int NULL DEFAULT 0,
    RelatedResearchResults longtext NULL DEFAULT '',
    ResearchUndertakens longtext NULL DEFAULT '',
    DesignVerificationIssues longtext NULL DEFAULT '',
    CompletedTheFeasibilityAnalysis longtext NULL DEFAULT '',
    MainResults longtext NULL DEFAULT '',
    FinalResearchResults longtext NULL DEFAULT '',
    TaskApplyDepartmentViews longtext NULL DEFAULT '',
    ADUserName2 varchar(20) NULL DEFAULT '',
    ADUserName2Time datetime NULL,
    TotalGroupViews longtext NULL DEFAULT '',
    TotalGroupViewsUserName varchar(20) NULL DEFAULT '',
    TotalGroupViewsUserNameTime datetime NULL,
    LeadingGroupViews longtext NULL DEFAULT '',
    LeadingGroupViewsUserName varchar(20) NULL DEFAULT '',
    LeadingGroupViewsUserNameTime datetime NULL,
    `Status` int NULL DEFAULT 0,
    DocFile varchar(1000) NULL DEFAULT '',
    BigClassID int NULL DEFAULT 0,
    Integrity int NULL DEFAULT 0
);

CREATE TABLE Roles (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RoleName char(20) NULL DEFAULT '',
    Description char(100) NULL DEFAULT ''
);

CREATE TABLE UsersInRoles (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserID int NULL DEFAULT 0,
    RoleID int NULL DEFAULT 0
);


-- area: Flash game scores: flashGameAddScores.aspx keeps each player's best
-- score of a game (FlashGameScoreRecord) and adds ranking points to his total (FlashGameScore);
-- Service/FlashGameGetRankService reads the totals.
CREATE TABLE FlashGameScoreRecord (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    userId nvarchar(50) NULL DEFAULT '',
    userName nvarchar(50) NULL DEFAULT '',
    gameId int NULL DEFAULT 0,
    score int NULL DEFAULT 0,
    updateTime datetime NULL
);

CREATE TABLE FlashGameScore (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    userId nvarchar(50) NULL DEFAULT '',
    userName nvarchar(50) NULL DEFAULT '',
    gameId int NULL DEFAULT 0,
    score int NULL DEFAULT 0,
    updateTime datetime NULL
);

-- area: web surveys. A questionnaire is a webResearList row of a WebResear
-- column; webResearTitle holds its settings (bigClassId = the questionnaire's pkId, as
-- ModifyData.WebResear/WebResearAdd pass it), webResear its questions (questionnaireSpecialId = the
-- questionnaire), webResearOptions their options. webResearAnswer.IsSaved marks the answers a school
-- only saved (WebResear/WebResearVote "保存"), not yet submitted.
CREATE TABLE webResear (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    questionnaireSpecialId int NULL DEFAULT 0,
    questionName varchar(1000) NULL DEFAULT '',
    NotNull int NULL DEFAULT 0,
    optionsType int NULL DEFAULT 0,
    optionsCount int NULL DEFAULT 0
);

CREATE TABLE webResearTitle (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    bigClassId int NULL DEFAULT 0,
    questionnaireSpecialName varchar(1000) NULL DEFAULT '',
    validDays int NULL DEFAULT 0,
    gate int NULL DEFAULT 0,
    gradeId int NULL DEFAULT 0,
    IsAnonymity int NULL DEFAULT 0,
    restrictObject int NULL DEFAULT 0,
    restrictMode int NULL DEFAULT 0,
    restrictTime int NULL DEFAULT 0,
    IsVerify int NULL DEFAULT 0,
    generateDate datetime NULL,
    IsShow int NULL DEFAULT 0,
    IsShowNumber int NULL DEFAULT 0
);

-- area: an information table imported for the info search (User/manageinfoSearch): the graduates
-- of a school, queried by Module/infoSearch and shown by Module/infoSearchResult.
CREATE TABLE infoSearchGraduates (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `姓名` varchar(50) NULL DEFAULT '',
    `班级` varchar(50) NULL DEFAULT '',
    `去向` varchar(100) NULL DEFAULT ''
);

-- The school accounts of the school evaluation questionnaire (WebResear/ folder, DataAccess.Model.SchoolVote):
-- which parts a school may answer (CanVoteFirst: questionnaires 4, 5, 7-11; CanVoteSecond: 6), which it
-- has submitted (First ... FirstSchoolInfo, set by UpdateWebResearState), its department (1, 2) and
-- whether the account is the administrator who views the summaries.
CREATE TABLE WebResearSchoolUser (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserId int NULL DEFAULT 0,
    SchoolId int NULL DEFAULT 0,
    SchoolName varchar(100) NULL DEFAULT '',
    CanVoteFirst int NULL DEFAULT 0,
    CanVoteSecond int NULL DEFAULT 0,
    FirstSchoolInfo int NULL DEFAULT 0,
    `First` int NULL DEFAULT 0,
    `Second` int NULL DEFAULT 0,
    Third int NULL DEFAULT 0,
    Forth int NULL DEFAULT 0,
    Fifth int NULL DEFAULT 0,
    Sixth int NULL DEFAULT 0,
    SecondResear int NULL DEFAULT 0,
    Department int NULL DEFAULT 0,
    IsAdmin int NULL DEFAULT 0
);

-- area: downloads. A resource and its one download counter (the list joins them:
-- ResourceList.pkId = ResourceClick.ResourceId). Only the positions ModifyData.DownloadFile reads are
-- known (0 pkId, 1 DownloadSpecialId, 2 FileSize, 6 FileName, 7 FilePath, 11 createtime, 12 updatetime,
-- 14 Grade, 15 Subject, 16 AutoType); the other columns keep them in place.
CREATE TABLE ResourceList (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DownloadSpecialId int NULL DEFAULT 0,
    FileSize int NULL DEFAULT 0,
    FileType varchar(100) NULL DEFAULT '',
    Author varchar(100) NULL DEFAULT '',
    Intro varchar(1000) NULL DEFAULT '',
    FileName varchar(1000) NULL DEFAULT '',
    FilePath varchar(1000) NULL DEFAULT '',
    ImagePath varchar(1000) NULL DEFAULT '',
    Source varchar(100) NULL DEFAULT '',
    Keyword varchar(100) NULL DEFAULT '',
    createtime datetime NULL,
    updatetime datetime NULL,
    userId int NULL DEFAULT 0,
    Grade varchar(100) NULL DEFAULT '',
    Subject varchar(100) NULL DEFAULT '',
    AutoType varchar(100) NULL DEFAULT ''
);

CREATE TABLE ResourceClick (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ResourceId int NOT NULL DEFAULT 0,
    Click int NULL DEFAULT 0,
    UNIQUE KEY (ResourceId)
);

-- area: sign-up form of the column 4050 (Module/SignUp.ascx), as User/SignUpBuild makes it from its
-- fields in signUpBuildField: the key, then one column a field in their order.
CREATE TABLE SignUp_4050 (
    PkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    xm varchar(50) NOT NULL,
    sfzh varchar(18) NOT NULL,
    nl int NULL,
    bj varchar(20) NULL,
    zs varchar(10) NULL
);


-- area: editors publish — the rights each module offers (InitControl, PurviewUtility, TemplatePrivilegeSet):
-- privilegeName (canAdd, canAuditNews...), its remark, the values and their names for the rights
-- page (showType 'select'), and itemChinese, the names of the state values in the list pages' drop-downs.
CREATE TABLE templatePrivilegeSet (
    pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    templateId int NULL DEFAULT 0,
    privilegeName varchar(100) NULL DEFAULT '',
    nameRemark varchar(100) NULL DEFAULT '',
    showType varchar(100) NULL DEFAULT '',
    accreditValue varchar(100) NULL DEFAULT '',
    accreditRemark varchar(100) NULL DEFAULT '',
    itemChinese varchar(200) NULL DEFAULT ''
);
