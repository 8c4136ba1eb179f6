<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.resear" %>
<html>
<head><title>调查结果</title></head>
<body>
<form id="research" runat="server">
<asp:Label ID="wideName" runat="server" />
<asp:Label ID="title" runat="server" />
<asp:DataList ID="dl" runat="server">
<ItemTemplate>
<asp:Label ID="ti" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' />
<asp:Label ID="name" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' />
<asp:Label ID="info" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "counter") %>' />
</ItemTemplate>
</asp:DataList>
<asp:Label ID="all" runat="server" />
</form>
</body>
</html>
