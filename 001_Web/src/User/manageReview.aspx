<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageReview" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:DataGrid ID="reviewGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="评论人" />
<asp:BoundColumn DataField="title" HeaderText="标题" />
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="ipAddress" HeaderText="IP" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList><asp:LinkButton ID="saveCheck" runat="server" CommandName="saveCheck" Text="保存" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="content" HeaderText="内容" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" />
<asp:Button ID="save" runat="server" Text="保 存" Enabled="false" OnClick="save_Click" />
</form>
</body>
</html>
