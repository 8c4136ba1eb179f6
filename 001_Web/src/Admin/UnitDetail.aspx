<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.UnitDetail" %>
<html>
<head><title>单位</title></head>
<body>
<form id="form1" runat="server">
<table id="tab_one" runat="server"><tr><td>
<asp:Label ID="Label2" runat="server" />
<asp:DataGrid ID="grid1" runat="server" AutoGenerateColumns="false" OnItemCommand="editUnit">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="单位" />
<asp:ButtonColumn CommandName="edit" Text="修改" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="del" runat="server" CommandName="del" CommandArgument='<%# Eval("name") %>' Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" Text="单位" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" />
<asp:Button ID="ok" runat="server" Text="添加" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</td></tr></table>
</form>
</body>
</html>
