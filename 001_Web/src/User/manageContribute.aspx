<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageContribute" %>
<html>
<head><title>投稿管理</title>
<script type="text/javascript">
function openWin(pkId) { window.open("auditContribute.aspx?pkId=" + pkId, "audit"); }
function openViewWin(pkId) { window.open("ShwContribute.aspx?pkId=" + pkId, "view"); }
function openCheckAllWin(bigClassId, menuId) { window.open("auditMore.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId, "auditMore"); }
</script>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:DropDownList ID="StateDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="StateDropDownList_SelectedIndexChanged" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="newsGrid_ItemCommand">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="栏目"><ItemTemplate><asp:Label ID="lbBCName" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:DropDownList ID="state" runat="server" Visible="false" /><asp:Label ID="LabelState" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" />
<asp:LinkButton ID="audit" runat="server" CommandName="audit" Text="审核" />
<asp:LinkButton ID="contribute" runat="server" CommandName="contribute" Text="投稿" />
<asp:LinkButton ID="view" runat="server" CommandName="view" Text="查看" />
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="state" HeaderText="状态值" />
<asp:BoundColumn DataField="bigClassId" HeaderText="栏目号" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
<asp:Button ID="ok" runat="server" Text="新增" OnClick="ok_Click" />
<asp:Button ID="AuditMore" runat="server" Text="批量审核" />
</form>
</body>
</html>
