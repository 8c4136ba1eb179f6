<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.success" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="info" runat="server" />
<asp:Button ID="con" runat="server" Text="继续添加" OnClick="con_Click" />
<asp:Button ID="retu" runat="server" Text="返回列表" OnClick="ret_Click" />
</form>
</body>
</html>
