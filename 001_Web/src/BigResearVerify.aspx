<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.BigResearVerify" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<input type="text" id="Phone" runat="server" />
<asp:Button ID="Sure" runat="server" OnClick="Sure_Click" />
</form>
</body>
</html>
