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

-- area: read (what a visitor reads). A second channel, 阅读频道 (menu 2000), whose layout places one
-- column of each display module; layout 135 is the more page and 136 the article page (the ids the
-- code falls back on), 2002 the article layout of the domain in config/domainToLayout.xml. Every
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
    (2009, '新闻摘要栏目', 'newsSummary', 5, 0), (2010, '最新信息栏目', 'LatestNews', 5, 0),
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
    (2031, '人物栏目', 'people', 5, 0), (2033, '广告栏目', 'ad', 5, 0),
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

-- 历史上的今天: this day in earlier years (passed, unpassed, with a picture), and another day
INSERT INTO todayInHistory (pkId, intactTitle, content, happenDate, passed, isImageNews, imageName, width, height, bigClassId, MenuId, itemType, updateTime) VALUES
    (2001, '十年前的今天', '<p>十年前。</p>', CURDATE() - INTERVAL 10 YEAR, 1, 0, '', 0, 0, 2021, 2021, 136, NOW()),
    (2002, '二十年前的今天', '<p>二十年前。</p>', CURDATE() - INTERVAL 20 YEAR, 1, 1, 'read0.jpg', 120, 90, 2021, 2021, 136, NOW()),
    (2003, '未审核的今天', '<p>未审核。</p>', CURDATE() - INTERVAL 30 YEAR, 0, 0, '', 0, 0, 2021, 2021, 136, NOW()),
    (2004, '别的日子', '<p>别的日子。</p>', CURDATE() - INTERVAL 10 YEAR - INTERVAL 40 DAY, 1, 0, '', 0, 0, 2021, 2021, 136, NOW());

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
    (2002, '未审核的广告', 4, 'index.aspx', 'images/ad/read2.gif', 468, 60, 0, 2033, 2033, 0, 0, NOW());

INSERT INTO includePage (pkId, pageUrl, height, iframeborder, iframescroll, passed, bigClassId, menuId, gradeId, gate, updatetime) VALUES
    (2001, 'Module/baidu.htm', 40, 0, 0, 1, 2034, 2034, 0, 0, NOW());

INSERT INTO special (pkId, name) VALUES (2001, '读者专题');
UPDATE news SET specialId = 2001 WHERE pkId IN (2001, 2003);

INSERT INTO Tasks (PKID, NO, Title, Department, JoinTime, ADUserName1Time, PassTime, LeadingPassTime, OverTime, RPSex,
    RPNational, RPBirthday, RPPositions, RPTitle, RPEducation, FinalResultsExpected, ADUserName2Time,
    TotalGroupViewsUserNameTime, LeadingGroupViewsUserNameTime, `Status`, BigClassID) VALUES
    (2001, 'R2001', '读者课题', '本机测试单位', NOW(), NOW(), NOW(), NOW(), NOW(), 0, '0', '1980-01-01', '0', '0', '0', 0, NOW(), NOW(), NOW(), 3, 2036),
    (2002, 'R2002', '未审核的课题', '本机测试单位', NOW(), NOW(), NOW(), NOW(), NOW(), 0, '0', '1980-01-01', '0', '0', '0', 0, NOW(), NOW(), NOW(), 1, 2036);

-- 弹出窗口: a passed window with days left, and an unpassed one
INSERT INTO popWindow (pkId, title, content, popDay, passed, width, height, gradeId, gate, updateTime) VALUES
    (2001, '读者通知', '<p>读者通知的内容。</p>', 3, 1, 300, 200, 1, 0, NOW()),
    (2002, '未审核的通知', '<p>未审核。</p>', 3, 0, 300, 200, 1, 0, NOW());

-- 文件分发 (CymeVo, the column 2037): a file for the members reader1 and reader3 (reader2 is not on
-- its list), one that has ended. Its file is images/CymeVo/<PKID>/<FileName>.<FileExtension>.
INSERT INTO users (pkId, userName, fullName, password, gradeId, usersGroupId, examine, appear) VALUES
    (2001, 'reader1', '读者一', '', 1, 1, 1, 1), (2002, 'reader2', '读者二', '', 1, 1, 1, 1), (2003, 'reader3', '读者三', '', 1, 1, 1, 1);
INSERT INTO CymeVo (PKID, Title, FileName, FileExtension, JoinTime, UserID, BigClassID, Memo, Users, IsOver) VALUES
    (2001, '读者分发文件', 'read', 'doc', NOW(), 1, 2037, '请下载、填写后上传。',
     '<?xml version="1.0" encoding="utf-16"?><ArrayOfCymeVoUsers xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"><CymeVoUsers><ID>2001</ID><UserName>reader1</UserName><SchoolName>读者一学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers><CymeVoUsers><ID>2003</ID><UserName>reader3</UserName><SchoolName>读者三学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers></ArrayOfCymeVoUsers>', 1),
    (2002, '已结束的分发文件', 'read', 'doc', NOW(), 1, 2037, '已经结束。',
     '<?xml version="1.0" encoding="utf-16"?><ArrayOfCymeVoUsers xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"><CymeVoUsers><ID>2001</ID><UserName>reader1</UserName><SchoolName>读者一学校</SchoolName><Region>本区</Region><IsSubmit>false</IsSubmit><SubmitTime>0001-01-01T00:00:00</SubmitTime></CymeVoUsers></ArrayOfCymeVoUsers>', 2);

-- raltania 文章统计: rows written by reader1 (one unpassed) and reader3
UPDATE news SET usersId = 2001 WHERE pkId IN (2001, 2002, 2005);
UPDATE news SET usersId = 2003 WHERE pkId IN (2008);
