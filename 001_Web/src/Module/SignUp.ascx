<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.SignUp" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:GridView ID="gvSignUp" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:BoundField DataField="ShowName" />
<asp:TemplateField><ItemTemplate></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ShowComments" />
</Columns>
</asp:GridView>
<asp:Button ID="btnSignUp" runat="server" Text="提交" ValidationGroup="SignUp" OnClick="btnSignUp_Click" />
