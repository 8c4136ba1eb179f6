<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.menuPreview" %>
<%@ Register TagPrefix="cs" Namespace="Coalesys.WebMenu" Assembly="Coalesys.WebMenu" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:TextBox ID="MenuProperty" runat="server" Visible="false" />
<table id="ba" runat="server">
<tr><td>
<asp:DataList ID="dl" runat="server">
<ItemTemplate><asp:HyperLink ID="aa" runat="server" NavigateUrl='<%# Eval("address") %>' Text='<%# Eval("name") %>' /></ItemTemplate>
</asp:DataList>
<cs:WebMenu ID="MainMenu" runat="server" />
</td></tr>
</table>
