<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.UnitStat" %>
<html>
<head id="Head1" runat="server"><title>单位新闻明细</title>
<script type="text/javascript">
function pick(s, t) { document.getElementById(t).value = s.options[s.selectedIndex].value; }
</script>
</head>
<body>
<form id="form1" runat="server">
开始日期<asp:TextBox ID="txtStartDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="日期格式应为 yyyy-mm-dd" />
结束日期<asp:TextBox ID="txtEndDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="日期格式应为 yyyy-mm-dd" />
单位类别<select id="DLunittype" runat="server" onchange="pick(this, 'txttype')"><option value="全部">全部</option></select>
单位<select id="DLarticlesource" runat="server" onchange="pick(this, 'txtsource')"><option value="0">全部</option></select>
<asp:TextBox ID="txttype" runat="server" />
<asp:TextBox ID="txtsource" runat="server" />
<asp:Button ID="Search_btn" runat="server" Text="查询" OnClick="Search_btn_Click" />
<asp:Button ID="btn_out" runat="server" Text="导出Excel" OnClick="btn_out_Click" />
<table id="table_one" runat="server"><tr><td>
<asp:Label ID="Label1" runat="server" />
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bigClassName" HeaderText="所属栏目" />
<asp:TemplateColumn HeaderText="文章标题"><ItemTemplate><%# GetintactTitle(DataBinder.Eval(Container.DataItem, "intactTitle").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="times" HeaderText="发布时间" />
<asp:BoundColumn DataField="Author" HeaderText="作者" />
<asp:BoundColumn DataField="UserName" HeaderText="审核人" />
<asp:TemplateColumn HeaderText="审核通过"><ItemTemplate><%# Getpass(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "pass"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
<asp:Label ID="showPage" runat="server" />
<asp:Label ID="Showmessage" runat="server" />
通过<asp:Label ID="pass_count" runat="server" />
共<asp:Label ID="news_count" runat="server" />
</form>
</body>
</html>
