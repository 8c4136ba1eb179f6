<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.AuditingMessageBoard" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:HyperLink ID="newsHyper" runat="server" Visible="false" NavigateUrl="AuditingNews.aspx" />
<asp:HyperLink ID="reviewHyper" runat="server" Visible="false" NavigateUrl="AuditingReviews.aspx" />
<asp:HyperLink ID="hyLink" runat="server" Visible="false" NavigateUrl="AuditingLink.aspx" />
<asp:HyperLink ID="hyPeople" runat="server" Visible="false" NavigateUrl="AuditingPeople.aspx" />
<asp:HyperLink ID="hyBoard" runat="server" Visible="false" NavigateUrl="AuditingBoard.aspx" />
<asp:HyperLink ID="hyLinkGang" runat="server" Visible="false" NavigateUrl="AuditingLinkGang.aspx" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' /><asp:Label ID="IsAskAnswer" runat="server" Visible="false" /><asp:Label ID="content" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "content") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="author" HeaderText="留言人" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "checked") %>'><asp:ListItem Value="0">未审</asp:ListItem><asp:ListItem Value="1">已审</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="私密"><ItemTemplate><asp:DropDownList ID="isSecrecy" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isSecrecy") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="回复"><ItemTemplate><asp:Label ID="ContentLabel" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "reContent") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop") %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gradeId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网关"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate") %>'><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" /> <asp:LinkButton ID="forward" runat="server" CommandName="forward" Text="转发" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="menuName" HeaderText="栏目" />
<asp:BoundColumn DataField="MenuId" Visible="false" />
<asp:BoundColumn DataField="bigClassId" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="save" runat="server" Text="保 存" OnClick="save_Click" />
<asp:HiddenField ID="MoveTargetBigClassID" runat="server" />
<asp:HiddenField ID="MoveTargetMenuID" runat="server" />
<asp:HiddenField ID="MoveObjectId" runat="server" />
<asp:Button ID="MoveSaveButton" runat="server" OnClick="MoveSaveButton_Click" style="display:none" />
</form>
</body>
</html>
