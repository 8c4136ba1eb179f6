<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageRegService" %>
<html>
<head><title>注册服务列表管理</title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="adminDataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="serviceId" />
<asp:BoundColumn DataField="regServiceCode" />
<asp:BoundColumn DataField="regTime" />
<asp:TemplateColumn><ItemTemplate><asp:DropDownList ID="isAllowService" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isAllowService").ToString() %>'><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="2">禁止</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="assign" runat="server" CausesValidation="false">分配栏目</asp:LinkButton>
<asp:LinkButton ID="del" runat="server" CommandName="del" CausesValidation="false" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "regServiceCode") %>'>删除</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="ok" runat="server" Text="保存" CausesValidation="false" OnClick="ok_Click" />
<asp:TextBox ID="txtRegServiceCode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtRegServiceCode" ErrorMessage="请输入服务注册码" />
<asp:DropDownList ID="ddlServiceList" runat="server" DataTextField="ServiceName" DataValueField="ServiceId" />
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
</form>
</body>
</html>
