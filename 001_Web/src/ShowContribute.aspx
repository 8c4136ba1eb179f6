<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.ShwContribute" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="TitleLabel" runat="server" />
<asp:Label ID="ContentLabel" runat="server" />
</form>
</body>
</html>
