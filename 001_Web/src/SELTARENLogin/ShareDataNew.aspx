<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShareDataNew" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
