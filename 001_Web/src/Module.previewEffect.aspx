<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.previewEffect" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="explain" runat="server" />
<asp:PlaceHolder ID="left" runat="server" />
</form>
</body>
</html>
