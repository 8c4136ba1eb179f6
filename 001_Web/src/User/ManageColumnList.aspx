<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ManageColumnList" %>
<html>
<head><title>栏目列表</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<select name="menu">
<option value="0">请选择</option>
<% foreach (System.Data.DataRow r in menuList) { %>
<option value="<%= r["pkId"] %>"<%= Convert.ToInt32(r["pkId"]) == selectedIndex ? " selected=\"selected\"" : "" %>><%= Server.HtmlEncode(r["name"].ToString()) %></option>
<% } %>
</select>
<asp:Button ID="Save" runat="server" Text="保 存" OnClick="Save_Click" />
</form>
</body>
</html>
