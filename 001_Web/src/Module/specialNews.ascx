<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.specialNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Image ID="pic" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:HyperLink ID="title" runat="server" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="click" Visible="false" />
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Label ID="depart" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "department") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Label ID="time" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "updateTime") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="useSubHeading" Visible="false" />
<asp:BoundColumn DataField="isTop" Visible="false" />
<asp:BoundColumn DataField="updateTime" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="more" runat="server" Visible="false" />
