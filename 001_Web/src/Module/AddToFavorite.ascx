<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.AddToFavorite" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:HyperLink ID="homePage" runat="server">加入收藏</asp:HyperLink>
