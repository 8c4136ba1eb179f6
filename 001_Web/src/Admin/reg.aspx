<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.reg" %>
<html>
<head><title>添加用户</title></head>
<body>
<form id="user" runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Panel ID="regPanel" runat="server">
<table>
<tr><td>用户名</td><td><asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入用户名" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="name" ValidationExpression="[A-Za-z0-9_]+" ErrorMessage="用户名只能由字母、数字和下划线组成" />
<asp:Label ID="nameExit" runat="server" Visible="false" Text="此用户名已经存在" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></td></tr>
<tr><td>确认密码</td><td><asp:TextBox ID="password1" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="password1" ErrorMessage="请再次输入密码" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="password1" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td>真实姓名</td><td><asp:TextBox ID="fullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="fullName" ErrorMessage="请输入真实姓名" /></td></tr>
<tr><td>密码提示问题</td><td><asp:TextBox ID="question" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="question" ErrorMessage="请输入密码提示问题" /></td></tr>
<tr><td>问题答案</td><td><asp:TextBox ID="answer" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="answer" ErrorMessage="请输入问题答案" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>出生日期</td><td><asp:DropDownList ID="born1" runat="server" />年<asp:DropDownList ID="born2" runat="server" />月<asp:DropDownList ID="born3" runat="server" />日</td></tr>
<tr><td>单位</td><td><asp:TextBox ID="company" runat="server" /></td></tr>
<tr><td>部门</td><td><asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" /></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="qq" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="email" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" /></td></tr>
<tr><td>照片</td><td><asp:TextBox ID="photo" runat="server" /><asp:Image ID="pic" runat="server" /><span id="pho" runat="server"></span></td></tr>
<tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:Button ID="ok" runat="server" Text="注册" OnClick="ok_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</asp:Panel>
<asp:Panel ID="okPanel" runat="server" Visible="false"><asp:Label ID="Label2" runat="server" Text="用户添加成功！" /></asp:Panel>
</form>
</body>
</html>
