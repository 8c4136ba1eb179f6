<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.selectPageBg" %>
<html>
<head><title></title></head>
<body>
<form id="system" runat="server">
<asp:PlaceHolder ID="picShow" runat="server" />
<input type="hidden" id="typea" runat="server" />
</form>
</body>
</html>
