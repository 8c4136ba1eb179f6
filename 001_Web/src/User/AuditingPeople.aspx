<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.AuditingPeople" %>
<html>
<head><title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="newsHyper" runat="server" Visible="false" NavigateUrl="AuditingNews.aspx" />
<asp:HyperLink ID="reviewHyper" runat="server" Visible="false" NavigateUrl="AuditingReviews.aspx" />
<asp:HyperLink ID="messageHyper" runat="server" Visible="false" NavigateUrl="AuditingMessageBoard.aspx" />
<asp:HyperLink ID="hyLink" runat="server" Visible="false" NavigateUrl="AuditingLink.aspx" />
<asp:HyperLink ID="hyBoard" runat="server" Visible="false" NavigateUrl="AuditingBoard.aspx" />
<asp:HyperLink ID="hyLinkGang" runat="server" Visible="false" NavigateUrl="AuditingLinkGang.aspx" />
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="姓名"><ItemTemplate><asp:HyperLink ID="title" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gradeId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="menuName" HeaderText="栏目" />
<asp:BoundColumn DataField="bigClassId" Visible="false" />
<asp:BoundColumn DataField="menuId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
</form>
</body>
</html>
