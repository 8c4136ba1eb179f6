<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Set_Print" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<a href="javascript:window.print()">打印</a>
