<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Set_Close" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<a href="javascript:window.close()">关闭</a>
