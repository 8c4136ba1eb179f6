<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.AsseStat" %>
<html>
<head><title>审核人发文统计</title></head>
<body>
<form id="form1" runat="server">
开始日期<asp:TextBox ID="txtStartDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="日期格式应为 yyyy-mm-dd" />
结束日期<asp:TextBox ID="txtEndDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="日期格式应为 yyyy-mm-dd" />
审核人<asp:DropDownList ID="dp_ass" runat="server" DataTextField="UserName" DataValueField="UserName" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:Button ID="btn_out" runat="server" Text="导出Excel" OnClick="btn_out_Click" />
<table id="tab_one" runat="server"><tr><td>
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bigClassName" HeaderText="所属栏目" />
<asp:TemplateColumn HeaderText="文章标题"><ItemTemplate><%# GetintactTitle(DataBinder.Eval(Container.DataItem, "intactTitle").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="times" HeaderText="发布时间" />
<asp:BoundColumn DataField="Author" HeaderText="作者" />
<asp:TemplateColumn HeaderText="作者单位"><ItemTemplate><%# GetUnitName(DataBinder.Eval(Container.DataItem, "UnitId").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核通过"><ItemTemplate><%# Getpass(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "pass"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
<asp:Label ID="showPage" runat="server" />
<asp:Label ID="Showmessage" runat="server" />
共<asp:Label ID="unit_count" runat="server" />条
</form>
</body>
</html>
