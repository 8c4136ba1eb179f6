<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.DomainIndex" %>
<html>
<head><title><%= site %></title></head>
<body>
<form id="privilio" runat="server">
<asp:PlaceHolder ID="left" runat="server" />
</form>
</body>
</html>
