<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.addLetterLink" %>
<html>
<head><title></title></head>
<body>
<form id="addLetterLink" runat="server">
<asp:Label ID="caption" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" />
<asp:TextBox ID="url" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="url" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="url" ValidationExpression="(http|https|ftp)://.+" ErrorMessage="*" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
