<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.login" %>
<script type="text/javascript">var loginServiceUrl = "<%# PathPrefix %>Service/LoginService.asmx/";</script>
<script type="text/javascript" src="<%# PathPrefix %>Module/login.js"></script>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table id="notLoginTable" runat="server">
<tr><td>用户名：<input id="name" type="text" runat="server" /></td></tr>
<tr><td>密码：<input id="password" type="password" runat="server" /></td></tr>
<tr><td><asp:Button ID="log" runat="server" Text="登录" /></td></tr>
</table>
<table id="loginTable" runat="server" style="display:none">
<tr><td>欢迎您，<asp:Label ID="sucess" runat="server" /></td></tr>
<tr><td><asp:HyperLink ID="mangeLink" runat="server" NavigateUrl="~/User/manageInfos.aspx" Target="_blank">信息管理</asp:HyperLink>
<asp:LinkButton ID="quit" runat="server" OnClick="quit_Click" CausesValidation="false">退出</asp:LinkButton></td></tr>
</table>
<asp:Label ID="SignLabel" runat="server" />
