<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebResear.ViewWebResearDetail" %>
<html>
<head><title>详细内容</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="AnswerList" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="userName" HeaderText="帐户" />
<asp:BoundField DataField="Message" HeaderText="内容" />
<asp:BoundField DataField="date" HeaderText="时间" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
