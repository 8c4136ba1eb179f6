<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.AdminLogin" %>
<script type="text/javascript">var loginServiceUrl = "<%# PathPrefix %>Service/LoginService.asmx/";</script>
<script type="text/javascript" src="<%# PathPrefix %>Module/login.js"></script>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Panel ID="notLoginTable" runat="server">
<asp:Label ID="Label1" runat="server" Text="用户登录" />
用户名：<input id="name" type="text" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入用户名" />
密码：<input id="password" type="password" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" />
验证码：<input id="VerifyCode" type="text" runat="server" /><img src="<%# PathPrefix %>Admin/verifyImg.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="VerifyCode" ErrorMessage="请输入验证码" />
<select id="ManageType" runat="server"><option value="0">用户</option><option value="1">管理员</option></select>
<asp:Button ID="log" runat="server" Text="登录" />
</asp:Panel>
<asp:Panel ID="loginTable" runat="server" style="display:none">
欢迎您，<asp:Label ID="sucess" runat="server" />
<asp:HyperLink ID="mangeLink" runat="server" NavigateUrl="~/User/manageInfos.aspx" Target="_blank">信息管理</asp:HyperLink>
<asp:LinkButton ID="quit" runat="server" OnClick="quit_Click" CausesValidation="false">退出</asp:LinkButton>
</asp:Panel>
<asp:Panel ID="adminLoginTable" runat="server" style="display:none">
欢迎您，管理员<asp:Label ID="AdminSucc" runat="server" />
<asp:HyperLink ID="adminLink" runat="server" NavigateUrl="~/Admin/manageSystem.aspx" Target="_blank">系统管理</asp:HyperLink>
<asp:LinkButton ID="AdminQuit" runat="server" OnClick="AdminQuit_Click" CausesValidation="false">退出</asp:LinkButton>
</asp:Panel>
