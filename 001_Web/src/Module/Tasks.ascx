<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Tasks" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table width="<%= width %>">
<% foreach (DataAccess.Model.Task.Tasks task in tasks) { %>
<tr><td><a href="<%= PathPrefix %>newsInfo.aspx?pkId=<%= task.ID %>&template=tasks" target="_blank"><%= userIntercept && task.Title.Length > interceptNums ? task.Title.Substring(0, interceptNums) + "..." : task.Title %></a></td><td><%= task.Department %></td></tr>
<% } %>
</table>
