<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.ErrorInfo" %>
<html>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblInfo" runat="server" />
</form>
</body>
</html>
