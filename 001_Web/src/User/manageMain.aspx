<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageMain" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
