<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PassPortLogin.syncAccount" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
