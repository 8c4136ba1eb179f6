<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.managerPageLayoutTemplate" %>
<html>
<head><title>网页模板管理</title>
<script type="text/javascript">function preview(id){window.open('../Module.previewEffect.aspx?layoutTemplateId='+id);}</script>
</head>
<body>
<form id="manage" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:Label ID="title" runat="server" />
<asp:TextBox ID="txtKey" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
<asp:DataGrid ID="pageGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="editt" runat="server" CommandName="edit">编辑</asp:LinkButton>
<asp:LinkButton ID="dell" runat="server" CommandName="del1" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="deff" runat="server" CommandName="def1" />
<asp:LinkButton ID="copy" runat="server" CommandName="copy1">复制</asp:LinkButton>
<asp:LinkButton ID="preview" runat="server">预览</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="isSystem" />
<asp:BoundColumn DataField="adminId" />
</Columns>
</asp:DataGrid>
<input type="button" id="Button1" value="添加模板" runat="server" onserverclick="Button1_ServerClick" />
</form>
</body>
</html>
