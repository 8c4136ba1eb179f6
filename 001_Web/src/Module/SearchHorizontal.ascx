<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.search" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<div class="<%= searchCss %>">
<asp:DropDownList ID="type" runat="server" CssClass='<%# searchCss %>'>
<asp:ListItem Value="0">全部</asp:ListItem>
<asp:ListItem Value="1" Selected="True">标题</asp:ListItem>
<asp:ListItem Value="3">内容</asp:ListItem>
<asp:ListItem Value="2">作者</asp:ListItem>
<asp:ListItem Value="5">来源</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="newsType" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:TextBox ID="content" runat="server" CssClass='<%# searchCss %>' />
<asp:Button ID="Button1" runat="server" Text="搜索" CssClass='<%# searchCss %>' OnClick="Button1_Click" />
<asp:Label ID="SignLabel" runat="server" />
</div>
<script type="text/javascript">
function validSearch(id) {
    var box = document.getElementById(id + "_content");
    return box != null && box.value.replace(/^\s+|\s+$/g, "") != "";
}
</script>
