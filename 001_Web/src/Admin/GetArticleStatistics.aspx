<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.GetArticleStatistics" %>
<html>
<head><title>关联栏目</title></head>
<body>
<form id="myform" runat="server">
<asp:ListBox ID="d_b1" runat="server" />
<asp:ListBox ID="d_b2" runat="server" />
<input type="hidden" id="d_name" runat="server" />
<input type="hidden" id="d_value" runat="server" />
<input type="submit" value="确定" />
</form>
</body>
</html>
