<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.privilioItemMenu" %>
<html>
<head><title></title></head>
<body>
<form id="myform" runat="server">
<asp:DropDownList ID="menuset" runat="server" DataTextField="name" DataValueField="pkId" />
</form>
</body>
</html>
