<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.contributorArticles" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Image ID="Image1" runat="server" Visible="false" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Image ID="pic" runat="server" ImageUrl='<%# titlePic %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' /> <asp:Label ID="depart" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "department") %>' /> <asp:Label ID="time" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "updateTime") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="click" Visible="false" />
<asp:BoundColumn DataField="intactTitle" Visible="false" />
<asp:BoundColumn DataField="isTop" Visible="false" />
<asp:BoundColumn DataField="updateTime" Visible="false" />
<asp:BoundColumn DataField="useListTitle" Visible="false" />
<asp:BoundColumn DataField="pkId" Visible="false" />
<asp:BoundColumn DataField="subheading" Visible="false" />
<asp:BoundColumn DataField="useSubHeading" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblPage" runat="server" />
<asp:HyperLink ID="more" runat="server" Visible="false" />
