<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.Module.LatestImageNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Repeater ID="newsRepeater" runat="server"><ItemTemplate><a href='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>'><%# DataBinder.Eval(Container.DataItem, "intactTitle") %></a> </ItemTemplate></asp:Repeater>
