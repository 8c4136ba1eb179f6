<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.shareNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false" CssClass='<%# shareNewsCss %>'>
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Image ID="pic" runat="server" ImageUrl='<%# titlePic %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" Target="_blank" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") + "&template=sharenews" %>' /> <asp:Label ID="time" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "updateTime") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="click" Visible="false" />
<asp:BoundColumn DataField="isTop" Visible="false" />
<asp:BoundColumn DataField="updateTime" Visible="false" />
<asp:BoundColumn DataField="useSubHeading" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="more" runat="server" Visible="false" />
<asp:Image ID="Image1" runat="server" Visible="false" />
