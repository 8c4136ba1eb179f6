<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.CurrentDate" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="CurrentDateLabel" runat="server" />
