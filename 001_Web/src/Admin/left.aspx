<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.left" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:HyperLink ID="manageName" runat="server" NavigateUrl="editManager.aspx" Target="main" />
<asp:Label ID="managerType" runat="server" />
<table>
<tr><td><a href="manageUnitInfo.aspx" target="main">使用单位基本信息</a></td></tr>
<tr><td><a href="manageSiteBasicProperty.aspx" target="main">网站基本属性</a></td></tr>
<tr><td><a href="manageSiteOtherProperty.aspx" target="main">网站其他属性</a></td></tr>
<tr><td><a href="uploadFilesProperty.aspx" target="main">上传文件属性</a></td></tr>
<tr><td><a href="ManageMessageBoardProperty.aspx" target="main">留言板属性</a></td></tr>
<tr><td><a href="regUserInfo.aspx" target="main">用户注册设置</a></td></tr>
<tr><td><a href="../User/ManageSSOProperty.aspx" target="main">单点登录设置</a></td></tr>
<tr><td><a href="ManageSensitiveWord.aspx?ac=ls" target="main">敏感词管理</a></td></tr>
<tr id="TrDomainToLayout" runat="server"><td><a href="manageDomainToLayout.aspx" target="main">域名与文章模板</a></td></tr>
<tr><td><a href="BigClass.aspx" target="main">栏目管理</a></td></tr>
<tr><td><a href="privilioLay3.aspx" target="main">频道管理</a></td></tr>
<tr><td><a href="managerPageLayoutTemplate.aspx?layoutTemplateType=1" target="main">网页模板管理</a></td></tr>
<tr><td><a href="managerBanner.aspx" target="main">横幅管理</a></td></tr>
<tr><td><a href="managerLibrariesTemplate.aspx" target="main">库管理</a></td></tr>
<tr><td><a href="menuSet.aspx" target="main">菜单样式</a></td></tr>
<tr><td><a href="ftppublishconfig.aspx" target="main">栏目样式</a></td></tr>
<tr id="trShareBackup" runat="server"><td><a href="Backup/ShareBackup.aspx" target="main">共享发布</a></td></tr>
<tr id="trSignUp" runat="server"><td><a href="ManageSignUpField.aspx" target="main">报名字段库</a></td></tr>
<tr><td><a href="manageUsers.aspx" target="main">用户管理</a></td></tr>
<tr><td><a id="LinkAdminAddUser" runat="server" href="reg.aspx" target="main">添加用户</a></td></tr>
<tr><td><a href="ImportUserPrivilege.aspx" target="main">导出用户权限</a></td></tr>
<tr><td><a href="manageUsersGroup.aspx" target="main">用户组管理</a></td></tr>
<tr><td><a href="grade.aspx" target="main">等级管理</a></td></tr>
<tr id="DepartmentBox" runat="server"><td><a href="department.aspx" target="main">部门管理</a></td></tr>
<tr><td><a href="special.aspx" target="main">专题管理</a></td></tr>
<tr id="UnitManage" runat="server"><td><a href="UnitManage.aspx" target="main">单位管理</a></td></tr>
<tr><td><a href="lockIp.aspx" target="main">锁定IP</a></td></tr>
<tr><td><a href="manageManger.aspx" target="main">管理员管理</a></td></tr>
<tr><td><a href="adminPassword.aspx" target="main">管理员密码</a></td></tr>
<tr><td><a href="ManageOperationLog.aspx?type=0" target="main">操作日志</a></td></tr>
<tr id="trAsp" runat="server"><td><asp:Image ID="ASPImage" runat="server" /><asp:HyperLink ID="HyperLink1" runat="server">ASP应用</asp:HyperLink></td></tr>
<tr><td><a href="login.aspx" target="_top">退出</a></td></tr>
</table>
</form>
</body>
</html>
