<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.Admin.addlibrariesTemplate" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" />
<asp:TextBox ID="itemWidth" runat="server" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<input type="hidden" id="content1" runat="server" />
</form>
</body>
</html>
