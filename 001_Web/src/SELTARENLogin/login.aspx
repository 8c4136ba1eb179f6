<%@ Page Language="C#" AutoEventWireup="true" Inherits="SELTARENLogin_Login" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
