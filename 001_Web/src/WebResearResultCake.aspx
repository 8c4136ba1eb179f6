<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.WebResearResultCake" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="Button1" runat="server" />
</form>
</body>
</html>
