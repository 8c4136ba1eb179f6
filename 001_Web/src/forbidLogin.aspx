<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.forbidLogin" %>
<html>
<head><title>禁止登录</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="forbidLoginExplain" runat="server" />
</form>
</body>
</html>
