<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.changePwd" %>
<html>
<head><title>修改密码</title></head>
<body>
<form id="frmChangePwd" runat="server">
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtOldPwd" ErrorMessage="请输入原密码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtConfirmPwd" ErrorMessage="请确认新密码" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmPwd" ControlToCompare="txtNewPwd" ErrorMessage="两次输入的密码不一致" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNewPwd" ErrorMessage="请输入新密码" />
<asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password" />
<asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" />
<asp:TextBox ID="txtConfirmPwd" runat="server" TextMode="Password" />
</form>
</body>
</html>
