<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.usersAssignSetup" %>
<html>
<head><title>用户权限设置</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
