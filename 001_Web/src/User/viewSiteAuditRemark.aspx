<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_viewSiteAuditRemark" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="RemarkLabel" runat="server" />
</form>
</body>
</html>
