<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.stat" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<script type="text/javascript">function openHomePageReg(url) { window.open(url); }</script>
<table id="ba" runat="server">
<tr><td>
<asp:Label ID="time" runat="server" />
<asp:Label ID="total" runat="server" />
<asp:HyperLink ID="index" runat="server" NavigateUrl='<%# homePage1 %>'>首页</asp:HyperLink>
<asp:HyperLink ID="homePage" runat="server" onclick='<%# url %>'>设为首页</asp:HyperLink>
<asp:HyperLink ID="addd" runat="server" onclick="window.external.AddFavorite(location.href,document.title);">加入收藏</asp:HyperLink>
<asp:HyperLink ID="register" runat="server" onclick='<%# reg %>'>注册</asp:HyperLink>
<asp:HyperLink ID="login" runat="server" NavigateUrl='<%# homePage1 + "User/Login.aspx" %>'>登录</asp:HyperLink>
<asp:Label ID="eedit" runat="server" Visible="false" />
<asp:LinkButton ID="quit" runat="server" Visible="false" OnClick="quit_Click">退出</asp:LinkButton>
<asp:HyperLink ID="Hyperlink1" runat="server" />
</td></tr>
</table>
