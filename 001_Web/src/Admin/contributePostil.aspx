<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ManageContributePostil" %>
<html>
<head><title>投稿批注管理</title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="adminDataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="title" />
<asp:BoundColumn DataField="content" />
<asp:BoundColumn DataField="isSystem" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" CausesValidation="false">编辑</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="cbDel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="ok" runat="server" Text="删除所选" CausesValidation="false" OnClick="ok_Click" />
<asp:TextBox ID="txtTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" />
<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtContent" ErrorMessage="请输入内容" />
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
</form>
</body>
</html>
