<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageUsersGroup" %>
<html>
<head><title>用户组管理</title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="groupDataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="groupName" HeaderText="用户组" />
<asp:BoundColumn DataField="explain" HeaderText="说明" />
<asp:TemplateColumn HeaderText="阅读方式"><ItemTemplate><asp:DropDownList ID="readInfoType" runat="server" SelectedValue='<%# Eval("readInfoType").ToString() %>'><asp:ListItem Value="0">按等级</asp:ListItem><asp:ListItem Value="1">按点数</asp:ListItem><asp:ListItem Value="2">按天数</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核权"><ItemTemplate><asp:DropDownList ID="Auditing" runat="server" SelectedValue='<%# Eval("Auditing").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶权"><ItemTemplate><asp:DropDownList ID="topRight" runat="server" SelectedValue='<%# Eval("topRight").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="推荐权"><ItemTemplate><asp:DropDownList ID="recommandRight" runat="server" SelectedValue='<%# Eval("recommandRight").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="允许登录"><ItemTemplate><asp:DropDownList ID="allowLogin" runat="server" SelectedValue='<%# Eval("allowLogin").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn CommandName="edit" Text="修改" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="del" runat="server" CommandName="del" CommandArgument='<%# Eval("groupName") %>' Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="ok" runat="server" Text="保存表格" OnClick="ok_Click" />
用户组 <asp:TextBox ID="groupName" runat="server" />
说明 <asp:TextBox ID="explain" runat="server" />
<asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" OnClick="cancel_Click" />
</form>
</body>
</html>
