<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.login" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" />
<asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="*" />
<asp:TextBox ID="VerifyCode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="VerifyCode" ErrorMessage="*" />
<img src="verifyImg.aspx" alt="" />
<asp:ImageButton ID="ok" runat="server" OnClick="ok_Click" />
</form>
</body>
</html>
