<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.eduStat" %>
<html>
<head><title>单位新闻统计</title>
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
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="Search_Click" />
<asp:Button ID="btn_one" runat="server" Text="导出Excel" OnClick="btn_one_Click" />
<table id="tab_one" runat="server"><tr><td>
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="单位名称"><ItemTemplate><%# GetUnitName(DataBinder.Eval(Container.DataItem, "UnitId").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="articlenum" HeaderText="文章数量" />
<asp:BoundColumn DataField="medianum" HeaderText="视频数量" />
<asp:BoundColumn DataField="num" HeaderText="总数" />
<asp:BoundColumn DataField="score" HeaderText="总分" />
</Columns>
</asp:DataGrid>
</td></tr></table>
<asp:Label ID="Showmessage" runat="server" />
单位数<asp:Label ID="unit_count" runat="server" />
文章数<asp:Label ID="news_count" runat="server" />
通过数<asp:Label ID="passed_count" runat="server" />
总数<asp:Label ID="all_count" runat="server" />
</form>
</body>
</html>
