<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.correlation" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="xian" runat="server" Text="相关文章：" />
<asp:DataGrid ID="aboutInfo" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><a href='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>'><%# DataBinder.Eval(Container.DataItem, "intactTitle") %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="noAboutInfo" runat="server" Text="没有相关文章" />
