<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.CurrentFlow" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="TotalLabel" runat="server" />
<asp:Label ID="CurrentLabel" runat="server" />
