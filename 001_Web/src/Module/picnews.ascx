<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.picnews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="newsGrid" runat="server" CssClass='<%# picNewsCss %>'>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "imageName") %><br /><a href='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' title='<%# DataBinder.Eval(Container.DataItem, "about") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "intactTitle") %></a></ItemTemplate>
</asp:DataList>
<asp:HyperLink ID="more" runat="server" Visible="false" />
