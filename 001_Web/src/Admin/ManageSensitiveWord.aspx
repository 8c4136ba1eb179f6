<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ManageSensitiveWord" %>
<html>
<head><title>敏感词管理</title></head>
<body>
<form id="form1" runat="server">
<a href="ManageSensitiveWord.aspx?ac=ls">敏感词列表</a> <a href="ManageSensitiveWord.aspx?ac=add">添加敏感词</a>
<table>
<tr id="ListContainer" runat="server" visible="false"><td>
<table>
<tr><th>敏感词</th><th>级别</th><th>操作</th></tr>
<% foreach (DataAccess.Model.SensitiveWord w in _words) { %>
<tr><td><%= Server.HtmlEncode(w.Word) %></td><td><%= w.Level %></td>
<td><a href="ManageSensitiveWord.aspx?ac=edit&amp;id=<%= w.pkId %>">修改</a> <a href="ManageSensitiveWord.aspx?ac=delete&amp;id=<%= w.pkId %>">删除</a></td></tr>
<% } %>
</table>
</td></tr>
<tr id="AddContainer" runat="server" visible="false"><td>
敏感词：<asp:TextBox ID="AddWord" runat="server" />
级别：<asp:DropDownList ID="AddLevel" runat="server"><asp:ListItem Value="1">记录</asp:ListItem><asp:ListItem Value="2">屏蔽</asp:ListItem><asp:ListItem Value="3">拒绝</asp:ListItem></asp:DropDownList>
<% if (SensitiveWordInstance != null) { %>（原：<%= Server.HtmlEncode(SensitiveWordInstance.Word) %>，级别 <%= SensitiveWordInstance.Level %>）<% } %>
<asp:Button ID="AddSave" runat="server" Text="添加" Visible="false" OnClick="AddSave_Click" />
<asp:Button ID="EditSave" runat="server" Text="保存" Visible="false" OnClick="EditSave_Click" />
</td></tr>
</table>
</form>
</body>
</html>
