<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.menuout" %>
<%@ Register TagPrefix="cs" Namespace="Coalesys.WebMenu" Assembly="Coalesys.WebMenu" %>
<table id="Table1" runat="server">
<tr><td>
<asp:DataList ID="dl" runat="server">
<ItemTemplate><asp:HyperLink ID="aa" runat="server" NavigateUrl='<%# Convert.ToInt32(Eval("pkId")) == -111 ? "~/User/manageMain.aspx" : "" %>' Text='<%# Eval("name") %>' /></ItemTemplate>
</asp:DataList>
<cs:WebMenu ID="MainMenu" runat="server" />
</td></tr>
</table>
