<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customize.torsanex.iframe" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
