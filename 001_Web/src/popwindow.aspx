<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.popwindow" %>
<html>
<head><title><%# site %></title></head>
<body>
<asp:Label ID="content" runat="server" />
</body>
</html>
