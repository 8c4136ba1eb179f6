<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.Admin.creatNavigation_" %>
<html>
<head><title>导航页面</title></head>
<body>
<form id="creatNavigation" runat="server">
<asp:TextBox ID="title" runat="server" />
<asp:TextBox ID="time" runat="server" Text="6" />
<asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
<input type="hidden" id="content1" runat="server" />
</form>
</body>
</html>
