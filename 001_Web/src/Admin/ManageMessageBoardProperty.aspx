<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ManageMessageBoardProperty" %>
<html>
<head><title>留言本公用属性</title></head>
<body>
<form id="system" runat="server">
<table>
<tr><td>允许匿名留言</td><td><asp:RadioButtonList ID="IsAllowAnonymityAppear" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>允许匿名悄悄话</td><td><asp:RadioButtonList ID="IsAllowAnonymityAppearSecrecy" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>注册用户留言需审核</td><td><asp:RadioButtonList ID="IsRegisterAuditing" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>匿名留言需审核</td><td><asp:RadioButtonList ID="IsAnonymityAuditing" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>显示留言者IP</td><td><asp:RadioButtonList ID="IsShowIp" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>暂停使用留言本</td><td><asp:RadioButtonList ID="SuspendUseMessageBoard" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>显示回复标记</td><td><asp:RadioButtonList ID="IsShowRespondFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>详细列表宽度</td><td><asp:TextBox ID="ListWidthTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ListWidthTextBox" ErrorMessage="请输入列表宽度" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="ListWidthTextBox" Type="Integer" MinimumValue="1" MaximumValue="2000" ErrorMessage="列表宽度应为1到2000的整数" /></td></tr>
</table>
<asp:Button ID="editSystem" runat="server" Text="保存" OnClick="editSystem_Click" />
<asp:Button ID="reset" runat="server" Text="重置" CausesValidation="false" OnClick="reset_Click" />
</form>
</body>
</html>
