<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.searchResult" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="result" runat="server" Visible="false" />
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><img src="<%# titlePic %>" alt="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:HyperLink ID="intactTitle" runat="server" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="click" Visible="false" />
<asp:BoundColumn DataField="Author" Visible="false" />
<asp:BoundColumn DataField="updateTime" DataFormatString="{0:yyyy-MM-dd}" Visible="false" />
<asp:BoundColumn DataField="useSubHeading" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="more" runat="server" Visible="false" />
