<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Customize.torsanex.PicNews2" %>
<html>
<head><title>图片新闻</title></head>
<body>
<form id="form1" runat="server">
<% if (table != null) { foreach (System.Data.DataRow row in table.Rows) { %>
<a href="../../newsInfo.aspx?pkId=<%= row["pkId"] %>" target="_blank"><img src="../../images/<%= webBase.Config.uploadUploadFiles %><%= row["imageName"] %>" width="<%= row["width"] %>" height="<%= row["height"] %>" border="0" alt="" /><br /><%= Server.HtmlEncode(row["intactTitle"].ToString()) %></a>
<% } } %>
</form>
</body>
</html>
