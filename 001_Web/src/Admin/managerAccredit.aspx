<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.managerAccredit" %>
<html>
<head><title>管理员管理范围</title></head>
<body>
<form id="Form1" runat="server">
<asp:CheckBoxList ID="assign" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:Button ID="ok" runat="server" Text="授权" OnClick="ok_Click" />
</form>
</body>
</html>
