<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.nav" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:HyperLink ID="image" runat="server" />
<asp:HyperLink ID="title" runat="server" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Image ID="pic" runat="server" ImageUrl='<%# titlePic %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:HyperLink ID="newsTitle" runat="server" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="click" Visible="false" />
<asp:BoundColumn DataField="isTop" Visible="false" />
<asp:BoundColumn DataField="updateTime" Visible="false" />
</Columns>
</asp:DataGrid>
