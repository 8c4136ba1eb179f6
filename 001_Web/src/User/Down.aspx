<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Down" %>
<html>
<head><title>下载</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
