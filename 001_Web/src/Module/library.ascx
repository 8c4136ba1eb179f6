<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.library" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<%= show %>
