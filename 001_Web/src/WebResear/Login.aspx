<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebResear.Login" %>
<html>
<head><title>登录</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="error" runat="server" Visible="false" />
<input type="text" id="name" runat="server" />
<input type="password" id="password" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" />
<asp:Button ID="logon" runat="server" Text="登录" OnClick="logon_Click" />
<asp:Button ID="Cancel" runat="server" Text="取消" OnClick="Cancel_Click" CausesValidation="false" />
</form>
</body>
</html>
