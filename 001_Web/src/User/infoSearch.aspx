<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.infoSearch" %>
<html>
<head id="Head1" runat="server"><title>信息查询</title>
<script type="text/javascript">
function openWin(pkId) { window.open("manageReview.aspx?newsId=" + pkId, "review"); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="查询" />
<asp:TextBox ID="SearchStrTextBox" runat="server" />
<asp:DropDownList ID="SearchTypeSelectBox" runat="server">
<asp:ListItem Value="">请选择</asp:ListItem>
<asp:ListItem Value="n.intactTitle">标题</asp:ListItem>
<asp:ListItem Value="n.content">内容</asp:ListItem>
<asp:ListItem Value="n.Author">作者</asp:ListItem>
<asp:ListItem Value="n.CopyFrom">来源</asp:ListItem>
</asp:DropDownList>
<asp:CheckBox ID="FuzzySearchCheckBox" runat="server" Text="模糊查询" />
<asp:Button ID="Search" runat="server" Text="查询" OnClick="Search_Click" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' NavigateUrl='<%# "../newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:DropDownList ID="pass" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "passed").ToString() %>'><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="置顶"><ItemTemplate><asp:DropDownList ID="isTop" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isTop").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="推荐"><ItemTemplate><asp:DropDownList ID="isRecommand" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isRecommand").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><asp:DropDownList ID="gradeDrop" runat="server" DataSource='<%# dv %>' DataTextField="name" DataValueField="pkId" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="访问"><ItemTemplate><asp:DropDownList ID="gate" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate").ToString() %>'><asp:ListItem Value="0">内外网</asp:ListItem><asp:ListItem Value="1">外网</asp:ListItem><asp:ListItem Value="2">内网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:CheckBox ID="del" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" />
<asp:LinkButton ID="review" runat="server" CommandName="review" Text="评论" />
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="gradeId" HeaderText="级别号" />
<asp:BoundColumn DataField="useListTitle" HeaderText="列表标题" />
<asp:BoundColumn DataField="listTitle" HeaderText="列表标题内容" />
<asp:BoundColumn DataField="code" HeaderText="类型" />
<asp:BoundColumn DataField="bigClassId" HeaderText="栏目号" />
<asp:BoundColumn DataField="MenuId" HeaderText="菜单号" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
</form>
</body>
</html>
