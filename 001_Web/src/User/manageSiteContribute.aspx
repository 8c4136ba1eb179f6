<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageSiteContribute" %>
<html>
<head><title>子站投稿</title>
<script type="text/javascript">
function openWin(pkId) { window.open("auditSiteContribute.aspx?pkId=" + pkId, "audit"); }
function openViewWin(pkId) { window.open("viewSiteAuditRemark.aspx?pkId=" + pkId, "view"); }
</script>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:Label ID="lbNav" runat="server" />
<asp:DropDownList ID="StateDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="StateDropDownList_SelectedIndexChanged">
<asp:ListItem Value="0">未审核</asp:ListItem>
<asp:ListItem Value="1">审核通过</asp:ListItem>
<asp:ListItem Value="2">审核未通过</asp:ListItem>
</asp:DropDownList>
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="newsGrid_ItemCommand">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="栏目"><ItemTemplate><asp:Label ID="lbBCName" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="LabelState" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" />
<asp:LinkButton ID="audit" runat="server" CommandName="audit" Text="审核" />
<asp:LinkButton ID="view" runat="server" CommandName="view" Text="查看批注" />
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="userName" HeaderText="子站" />
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="state" HeaderText="状态值" />
<asp:BoundColumn DataField="bigClassId" HeaderText="栏目号" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
</form>
</body>
</html>
