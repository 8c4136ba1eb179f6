<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.privilioItemBeautify" %>
<html>
<head><title></title></head>
<body>
<form id="myform" runat="server">
<asp:DropDownList ID="d_banner" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="d_grouping" runat="server" DataTextField="name" DataValueField="pkId" />
</form>
</body>
</html>
