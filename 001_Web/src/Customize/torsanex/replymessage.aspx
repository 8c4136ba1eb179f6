<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.replymessage" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="AuthorTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="AuthorTextBox" ErrorMessage="*" />
<asp:TextBox ID="name" runat="server" />
<asp:RadioButtonList ID="Sex" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem><asp:ListItem Value="">保密</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="TelTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TelTextBox" ErrorMessage="*" />
<asp:TextBox ID="EmailTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="EmailTextBox" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="EmailTextBox" ErrorMessage="*" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
<asp:TextBox ID="HomePageTextBox" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Label ID="IpLabel" runat="server" />
<asp:TextBox ID="TitleTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TitleTextBox" ErrorMessage="*" />
<asp:TextBox ID="ContentTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ContentTextBox" ErrorMessage="*" />
<asp:CheckBox ID="IsSecrecy" runat="server" />
<asp:Panel ID="RePanel" runat="server" Visible="false"><asp:TextBox ID="ReContentTextBox" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="ReContentTextBox" ErrorMessage="*" /></asp:Panel>
<asp:Button ID="Save" runat="server" OnClick="Save_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
