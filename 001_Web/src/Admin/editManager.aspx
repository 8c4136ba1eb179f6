<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.editManager" %>
<html>
<head><title>修改个人信息</title></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>管理员</td><td><asp:TextBox ID="adminName" runat="server" ReadOnly="true" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox ID="fullName" runat="server" /></td></tr>
<tr><td>旧密码</td><td><asp:TextBox ID="oldPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td>新密码</td><td><asp:TextBox ID="newPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认新密码</td><td><asp:TextBox ID="affirmPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<asp:Button ID="add" runat="server" Text="修改" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" OnClick="cancel_Click" />
</form>
</body>
</html>
