<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.banner" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<%= show %>
