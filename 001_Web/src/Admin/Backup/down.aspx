<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.Backup.down" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
