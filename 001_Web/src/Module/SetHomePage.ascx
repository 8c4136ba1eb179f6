<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.SetHomePage" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:HyperLink ID="SetHomePageHyperLink" runat="server">设为首页</asp:HyperLink>
