<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.Module.VisitorsSessions" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="Total" runat="server" />
