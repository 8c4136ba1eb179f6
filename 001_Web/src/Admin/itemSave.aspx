<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.itemSave" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="info" runat="server" />
<asp:Button ID="ok" runat="server" Text="确定" OnClick="ok_Click" />
</form>
</body>
</html>
