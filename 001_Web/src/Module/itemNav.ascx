<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.itemNav" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:Label ID="nav" runat="server" Visible="false" />
