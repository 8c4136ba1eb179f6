<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.department" %>
<html>
<head><title>部门管理</title></head>
<body>
<form id="grade" runat="server">
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false" OnItemCommand="editGrade">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="名称" />
<asp:ButtonColumn CommandName="edit" Text="修改" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton2" runat="server" CommandName="del" CommandArgument='<%# Eval("name") %>' Text="删除" /> <asp:LinkButton ID="btnDepartmentInfoSearch" runat="server" Text="发布情况" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
名称 <asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" />
<asp:Button ID="ok" runat="server" Text="添加" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
