<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.Module.ArticleStatistics" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="Total" runat="server" />
