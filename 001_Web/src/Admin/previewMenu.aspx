<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.previewMenu" %>
<html>
<head><title>菜单预览</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hidden1" runat="server" />
<asp:PlaceHolder ID="left" runat="server" />
</form>
</body>
</html>
