<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageLinkGroup" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGroupGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="gradeId" Visible="false" />
<asp:TemplateColumn HeaderText="组名"><ItemTemplate><asp:Label ID="groupName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "groupname") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="显示为下拉框"><ItemTemplate><asp:DropDownList ID="isShowDropDownList" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isShow") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="顺序"><ItemTemplate><asp:TextBox ID="ordering" runat="server" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "ordering") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="优先级"><ItemTemplate><asp:TextBox ID="priority" runat="server" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "priority") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /> <asp:LinkButton ID="editLinkGang" runat="server" CommandName="editLinkGang" Text="链接" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="ok" runat="server" Text="添 加" OnClick="ok_Click" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:Button ID="cancel" runat="server" Text="取 消" OnClick="cancel_Click" />
</form>
</body>
</html>
