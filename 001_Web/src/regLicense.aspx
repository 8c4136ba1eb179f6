<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.regLicense" %>
<html>
<head><title>注册协议</title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="regProtocol" runat="server" TextMode="MultiLine" ReadOnly="true" />
<asp:Button ID="ok" runat="server" Text="同意" OnClick="ok_Click" />
</form>
</body>
</html>
