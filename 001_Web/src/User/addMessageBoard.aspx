<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.addMessageBoard" %>
<html>
<head><title>留言</title></head>
<body>
<form id="Form1" runat="server">
姓名 <asp:TextBox ID="AuthorTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="AuthorTextBox" ErrorMessage="请填写姓名" />
用户名 <asp:TextBox ID="name" runat="server" />
<asp:RadioButtonList ID="Sex" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="男">男</asp:ListItem>
<asp:ListItem Value="女">女</asp:ListItem>
</asp:RadioButtonList>
电话 <asp:TextBox ID="TelTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TelTextBox" ErrorMessage="请填写电话" />
电子邮件 <asp:TextBox ID="EmailTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="EmailTextBox" ErrorMessage="请填写电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="EmailTextBox" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" />
主页 <asp:TextBox ID="HomePageTextBox" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server">
<asp:ListItem Value="0">所有人</asp:ListItem>
<asp:ListItem Value="1">内网</asp:ListItem>
<asp:ListItem Value="2">外网</asp:ListItem>
</asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" Text="置顶" />
<asp:Label ID="IpLabel" runat="server" />
标题 <asp:TextBox ID="TitleTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TitleTextBox" ErrorMessage="请填写标题" />
内容 <asp:TextBox ID="ContentTextBox" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ContentTextBox" ErrorMessage="请填写内容" />
<asp:CheckBox ID="IsSecrecy" runat="server" Text="保密" />
<asp:Panel ID="RePanlVerifycode" runat="server">
验证码 <asp:TextBox ID="UserVerifyCode" runat="server" /> <img src="../Admin/verifyImg.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="UserVerifyCode" ErrorMessage="请填写验证码" />
</asp:Panel>
<asp:Label ID="Label1" runat="server" />
<asp:Panel ID="RePanel" runat="server" Visible="false">
回复 <asp:TextBox ID="ReContentTextBox" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="ReContentTextBox" ErrorMessage="请填写回复" />
</asp:Panel>
<asp:Button ID="Save" runat="server" OnClick="Save_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
