<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ShareBackup" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lbShareBackup" runat="server" />
</form>
</body>
</html>
