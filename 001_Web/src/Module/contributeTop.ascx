<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.contributeTop" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:GridView ID="viewContributeTop" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateField><ItemTemplate><asp:HyperLink ID="linkUnit" runat="server" NavigateUrl='<%# Eval("unitId") %>' Text='<%# Eval("unitName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="contributeCount" />
<asp:BoundField DataField="adoptCount" />
</Columns>
</asp:GridView>
<asp:HyperLink ID="more" runat="server" Visible="false" />
