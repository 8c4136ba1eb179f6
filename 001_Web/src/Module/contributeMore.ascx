<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.contributeMore" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:GridView ID="gvStatResult" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateField><ItemTemplate><asp:HyperLink ID="linkUnit" runat="server" NavigateUrl='<%# Eval("unitId") %>' Text='<%# Eval("unitName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="contributeCount" />
<asp:BoundField DataField="adoptCount" />
</Columns>
</asp:GridView>
<asp:Label ID="lblPage" runat="server" />
