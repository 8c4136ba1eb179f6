<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.auditMore" %>
<html>
<head><title>批量审核</title>
<script type="text/javascript">
function openWin(pkId) { window.open("auditContribute.aspx?pkId=" + pkId, "audit"); }
</script>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="栏目"><ItemTemplate><asp:Label ID="lbBCName" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:DropDownList ID="state" runat="server" Visible="false" /><asp:Label ID="LabelState" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton ID="audit" runat="server" Text="审核" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="author" HeaderText="作者" />
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="state" HeaderText="状态值" />
<asp:BoundColumn DataField="bigClassId" HeaderText="栏目号" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
审核<asp:RadioButtonList ID="StateRadioButtonList" runat="server" RepeatDirection="Horizontal" />
专题<asp:DropDownList ID="special1" runat="server" DataTextField="name" DataValueField="pkId" />
级别<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
访问<asp:DropDownList ID="gate" runat="server">
<asp:ListItem Value="0">内外网</asp:ListItem>
<asp:ListItem Value="1">外网</asp:ListItem>
<asp:ListItem Value="2">内网</asp:ListItem>
</asp:DropDownList>
部门<asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" />
版式<asp:DropDownList ID="itemType" runat="server" DataTextField="name" DataValueField="pkId" />
推荐<asp:DropDownList ID="Setrecommand" runat="server" />
置顶<asp:DropDownList ID="SetTop" runat="server" />
批注<asp:DropDownList ID="ddlContributePostil" runat="server" DataTextField="title" DataValueField="content" onchange="document.getElementById('RemarkTextBox').value = this.value;" />
<asp:TextBox ID="RemarkTextBox" runat="server" TextMode="MultiLine" />
<asp:Button ID="save" runat="server" Text="审核" OnClick="save_Click" />
</form>
</body>
</html>
