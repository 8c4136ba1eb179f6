<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.userInfo" %>
<html>
<head><title>用户信息</title></head>
<body>
<form id="user" runat="server">
<asp:Label ID="Label1" runat="server" />
<table>
<tr><td>用户名</td><td><asp:Label ID="name" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label ID="fullName" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label ID="sex" runat="server" /></td></tr>
<tr><td>出生日期</td><td><asp:Label ID="born" runat="server" /></td></tr>
<tr><td>单位</td><td><asp:Label ID="company" runat="server" /></td></tr>
<tr><td>照片</td><td><span id="pho" runat="server"></span></td></tr>
<tr><td><asp:Label ID="LblDepartment" runat="server" Text="部门" /></td><td><asp:Label ID="department" runat="server" /></td></tr>
<tr id="RoleBox" runat="server"><td>角色</td><td><asp:Label ID="LblRole" runat="server" /></td></tr>
<tr><td>注册时间</td><td><asp:Label ID="logTime" runat="server" /></td></tr>
<tr><td>注册IP</td><td><asp:Label ID="logIp" runat="server" /></td></tr>
<tr><td>登录次数</td><td><asp:Label ID="loginNum" runat="server" /></td></tr>
<tr><td>发表信息数</td><td><asp:Label ID="appear" runat="server" /></td></tr>
<tr><td>最后登录时间</td><td><asp:Label ID="loginTime" runat="server" /></td></tr>
<tr><td>最后登录IP</td><td><asp:Label ID="loginIp" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:Label ID="tel" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:Label ID="qq" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:Label ID="email" runat="server" /></td></tr>
<tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
</table>
</form>
</body>
</html>
