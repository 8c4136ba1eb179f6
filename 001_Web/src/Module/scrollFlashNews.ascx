<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.scrollFlashNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="lblScript" runat="server" />
<asp:HyperLink ID="more" runat="server" Visible="false" />
