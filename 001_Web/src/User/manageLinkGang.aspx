<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageLinkGang" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGangGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="名称" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="优先级"><ItemTemplate><asp:TextBox ID="priority" runat="server" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "priority") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑/删除"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gradeId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="PageLabel" runat="server" />
<asp:Button ID="ok" runat="server" Text="添 加" OnClick="ok_Click" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:Button ID="cancel" runat="server" Text="取 消" OnClick="cancel_Click" />
</form>
</body>
</html>
