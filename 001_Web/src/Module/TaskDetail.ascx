<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.TaskDetail" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table>
<tr><td>课题编号</td><td><%= Server.HtmlEncode(_task.NO) %></td></tr>
<tr><td>课题名称</td><td><%= Server.HtmlEncode(_task.Title) %></td></tr>
<tr><td>申报单位</td><td><%= Server.HtmlEncode(_task.Department) %></td></tr>
<tr><td>项目责任人</td><td><%= Server.HtmlEncode(_task.ResponsiblePersons) %></td></tr>
<tr><td>填报时间</td><td><%= _task.JoinTime.ToString("yyyy-MM-dd") %></td></tr>
<tr><td>最终成果</td><td><asp:CheckBoxList ID="TxtFinalResultsExpected" runat="server" RepeatDirection="Horizontal" Enabled="false">
<asp:ListItem Value="1">专著</asp:ListItem><asp:ListItem Value="2">译著</asp:ListItem><asp:ListItem Value="4">论文集</asp:ListItem><asp:ListItem Value="8">研究报告</asp:ListItem><asp:ListItem Value="16">工具书</asp:ListItem><asp:ListItem Value="32">电脑软件</asp:ListItem><asp:ListItem Value="64">其它</asp:ListItem>
</asp:CheckBoxList></td></tr>
<tr><td>课题设计论证</td><td><%= Server.HtmlEncode(_task.DesignVerificationIssues) %></td></tr>
</table>
