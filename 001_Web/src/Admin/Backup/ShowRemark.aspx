<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.Backup.ShowRemark" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="info" runat="server" />
<asp:TextBox ID="RemarkTextBox" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="RemarkTextBox" ErrorMessage="请输入说明" />
<asp:Button ID="UpdateButton" runat="server" Text="保存" OnClick="UpdateButton_Click" />
<asp:Button ID="EditButton" runat="server" Text="编辑" CausesValidation="false" OnClick="EditButton_Click" />
</form>
</body>
</html>
