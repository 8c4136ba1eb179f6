<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.retake" %>
<html>
<head><title>取回密码</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="取回密码" />
<asp:Panel ID="userPanel" runat="server">
用户名：<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入用户名" />
<asp:Label ID="errorName" runat="server" Visible="false" Text="此用户不存在！" />
</asp:Panel>
<asp:Panel ID="questionPanel" runat="server" Visible="false">
用户名：<asp:Label ID="userLabel" runat="server" />
密码提示问题：<asp:Label ID="question" runat="server" />
答案：<asp:TextBox ID="answer" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="answer" ErrorMessage="请输入答案" />
<asp:Label ID="error" runat="server" Visible="false" Text="答案错误！" />
</asp:Panel>
<asp:Panel ID="resultPanel" runat="server" Visible="false">
<asp:Label ID="result" runat="server" Text="密码已发送到您的电子邮箱：" /><asp:Label ID="email" runat="server" />
<asp:Label ID="key" runat="server" />
</asp:Panel>
<asp:Button ID="back" runat="server" Text="上一步" Enabled="false" CausesValidation="false" OnClick="back_Click" />
<asp:Button ID="next" runat="server" Text="下一步" OnClick="next_Click" />
</form>
</body>
</html>
