<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.Reg2" %>
<html>
<head><title>用户注册</title></head>
<body>
<form id="form1" runat="server">
用户名：<asp:TextBox ID="TxtUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" />
密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入密码" />
确认密码：<asp:TextBox ID="TxtPasswrod2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtPasswrod2" ErrorMessage="请再次输入密码" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtPasswrod2" ControlToCompare="TxtPassword" ErrorMessage="两次输入的密码不一致" />
姓名：<asp:TextBox ID="TxtFullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TxtFullName" ErrorMessage="请输入姓名" />
部门：<asp:DropDownList ID="TxtDepartment" runat="server" DataSourceID="departments" DataTextField="name" DataValueField="pkId" />
<asp:ObjectDataSource ID="departments" runat="server" TypeName="DataAccess.GetData" SelectMethod="Department" />
角色：<asp:DropDownList ID="TxtRoles" runat="server" DataSourceID="roles" DataTextField="RoleName" DataValueField="pkId" />
<asp:ObjectDataSource ID="roles" runat="server" TypeName="DataAccess.Model.Roles" SelectMethod="List" />
单位：<asp:TextBox ID="TxtCompany" runat="server" />
地址：<asp:TextBox ID="TxtAddress" runat="server" />
邮编：<asp:TextBox ID="TxtPostCode" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtPostCode" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" />
电子邮件：<asp:TextBox ID="TxtEmail" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TxtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" />
传真：<asp:TextBox ID="TxtFax" runat="server" />
验证码：<asp:TextBox ID="TxtVerifyCode" runat="server" /><img src="Admin/verifyImg.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="TxtVerifyCode" ErrorMessage="请输入验证码" />
<asp:Button ID="Save" runat="server" Text="注册" OnClick="Save_Click" />
</form>
</body>
</html>
