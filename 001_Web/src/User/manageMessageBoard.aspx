<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageMessageBoard" %>
<html>
<head><title></title>
<script type="text/javascript">
function MoveSave(templateId, menuId) { window.open('MoveSave.aspx?templateID=' + templateId + '&menuID=' + menuId, 'move', 'width=400,height=200'); }
function openWin(newsId) { window.open('manageReview.aspx?newsId=' + newsId); }
</script>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="author" HeaderText="留言人" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "checked") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="私密"><ItemTemplate><asp:DropDownList ID="isSecrecy" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isSecrecy") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="reContent" HeaderText="回复" />
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /> <asp:LinkButton ID="forward" runat="server" CommandName="forward" Text="转发" Visible='<%# IsForward %>' /><asp:Label ID="ContentLabel" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "reContent") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除/移动"><ItemTemplate><asp:CheckBox ID="del" runat="server" /><asp:CheckBox ID="mov" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gradeId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="ok" runat="server" Text="添 加" OnClick="ok_Click" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:Button ID="cancel" runat="server" Text="取 消" />
<asp:Button ID="btnMove" runat="server" Text="移 动" />
<asp:HiddenField ID="MoveTargetBigClassID" runat="server" />
<asp:HiddenField ID="MoveTargetMenuID" runat="server" />
<asp:Button ID="MoveSaveButton" runat="server" Text="移动保存" OnClick="MoveSaveButton_Click" style="display:none" />
</form>
</body>
</html>
