<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebResear.WebResearResultPole" %>
<html>
<head><title>调查结果</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="Department" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Department_SelectedIndexChanged">
<asp:ListItem Value="0">全部</asp:ListItem>
<asp:ListItem Value="1">一部</asp:ListItem>
<asp:ListItem Value="2">二部</asp:ListItem>
</asp:DropDownList>
<asp:DataList ID="QuestionList" runat="server">
<ItemTemplate><table><asp:Label ID="show" runat="server" /></table></ItemTemplate>
</asp:DataList>
<asp:Button ID="ViewCake" runat="server" Text="饼图" OnClick="ViewCake_Click" />
</form>
</body>
</html>
