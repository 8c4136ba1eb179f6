<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.managerLibrariesTemplate" %>
<html>
<head><title>库模板管理</title></head>
<body>
<form id="manage" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:DataGrid ID="pageGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="editt" runat="server" CommandName="edit">编辑</asp:LinkButton>
<asp:LinkButton ID="dell" runat="server" CommandName="del1" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="copy" runat="server" CommandName="copy1">复制</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="isSystem" />
<asp:BoundColumn DataField="adminId" />
</Columns>
</asp:DataGrid>
<input type="button" id="Button1" value="添加库模板" runat="server" onserverclick="Button1_ServerClick" />
</form>
</body>
</html>
