<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.editLinkMenu" %>
<html>
<head><title>链接菜单</title></head>
<body>
<form id="form1" runat="server">
名称<asp:TextBox ID="title" runat="server" />
链接<asp:TextBox ID="link" runat="server" />
<asp:Button ID="Button1" runat="server" Text="保 存" OnClick="Button1_Click" />
</form>
</body>
</html>
