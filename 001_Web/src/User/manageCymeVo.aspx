<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageCymeVo" %>
<html>
<head><title>文件下发</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<table>
<tr id="ListButtonContainer" runat="server" visible="false"><td>
<a href="manageCymeVo.aspx?ac=add&bigClassID=<%= BigClassID %>&menuID=<%= MenuID %>">下发文件</a>
</td></tr>
<tr id="ListContainer" runat="server" visible="false"><td>
<table>
<tr><th>标题</th><th>文件</th><th>时间</th><th>状态</th><th>操作</th></tr>
<% if (list != null) foreach (DataAccess.Model.CymeVo c in list) { string q = "&id=" + c.ID + "&bigClassID=" + BigClassID + "&menuID=" + MenuID + "&currentPageIndex=" + PageIndex; %>
<tr><td><%= Server.HtmlEncode(c.Title) %></td><td><%= Server.HtmlEncode(c.FileName + "." + c.FileExtension) %></td><td><%= c.JoinTime.ToString("yyyy-MM-dd HH:mm") %></td>
<td><%= c.IsOver == DataAccess.Model.CymeVoIsOver.Over ? "已结束" : "进行中" %></td>
<td><a href="manageCymeVo.aspx?ac=stat<%= q %>">统计</a>
<a href="manageCymeVo.aspx?ac=<%= c.IsOver == DataAccess.Model.CymeVoIsOver.Over ? "unover" : "over" %><%= q %>"><%= c.IsOver == DataAccess.Model.CymeVoIsOver.Over ? "重新开始" : "设为结束" %></a>
<a href="manageCymeVo.aspx?ac=download<%= q %>">下载附件</a>
<a href="manageCymeVo.aspx?ac=delete<%= q %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
<% } %>
</table>
<asp:Label ID="showPage" runat="server" />
</td></tr>
<tr id="AddContainer" runat="server" visible="false"><td>
标题<asp:TextBox ID="AddTitle" runat="server" />
文件<asp:FileUpload ID="AddFile" runat="server" />
说明<asp:TextBox ID="AddMemo" runat="server" TextMode="MultiLine" />
<asp:GridView ID="userNameList" runat="server" />
<asp:CheckBox ID="ReloadUsers" runat="server" Text="重新导入用户名单" />
<asp:FileUpload ID="AddUserNames" runat="server" />
<asp:Button ID="AddSave" runat="server" Text="下 发" OnClick="AddSave_Click" />
</td></tr>
<tr id="StatisticsContainer" runat="server" visible="false"><td>
<% if (detail != null) { %>
<%= Server.HtmlEncode(detail.Title) %>
<a href="manageCymeVo.aspx?ac=stat&orderby=issubmit&id=<%= detail.ID %>&bigClassID=<%= BigClassID %>&menuID=<%= MenuID %>">按提交排序</a>
<table>
<tr><th>用户名</th><th>学校</th><th>地区</th><th>已提交</th><th>提交时间</th></tr>
<% foreach (DataAccess.Model.CymeVoUsers u in detail.Users) { %>
<tr><td><%= Server.HtmlEncode(u.UserName) %></td><td><%= Server.HtmlEncode(u.SchoolName) %></td><td><%= Server.HtmlEncode(u.Region) %></td>
<td><%= u.IsSubmit ? "是" : "否" %></td><td><%= u.IsSubmit ? u.SubmitTime.ToString("yyyy-MM-dd HH:mm") : "" %></td></tr>
<% } %>
</table>
<% } %>
</td></tr>
</table>
</form>
</body>
</html>
