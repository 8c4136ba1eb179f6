<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.download" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="dlContent" runat="server" CssClass='<%# newsCss %>'>
<ItemTemplate><asp:Image ID="pic" runat="server" ImageUrl='<%# titlePic %>' Visible='<%# titlePic != "" %>' /><a href='<%# PathPrefix + "downloadFile.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "FileName") %></a></ItemTemplate>
</asp:DataList>
<asp:HyperLink ID="more" runat="server" Visible="false" Text="更多" />
<asp:Image ID="Image1" runat="server" Visible="false" />
