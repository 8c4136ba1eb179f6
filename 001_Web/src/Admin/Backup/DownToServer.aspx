<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.DownToServer" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
