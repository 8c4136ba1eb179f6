<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Baidu" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="iframe" runat="server" />
