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

-- area: visitors take part, web services (part1; pkIds 3000-3999)
-- The article layout of part1's articles, surveys and info-search results (newsInfo.aspx): title,
-- content (or the survey, the discussion, the search result) and comments.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (3001, '文章布局',
    '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>标题</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>内容</BUTTON></td></tr>\n<tr><td><BUTTON id=DRATAVEL2005>评论</BUTTON></td></tr></table>',
    '', 0, '101?width=760@color=#000000@font=宋体@size=4@bold=1,105?width=760,106?width=760@fontcolor=#000000@backgroundcolor=#FFFFFF@backgroundpic=@height=200', 0, 1, 0, 1, '');

-- The list layout ("more" page, moreInfo.aspx) of part1's columns: region 201 shows the column, or the
-- search and calendar results.
INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (3002, '列表布局', '<table width="760"><tr><td><BUTTON id=DRATAVEL2005>列表</BUTTON></td></tr></table>',
    '', 0, '201?isArtDesign=0@width=760@artTemplateId=0', 0, 3, 0, 1, '');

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
VALUES (3001, 3013, '食堂满意度调查', 1), (3002, 3016, '图书馆服务调查', 1);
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
