<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.privilioItemBanner" %>
<html>
<head><title>插入广告横幅</title></head>
<body>
<form id="myform" runat="server">
<asp:DropDownList ID="d_banner" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="d_grouping" runat="server" DataTextField="grouping" DataValueField="grouping" />
</form>
</body>
</html>
