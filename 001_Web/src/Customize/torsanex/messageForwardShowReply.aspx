<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.messageForwardShowReply" %>
<html>
<head><title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="IsReply" runat="server" Text="全部" /> <asp:HyperLink ID="NoReply" runat="server" Text="未回复" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="author" HeaderText="留言人" />
<asp:BoundColumn DataField="reContent" HeaderText="已回复" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "checked") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="私密"><ItemTemplate><asp:DropDownList ID="isSecrecy" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isSecrecy") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="回复"><ItemTemplate><asp:LinkButton ID="reply" runat="server" CommandName="reply" Text="回复" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
