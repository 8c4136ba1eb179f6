<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.reg" %>
<html>
<head><title>用户注册</title></head>
<body>
<form id="user" runat="server">
<asp:Panel ID="regPanel" runat="server">
<asp:Label ID="Label1" runat="server" Text="用户注册" />
用户名：<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入用户名" />
<asp:Label ID="nameExit" runat="server" Visible="false" Text="此用户名已存在，请换一个" />
密码：<asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" />
确认密码：<asp:TextBox ID="password1" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="password1" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" />
姓名：<asp:TextBox ID="fullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="fullName" ErrorMessage="请输入姓名" />
密码提示问题：<asp:TextBox ID="question" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="question" ErrorMessage="请输入密码提示问题" />
答案：<asp:TextBox ID="answer" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="answer" ErrorMessage="请输入答案" />
性别：<asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList>
出生日期：<asp:DropDownList ID="born1" runat="server" />年<asp:DropDownList ID="born2" runat="server" />月<asp:DropDownList ID="born3" runat="server" />日
单位：<asp:TextBox ID="company" runat="server" />
部门：<asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" />
电话：<asp:TextBox ID="tel" runat="server" />
QQ：<asp:TextBox ID="qq" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="qq" ValidationExpression="\d*" ErrorMessage="QQ号只能是数字" />
电子邮件：<asp:TextBox ID="email" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" />
简介：<asp:TextBox ID="intro" runat="server" TextMode="MultiLine" />
验证码：<asp:TextBox ID="VerifyCode" runat="server" /><img src="Admin/verifyImg.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="VerifyCode" ErrorMessage="请输入验证码" />
<asp:Label ID="VerifyCodeLabel" runat="server" />
<asp:Button ID="ok" runat="server" Text="注册" OnClick="ok_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</asp:Panel>
<asp:Panel ID="okPanel" runat="server" Visible="false">
<asp:Label ID="Label2" runat="server" Text="注册成功！" />
</asp:Panel>
</form>
</body>
</html>
