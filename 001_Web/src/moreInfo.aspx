<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.moreInfo" %>
<html>
<head><title><%= site %></title></head>
<body>
<form id="privilio" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:PlaceHolder ID="left" runat="server" />
</form>
</body>
</html>
