<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageResear" %>
<html>
<head><title></title></head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:TextBox ID="title" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="title" ErrorMessage="*" ValidationGroup="title" />
<asp:Button ID="add" runat="server" Text="修改主题" ValidationGroup="title" OnClick="add_Click" />
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="选项" />
<asp:BoundColumn DataField="counter" HeaderText="票数" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="name" ErrorMessage="*" ValidationGroup="name" />
<asp:Button ID="ok" runat="server" Text="添 加" ValidationGroup="name" OnClick="ok_Click" />
</form>
</body>
</html>
