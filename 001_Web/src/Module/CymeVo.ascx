<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.CymeVo" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table width="<%= width %>">
<% foreach (DataAccess.Model.CymeVo item in _list) { %>
<tr><td><a href="<%= ResolveUrl("~/Customize/GarneTia/CymeVo.aspx?pkId=" + item.ID) %>" target="_blank"><%= userIntercept && item.Title.Length > interceptNums ? item.Title.Substring(0, interceptNums) + "..." : item.Title %></a></td><td><%= item.JoinTime.ToString("yyyy-MM-dd") %></td></tr>
<% } %>
</table>
