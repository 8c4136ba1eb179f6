<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.PPLogin.Login" %>
<html>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
