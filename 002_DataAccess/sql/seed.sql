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

-- aspProperty: the one row; buildByAsp '' (no registration saved yet: Admin/manageUnitInfo writes the
-- encrypted "flag|unit|serial" there). A plain '0' or '1' makes CheckStandAlone read the licence's
-- function string, which the refusing licence leaves empty, and the administrator's login fails on it.
INSERT INTO aspProperty (pkId, url, space, usedImagesSpace, usedBackupSpace, usedSpace, buildByAsp)
VALUES (1, 'http://localhost', 0, 0, 0, 0, '');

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

-- area: administrators (admin1)
-- Ordinary administrators "manager" (password "manager1") and "auditor" ("auditor1", whose password the
-- tests change), and one whose sign-in is forbidden, "forbidden" ("forbidden1"); passwords as
-- upper-case MD5 hex like "admin"'s.
INSERT INTO admin (pkId, adminName, fullName, password, allowAllAssign, allowEditOthersAdmin, isEqualAdmin, allowLogin, isSbwAdmin)
VALUES (7001, 'manager', '普通管理员', 'C240642DDEF994358C96DA82C0361A58', 0, 0, 0, 1, 0),
    (7002, 'forbidden', '停用管理员', 'A8DA5DA633D74163B436EA5D98EE67B0', 0, 0, 0, 0, 0),
    (7003, 'auditor', '审核管理员', '175D2E7A63F386554A4DD66E865C3E14', 0, 0, 0, 1, 0);
-- area: visitors take part and the contribution service (keys 4000-4999)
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
-- task waiting for audit (its status locks it), both the editor's (1001). Every date is set: a task with an
-- empty date is not read.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4010, '课题研究', pkId, 1, 0 FROM template WHERE code = 'Tasks';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, layoutTemplateId, adminId)
VALUES (4010, 1, '课题研究', 40, '', 4010, 4, 1, 0, 1, 1);
-- The editors' rights in it: admin (1000) manages every task; editor (1001) may add but not edit or delete.
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (4010, 1000, 4010, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=1'),
    (4011, 1001, 4010, 'canAdd=1|canEdit=0|canDelete=0|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=0');
INSERT INTO Tasks (PKID, NO, Title, Department, JoinTime, ADUserName1, ADUserName1Time, UserID, PassTime, PassUserID,
    LeadingPassUserID, LeadingPassTime, OverTime, OverUserID, ResponsiblePersons, RPSex, RPNational, RPBirthday,
    RPPositions, RPTitle, RPExpertise, RPEducation, RPWorkDepartment, RPAddress, RPPostCode, RPPhone, RPEmail,
    Participants, FinalResultsExpected, RelatedResearchResults, ResearchUndertakens, DesignVerificationIssues,
    CompletedTheFeasibilityAnalysis, MainResults, FinalResearchResults, TaskApplyDepartmentViews, ADUserName2,
    ADUserName2Time, TotalGroupViews, TotalGroupViewsUserName, TotalGroupViewsUserNameTime, LeadingGroupViews,
    LeadingGroupViewsUserName, LeadingGroupViewsUserNameTime, `Status`, DocFile, BigClassID, Integrity)
VALUES (4001, 'KT2026-01', '课堂提问的有效性研究', '实验中学', '2026-09-01', '刘明', '2026-09-01', 1001, '1970-01-01', 0,
    0, '1970-01-01', '1970-01-01', 0, '刘明', 1, '1', '1975-03-02', '3', '20', '教育学', '3', '实验中学', '城东路1号',
    '100000', '010-1234', 'liu@example.org',
    '1{$}陈红{$}1980-05-06{$}18{$}3{$}4{$}数学{$}数学组{$$}2{$}周强{$}1983-07-08{$}12{$}3{$}4{$}语文{$}语文组', 8,
    '1{$}提问策略综述{$}陈红{$}论文{$}教育研究{$}2025-06-01', '1{$}分层作业研究{$}区级{$}2025-01-01{$}实验中学{$}在研',
    '', '', '1{$}1{$}2025-09-01{$}2026-01-01{$}提问记录表{$}表格{$}陈红', '1{$}1{$}2026-09-01{$}2027-06-30{$}研究报告{$}报告{$}刘明',
    '', '', '1970-01-01', '', '', '1970-01-01', '', '', '1970-01-01', 0, '', 4010, 0),
    (4002, 'KT2026-02', '作业量调查', '实验中学', '2026-09-02', '刘明', '2026-09-02', 1001, '1970-01-01', 0,
    0, '1970-01-01', '1970-01-01', 0, '刘明', 1, '1', '1975-03-02', '3', '20', '教育学', '3', '实验中学', '城东路1号',
    '100000', '010-1234', 'liu@example.org', '1{$}陈红{$}1980-05-06{$}18{$}3{$}4{$}数学{$}数学组', 8, '', '', '', '',
    '', '', '', '', '1970-01-01', '', '', '1970-01-01', '', '', '1970-01-01', 1, '', 4010, 0);

-- Message board and Q&A columns: passed messages, one held for audit, a secret one with a reply (查看编号
-- mb4004, 查看密码 pw4004), and an answered question.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4020, '留言板', pkId, 1, 0 FROM template WHERE code = 'messageBoard';
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4021, '在线问答', pkId, 1, 0 FROM template WHERE code = 'askAnswer';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4020, 4000, '留言板', 41, '', 4020, 4, 1, 0, 5, 'B', 135, 1), (4021, 4000, '在线问答', 42, '', 4021, 4, 1, 0, 5, 'B', 135, 1);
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
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4030, 4000, '资源下载', 43, '', 4030, 4, 1, 0, 5, 'B', 135, 1);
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
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4040, 4000, '用户申请', 44, '', 4040, 4, 1, 0, 5, 'B', 135, 1);

-- Sign-up: a column whose form (table SignUp_4050) asks for a name and a unique ID number (required), an
-- age (a number), a class (a list) and boarding (a check box); one sign-up already in it.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4050, '夏令营报名', pkId, 1, 0 FROM template WHERE code = 'signUp';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4050, 4000, '夏令营报名', 45, '', 4050, 4, 1, 0, 5, 'B', 135, 1);
INSERT INTO signUpRelation (PkId, BigClassId, TableName) VALUES (4050, 4050, 'SignUp_4050');
INSERT INTO signUpBuildField (PkId, TableName, Name, Type, Size, ShowName, ShowType, ShowValue, ShowComments, AllowNull, IsSystem, IsOnly)
VALUES (4050, 'SignUp_4050', 'xm', 'varchar', 50, '姓名', '单行文本框', '', '', 0, 0, 0),
    (4051, 'SignUp_4050', 'sfzh', 'varchar', 18, '身份证号', '单行文本框', '', '每人只能报名一次', 0, 0, 1),
    (4052, 'SignUp_4050', 'nl', 'int', 4, '年龄', '单行文本框', '', '', 1, 0, 0),
    (4053, 'SignUp_4050', 'bj', 'varchar', 20, '班级', '下拉框', '一班|二班|三班', '', 1, 0, 0),
    (4054, 'SignUp_4050', 'zs', 'varchar', 10, '住宿', '多选框', '住宿', '', 1, 0, 0);
INSERT INTO SignUp_4050 (PkId, xm, sfzh, nl, bj, zs) VALUES (4001, '林小明', '110101201001010011', 12, '一班', '是');
-- area: editors publish — the rights of every module (names of the list pages' state values), and
-- a channel "编辑测试" (menu 5000, the channel layout of 阅读频道) with one column of each module the editor
-- pages serve (bigClass and menu 5001-5021, mode 栏目, each in a box of the channel, articles laid out
-- by the article layout 136); 5002 is a second news column (a move target).
INSERT INTO templatePrivilegeSet (templateId, privilegeName, nameRemark, showType, accreditValue, accreditRemark, itemChinese)
SELECT t.pkId, p.privilegeName, p.nameRemark, 'select', '0|1', p.accreditRemark, p.itemChinese
FROM template t CROSS JOIN (
    SELECT 'canAdd' AS privilegeName, '添加' AS nameRemark, '不允许|允许' AS accreditRemark, '' AS itemChinese
    UNION ALL SELECT 'canEdit', '编辑', '不允许|允许', ''
    UNION ALL SELECT 'canDelete', '删除', '不允许|允许', ''
    UNION ALL SELECT 'canAuditNews', '审核', '不允许|允许', '未审|已审'
    UNION ALL SELECT 'canSetRecommand', '推荐', '不允许|允许', '不推荐|推荐'
    UNION ALL SELECT 'canSetTop', '置顶', '不允许|允许', '不置顶|置顶'
    UNION ALL SELECT 'defaultPassed', '默认通过', '否|是', ''
    UNION ALL SELECT 'manageAll', '管理全部信息', '否|是', '') p
ORDER BY t.pkId;

INSERT INTO bigClass (pkId, name, remark, templateId, adminId, updateTime)
SELECT 5000 + c.n, c.name, '', t.pkId, 1, NOW() FROM template t JOIN (
    SELECT 1 AS n, '本地新闻' AS name, 'news' AS code UNION ALL SELECT 2, '外地新闻', 'news'
    UNION ALL SELECT 3, '讨论', 'discuss' UNION ALL SELECT 4, '图片新闻', 'picNews'
    UNION ALL SELECT 5, '图片新闻一', 'PicNews1' UNION ALL SELECT 6, '图片新闻二', 'PicNews2'
    UNION ALL SELECT 7, '视频新闻', 'mediaNews' UNION ALL SELECT 8, '历史上的今天', 'todayInHistory'
    UNION ALL SELECT 9, '公告', 'board' UNION ALL SELECT 10, '文字链接', 'letterLink'
    UNION ALL SELECT 11, '图片链接', 'picLink' UNION ALL SELECT 12, '链接组', 'linkGroup'
    UNION ALL SELECT 13, '人物', 'people' UNION ALL SELECT 14, '广告', 'ad'
    UNION ALL SELECT 15, '包含页面', 'IncludePage' UNION ALL SELECT 16, '下载', 'download'
    UNION ALL SELECT 17, '调查', 'resear' UNION ALL SELECT 18, '网上调查', 'WebResear'
    UNION ALL SELECT 19, '留言板', 'messageBoard' UNION ALL SELECT 20, '问答', 'askAnswer'
    UNION ALL SELECT 21, '公告二', 'board') c ON c.code = t.code;

INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (5000, 0, '编辑测试', 50, 'index.aspx?pkId=5000', 0, 1, 1, 0, 10, 2000, 1, 136);
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId, displayRoot)
SELECT b.pkId, 5000, b.name, b.pkId - 5000, '', b.pkId, 4, 1, 0, 10, 'A', 135, 1, 136 FROM bigClass b WHERE b.pkId BETWEEN 5001 AND 5021;
INSERT INTO artDesign (name, menuId, centerTopBackHeight, topMoreInfoImageVar)
SELECT m.name, m.pkId, '20', 'more.gif' FROM menu m WHERE m.pkId BETWEEN 5001 AND 5021;
-- the pop-up windows' rights go by the menu named 弹出窗口 (User/managePopWindow.aspx?menuId=0)
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, adminId)
VALUES (5022, 5000, '弹出窗口', 22, '', 0, 4, 1, 0, 1);

-- The editor "admin" (users 1000) has the channel and every column, with all rights; what he adds
-- waits for audit (defaultPassed=0). The editor "editor" (users 1001) has the first news column.
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
SELECT m.pkId, 1000, m.pkId, CASE WHEN m.pkId = 5000 THEN ''
    ELSE 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=0|manageAll=1' END
FROM menu m WHERE m.pkId BETWEEN 5000 AND 5022;
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (5100, 1001, 5000, ''),
    (5101, 1001, 5001, 'canAdd=1|canEdit=1|canDelete=0|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=0');
-- area: members and editors sign in (pkIds 1000-1999)
-- Editors: "admin" (password admin; UserPageBase lets the user named admin manage every column),
-- "editor" (password editor) with the same two menus, "locked" (password locked, examine 0: refused).
INSERT INTO users (pkId, userName, fullName, `password`, question, answer, born, email, examine, gradeId, usersGroupId,
    networkTest, Auditing, manageAll, topRight, recommandRight, readInfoType, departmentId)
VALUES (1000, 'admin', '网站编辑', 'admin', '我的名字', 'admin', '1980-01-01', 'admin@localhost', 1, 1, 1, 0, 1, 1, 1, 1, 0, 1000),
    (1001, 'editor', '栏目编辑', 'editor', '我的名字', 'editor', '1980-01-01', 'editor@localhost', 1, 1, 1, 0, 0, 0, 0, 0, 0, 1000),
    (1002, 'locked', '禁用用户', 'locked', '我的名字', 'locked', '1980-01-01', 'locked@localhost', 0, 1, 1, 0, 0, 0, 0, 0, 0, 1000);

-- A channel 会员 (after the home channel) with a news column; both assigned to admin and editor.
-- The channel's page (index.aspx?pkId=1000) shows the site statistics with the register, login, edit
-- and quit links (000), the user login box (300 region itemid 1) and the user/administrator login box
-- (itemid 2).
INSERT INTO bigClass (pkId, name, templateId, adminId)
VALUES (1000, '本站新闻', (SELECT pkId FROM template WHERE code = 'news'), 1),
    (1001, '用户登录', (SELECT pkId FROM template WHERE code = 'login'), 1),
    (1002, '管理员登录', (SELECT pkId FROM template WHERE code = 'AdminLogin'), 1);

INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (1000, '会员频道布局',
    '<table width="760"><tr><td colspan="2"><BUTTON id=DRATAVEL2005>网站统计</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>用户登录</BUTTON></td><td><BUTTON id=DRATAVEL2005>管理员登录</BUTTON></td></tr></table>',
    '', 2, '000?width=760@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=25,300?itemid=1@width=250,300?itemid=2@width=250',
    0, 2, 0, 1, '');

INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId, displayRoot)
VALUES (1000, 0, '会员', 10, 'index.aspx?pkId=1000', 0, 1, 1, 0, 0, '', 1000, 1, 1),
    (1001, 1000, '本站新闻', 0, '', 1000, 4, 1, 0, 10, '', 0, 1, 1),
    (1002, 1000, '用户登录', 1, '', 1001, 4, 1, 0, 0, '1', 1000, 1, 0),
    (1003, 1000, '管理员登录', 2, '', 1002, 4, 1, 0, 0, '2', 1000, 1, 0);

INSERT INTO artDesign (pkId, name, menuId) VALUES (1002, '用户登录', 1002), (1003, '管理员登录', 1003);

INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (1000, 1000, 1000, ''),
    (1001, 1000, 1001, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=1|manageAll=1'),
    (1002, 1001, 1000, ''),
    (1003, 1001, 1001, 'canAdd=1|canEdit=1|canDelete=0|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=0');

-- Registration: the agreement shown by regLicense.aspx, new users may log in at once (not examined),
-- and one department and two roles for the registration form's lists.
UPDATE regUserInfo SET regProtocol = '请遵守本站的使用规定。', forbidLoginExplain = '本站暂停用户登录。', allowReg = 1, allowLogin = 1, examine = 0;

INSERT INTO department (pkId, name) VALUES (1000, '办公室');
INSERT INTO Roles (pkId, RoleName, Description) VALUES (1000, '教师', ''), (1001, '学生', '');
-- area: read (what a visitor reads). A second channel, 阅读频道 (menu 2000), whose layout places one
-- column of each display module; layout 135 is the more page and 136 the article page (the ids the
-- code falls back on), 2002 an article layout for a domain (config/domainToLayout.xml maps domains). Every
-- column is a bigClass, a menu under the channel and the box (artDesign) it is drawn in.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (2000, '阅读频道布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>导航菜单</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>栏目</BUTTON></td></tr></table>',
    '', 1, '002?width=760@height=30@dire=0@pkId=1@direction=below,300?isArtDesign=1@itemId=A@width=600', 0, 2, 0, 1, ''),
(135, '更多页布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>位置</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>列表</BUTTON></td></tr></table>',
    '', 0, '202?width=600@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20,201?isArtDesign=0@width=600@artTemplateId=0', 0, 1, 0, 1, ''),
(136, '文章页布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>位置</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>标题</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>副标题</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>作者</BUTTON> <BUTTON id=DRATAVEL2005>时间</BUTTON> <BUTTON id=DRATAVEL2005>次数</BUTTON> <BUTTON id=DRATAVEL2005>来源</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>内容</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>上下条</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>相关</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>字体</BUTTON> <BUTTON id=DRATAVEL2005>打印</BUTTON> <BUTTON id=DRATAVEL2005>关闭</BUTTON> <BUTTON id=DRATAVEL2005>滚屏</BUTTON> <BUTTON id=DRATAVEL2005>缩放</BUTTON></td></tr></table>',
    '', 0, '100?width=600@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20,101?width=600@color=#000000@font=宋体@size=4@bold=1,109?width=600@color=#333333@font=宋体@size=3,102?color=#333333@font=宋体@size=2,103?color=#333333@font=宋体@size=2,104?color=#333333@font=宋体@size=2,110?color=#333333@font=宋体@size=2,105?width=600,111?color=#000000@font=宋体@size=2@showType=0,107?width=600@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=20,112?width=100,113?width=100,114?width=100,115?width=100,116?width=100',
    0, 0, 0, 1, ''),
(2002, '域名文章布局',
    '<table width="760"><tr><td>域名文章布局</td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>标题</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>内容</BUTTON></td></tr></table>',
    '', 0, '101?width=600@color=#000000@font=宋体@size=4@bold=1,105?width=600', 0, 0, 0, 1, '');

INSERT INTO menu (pkId, parentId, name, ordering, address, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (2000, 0, '阅读频道', 1, 'index.aspx?pkId=2000', 1, 1, 0, 7, 2000, 1, 1);

-- the page tools that a layout places as columns
INSERT INTO template (pkId, name, code) VALUES
    (2001, '在线人数', 'OnlineStatistics'), (2002, '访问人次', 'VisitorsSessions'), (2003, '文章统计', 'ArticleStatistics');

CREATE TEMPORARY TABLE readColumn (pkId INT, name VARCHAR(100), code VARCHAR(100), recorderNum INT, morePageSize INT);
INSERT INTO readColumn VALUES
    (2001, '新闻栏目', 'news', 5, 3), (2002, '图片新闻栏目', 'picNews', 4, 0),
    (2003, '滚动新闻栏目', 'scrollUpNews', 5, 0), (2004, '头条新闻栏目', 'bigNews', 5, 0),
    (2005, '讨论栏目', 'discuss', 5, 0), (2006, '视频新闻栏目', 'mediaNews', 5, 0),
    (2007, '游戏列表栏目', 'gameList', 5, 0), (2008, '游戏标题栏目', 'gameTitleList', 5, 0),
    (2009, '江北教育动态栏目', 'newsSummary', 5, 0), (2010, '最新信息栏目', 'LatestNews', 5, 0),
    (2011, '最新图片新闻栏目', 'LatestImageNews', 5, 0), (2012, '热点文章栏目', 'newsTop', 5, 0),
    (2013, '导航栏目', 'nav', 5, 0), (2014, '图片新闻一栏目', 'PicNews1', 5, 0),
    (2015, '图片新闻二栏目', 'PicNews2', 5, 0), (2016, '滚动图片栏目', 'scrollPicNews', 5, 0),
    (2017, '幻灯新闻栏目', 'scrollFlashNews', 5, 0), (2018, '游戏图片栏目', 'gamePicList', 5, 0),
    (2019, '最新游戏栏目', 'latestGame', 5, 0), (2020, '游戏排行栏目', 'gameTop', 5, 0),
    (2021, '历史上的今天栏目', 'todayInHistory', 5, 0), (2022, '历史图片栏目', 'todayInHistoryPic', 5, 0),
    (2023, '历史简表栏目', 'todayInHistoryShort', 5, 0), (2024, '历史搜索栏目', 'searchTodayInHistory', 5, 0),
    (2025, '公告栏目', 'board', 5, 0), (2026, '文字链接栏目', 'letterLink', 5, 0),
    (2027, '图片链接栏目', 'picLink', 5, 0), (2028, '滚动图片链接栏目', 'scrollPicLink', 5, 0),
    (2029, '链接组栏目', 'linkGroup', 5, 0), (2030, '列表链接栏目', 'listLink', 5, 0),
    (2031, '人物栏目', 'people', 5, 0), (2032, '下载栏目', 'download', 5, 0), (2033, '广告栏目', 'ad', 5, 0),
    (2034, '包含页面栏目', 'IncludePage', 5, 0), (2035, '专题栏目', 'special', 5, 0),
    (2036, '课题栏目', 'Tasks', 5, 0), (2037, '文件分发栏目', 'CymeVo', 5, 0),
    (2038, '栏目列表栏目', 'ColumnList', 5, 0), (2039, '在线人数栏目', 'OnlineStatistics', 5, 0),
    (2040, '访问人次栏目', 'VisitorsSessions', 5, 0), (2041, '文章统计栏目', 'ArticleStatistics', 5, 0),
    (2043, '百度搜索栏目', 'baidu', 5, 0);
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime, morePageSize)
    SELECT c.pkId, c.name, t.pkId, 1, NOW(), c.morePageSize FROM readColumn c JOIN template t ON t.code = c.code;
INSERT INTO menu (pkId, parentId, name, ordering, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId, navigate)
    SELECT c.pkId, 2000, c.name, 3000 - c.pkId, c.pkId, 4, 1, 0, c.recorderNum, 'A', 135, 1, 1 FROM readColumn c;
INSERT INTO artDesign (name, menuId, centerTopBackHeight, topMoreInfoImageVar)
    SELECT c.name, c.pkId, '20', 'more.gif' FROM readColumn c;
-- two passed rows and an unpassed one in each column of articles (picture rows where the module
-- shows pictures): "<column>条目一", "<column>条目二", "<column>未审条目"
INSERT INTO news (pkId, intactTitle, itemType, content, updateTime, passed, isImageNews, imageName, width, height,
    MenuId, bigClassId, validDays, click)
    SELECT 2100 + (c.pkId - 2000) * 3 + r.n, CONCAT(c.name, r.suffix), 136, CONCAT('<p>', c.name, r.suffix, '的正文。</p>'),
        NOW() - INTERVAL r.n DAY, r.passed, c.code IN ('PicNews1', 'PicNews2', 'scrollPicNews', 'scrollFlashNews', 'gamePicList'),
        IF(c.code = 'mediaNews', 'read.mp3', CONCAT('read', r.n, '.jpg')), 120, 90, c.pkId, c.pkId, -1, 10 - r.n
    FROM readColumn c JOIN (SELECT 0 AS n, '条目一' AS suffix, 1 AS passed UNION ALL SELECT 1, '条目二', 1
        UNION ALL SELECT 2, '未审条目', 0) r
    WHERE c.code IN ('scrollUpNews', 'bigNews', 'discuss', 'mediaNews', 'gameList', 'gameTitleList', 'PicNews1',
        'PicNews2', 'scrollPicNews', 'scrollFlashNews', 'gamePicList');
DROP TEMPORARY TABLE readColumn;
-- 新闻摘要 (Module/01.ascx.cs) shows the columns that its column's name picks: 江北教育动态栏目
-- shows the customer's news columns 112 and 217, here 112 (a column of 阅读频道 that the editor "admin"
-- publishes to, placed in no box) with two passed rows and an unpassed one, written by him.
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 112, '江北教育动态', pkId, 1, NOW() FROM template WHERE code = 'news';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (112, 2000, '江北教育动态', 1000, '', 112, 4, 1, 0, 10, '', 135, 1);
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (112, 1000, 112, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=0|manageAll=1');
INSERT INTO news (pkId, intactTitle, itemType, content, updateTime, passed, usersId, MenuId, bigClassId, validDays) VALUES
    (2301, '江北教育动态一', 136, '<p>江北教育动态一。</p>', NOW() - INTERVAL 1 DAY, 1, 1000, 112, 112, -1),
    (2302, '江北教育动态二', 136, '<p>江北教育动态二。</p>', NOW() - INTERVAL 2 DAY, 1, 1000, 112, 112, -1),
    (2303, '江北教育未审动态', 136, '<p>未审。</p>', NOW() - INTERVAL 3 DAY, 0, 1000, 112, 112, -1);

-- news rows: passed ones, an unpassed one, one for the inner network only (gate 1: outer visitors,
-- gate id 1, may not read it), one past its valid days (validDays 0), a long one
-- in two pages (pageType 2), picture news.
INSERT INTO news (pkId, intactTitle, subheading, Author, AuthorMail, CopyFrom, about, pageType, itemType, content, usersId, click, updateTime,
    passed, isImageNews, imageName, MenuId, bigClassId, width, height, validDays, gradeId, gate, isRecommand) VALUES
    (2001, '读者新闻一', '第一条的副标题', '王记者', 'wang@example.com', '本机测试单位', '读者', 0, 136, '<p>第一条新闻的正文。</p>', 0, 0, NOW() - INTERVAL 1 DAY, 1, 0, '', 2001, 2001, 0, 0, -1, 0, 0, 1),
    (2002, '读者新闻二', '', '李记者', '', '', '读者', 2, 136, '<p>第二条新闻第一页。</p><BUTTON id=ZDSOFTPAGINGTAG>分页</BUTTON><p>第二条新闻第二页。</p>', 0, 5, NOW() - INTERVAL 2 DAY, 1, 0, '', 2001, 2001, 0, 0, -1, 0, 0, 0),
    (2003, '读者新闻三', '', '', '', '', '', 0, 136, '<p>第三条。</p>', 0, 0, NOW() - INTERVAL 3 DAY, 1, 0, '', 2001, 2001, 0, 0, -1, 0, 0, 0),
    (2004, '读者新闻四', '', '', '', '', '', 0, 136, '<p>第四条。</p>', 0, 0, NOW() - INTERVAL 4 DAY, 1, 0, '', 2001, 2001, 0, 0, -1, 0, 0, 0),
    (2005, '未审核的新闻', '', '', '', '', '', 0, 136, '<p>未审核。</p>', 0, 0, NOW() - INTERVAL 1 HOUR, 0, 0, '', 2001, 2001, 0, 0, -1, 0, 0, 0),
    (2006, '过期的新闻', '', '', '', '', '', 0, 136, '<p>已过期。</p>', 0, 0, NOW() - INTERVAL 2 HOUR, 1, 0, '', 2001, 2001, 0, 0, 0, 0, 0, 0),
    (2007, '内网新闻', '', '', '', '', '', 0, 136, '<p>只在内网。</p>', 0, 0, NOW() - INTERVAL 5 DAY, 1, 0, '', 2001, 2001, 0, 0, -1, 0, 1, 0),
    (2008, '读者图片新闻一', '', '', '', '', '读者', 0, 136, '<p>图片一。</p>', 0, 3, NOW() - INTERVAL 1 DAY, 1, 1, 'read1.jpg', 2002, 2002, 120, 90, -1, 0, 0, 1),
    (2009, '读者图片新闻二', '', '', '', '', '', 0, 136, '<p>图片二。</p>', 0, 1, NOW() - INTERVAL 2 DAY, 1, 1, 'read2.jpg', 2002, 2002, 120, 90, -1, 0, 0, 0),
    (2010, '未审核的图片新闻', '', '', '', '', '', 0, 136, '<p>图片三。</p>', 0, 0, NOW() - INTERVAL 3 DAY, 0, 1, 'read3.jpg', 2002, 2002, 120, 90, -1, 0, 0, 0);

-- ColumnList (config/ColumnList.xml names column 2038): its sub-column 2042 shows the news column
INSERT INTO menu (pkId, parentId, name, ordering, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (2042, 2038, '栏目列表的新闻', 0, 2001, 4, 1, 0, 3, 135, 1);

-- 历史上的今天: this day in earlier years (passed, unpassed, with a picture), and another day; pkIds
-- of their own, as UpDateNews also updates the todayInHistory row of a news row's pkId
INSERT INTO todayInHistory (pkId, intactTitle, content, happenDate, passed, isImageNews, imageName, width, height, bigClassId, MenuId, itemType, updateTime) VALUES
    (2101, '十年前的今天', '<p>十年前。</p>', CURDATE() - INTERVAL 10 YEAR, 1, 0, '', 0, 0, 2021, 2021, 136, NOW()),
    (2102, '二十年前的今天', '<p>二十年前。</p>', CURDATE() - INTERVAL 20 YEAR, 1, 1, 'read0.jpg', 120, 90, 2021, 2021, 136, NOW()),
    (2103, '未审核的今天', '<p>未审核。</p>', CURDATE() - INTERVAL 30 YEAR, 0, 0, '', 0, 0, 2021, 2021, 136, NOW()),
    (2104, '别的日子', '<p>别的日子。</p>', CURDATE() - INTERVAL 10 YEAR - INTERVAL 40 DAY, 1, 0, '', 0, 0, 2021, 2021, 136, NOW());

INSERT INTO board (pkId, name, boardContent, bigClassId, passed, gradeId, gate, updateTime) VALUES
    (2001, '读者公告', '<p>读者公告的内容。</p>', 2025, 1, 0, 0, NOW()),
    (2002, '未审核的公告', '<p>未审核的公告内容。</p>', 2025, 0, 0, 0, NOW());

INSERT INTO link (pkId, name, pic, url, passed, bigClassId, menuId, IsPicLink, height, width, gradeId, gate, updateTime) VALUES
    (2001, '读者链接一', '', 'index.aspx?pkId=2000', 1, 2026, 2026, 0, 0, 0, 0, 0, NOW()),
    (2002, '读者链接二', '', 'http://localhost/', 1, 2026, 2026, 0, 0, 0, 0, 0, NOW()),
    (2003, '未审核的链接', '', 'index.aspx', 0, 2026, 2026, 0, 0, 0, 0, 0, NOW()),
    (2004, '图片链接一', 'link1.gif', 'index.aspx?pkId=2000', 1, 2027, 2027, 1, 31, 88, 0, 0, NOW()),
    (2005, '未审核的图片链接', 'link2.gif', 'index.aspx', 0, 2027, 2027, 1, 31, 88, 0, 0, NOW()),
    (2006, '滚动图片链接一', 'link1.gif', 'index.aspx?pkId=2000', 1, 2028, 2028, 1, 31, 88, 0, 0, NOW());

INSERT INTO linkGroup (pkId, groupname, bigClassId, menuId, isShow, gradeId, gate, updateTime) VALUES
    (2001, '读者链接组', 2029, 2029, 1, 0, 0, NOW()), (2002, '读者列表组', 2030, 2030, 1, 0, 0, NOW());
INSERT INTO linkGang (pkId, name, url, passed, groupId, gradeId, gate, updateTime) VALUES
    (2001, '组内链接一', 'index.aspx?pkId=2000', 1, 2001, 0, 0, NOW()),
    (2002, '组内未审核链接', 'index.aspx', 0, 2001, 0, 0, NOW()),
    (2003, '列表链接一', 'index.aspx?pkId=2000', 1, 2002, 0, 0, NOW());

INSERT INTO people (pkId, name, sex, department, pic, introduce, passed, bigClassId, menuId, width, height, gradeId, gate, updateTime) VALUES
    (2001, '张老师', '女', '教务处', 'people1.jpg', '<p>张老师的介绍。</p>', 1, 2031, 2031, 80, 100, 0, 0, NOW()),
    (2002, '李老师', '男', '教务处', 'people2.jpg', '<p>李老师的介绍。</p>', 1, 2031, 2031, 80, 100, 0, 0, NOW()),
    (2003, '未审核的人物', '男', '', 'people3.jpg', '<p>未审核。</p>', 0, 2031, 2031, 80, 100, 0, 0, NOW());

INSERT INTO ad (pkId, title, `type`, url, showUrl, width, height, passed, bigClassId, menuId, gradeId, gate, updatetime) VALUES
    (2001, '读者广告', 4, 'index.aspx?pkId=2000', 'images/ad/read.gif', 468, 60, 1, 2033, 2033, 0, 0, NOW()),
    (2002, '未审核的广告', 4, 'index.aspx', 'images/ad/read2.gif', 468, 60, 0, 2033, 2033, 0, 0, NOW()),
    (2003, '漂浮广告', 1, 'index.aspx?pkId=2000', 'images/ad/float.gif', 80, 80, 1, 2033, 2033, 0, 0, NOW());
UPDATE ad SET speed = 30, showClose = 1 WHERE pkId = 2003;

INSERT INTO includePage (pkId, pageUrl, height, iframeborder, iframescroll, passed, bigClassId, menuId, gradeId, gate, updatetime) VALUES
    (2001, 'Module/baidu.htm', 40, 0, 0, 1, 2034, 2034, 0, 0, NOW());

INSERT INTO special (pkId, name) VALUES (2001, '读者专题');
UPDATE news SET specialId = 2001 WHERE pkId IN (2001, 2003);

INSERT INTO Tasks (PKID, NO, Title, Department, JoinTime, ADUserName1Time, PassTime, LeadingPassTime, OverTime, RPSex,
    RPNational, RPBirthday, RPPositions, RPTitle, RPEducation, FinalResultsExpected, ADUserName2Time,
    TotalGroupViewsUserNameTime, LeadingGroupViewsUserNameTime, `Status`, BigClassID) VALUES
    (2001, 'R2001', '读者课题', '本机测试单位', NOW(), NOW(), NOW(), NOW(), NOW(), 1, '0', '1980-01-01', '0', '0', '0', 9, NOW(), NOW(), NOW(), 3, 2036),
    (2002, 'R2002', '未审核的课题', '本机测试单位', NOW(), NOW(), NOW(), NOW(), NOW(), 1, '0', '1980-01-01', '0', '0', '0', 0, NOW(), NOW(), NOW(), 1, 2036);

-- 弹出窗口: a passed window with days left, and an unpassed one
INSERT INTO popWindow (pkId, title, content, popDay, passed, width, height, gradeId, gate, updateTime) VALUES
    (2001, '读者通知', '<p>读者通知的内容。</p>', 3, 1, 300, 200, 1, 0, NOW()),
    (2002, '未审核的通知', '<p>未审核。</p>', 3, 0, 300, 200, 1, 0, NOW());

-- 文件分发 (CymeVo, the column 2037): a file for the members reader1 and reader3 (reader2 is not on
-- its list), one that has ended. Its file is images/CymeVo/<PKID>/<FileName>.<FileExtension>.
INSERT INTO users (pkId, userName, fullName, password, gradeId, usersGroupId, examine, appear) VALUES
    (2001, 'reader1', '读者一', 'reader1', 1, 1, 1, 1), (2002, 'reader2', '读者二', 'reader2', 1, 1, 1, 1),
    (2003, 'reader3', '读者三', 'reader3', 1, 1, 1, 1);
INSERT INTO CymeVo (PKID, Title, FileName, FileExtension, JoinTime, UserID, BigClassID, Memo, Users, IsOver) VALUES
    (2001, '读者分发文件', 'read', 'doc', NOW(), 1, 2037, '请下载、填写后上传。',
     '<?xml version="1.0" encoding="utf-16"?><ArrayOfCymeVoUsers xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"><CymeVoUsers><ID>2001</ID><UserName>reader1</UserName><SchoolName>读者一学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers><CymeVoUsers><ID>2003</ID><UserName>reader3</UserName><SchoolName>读者三学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers></ArrayOfCymeVoUsers>', 1),
    (2002, '已结束的分发文件', 'read', 'doc', NOW(), 1, 2037, '已经结束。',
     '<?xml version="1.0" encoding="utf-16"?><ArrayOfCymeVoUsers xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"><CymeVoUsers><ID>2001</ID><UserName>reader1</UserName><SchoolName>读者一学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers></ArrayOfCymeVoUsers>', 2);

-- raltania 文章统计: rows written by reader1 (one unpassed) and reader3
UPDATE news SET usersId = 2001 WHERE pkId IN (2001, 2002, 2005);
UPDATE news SET usersId = 2003 WHERE pkId IN (2008);
-- area: visitors take part, web services (pkIds 3000-3999)
-- The article layout of these articles, surveys and info-search results (newsInfo.aspx): title,
-- content (or the survey, the discussion, the search result) and comments.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (3001, '文章布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>标题</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>内容</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>评论</BUTTON></td></tr></table>',
    '', 0, '101?width=760@color=#000000@font=宋体@size=4@bold=1,105?width=760,106?width=760@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=200', 0, 0, 0, 1, '');

-- The list layout ("more" page, moreInfo.aspx) of these columns: region 201 shows the column, or the
-- search and calendar results.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (3002, '列表布局', '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>列表</BUTTON></td></tr></table>',
    '', 0, '201?isArtDesign=0@width=760@artTemplateId=0', 0, 1, 0, 1, '');

-- A news column "站内新闻" (menu 3001 under the home page) with three passed articles and one waiting for
-- audit: the site search, the news calendar and CommonService.PostArticle use it.
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 3001, '站内新闻', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'news';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (3001, 1, '站内新闻', 1, '', 3001, 4, 1, 0, 10, 1, 1);
INSERT INTO news (pkId, specialId, gradeId, gate, intactTitle, Author, CopyFrom, content, editor, updateTime, passed, MenuId, bigClassId, itemType, validDays)
VALUES (3001, 1, 1, 0, '校园运动会开幕', '李明', '教务处', '<p>第十届校园运动会今天开幕。</p>', 'admin', '2026-12-01 09:00:00', 1, 3001, 3001, 3001, -1),
       (3002, 1, 1, 0, '运动会田径比赛结果', '王芳', '体育组', '<p>田径比赛结果公布。</p>', 'admin', '2026-12-01 15:00:00', 1, 3001, 3001, 3001, -1),
       (3003, 1, 1, 0, '图书馆延长开放时间', '李明', '图书馆', '<p>期末图书馆开放到晚上十点。</p>', 'admin', '2026-12-05 10:00:00', 1, 3001, 3001, 3001, -1),
       (3004, 1, 1, 0, '运动会闭幕式安排（待审）', '赵强', '教务处', '<p>闭幕式安排。</p>', 'admin', '2026-12-06 10:00:00', 0, 3001, 3001, 3001, -1);

-- A visitor account of its own (password stored as the login pages compare it).
INSERT INTO users (pkId, userName, fullName, `password`, question, answer, sex, examine, gradeId, departmentId, isSbwUser)
VALUES (3001, 'zhangsan', '张三', 'zs3001', 'q', 'a', '男', 1, 1, 1, 1);

-- An outside portal "PortalA" registered for ArticleInput (service 1 of Service/ServiceList.xml), allowed,
-- and bound to the column above.
INSERT INTO regServiceList (pkId, serviceId, regServiceCode, isAllowService, regTime, auditTime)
VALUES (3001, 1, 'PortalA', 1, '2026-12-01 08:00:00', '2026-12-01 09:00:00'),
       (3002, 2, 'PortalA', 0, '2026-12-01 08:00:00', NULL);
INSERT INTO serviceClass (pkId, bigClassId, regServiceListId, regServiceId) VALUES (3001, 3001, 3001, 0);

-- Flash game 1: points of two players (as flashGameAddScores.aspx adds them after their games).
INSERT INTO FlashGameScoreRecord (pkId, userId, userName, gameId, score, updateTime)
VALUES (3001, '3001', 'zhangsan', 1, 880, '2026-12-02 10:00:00'), (3002, '3002', 'lisi', 1, 950, '2026-12-02 11:00:00');
INSERT INTO FlashGameScore (pkId, userId, userName, gameId, score, updateTime)
VALUES (3001, '3001', 'zhangsan', 1, 60, '2026-12-02 10:00:00'), (3002, '3002', 'lisi', 1, 60, '2026-12-02 11:00:00'),
       (3003, '3001', 'zhangsan', 1, 5, '2026-12-03 10:00:00');

-- A message board column "校长信箱" (menu 3002) with three messages forwarded to zhangsan, two of them
-- not yet handled (status 0).
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 3002, '校长信箱', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'messageBoard';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (3002, 1, '校长信箱', 2, '', 3002, 4, 1, 0, 10, 1, 1);
INSERT INTO messageBoard (pkId, title, checked, author, `Content`, updateTime, MenuId, gradeId, bigClassId)
VALUES (3001, '食堂饭菜太咸', 1, '家长甲', '希望改进。', '2026-12-02 08:00:00', 3002, 1, 3002),
       (3002, '校车时间', 1, '家长乙', '能否提前十分钟？', '2026-12-02 09:00:00', 3002, 1, 3002),
       (3003, '操场照明', 1, '学生丙', '晚上太暗。', '2026-12-02 10:00:00', 3002, 1, 3002);
INSERT INTO messageForward (pkId, messageId, ForwardToUserName, `Status`)
VALUES (3001, 3001, 'zhangsan', 0), (3002, 3002, 'zhangsan', 0), (3003, 3003, 'zhangsan', 1);
-- A column of template 32 (one of the two whose forwarded messages ForwardMessageService links to
-- Customize/torsanex/messageForwardShow.aspx), "局长信箱", before 校长信箱; school1 has a message of each
-- forwarded in each status. Its menu is beside 校长信箱's, and the editor "admin" may forward from it.
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime) VALUES (2998, '局长信箱', 32, 1, '2026-12-01 08:00:00');
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (2998, 1, '局长信箱', 3, '', 2998, 4, 1, 0, 10, 1, 1);
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (2998, 1000, 2998, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=0|manageAll=1');
INSERT INTO messageBoard (pkId, title, checked, author, email, `Content`, updateTime, MenuId, gradeId, bigClassId)
VALUES (3004, '招聘何时公布', 1, '教师丁', 'teacher@localhost', '请问今年的招聘安排。', '2026-12-02 11:00:00', 2998, 1, 2998),
       (3005, '职称评审', 1, '教师戊', 'teacher@localhost', '材料何时提交？', '2026-12-02 12:00:00', 2998, 1, 2998);
INSERT INTO messageForward (pkId, messageId, ForwardToUserName, `Status`)
VALUES (3004, 3004, 'school1', 0), (3005, 3005, 'school1', 1), (3006, 3001, 'school1', 0), (3007, 3003, 'school1', 1);

-- 大学生调查: the closing date of the survey, and one registration made earlier.
INSERT INTO bigResear (pkId, Area, Address, Zipcode, `Name`, Department, Duty, Phone, DateY, DateM, DateD, Answer, `Date`)
VALUES (3001, '', '', '', '', '', '', '', '', '', '', '', '2027-06-30 00:00:00'),
       (3002, '东城区', '和平路1号', '100010', '刘洋', '团委', '干事', '13800003002', '2026', '12', '01', '1,2,1', NULL);

-- The channel "互动频道" (index.aspx?pkId=3000): its layout puts five columns side by side (300 regions,
-- itemid 1-5): a poll, the site search, the news calendar, a web survey and an information search.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (3000, '互动频道布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>调查</BUTTON></td><td><BUTTON id=DRATAVEL2005>本站搜索</BUTTON></td><td><BUTTON id=DRATAVEL2005>新闻日历</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>网上调查</BUTTON></td><td><BUTTON id=DRATAVEL2005>信息检索</BUTTON></td></tr></table>',
    '', 5, '300?itemid=1@width=250,300?itemid=2@width=250,300?itemid=3@width=250,300?itemid=4@width=400,300?itemid=5@width=350',
    0, 2, 0, 1, '');
INSERT INTO menu (pkId, parentId, name, ordering, address, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (3000, 0, '互动频道', 10, 'index.aspx?pkId=3000', 1, 1, 0, 7, 3000, 1, 1);
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 3010, '校园活动调查', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'resear' UNION ALL
SELECT 3011, '站内搜索', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'search' UNION ALL
SELECT 3012, '新闻日历', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'newsCalendar' UNION ALL
SELECT 3013, '食堂满意度调查', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'WebResear' UNION ALL
SELECT 3014, '毕业生去向查询', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'infoSearch' UNION ALL
SELECT 3015, '校园话题讨论', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'discuss';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId, displayRoot)
VALUES (3010, 3000, '校园活动调查', 1, '', 3010, 4, 1, 0, 10, '1', 3002, 1, 0),
       (3011, 3000, '站内搜索', 2, '', 3011, 4, 1, 0, 10, '2', 3002, 1, 0),
       (3012, 3000, '新闻日历', 3, '', 3012, 4, 1, 0, 10, '3', 3002, 1, 0),
       (3013, 3000, '食堂满意度调查', 4, '', 3013, 4, 1, 0, 10, '4', 3002, 1, 0),
       (3014, 3000, '毕业生去向查询', 5, '', 3014, 4, 1, 0, 10, '5', 3002, 1, 3001),
       (3015, 3000, '校园话题讨论', 6, '', 3015, 4, 1, 0, 10, '', 3002, 1, 0);
INSERT INTO artDesign (pkId, name, menuId) VALUES
    (3010, '校园活动调查', 3010), (3011, '站内搜索', 3011), (3012, '新闻日历', 3012),
    (3013, '食堂满意度调查', 3013), (3014, '毕业生去向查询', 3014), (3015, '校园话题讨论', 3015);

-- The poll: three options, votes already cast.
INSERT INTO resear (pkId, title, name, counter, bigClassId, menuId)
VALUES (3001, '你最喜欢的校园活动', '运动会', 12, 3010, 3010), (3002, '你最喜欢的校园活动', '歌咏比赛', 7, 3010, 3010),
       (3003, '你最喜欢的校园活动', '读书节', 1, 3010, 3010);

-- 网上调查: the questionnaire of column 3013 (anonymous, one vote a day from one address, no code) and
-- one of column 3016 that asks for the picture code.
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 3016, '图书馆服务调查', pkId, 1, '2026-12-01 08:00:00' FROM template WHERE code = 'WebResear';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (3016, 3000, '图书馆服务调查', 7, '', 3016, 4, 1, 0, 10, 3002, 1);
INSERT INTO webResearList (pkId, bigClassId, questionnaireSpecialName, ItemType)
VALUES (3001, 3013, '食堂满意度调查', 3001), (3002, 3016, '图书馆服务调查', 3001);
INSERT INTO webResearTitle (pkId, bigClassId, questionnaireSpecialName, validDays, gate, gradeId, IsAnonymity,
    restrictObject, restrictMode, restrictTime, IsVerify, generateDate, IsShow, IsShowNumber)
VALUES (3001, 3001, '食堂满意度调查', -1, 0, 1, 0, 2, 1, 24, 0, '2026-12-01 08:00:00', 1, 1),
       (3002, 3002, '图书馆服务调查', -1, 0, 1, 0, 0, 0, 0, 1, '2026-12-01 08:00:00', 1, 1);
INSERT INTO webResear (pkId, questionnaireSpecialId, questionName, NotNull, optionsType, optionsCount)
VALUES (3001, 3001, '你对食堂饭菜的总体评价', 1, 1, 3), (3002, 3001, '你常吃的窗口（可多选）', 0, 2, 3),
       (3003, 3001, '你的建议', 0, 3, 1), (3004, 3002, '图书馆开放时间是否合适', 1, 1, 2);
INSERT INTO webResearOptions (pkId, questionId, IsTextbox, optionsName, counter, isPic, txtName)
VALUES (3001, 3001, 0, '满意', 0, 0, ''), (3002, 3001, 0, '一般', 0, 0, ''), (3003, 3001, 0, '不满意', 0, 0, ''),
       (3004, 3002, 0, '面食', 0, 0, ''), (3005, 3002, 0, '米饭', 0, 0, ''), (3006, 3002, 0, '清真', 0, 0, ''),
       (3007, 3003, 1, '建议', 0, 0, ''), (3008, 3004, 0, '合适', 0, 0, ''), (3009, 3004, 0, '不合适', 0, 0, '');
INSERT INTO webResearAnswer (pkId, questionId, optionsId, userId, IP, `date`, Message, userName, ResearId, IsSaved)
VALUES (3001, 3001, 3001, 0, '10000000001', '2026-12-02 12:00:00', '', '', 3001, 0),
       (3002, 3001, 3002, 0, '10000000002', '2026-12-02 12:10:00', '', '', 3001, 0),
       (3003, 3002, 3005, 0, '10000000002', '2026-12-02 12:10:00', '', '', 3001, 0);

-- 信息检索: the graduates table imported for column 3014, its query (name like, class equal) and the
-- result columns as the result designer stores them.
INSERT INTO infoSearchGraduates (pkId, `姓名`, `班级`, `去向`)
VALUES (3001, '张伟', '高三(1)班', '北京大学'), (3002, '张敏', '高三(2)班', '复旦大学'), (3003, '李强', '高三(1)班', '参军');
INSERT INTO infoSearch (pkId, MenuID, BigClassID, `Condition`, WhereCondition, FieldList, Result, TableName, Memo)
VALUES (3001, 3014, 3014, '姓名,LIKE,AND;班级,=,AND', '', '姓名,班级,去向',
    '姓名;;wrap;#000;#fff;12;0,班级;;wrap;#000;#fff;12;0,去向;;wrap;#000;#fff;12;0', 'infoSearchGraduates',
    '1{$$}输入姓名或班级查询毕业生去向。');

-- 讨论: two topics of the discussion column 3015, the second taking comments that wait for audit, and a
-- passed comment on each of the first topic and an article.
INSERT INTO news (pkId, specialId, gradeId, gate, intactTitle, Author, content, editor, updateTime, passed, MenuId, bigClassId, itemType, validDays)
VALUES (3011, 1, 1, 0, '该不该取消晚自习？', '校学生会', '<p>欢迎大家发表看法。</p>', 'admin', '2026-12-03 08:00:00', 1, 3015, 3015, 3001, -1),
       (3012, 1, 1, 0, '食堂新菜品征集', '后勤处', '<p>说说你想吃的菜。</p>', 'admin', '2026-12-04 08:00:00', 1, 3015, 3015, 3001, -1);
INSERT INTO discussProperty (pkId, discussId, mustLogin, mustCheckPass) VALUES (3001, 3011, 0, 0), (3002, 3012, 0, 1);
INSERT INTO review (pkId, newsId, name, `content`, title, updateTime, ipAddress, gradeId, passed, userPhoto)
VALUES (3001, 3011, '高二学生', '晚自习很有用。', '晚自习很有用。', '2026-12-03 09:00:00', '10.0.0.1', 1, 1, ''),
       (3002, 3001, '家长', '运动会办得好！', '运动会办得好！', '2026-12-01 18:00:00', '10.0.0.2', 1, 1, '');

-- The sensitive-word monitor: on, posting what it finds to the platform's stand-in on this machine
-- (stubs/SensitiveWordPlatform). No word is seeded, so nothing is masked or refused until the
-- platform (Service/SensitiveWordMonitor.asmx) or the administrator adds words.
UPDATE siteBasicProperty SET SensitiveWordMonitorEnable = 1, SensitiveWordMonitorPostPlatform = 1,
    SensitiveWordMonitorPostPlatformServiceUrl = 'http://127.0.0.1:8091/TradeService';

-- 学校评估问卷 (WebResear/ folder): two school accounts (password "school") and the administrator who
-- views the summaries (password "jyj"); the code fixes the questionnaires' ids: 4 (First, for the
-- schools that CanVoteFirst) and 6 (SecondResear, CanVoteSecond).
INSERT INTO users (pkId, userName, fullName, `password`, question, answer, sex, examine, gradeId, departmentId, isSbwUser)
VALUES (3002, 'school1', '第一中学', 'school', 'q', 'a', '男', 1, 1, 1, 1),
       (3003, 'school2', '第二中学', 'school', 'q', 'a', '男', 1, 1, 1, 1),
       (3004, 'jyjadmin', '教育局', 'jyj', 'q', 'a', '男', 1, 1, 1, 1);
INSERT INTO WebResearSchoolUser (pkId, UserId, SchoolId, SchoolName, CanVoteFirst, CanVoteSecond, Department, IsAdmin)
VALUES (3001, 3002, 1, '第一中学', 1, 0, 1, 0), (3002, 3003, 2, '第二中学', 1, 1, 2, 0), (3003, 3004, 0, '教育局', 0, 0, 0, 1);
INSERT INTO webResearTitle (pkId, bigClassId, questionnaireSpecialName, validDays, gate, gradeId, IsAnonymity,
    restrictObject, restrictMode, restrictTime, IsVerify, generateDate, IsShow, IsShowNumber)
VALUES (3101, 4, '学校基本情况评价', -1, 0, 1, 1, 0, 0, 0, 0, '2026-12-01 08:00:00', 1, 1),
       (3102, 6, '学校发展规划评价', -1, 0, 1, 1, 0, 0, 0, 0, '2026-12-01 08:00:00', 1, 1);
INSERT INTO webResear (pkId, questionnaireSpecialId, questionName, NotNull, optionsType, optionsCount)
VALUES (3101, 4, '办学条件', 1, 1, 3), (3102, 4, '在校学生人数', 0, 3, 1), (3103, 6, '规划是否落实', 1, 1, 2);
INSERT INTO webResearOptions (pkId, questionId, IsTextbox, optionsName, counter, isPic, txtName)
VALUES (3101, 3101, 0, '好', 0, 0, ''), (3102, 3101, 0, '较好', 0, 0, ''), (3103, 3101, 0, '一般', 0, 0, ''),
       (3104, 3102, 1, '人数', 0, 0, ''), (3105, 3103, 0, '已落实', 0, 0, ''), (3106, 3103, 0, '未落实', 0, 0, '');

-- The news calendar column 3012 shows the articles of the column "站内新闻" only.
INSERT INTO searchOptions (pkId, bigClassId, OptionsName, OptionsValue) VALUES (3001, 3012, '|站内新闻|', '|3001|');
-- Shared news: the education bureau's sharing host is its stand-in on this machine (stubs/ShareNews,
-- port 8092), and a column of Module/shareNews.ascx.
UPDATE siteBasicProperty SET shareNewsUrl = 'http://127.0.0.1:8092';
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4060, '教育局信息', pkId, 1, 0 FROM template WHERE code = 'shareNews';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4060, 4000, '教育局信息', 46, '', 4060, 4, 1, 0, 5, 'B', 135, 1);

-- 参与频道 (menu 4000): a channel whose layout draws the columns above (itemId B) one under another, each
-- in its box (artDesign), with a latest-messages column; their more pages use layout 135.
INSERT INTO bigClass (pkId, name, templateId, adminId, isSystemItem)
SELECT 4022, '最新留言', pkId, 1, 0 FROM template WHERE code = 'latestMessage';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId)
VALUES (4022, 4000, '最新留言', 47, '', 4022, 4, 1, 0, 5, 'B', 135, 1);
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (4000, '参与频道布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>导航菜单</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>栏目</BUTTON></td></tr></table>',
    '', 1, '002?width=760@height=30@dire=0@pkId=1@direction=below,300?isArtDesign=1@itemId=B@width=600', 0, 2, 0, 1, '');
INSERT INTO menu (pkId, parentId, name, ordering, address, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (4000, 0, '参与频道', 4, 'index.aspx?pkId=4000', 1, 1, 0, 7, 4000, 1, 1);
INSERT INTO artDesign (pkId, name, menuId, centerTopBackHeight) VALUES
    (4020, '留言板', 4020, '20'), (4021, '在线问答', 4021, '20'), (4022, '最新留言', 4022, '20'), (4030, '资源下载', 4030, '20'),
    (4040, '用户申请', 4040, '20'), (4050, '夏令营报名', 4050, '20'), (4060, '教育局信息', 4060, '20');
-- Rows for the editors to audit and moderate: a passed article with a waiting comment and a passed one,
-- and one waiting item of each other kind in its column.
INSERT INTO news (pkId, intactTitle, itemType, content, usersId, editor, updateTime, passed, MenuId, bigClassId, validDays, showReviewLink, gradeId)
VALUES (5001, '编辑部的文章', 136, '<p>编辑部的文章正文。</p>', 1000, ',admin', NOW() - INTERVAL 1 DAY, 1, 5001, 5001, -1, 1, 1);
INSERT INTO review (pkId, newsId, name, content, title, updateTime, ipAddress, gradeId, passed)
VALUES (5001, 5001, '读者甲', '等待审核的评论', '等待审核的评论', NOW(), '127.0.0.1', 1, 0),
    (5002, 5001, '读者乙', '已通过的评论', '已通过的评论', NOW() - INTERVAL 1 HOUR, '127.0.0.1', 1, 1);
INSERT INTO link (pkId, name, url, isTop, userId, updateTime, passed, gradeId, gate, bigClassId, menuId, IsPicLink)
VALUES (5001, '待审链接', 'http://127.0.0.1/', 0, 1000, NOW(), 0, 1, 0, 5010, 5010, 0);
INSERT INTO people (pkId, introduceType, name, sex, introduce, userId, updateTime, passed, gradeId, gate, menuId, bigClassId)
VALUES (5001, 0, '待审人物', '男', '<p>人物介绍。</p>', 1000, NOW(), 0, 1, 0, 5013, 5013);
INSERT INTO board (pkId, name, boardContent, bigClassId, showDay, gradeId, userId, updateTime, passed)
VALUES (5001, '待审公告', '<p>公告内容。</p>', 5009, 7, 1, 1000, NOW(), 0);
INSERT INTO linkGroup (pkId, groupname, ordering, isShow, userId, updateTime, gradeId, gate, bigClassId, menuId)
VALUES (5001, '友情链接', 0, 1, 1000, NOW(), 1, 0, 5012, 5012);
INSERT INTO linkGang (pkId, name, url, passed, userId, updateTime, gradeId, gate, menuId, groupId)
VALUES (5001, '待审组内链接', 'http://127.0.0.1/', 0, 1000, NOW(), 1, 0, 5012, 5001);
INSERT INTO messageBoard (pkId, title, checked, author, email, Content, reContent, updateTime, updateIp, MenuId, gradeId, bigClassId, gate)
VALUES (5001, '待审留言', 0, '访客丙', 'visitor@localhost', '请问开放时间？', '', NOW(), '127.0.0.1', 5019, 1, 5019, 0);
-- area: editors publish (pkIds 6000-6999). The modules 投稿 (Contribute) and 横向搜索
-- (SearchHorizontal) with their rights; contribution states are named by canAuditContribute's
-- itemChinese (0 待审核, 1 审核通过, 2 已投稿, 3 退稿, 4 锁定退稿, 5 未投稿).
INSERT INTO template (pkId, name, code) VALUES (6001, '投稿', 'Contribute'), (6002, '横向搜索', 'SearchHorizontal');
INSERT INTO templatePrivilegeSet (templateId, privilegeName, nameRemark, showType, accreditValue, accreditRemark, itemChinese)
VALUES (6001, 'canAdd', '添加', 'select', '0|1', '不允许|允许', ''),
    (6001, 'canEdit', '编辑', 'select', '0|1', '不允许|允许', ''),
    (6001, 'canDelete', '删除', 'select', '0|1', '不允许|允许', ''),
    (6001, 'canAuditContribute', '投稿审核', 'select', '0|1', '投稿|审核', '待审核|审核通过|已投稿|退稿|锁定退稿|未投稿'),
    (6001, 'canSetRecommand', '推荐', 'select', '0|1', '不允许|允许', '不推荐|推荐'),
    (6001, 'canSetTop', '置顶', 'select', '0|1', '不允许|允许', '不置顶|置顶'),
    (6001, 'manageAll', '管理全部信息', 'select', '0|1', '否|是', '');
INSERT INTO templatePrivilegeSet (templateId, privilegeName, nameRemark, showType, accreditValue, accreditRemark, itemChinese)
SELECT 6002, p.privilegeName, p.nameRemark, p.showType, p.accreditValue, p.accreditRemark, p.itemChinese
FROM templatePrivilegeSet p JOIN template t ON t.pkId = p.templateId AND t.code = 'search';

-- A channel 编辑测试二 (menu 6000) with a column of each module these editor pages serve, all given
-- to the editor "admin" (users 1000): 6001 投稿箱 where he contributes, 6002 投稿审核 where he audits,
-- then sign-up, info search, the search modules, applications, tasks, file delivery and a link menu.
INSERT INTO bigClass (pkId, name, remark, templateId, adminId, updateTime)
SELECT 6000 + c.n, c.name, '', t.pkId, 1, NOW() FROM template t JOIN (
    SELECT 1 AS n, '投稿箱' AS name, 'Contribute' AS code UNION ALL SELECT 2, '投稿审核', 'Contribute'
    UNION ALL SELECT 4, '活动报名', 'signUp' UNION ALL SELECT 5, '成绩查询', 'infoSearch'
    UNION ALL SELECT 6, '站内搜索', 'search' UNION ALL SELECT 7, '横向搜索', 'SearchHorizontal'
    UNION ALL SELECT 8, '新闻日历', 'newsCalendar' UNION ALL SELECT 9, '栏目列表', 'ColumnList'
    UNION ALL SELECT 10, '用户申请', 'userApply' UNION ALL SELECT 11, '课题管理', 'Tasks'
    UNION ALL SELECT 12, '文件下发', 'CymeVo' UNION ALL SELECT 15, '投稿新闻', 'news'
    UNION ALL SELECT 16, '投稿新闻二', 'news') c ON c.code = t.code;
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (6000, 0, '编辑测试二', 60, 'index.aspx?pkId=6000', 0, 1, 1, 0, 10, 1, 1, 6001);
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
SELECT b.pkId, 6000, b.name, b.pkId - 6000, '', b.pkId, 4, 1, 0, 10, 1, 1, 6001 FROM bigClass b WHERE b.pkId BETWEEN 6001 AND 6016;
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (6003, 6000, '子站投稿', 3, '', 0, 4, 1, 0, 10, 1, 1, 6001),
    (6013, 6000, '友情链接', 13, 'http://localhost/', 0, 3, 1, 0, 10, 1, 1, 6001),
    (6014, 0, '专题导航', 90, '', 0, 2, 1, 0, 10, 1, 1, 1);
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
SELECT m.pkId, 1000, m.pkId, CASE
    WHEN m.pkId IN (6000, 6013) THEN ''
    WHEN m.pkId = 6001 THEN 'canAdd=1|canEdit=1|canDelete=1|canAuditContribute=0|canSetTop=0|canSetRecommand=0|manageAll=1'
    WHEN m.pkId = 6002 THEN 'canAdd=1|canEdit=1|canDelete=1|canAuditContribute=1|canSetTop=1|canSetRecommand=1|manageAll=1'
    WHEN m.pkId = 6011 THEN 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=0|canSetTop=0|canSetRecommand=0|defaultPassed=0|manageAll=1|totalGroupTasksAudit=1|leadingGroupTasksAudit=1|tasksOver=1'
    ELSE 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=1|manageAll=1' END
FROM menu m WHERE m.pkId BETWEEN 6000 AND 6016 AND m.pkId NOT IN (6003, 6014);

-- Contributions: 投稿箱 sends to 投稿新闻, 投稿审核 to 投稿新闻 and 投稿新闻二 (news columns of their own);
-- two contributions of the editor "editor" wait in 投稿审核, one was returned with a remark; the
-- remarks an auditor picks from.
INSERT INTO contributeClass (pkId, contributeClassId, bigClassId) VALUES (6001, 6001, 6015), (6002, 6002, 6015), (6003, 6002, 6016);
INSERT INTO contribute (pkId, intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType, autoPageCharNum,
    content, userId, updateTime, state, MenuId, bigClassId, updateIp, contributeId, auditRemark, newsId)
VALUES (6001, '校园开放日见闻', '王同学', 'wang@localhost', '初二(1)班', '', '开放日', 0, 2000,
        '<p>开放日那天，家长们走进了课堂。</p>', 1001, '2026-11-20 09:00:00', 2, 6002, 6002, '127.0.0.1', 6015, '', 0),
    (6002, '秋季运动会纪实', '李同学', 'li@localhost', '初三(2)班', '', '运动会', 0, 2000,
        '<p>运动会上同学们奋勇争先。</p>', 1001, '2026-11-21 10:00:00', 2, 6002, 6002, '127.0.0.1', 6016, '', 0),
    (6003, '食堂新菜谱', '赵同学', 'zhao@localhost', '初一(3)班', '', '食堂', 0, 2000,
        '<p>食堂推出了新菜谱。</p>', 1001, '2026-11-18 08:00:00', 3, 6002, 6002, '127.0.0.1', 6015, '内容过短，请补充后再投。', 0);
INSERT INTO contributePostil (pkId, title, content, isSystem)
VALUES (6001, '内容过短', '内容过短，请补充后再投。', 1), (6002, '与本栏目无关', '稿件内容与投稿栏目无关。', 1);

-- Sub-site contributions, received by 投稿新闻.
INSERT INTO siteContributeClass (pkId, bigClassId) VALUES (6001, 6015);
INSERT INTO siteContribute (pkId, intactTitle, Author, AuthorMail, CopyFrom, copyFromLink, about, pageType, autoPageCharNum,
    content, updateTime, state, bigClassId, updateIp, auditRemark, userName, newsId, originalNewsId)
VALUES (6001, '分校读书节开幕', '分校通讯员', 'fx@localhost', '第一分校', '', '读书节', 0, 2000,
        '<p>分校读书节今天开幕。</p>', '2026-11-22 09:00:00', 0, 6015, '127.0.0.2', '', '第一分校', 0, 11),
    (6002, '分校科技周', '分校通讯员', 'fx@localhost', '第一分校', '', '科技周', 0, 2000,
        '<p>分校举办科技周活动。</p>', '2026-11-23 09:00:00', 0, 6015, '127.0.0.2', '', '第一分校', 0, 12);

-- The administrator's library of sign-up fields the editor picks from (报名字段库).
INSERT INTO signUpField (PkId, Name, Type, Size, ShowName, ShowType, ShowValue, ShowComments, AllowNull, IsSystem, IsOnly)
VALUES (6001, 'xingming', 'varchar', 20, '姓名', '单行文本框', '', '', 0, 1, 0),
    (6002, 'xingbie', 'varchar', 4, '性别', '下拉框', '男|女', '', 1, 0, 0),
    (6003, 'dianhua', 'varchar', 20, '电话', '单行文本框', '', '', 1, 0, 1),
    (6004, 'nianling', 'int', 4, '年龄', '单行文本框', '', '', 1, 0, 0),
    (6005, 'beizhu', 'varchar', 200, '备注', '多行文本框', '', '', 1, 0, 0);

-- 成绩查询: a table imported before (the Excel read needs OLE DB), with its query settings.
CREATE TABLE Import6005 (pkId int NOT NULL AUTO_INCREMENT PRIMARY KEY, `姓名` varchar(255) NULL, `学号` varchar(255) NULL, `成绩` varchar(255) NULL);
INSERT INTO Import6005 (pkId, `姓名`, `学号`, `成绩`) VALUES (1, '张三', '2026001', '90'), (2, '李四', '2026002', '85'), (3, '王五', '2026003', '78');
INSERT INTO infoSearch (pkId, MenuID, BigClassID, `Condition`, WhereCondition, FieldList, Result, TableName, Memo)
VALUES (6001, 6005, 6005, '学号,=,AND;', '学号,=,AND;', '姓名,学号,成绩',
    '姓名;;wrap;#000;#fff;12;0,学号;;wrap;#000;#fff;12;0,成绩;;wrap;#000;#fff;12;0', 'Import6005', '0{$$}');
INSERT INTO DynamicTable (PkId, TableName, CreateTable)
VALUES (6001, 'Import6005', 'CREATE TABLE [dbo].[Import6005]([pkId] [int] IDENTITY(1,1) NOT NULL,[姓名] [nvarchar] (255) NULL,[学号] [nvarchar] (255) NULL,[成绩] [nvarchar] (255) NULL) ON [PRIMARY]');

-- Applications for an account sent from the site.
INSERT INTO UserApply (PkId, UnitName, IBE, UserName, `Password`, Province, City, County, UnitType, Phone, Email, AllowSendSms, AllowSmsRemind, Memo)
VALUES (6001, '实验中学', '6101', 'syzx', 'syzx123', '某省', '某市', '某县', 1, '0100000001', 'syzx@localhost', 1, 0, '申请开通投稿'),
    (6002, '育才小学', '6201', 'ycxx', 'ycxx123', '某省', '某市', '某县', 1, '0100000002', 'ycxx@localhost', 0, 0, '');

-- Articles of the units (CopyFrom holds the unit id of config/edu_unitinfo.xml) audited by admin,
-- for the statistics pages.
INSERT INTO news (pkId, specialId, gradeId, gate, intactTitle, Author, CopyFrom, content, editor, usersId, updateTime, passed,
    MenuId, bigClassId, itemType, validDays, AuditUserID)
VALUES (6001, 1, 1, 0, '一中举行科技节', '陈老师', '6101', '<p>科技节。</p>', ',admin', 1000, '2026-11-02 09:00:00', 1, 5001, 5001, 0, -1, 1000),
    (6002, 1, 1, 0, '一中秋季家长会', '陈老师', '6101', '<p>家长会。</p>', ',admin', 1000, '2026-11-05 09:00:00', 1, 5001, 5001, 0, -1, 1000),
    (6003, 1, 1, 0, '二中篮球联赛', '刘老师', '6102', '<p>联赛。</p>', ',admin', 1000, '2026-11-08 09:00:00', 0, 5001, 5001, 0, -1, 1000),
    (6004, 1, 1, 0, '一小读书月', '周老师', '6201', '<p>读书月。</p>', ',admin', 1000, '2026-11-10 09:00:00', 1, 5001, 5001, 0, -1, 1000);

-- The main site that sub-sites contribute to (Config.shareUrl, WebServiceUtil's Service/Contribute.asmx) is this
-- site on this machine.
UPDATE aspProperty SET url = 'http://127.0.0.1:8080';
-- A message-board column under the id of the customer's columns whose forwarded messages also go to
-- the SMS platform (User/forwardmessageboard.aspx names 266525 among them), with a message in it.
INSERT INTO bigClass (pkId, name, remark, templateId, adminId, updateTime)
SELECT 266525, '短信留言板', '', t.pkId, 1, NOW() FROM template t WHERE t.code = 'messageBoard';
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId)
VALUES (5023, 5000, '短信留言板', 23, '', 266525, 4, 1, 0, 10, 135, 1);
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
VALUES (5023, 1000, 5023, 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=0|manageAll=1');
INSERT INTO messageBoard (pkId, title, checked, author, email, Content, reContent, updateTime, updateIp, MenuId, gradeId, bigClassId, gate)
VALUES (5002, '请转教务处', 1, '家长丁', 'parent@localhost', '课表何时公布？', '', NOW(), '127.0.0.1', 5023, 1, 266525, 0);
-- area: administrators' site building (admin2)
-- Two column frames an administrator picks in the menu tree (Admin/privilioLay3.aspx) and in the
-- layout pickers (privilioItemBeautify.aspx, privilioItemMore.aspx).
INSERT INTO artDesignTemplate (pkId, name, leftVert, rightVert, fontPosition, color, size, space, font, bold, italic,
    topColor, middleColor, bottomColor, border, cellPad, cellSpace, brdrColor, centerTopBackHeight,
    middleTableBorderColor, middleTableBorderShow, releaseDateVar, releaseDepartmentVar, click, showTopMoreInfo, showBottomMoreInfo)
VALUES (8001, '简洁边框', 'middle', 'middle', 'left', '#000000', '12px', '0', '宋体', '1', '0',
    '#EEEEEE', '#FFFFFF', '#EEEEEE', '1', '2', '0', '#CCCCCC', '24', '#CCCCCC', '0', 1, 0, 0, 1, 0),
    (8002, '蓝色标题', 'middle', 'middle', 'left', '#FFFFFF', '12px', '0', '宋体', '1', '0',
    '#336699', '#FFFFFF', '#DDEEFF', '1', '2', '0', '#336699', '24', '#336699', '1', 1, 1, 1, 1, 0);

-- 下载 (the column 2032, Module/download.ascx): a resource and its clicks
INSERT INTO ResourceList (pkId, DownloadSpecialId, FileSize, FileName, FilePath, createtime, updatetime, Grade, Subject, AutoType)
VALUES (2001, 2032, 10240, '读者下载资料', '/images/CymeVo/2001/read.doc', NOW(), NOW(), '七年级', '语文', '教案');
INSERT INTO ResourceClick (pkId, ResourceId, Click) VALUES (2001, 2001, 0);

-- the columns whose rows the latest-news (2010), latest-picture (2011), hot (2012) and statistics (2041)
-- columns show
INSERT INTO bigClassAssociate (pkId, menuId, bigClassId) VALUES
    (2001, 2010, 2001), (2002, 2010, 2002), (2003, 2011, 2002), (2004, 2011, 2014), (2005, 2041, 2001), (2006, 2041, 2002),
    (2007, 2012, 2001), (2008, 2012, 2002);
-- The download column's grade, subject and type lists (User/managedownload.aspx's drop-downs).
INSERT INTO specialShowType (pkId, bigClassId, GradeList, SubjectList, AutoTypeList, SpecialName)
VALUES (5016, 5016, '|七年级|八年级', '|语文|数学', '|课件|教案', '编辑部资源');
-- area: contribution display modules (contrib; pkIds 9000-9499). A channel 投稿频道 (menu 9000) whose
-- column group A holds 最新投稿, 投稿统计 (ranked by passed ones) and 投稿排行; two contributors' units
-- (users 9001, 9002) with contributions sent this month, passed ones published into the news column
-- 投稿采用新闻 (9004), one unpassed news, a draft and one sent a year ago (counted by neither).
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (9000, '投稿频道布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>导航菜单</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>栏目</BUTTON></td></tr></table>',
    '', 1, '002?width=760@height=30@dire=0@pkId=1@direction=below,300?isArtDesign=1@itemId=A@width=600', 0, 2, 0, 1, '');
INSERT INTO menu (pkId, parentId, name, ordering, address, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
VALUES (9000, 0, '投稿频道', 91, 'index.aspx?pkId=9000', 1, 1, 0, 7, 9000, 1, 1);
INSERT INTO bigClass (pkId, name, templateId, adminId, updateTime)
SELECT 9000 + c.n, c.name, t.pkId, 1, NOW() FROM template t JOIN (
    SELECT 1 AS n, '最新投稿栏目' AS name, 'latestContribute' AS code UNION ALL SELECT 2, '投稿统计栏目', 'contributeStat'
    UNION ALL SELECT 3, '投稿排行栏目', 'contributeTop' UNION ALL SELECT 4, '投稿采用新闻', 'news') c ON c.code = t.code;
INSERT INTO menu (pkId, parentId, name, ordering, bigClassId, modeId, gradeId, gate, recorderNum, itemId, layoutTemplateId, adminId, navigate, contributeSortType)
SELECT b.pkId, 9000, b.name, b.pkId - 9000, b.pkId, 4, 1, 0, 10, 'A', 135, 1, 1, IF(b.pkId = 9002, 1, 0)
FROM bigClass b WHERE b.pkId BETWEEN 9001 AND 9003;
INSERT INTO artDesign (name, menuId, centerTopBackHeight, topMoreInfoImageVar)
SELECT b.name, b.pkId, '20', 'more.gif' FROM bigClass b WHERE b.pkId BETWEEN 9001 AND 9003;
INSERT INTO users (pkId, userName, fullName, password, company, gradeId, usersGroupId, examine, appear) VALUES
    (9001, 'unit9001', '实验一中通讯员', 'unit9001', '实验一中', 1, 1, 1, 1),
    (9002, 'unit9002', '育才小学通讯员', 'unit9002', '', 1, 1, 1, 1);
INSERT INTO news (pkId, intactTitle, itemType, content, usersId, updateTime, passed, MenuId, bigClassId, validDays, gradeId, gate, click) VALUES
    (9001, '一中投稿：校园艺术节', 136, '<p>校园艺术节。</p>', 9001, NOW() - INTERVAL 1 HOUR, 1, 9004, 9004, -1, 0, 0, 3),
    (9002, '一中投稿：冬季长跑', 136, '<p>冬季长跑。</p>', 9001, NOW() - INTERVAL 2 DAY, 1, 9004, 9004, -1, 0, 0, 1),
    (9003, '育才投稿：书法比赛', 136, '<p>书法比赛。</p>', 9002, NOW() - INTERVAL 3 DAY, 1, 9004, 9004, -1, 0, 0, 2),
    (9004, '育才投稿：未审核的新闻', 136, '<p>未审核。</p>', 9002, NOW() - INTERVAL 4 DAY, 0, 9004, 9004, -1, 0, 0, 0);
INSERT INTO contribute (pkId, intactTitle, content, userId, updateTime, state, MenuId, bigClassId, contributeId, newsId) VALUES
    (9001, '一中投稿：校园艺术节', '<p>校园艺术节。</p>', 9001, NOW(), 1, 9004, 9004, 9004, 9001),
    (9002, '一中投稿：冬季长跑', '<p>冬季长跑。</p>', 9001, NOW(), 1, 9004, 9004, 9004, 9002),
    (9003, '一中投稿：待审稿件', '<p>待审。</p>', 9001, NOW(), 2, 9004, 9004, 9004, 0),
    (9004, '一中投稿：草稿', '<p>草稿。</p>', 9001, NOW(), 5, 9004, 9004, 9004, 0),
    (9005, '育才投稿：书法比赛', '<p>书法比赛。</p>', 9002, NOW(), 1, 9004, 9004, 9004, 9003),
    (9006, '育才投稿：未审核的新闻', '<p>未审核。</p>', 9002, NOW(), 1, 9004, 9004, 9004, 9004),
    (9007, '育才投稿：去年的稿件', '<p>去年。</p>', 9002, NOW() - INTERVAL 1 YEAR, 2, 9004, 9004, 9004, 0);
