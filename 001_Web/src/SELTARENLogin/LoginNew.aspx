<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.SELTARENLogin.LoginNew" %>
<html>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
