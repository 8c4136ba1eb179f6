<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.MobileLogin.Login" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
