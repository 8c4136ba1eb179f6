<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.ad" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="scriptcode" runat="server" />
