<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.editCss" %>
<html>
<head><title></title></head>
<body>
<form id="frmEditCss" runat="server">
<asp:TextBox ID="cssTextBox" runat="server" TextMode="MultiLine" Rows="30" Columns="100" />
<asp:Button ID="SaveButton" runat="server" Text="保存" OnClick="SaveButton_Click" />
</form>
</body>
</html>
