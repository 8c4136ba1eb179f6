<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.MessageBoardDetail" %>
<html>
<head><title>留言</title></head>
<body>
<form id="Form1" runat="server">
<asp:Panel ID="ShowPanel" runat="server">
<table>
<tr><td>留言人</td><td><asp:Label ID="NameLabel" runat="server" /> <asp:Label ID="SexLabel" runat="server" /></td></tr>
<tr id="contact" runat="server"><td>电话</td><td><asp:Label ID="TelLabel" runat="server" /></td></tr>
<tr id="email" runat="server"><td>电子邮件</td><td><asp:Label ID="EmailLabel" runat="server" /></td></tr>
<tr id="homepage" runat="server"><td>主页</td><td><asp:Label ID="HomepageLabel" runat="server" /></td></tr>
<tr><td>标题</td><td><asp:Label ID="TitleLabel" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:Label ID="ContentLabel" runat="server" /></td></tr>
<tr><td>时间</td><td><asp:Label ID="TimeLabel" runat="server" /></td></tr>
</table>
<asp:Panel ID="ReplyPanel" runat="server">
<table>
<tr><td>回复</td><td><asp:Label ID="ReContentLabel" runat="server" /></td></tr>
<tr><td>回复时间</td><td><asp:Label ID="ReTimeLabel" runat="server" /></td></tr>
<tr id="replyuser" runat="server"><td>回复人</td><td><asp:Label ID="ReUserLabel" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="IpPanel" runat="server">IP：<asp:Label ID="IpLabel" runat="server" /></asp:Panel>
<asp:HyperLink ID="BeforeHyperLink" runat="server" Text="上一条" />
<asp:HyperLink ID="AfterHyperLink" runat="server" Text="下一条" />
</asp:Panel>
<asp:Panel ID="AddPanel" runat="server">
<asp:TextBox ID="ReContentTextBox" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ReContentTextBox" ErrorMessage="请填写回复" />
</asp:Panel>
<asp:Button ID="AddButton" runat="server" Text="提交" OnClick="AddButton_Click" />
<asp:Button ID="ReplyButton" runat="server" OnClick="ReplyButton_Click" />
</form>
</body>
</html>
