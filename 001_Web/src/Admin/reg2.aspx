<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.reg2" %>
<html>
<head id="Head1" runat="server"><title>添加用户</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用户名</td><td><asp:TextBox ID="TxtUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入密码" /></td></tr>
<tr><td>确认密码</td><td><asp:TextBox ID="TxtPasswrod2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtPasswrod2" ErrorMessage="请再次输入密码" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtPasswrod2" ControlToCompare="TxtPassword" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td>真实姓名</td><td><asp:TextBox ID="TxtFullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TxtFullName" ErrorMessage="请输入真实姓名" /></td></tr>
<tr><td>部门</td><td><asp:DropDownList ID="TxtDepartment" runat="server" DataSourceID="departments" DataTextField="name" DataValueField="pkId" />
<asp:ObjectDataSource ID="departments" runat="server" TypeName="DataAccess.GetData" SelectMethod="Department" /></td></tr>
<tr><td>角色</td><td><asp:DropDownList ID="TxtRoles" runat="server" DataSourceID="roles" DataTextField="RoleName" DataValueField="pkId" />
<asp:ObjectDataSource ID="roles" runat="server" TypeName="DataAccess.Model.Roles" SelectMethod="List" /></td></tr>
<tr><td>单位</td><td><asp:TextBox ID="TxtCompany" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:TextBox ID="TxtAddress" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:TextBox ID="TxtPostCode" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TxtPostCode" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="TxtEmail" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" /></td></tr>
<tr><td>传真</td><td><asp:TextBox ID="TxtFax" runat="server" /></td></tr>
</table>
<asp:Button ID="Save" runat="server" Text="注册" OnClick="Save_Click" />
</form>
</body>
</html>
