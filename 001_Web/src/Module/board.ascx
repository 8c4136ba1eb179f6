<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.board" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="aaa" runat="server" />
