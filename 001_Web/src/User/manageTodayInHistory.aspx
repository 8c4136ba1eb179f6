<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ManageTodayInHistory" %>
<html>
<head><title></title>
<script type="text/javascript">
function MoveSave(templateId, menuId) { window.open('MoveSave.aspx?templateID=' + templateId + '&menuID=' + menuId, 'move', 'width=400,height=200'); }
function openWin(newsId) { window.open('manageReview.aspx?newsId=' + newsId); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Target="_blank" Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' NavigateUrl='<%# "../newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="推荐"><ItemTemplate><asp:DropDownList ID="isRecommand" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isRecommand") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="评论"><ItemTemplate><asp:LinkButton ID="review" runat="server" CommandName="review" Text="评论" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gradeId" Visible="false" />
<asp:BoundColumn DataField="useListTitle" Visible="false" />
<asp:BoundColumn DataField="listTitle" Visible="false" />
<asp:BoundColumn DataField="isDuplicated" Visible="false" />
<asp:BoundColumn DataField="duplicateFrom" Visible="false" />
<asp:BoundColumn DataField="duplicatedPkId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="ok" runat="server" Text="添 加" OnClick="ok_Click" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:Button ID="cancel" runat="server" Text="取 消" />
</form>
</body>
</html>
