<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageAd" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:Label ID="welcome" runat="server" />
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:Panel ID="Panel1" runat="server" />
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="title" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:HyperLink ID="type" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "type") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑/删除"><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="edit" Text="编辑" /><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gradeId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="ok" runat="server" Text="添 加" OnClick="ok_Click" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:Button ID="cancel" runat="server" Text="取 消" />
</form>
</body>
</html>
