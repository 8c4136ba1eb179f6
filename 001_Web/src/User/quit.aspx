<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.quit" %>
<html>
<head><title>退出</title></head>
<body>
<form id="form1" runat="server">
<asp:LinkButton ID="LinkButton1" runat="server">返回首页</asp:LinkButton>
</form>
</body>
</html>
