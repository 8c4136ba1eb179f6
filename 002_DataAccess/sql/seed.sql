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

-- area: start and home page
INSERT INTO stat (time) VALUES (0);

INSERT INTO messageBoardProperty (pkId, allowAnonymityAppear, isAllowAnonymityAppearSecrecy, isAnonymityAuditing,
    isRegisterAuditing, isShowIp, suspendUseMessageBoard, isShowRespondFlag, showParticularListWidth)
VALUES (1, 1, 0, 1, 0, 0, 0, 1, 600);

INSERT INTO grade (pkId, name) VALUES (1, '普通用户');

INSERT INTO usersGroup (pkId, readInfoType, Auditing, topRight, recommandRight, allowLogin, `explain`, groupName)
VALUES (1, 0, 0, 0, 0, 1, '', '默认用户组');

INSERT INTO special (pkId, name) VALUES (1, '无');

INSERT INTO mode (pkId, name) VALUES (1, '频道'), (2, '菜单'), (3, '链接'), (4, '栏目');

INSERT INTO template (name, code) VALUES
    ('新闻', 'news'), ('图片新闻', 'picNews'), ('图片链接', 'picLink'), ('文字链接', 'letterLink'),
    ('公告', 'board'), ('共享新闻', 'shareNews'), ('下载', 'download'), ('新闻摘要', 'newsSummary'),
    ('最新信息', 'LatestNews'), ('最新图片新闻', 'LatestImageNews'), ('管理员登录', 'AdminLogin'),
    ('人物', 'people'), ('热点文章排行', 'newsTop'), ('本站搜索', 'search'), ('本站专题', 'special'),
    ('用户登录', 'login'), ('导航', 'nav'), ('调查', 'resear'), ('广告', 'ad'), ('包含页面', 'IncludePage'),
    ('百度搜索', 'baidu'), ('滚动新闻', 'scrollUpNews'), ('滚动图片新闻', 'scrollPicNews'),
    ('幻灯新闻', 'scrollFlashNews'), ('问答', 'askAnswer'), ('留言板', 'messageBoard'),
    ('最新留言', 'latestMessage'), ('链接组', 'linkGroup'), ('头条新闻', 'bigNews'), ('视频新闻', 'mediaNews'),
    ('图片新闻一', 'PicNews1'), ('图片新闻二', 'PicNews2'), ('报名', 'signUp'), ('列表链接', 'listLink'),
    ('滚动图片链接', 'scrollPicLink'), ('投稿统计', 'contributeStat'), ('投稿排行', 'contributeTop'),
    ('最新投稿', 'latestContribute'), ('信息检索', 'infoSearch'), ('讨论', 'discuss'), ('网上调查', 'WebResear'),
    ('栏目列表', 'ColumnList'), ('新闻日历', 'newsCalendar'), ('任务', 'Tasks'), ('游戏标题列表', 'gameTitleList'),
    ('游戏图片列表', 'gamePicList'), ('最新游戏', 'latestGame'), ('游戏排行', 'gameTop'), ('游戏列表', 'gameList'),
    ('历史上的今天', 'todayInHistory'), ('历史上的今天搜索', 'searchTodayInHistory'),
    ('历史上的今天简表', 'todayInHistoryShort'), ('历史上的今天图片', 'todayInHistoryPic'),
    ('用户申请', 'userApply'), ('视频点播', 'CymeVo');

-- The home page: the first top-level 频道 menu and its layout, whose fixed regions (000-007) load
-- Module/stat, banner, menuLayout, library, AddToFavorite, CurrentDate, CurrentFlow and SetHomePage.
INSERT INTO menuSet (pkId, name, width, Effect, BackgroundColor, SelectedColor, OuterHighlightColor, InnerShadowColor,
    InnerHighlightColor, OuterShadowColor, SelectedTextColor, fontSize, fontColor, Direction, menuDirection,
    PaddingLeft, DividerHeight, DividerColor, DividerImageAlignment, MenuShow, adminId, isSystem, fontWeight, subMenuFontSize)
VALUES (1, '默认菜单', 760, 'scroll', '#FFFFFF', '#316AC5', '#FFFFFF', '#808080', '#FFFFFF', '#404040', '#FFFFFF',
    '12px', '#000000', 'below', '0', 5, 1, '#C0C0C0', 'left', 1, 1, 1, 'normal', '12px');

INSERT INTO banner (pkId, name, material, isSystem, adminId) VALUES (1, '默认横幅', 'banner.jpg', 1, 1);

INSERT INTO librariesTemplate (pkId, name, library, adminId, isSystem)
VALUES (1, '页脚', '<p>版权所有　本机测试单位</p>', 1, 1);

INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (1, '首页布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>网站统计</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>广告横幅</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>导航菜单</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>库</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>加入收藏</BUTTON> <BUTTON id=DRATAVEL2005>当前日期</BUTTON> <BUTTON id=DRATAVEL2005>当前流量</BUTTON> <BUTTON id=DRATAVEL2005>设为首页</BUTTON></td></tr></table>',
    '', 1,
    '000?width=760@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=25,001?width=760@height=80@random=0@bannerId=1@groupingId=0,002?width=760@height=30@dire=0@pkId=1@direction=below,003?libraryId=1,004?width=100@fontcolor=#000000@backgroundcolor=#FFFFFF@height=20,005?width=200@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20@type=1@style=text1,006?width=200@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20,007?width=100@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20',
    0, 2, 1, 1, '');

INSERT INTO menu (pkId, parentId, name, ordering, address, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (1, 0, '首页', 0, 'index.aspx?pkId=1', 1, 1, 0, 7, 1, 1, 1);

-- area: visitors take part (2) and the contribution service (part2; keys 4000-4999)
-- Columns the visitor modules and the services serve.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4001, '投稿新闻', pkId, 1, 0 FROM template WHERE code = 'news';

-- Contributions: one without paging, one paged by hand (two pages), each with an audit remark.
INSERT INTO contribute (pkId, intactTitle, Author, AuthorMail, pageType, content, userId, updateTime, state, MenuId,
    bigClassId, updateIp, auditRemark)
VALUES (4001, '校园运动会', '张老师', 'zhang@example.org', 0, '<p>运动会于周五举行。</p>', 0, '2026-12-01 09:00:00', 1, 0,
    4001, '127.0.0.1', '内容属实，予以采用。'),
    (4002, '读书节安排', '李老师', 'li@example.org', 2,
    '<p>第一周：选书。</p><BUTTON contentEditable=false id=ZDSOFTPAGINGTAG>分页</BUTTON><p>第二周：交流。</p>', 0,
    '2026-12-02 09:00:00', 0, 0, 4001, '127.0.0.1', '请补充第三周安排。');

-- A contribution a sub-site sent, and the column sub-sites may send to.
INSERT INTO siteContribute (pkId, intactTitle, Author, pageType, content, updateTime, state, bigClassId, updateIp,
    auditRemark, userName)
VALUES (4001, '分校开学典礼', '王老师', 0, '<p>分校开学典礼顺利举行。</p>', '2026-12-03 09:00:00', 0, 4001, '127.0.0.1',
    '请附上照片。', 'branch');
INSERT INTO siteContributeClass (pkId, bigClassId) VALUES (4001, 4001);

-- Research tasks (Service/Task/*.asmx): the column, an open task with participants and results, and a
-- task waiting for audit (its status locks it). Every date is set: a task with an empty date is not read.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4010, '课题研究', pkId, 1, 0 FROM template WHERE code = 'Tasks';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4010, 1, '课题研究', 40, '', 4010, 4, 1, 0, 1, 1);
INSERT INTO Tasks (PKID, NO, Title, Department, JoinTime, ADUserName1, ADUserName1Time, UserID, PassTime, PassUserID,
    LeadingPassUserID, LeadingPassTime, OverTime, OverUserID, ResponsiblePersons, RPSex, RPNational, RPBirthday,
    RPPositions, RPTitle, RPExpertise, RPEducation, RPWorkDepartment, RPAddress, RPPostCode, RPPhone, RPEmail,
    Participants, FinalResultsExpected, RelatedResearchResults, ResearchUndertakens, DesignVerificationIssues,
    CompletedTheFeasibilityAnalysis, MainResults, FinalResearchResults, TaskApplyDepartmentViews, ADUserName2,
    ADUserName2Time, TotalGroupViews, TotalGroupViewsUserName, TotalGroupViewsUserNameTime, LeadingGroupViews,
    LeadingGroupViewsUserName, LeadingGroupViewsUserNameTime, `Status`, DocFile, BigClassID, Integrity)
VALUES (4001, 'KT2026-01', '课堂提问的有效性研究', '实验中学', '2026-09-01', '刘明', '2026-09-01', 0, '1970-01-01', 0,
    0, '1970-01-01', '1970-01-01', 0, '刘明', 0, '0', '1975-03-02', '0', '0', '教育学', '0', '实验中学', '城东路1号',
    '100000', '010-1234', 'liu@example.org',
    '1{$}陈红{$}1980-05-06{$}0{$}0{$}0{$}数学{$}数学组{$$}2{$}周强{$}1983-07-08{$}0{$}0{$}0{$}语文{$}语文组', 0,
    '1{$}提问策略综述{$}陈红{$}论文{$}教育研究{$}2025-06-01', '1{$}分层作业研究{$}区级{$}2025-01-01{$}实验中学{$}在研',
    '', '', '1{$}1{$}2025-09-01{$}2026-01-01{$}提问记录表{$}表格{$}陈红', '1{$}1{$}2026-09-01{$}2027-06-30{$}研究报告{$}报告{$}刘明',
    '', '', '1970-01-01', '', '', '1970-01-01', '', '', '1970-01-01', 0, '', 4010, 0),
    (4002, 'KT2026-02', '作业量调查', '实验中学', '2026-09-02', '刘明', '2026-09-02', 0, '1970-01-01', 0,
    0, '1970-01-01', '1970-01-01', 0, '刘明', 0, '0', '1975-03-02', '0', '0', '教育学', '0', '实验中学', '城东路1号',
    '100000', '010-1234', 'liu@example.org', '1{$}陈红{$}1980-05-06{$}0{$}0{$}0{$}数学{$}数学组', 0, '', '', '', '',
    '', '', '', '', '1970-01-01', '', '', '1970-01-01', '', '', '1970-01-01', 1, '', 4010, 0);

-- Message board and Q&A columns: passed messages, one held for audit, a secret one with a reply (查看编号
-- mb4004, 查看密码 pw4004), and an answered question.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4020, '留言板', pkId, 1, 0 FROM template WHERE code = 'messageBoard';
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4021, '在线问答', pkId, 1, 0 FROM template WHERE code = 'askAnswer';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4020, 1, '留言板', 41, '', 4020, 4, 1, 0, 1, 1), (4021, 1, '在线问答', 42, '', 4021, 4, 1, 0, 1, 1);
INSERT INTO messageBoard (pkId, title, checked, author, tel, isSecrecy, email, sex, homePage, Content, reContent, userId,
    updateTime, updateIp, click, isTop, MenuId, gradeId, bigClassId, gate, username, password, retime)
VALUES (4001, '食堂菜品建议', 1, '孙家长', '010-5551', 0, 'sun@example.org', '男', '', '希望增加蔬菜品种。',
    '已转食堂，下周调整。', 0, '2026-12-01 08:00:00', '127.0.0.1', 3, 0, 4020, 1, 4020, 0, '', '', '2026-12-02 08:00:00'),
    (4002, '校车时间', 1, '钱家长', '010-5552', 0, 'qian@example.org', '女', '', '校车能否提前十分钟？', '', 0,
    '2026-12-03 08:00:00', '127.0.0.1', 0, 0, 4020, 1, 4020, 0, '', '', NULL),
    (4003, '待审核的留言', 0, '周同学', '010-5553', 0, 'zhou@example.org', '男', '', '还没有审核。', '', 0,
    '2026-12-04 08:00:00', '127.0.0.1', 0, 0, 4020, 1, 4020, 0, '', '', NULL),
    (4004, '成绩查询', 1, '吴家长', '010-5554', 1, 'wu@example.org', '女', '', '孩子的期中成绩如何查询？',
    '请携带学生证到教务处查询。', 0, '2026-12-05 08:00:00', '127.0.0.1', 0, 0, 4020, 1, 4020, 0, 'mb4004', 'pw4004',
    '2026-12-06 08:00:00'),
    (4005, '寒假几号开始？', 1, '郑同学', '010-5555', 0, 'zheng@example.org', '男', '', '今年寒假几号开始？',
    '一月二十日开始。', 0, '2026-12-07 08:00:00', '127.0.0.1', 0, 0, 4021, 1, 4021, 0, '', '', '2026-12-08 08:00:00');

-- Downloads: a download column with its grade/subject/type lists and three resources (each with its counter).
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4030, '资源下载', pkId, 1, 0 FROM template WHERE code = 'download';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4030, 1, '资源下载', 43, '', 4030, 4, 1, 0, 1, 1);
INSERT INTO specialShowType (pkId, bigClassId, GradeList, SubjectList, AutoTypeList, SpecialName)
VALUES (4030, 4030, '|七年级|八年级', '|语文|数学', '|课件|教案', '教学资源');
INSERT INTO ResourceList (pkId, DownloadSpecialId, FileSize, FileName, FilePath, createtime, updatetime, Grade, Subject, AutoType)
VALUES (4001, 4030, 204800, '七年级语文第一单元课件', '/images/uploadfiles/yuwen7-1.ppt', '2026-11-01', '2026-11-01', '七年级', '语文', '课件'),
    (4002, 4030, 102400, '七年级数学有理数教案', '/images/uploadfiles/shuxue7-1.doc', '2026-11-02', '2026-11-02', '七年级', '数学', '教案'),
    (4003, 4030, 307200, '八年级数学函数课件', '/images/uploadfiles/shuxue8-3.ppt', '2026-11-03', '2026-11-03', '八年级', '数学', '课件');
INSERT INTO ResourceClick (pkId, ResourceId, Click) VALUES (4001, 4001, 5), (4002, 4002, 0), (4003, 4003, 2);

-- User applications: the column of Module/userApply.ascx.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4040, '用户申请', pkId, 1, 0 FROM template WHERE code = 'userApply';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4040, 1, '用户申请', 44, '', 4040, 4, 1, 0, 1, 1);

-- Sign-up: a column whose form (table SignUp_4050) asks for a name and a unique ID number (required), an
-- age (a number), a class (a list) and boarding (a check box); one sign-up already in it.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4050, '夏令营报名', pkId, 1, 0 FROM template WHERE code = 'signUp';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4050, 1, '夏令营报名', 45, '', 4050, 4, 1, 0, 1, 1);
INSERT INTO signUpRelation (PkId, BigClassId, TableName) VALUES (4050, 4050, 'SignUp_4050');
INSERT INTO signUpBuildField (PkId, TableName, Name, Type, Size, ShowName, ShowType, ShowValue, ShowComments, AllowNull, IsSystem, IsOnly)
VALUES (4050, 'SignUp_4050', 'xm', 'varchar', 50, '姓名', '单行文本框', '', '', 0, 0, 0),
    (4051, 'SignUp_4050', 'sfzh', 'varchar', 18, '身份证号', '单行文本框', '', '每人只能报名一次', 0, 0, 1),
    (4052, 'SignUp_4050', 'nl', 'int', 4, '年龄', '单行文本框', '', '', 1, 0, 0),
    (4053, 'SignUp_4050', 'bj', 'varchar', 20, '班级', '下拉框', '一班|二班|三班', '', 1, 0, 0),
    (4054, 'SignUp_4050', 'zs', 'varchar', 10, '住宿', '多选框', '住宿', '', 1, 0, 0);
INSERT INTO SignUp_4050 (PkId, xm, sfzh, nl, bj, zs) VALUES (4001, '林小明', '110101201001010011', 12, '一班', '是');
-- area: members and editors sign in (pkIds 1000-1999)
-- Editors: "admin" (password admin; UserPageBase lets the user named admin manage every column),
-- "editor" (password editor) with the same two menus, "locked" (password locked, examine 0: refused).
INSERT INTO users (pkId, userName, fullName, `password`, question, answer, born, email, examine, gradeId, usersGroupId,
    networkTest, Auditing, manageAll, topRight, recommandRight, readInfoType, departmentId)
VALUES (1000, 'admin', '网站编辑', 'admin', '我的名字', 'admin', '1980-01-01', 'admin@localhost', 1, 1, 1, 0, 1, 1, 1, 1, 0, 1000),
    (1001, 'editor', '栏目编辑', 'editor', '我的名字', 'editor', '1980-01-01', 'editor@localhost', 1, 1, 1, 0, 0, 0, 0, 0, 0, 1000),
    (1002, 'locked', '禁用用户', 'locked', '我的名字', 'locked', '1980-01-01', 'locked@localhost', 0, 1, 1, 0, 0, 0, 0, 0, 0, 1000);

-- A channel 会员 (after the home channel) with a news column; both assigned to admin and editor.
INSERT INTO bigClass (pkId, name, templateId, adminId)
VALUES (1000, '本站新闻', (SELECT pkId FROM template WHERE code = 'news'), 1);

INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (1000, 0, '会员', 10, 'index.aspx?pkId=1000', 0, 1, 1, 0, 0, 1, 1, 1),
    (1001, 1000, '本站新闻', 0, '', 1000, 4, 1, 0, 10, 0, 1, 1);

INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (1000, 1000, 1000, ''),
    (1001, 1000, 1001, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=1|manageAll=1'),
    (1002, 1001, 1000, ''),
    (1003, 1001, 1001, 'canAdd=1|canEdit=1|canDelete=0|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=0');

-- Registration: the agreement shown by regLicense.aspx, new users may log in at once (examine 1),
-- and one department for the registration form's list.
UPDATE regUserInfo SET regProtocol = '请遵守本站的使用规定。', forbidLoginExplain = '本站暂停用户登录。', allowReg = 1, allowLogin = 1, examine = 1;

INSERT INTO department (pkId, name) VALUES (1000, '办公室');
