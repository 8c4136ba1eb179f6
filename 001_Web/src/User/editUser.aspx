<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.editUser11" %>
<html>
<head><title>修改用户信息</title></head>
<body>
<form id="user" runat="server">
用户名：<asp:Label ID="name" runat="server" />
<asp:CheckBox ID="allow" runat="server" Text="修改密码" AutoPostBack="true" OnCheckedChanged="allow_CheckedChanged" />
密码：<asp:TextBox ID="password" runat="server" TextMode="Password" Enabled="false" />
<asp:RequiredFieldValidator ID="vpass1" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" Enabled="false" />
确认密码：<asp:TextBox ID="password1" runat="server" TextMode="Password" Enabled="false" />
<asp:CompareValidator ID="vpass2" runat="server" ControlToValidate="password1" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" Enabled="false" />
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
电子邮件：<asp:TextBox ID="email" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" />
照片：<asp:TextBox ID="photo" runat="server" /><asp:Image ID="pic" runat="server" Visible="false" /><div id="pho" runat="server"></div>
简介：<asp:TextBox ID="intro" runat="server" TextMode="MultiLine" />
<asp:Button ID="ok" runat="server" Text="修改" OnClick="ok_Click" />
</form>
</body>
</html>
