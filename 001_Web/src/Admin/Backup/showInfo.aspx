<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.Backup.showInfo" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="info" runat="server" />
</form>
</body>
</html>
