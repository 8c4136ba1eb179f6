<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.UserInfoSearch" %>
<html>
<head><title>信息发布情况</title></head>
<body>
<form id="form1" runat="server">
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="开始日期格式为 2008-1-1" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="结束日期格式为 2008-1-1" />
<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lbInfo" runat="server" />
<asp:GridView ID="gvNews" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="intactTitle" HeaderText="标题" />
<asp:BoundField DataField="Author" HeaderText="作者" />
<asp:BoundField DataField="updateTime" HeaderText="发布时间" />
<asp:BoundField DataField="passed" HeaderText="审核" />
</Columns>
</asp:GridView>
<asp:Label ID="ShowPage" runat="server" />
</form>
</body>
</html>
