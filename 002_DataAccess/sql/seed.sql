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

-- area: editors publish — the rights of every module (names of the list pages' state values), and
-- a channel "编辑测试" (menu 5000) with one column of each module the editor pages serve
-- (bigClass and menu 5001-5021, mode 栏目); 5002 is a second news column (a move target).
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

INSERT INTO department (pkId, name) VALUES (5001, '办公室'), (5002, '宣传部');

INSERT INTO layoutTemplate (pkId, name, template, simple, itemNum, itemName, isArtDesign, layoutTemplateType, isSystem, adminId, bgpic)
VALUES (5001, '新闻正文', '', '', 0, '', 0, 0, 1, 1, '');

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
VALUES (5000, 0, '编辑测试', 50, 'index.aspx?pkId=5000', 0, 1, 1, 0, 10, 1, 1, 5001);
INSERT INTO menu (pkId, parentId, name, ordering, address, bigClassId, modeId, gradeId, gate, recorderNum, layoutTemplateId, adminId, displayRoot)
SELECT b.pkId, 5000, b.name, b.pkId - 5000, '', b.pkId, 4, 1, 0, 10, 1, 1, 5001 FROM bigClass b WHERE b.pkId BETWEEN 5001 AND 5021;

-- The editor "admin" (users 1000) has the channel and every column, with all rights; what he adds
-- waits for audit (defaultPassed=0). The editor "editor" (users 1001) has the first news column.
INSERT INTO moduleAssign (pkId, usersId, menuId, privilegeSet)
SELECT m.pkId, 1000, m.pkId, CASE WHEN m.pkId = 5000 THEN ''
    ELSE 'canAdd=1|canEdit=1|canDelete=1|canAuditNews=1|canSetTop=1|canSetRecommand=1|defaultPassed=0|manageAll=1' END
FROM menu m WHERE m.pkId BETWEEN 5000 AND 5021;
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
