<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.successContribute" %>
<html>
<head><title>投稿审核</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="info" runat="server" />
<asp:Button ID="Button1" runat="server" Text="关闭" OnClick="Button1_Click" />
</form>
</body>
</html>
