<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.WebResearResultPole" %>
<html>
<head><title>调查结果</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="QuestionList" runat="server">
<ItemTemplate><table><asp:Label ID="show" runat="server" /></table></ItemTemplate>
</asp:DataList>
<asp:Button ID="ViewCake" runat="server" Text="饼图" OnClick="ViewCake_Click" />
</form>
</body>
</html>
