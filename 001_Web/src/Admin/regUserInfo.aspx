<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.regUserInfo" %>
<html>
<head><title>用户注册设置</title>
<script type="text/javascript">function ShowDialog(pkId,name){window.open('accredit.aspx?pkId='+pkId+'&name='+encodeURIComponent(name));}</script>
</head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>注册协议</td><td><asp:TextBox ID="regProtocol" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>禁止登录说明</td><td><asp:TextBox ID="forbidLoginExplain" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>允许注册</td><td><asp:DropDownList ID="allowReg" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>允许登录</td><td><asp:DropDownList ID="allowLogin" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>新用户权限</td><td><asp:Button ID="accredit" runat="server" Text="设置权限" /></td></tr>
<tr><td>注册需审核</td><td><asp:DropDownList ID="examine" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>阅读信息方式</td><td><asp:DropDownList ID="readInfoType" runat="server"><asp:ListItem Value="0">按等级</asp:ListItem><asp:ListItem Value="1">按点数</asp:ListItem><asp:ListItem Value="2">按天数</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>赠送点数</td><td><asp:TextBox ID="point" runat="server" /></td></tr>
<tr><td>赠送天数</td><td><asp:TextBox ID="days" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
</form>
</body>
</html>
