<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customize.mobile.media" %>
<html>
<body>
<form id="form1" runat="server">
<asp:Label ID="image" runat="server" />
</form>
</body>
</html>
