<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageSearchHorizontal" %>
<html>
<head><title>栏目设置</title></head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<table>
<tr id="trEdit" runat="server"><td>
<iframe src="managesearchSelectBigClass.aspx?bigClassId=<%= bigClassId %>&menuId=<%= menuId %>&canEdit=<%= canEdit %>" width="600" height="400" frameborder="0"></iframe>
</td></tr>
</table>
</form>
</body>
</html>
