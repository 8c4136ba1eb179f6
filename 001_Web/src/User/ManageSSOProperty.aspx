<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ManageSSOProperty" %>
<html>
<head><title>基础平台服务设置</title></head>
<body>
<form id="system" runat="server">
<table>
<tr><td>平台类型</td><td><asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">基础平台</asp:ListItem><asp:ListItem Value="1">通行证</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>服务器地址</td><td><asp:TextBox ID="ServerTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ServerTextBox" ErrorMessage="请输入服务器地址" /></td></tr>
<tr><td>服务地址</td><td><asp:TextBox ID="txtServiceUrl" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtServiceUrl" ErrorMessage="请输入服务地址" /></td></tr>
<tr><td>由平台控制登录</td><td><asp:RadioButtonList ID="control" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>同步时间</td><td><asp:TextBox ID="syntime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="syntime" ErrorMessage="请输入同步时间" /></td></tr>
<tr><td>系统编号</td><td><asp:TextBox ID="txtSysId" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSysId" ErrorMessage="请输入系统编号" /></td></tr>
<tr><td>应用编号</td><td><asp:TextBox ID="txtAppId" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtAppId" ErrorMessage="请输入应用编号" /></td></tr>
<tr><td>应用密码</td><td><asp:TextBox ID="txtAppPwd" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtAppPwd" ErrorMessage="请输入应用密码" /></td></tr>
</table>
<asp:Button ID="editSystem" runat="server" Text="保存" OnClick="editSystem_Click" />
<asp:Button ID="reset" runat="server" Text="重置" CausesValidation="false" OnClick="reset_Click" />
</form>
</body>
</html>
