<%@ Page Language="C#" AutoEventWireup="false" Inherits="web.Admin.channelItem" %>
<html>
<head><title></title></head>
<body>
<form id="grade" runat="server">
<asp:DropDownList ID="channel" runat="server" DataTextField="name" DataValueField="pkId" />
</form>
</body>
</html>
