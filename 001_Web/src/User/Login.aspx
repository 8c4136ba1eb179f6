<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.Login" %>
<html>
<head><title>用户登录</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="error" runat="server" Visible="false" />
用户名：<asp:TextBox ID="username" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" />
密码：<asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" />
验证码：<asp:TextBox ID="VerifyCode" runat="server" /><img src="../Admin/verifyImg.aspx" alt="验证码" />
<input type="submit" value="登录" />
</form>
</body>
</html>
