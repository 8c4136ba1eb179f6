<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.adminPassword" %>
<html>
<head><title>管理员密码设置</title></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>旧密码</td><td><asp:TextBox ID="oldPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td>新密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="admincheck" runat="server" ControlToValidate="password" ErrorMessage="请输入新密码" /></td></tr>
<tr><td>确认新密码</td><td><asp:TextBox ID="validatePassword" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="validatePassword" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" /></td></tr>
</table>
<asp:CheckBox ID="synchronizationASP" runat="server" Text="同时修改ASP应用的管理员密码" />
<asp:Button ID="ok" runat="server" Text="修改" OnClick="ok_Click" />
</form>
</body>
</html>
