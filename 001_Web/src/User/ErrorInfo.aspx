<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ErrorInfo" %>
<html>
<body>
<form id="Form1" runat="server">
<asp:Label ID="info" runat="server" />
</form>
</body>
</html>
