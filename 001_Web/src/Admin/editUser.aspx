<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.editUser" %>
<html>
<head><title>修改用户</title></head>
<body>
<form id="user" runat="server">
<asp:Label ID="Label1" runat="server" />
<table>
<tr><td>用户名</td><td><asp:Label ID="name" runat="server" /></td></tr>
<tr><td>修改密码</td><td><asp:CheckBox ID="allow" runat="server" AutoPostBack="true" OnCheckedChanged="allow_CheckedChanged" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="vpass1" runat="server" ControlToValidate="password" Enabled="false" ErrorMessage="请输入密码" /></td></tr>
<tr><td>确认密码</td><td><asp:TextBox ID="password1" runat="server" TextMode="Password" />
<asp:CompareValidator ID="vpass2" runat="server" ControlToValidate="password1" ControlToCompare="password" Enabled="false" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td>真实姓名</td><td><asp:TextBox ID="fullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="fullName" ErrorMessage="请输入真实姓名" /></td></tr>
<tr><td>密码提示问题</td><td><asp:TextBox ID="question" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="question" ErrorMessage="请输入密码提示问题" /></td></tr>
<tr><td>问题答案</td><td><asp:TextBox ID="answer" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="answer" ErrorMessage="请输入问题答案" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>出生日期</td><td><asp:DropDownList ID="born1" runat="server" />年<asp:DropDownList ID="born2" runat="server" />月<asp:DropDownList ID="born3" runat="server" />日</td></tr>
<tr><td>单位</td><td><asp:TextBox ID="company" runat="server" /></td></tr>
<tr><td><asp:Label ID="LblDepartment" runat="server" Text="部门" /></td><td><asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" /></td></tr>
<tr id="RoleBox" runat="server" visible="false"><td>角色</td><td><asp:DropDownList ID="TxtRoles" runat="server" DataTextField="RoleName" DataValueField="pkId" /></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="qq" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="email" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" /></td></tr>
<tr><td>照片</td><td><asp:TextBox ID="photo" runat="server" /><asp:Image ID="pic" runat="server" /><span id="pho" runat="server"></span></td></tr>
<tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>等级</td><td><asp:DropDownList ID="gradeId" runat="server" DataTextField="name" DataValueField="pkId" /></td></tr>
<tr><td>网络测试</td><td><asp:DropDownList ID="networkTest" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>审核权</td><td><asp:DropDownList ID="Auditing" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>管理全部信息</td><td><asp:DropDownList ID="manageAll" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Panel ID="Panel1" runat="server">
用户组 <asp:DropDownList ID="usersGroup" runat="server" DataTextField="groupName" DataValueField="pkId" />
阅读方式 <asp:RadioButtonList ID="readInfoType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">按等级</asp:ListItem><asp:ListItem Value="1">按点数</asp:ListItem><asp:ListItem Value="2">按天数</asp:ListItem></asp:RadioButtonList>
点数 <asp:Label ID="points" runat="server" /> 天数 <asp:Label ID="days" runat="server" />
<asp:Button ID="addRiches" runat="server" Text="增减点数" CausesValidation="false" />
</asp:Panel>
置顶权 <asp:DropDownList ID="topRight" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
推荐权 <asp:DropDownList ID="recommandRight" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:Button ID="ok" runat="server" Text="保存" OnClick="ok_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
