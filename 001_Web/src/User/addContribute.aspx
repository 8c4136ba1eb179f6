<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addContribute" %>
<html>
<head><title>投稿</title></head>
<body>
<form id="addNews" runat="server">
投稿栏目<asp:DropDownList ID="contributeClass" runat="server" DataTextField="name" DataValueField="bigClassId" />
标题<asp:TextBox ID="intactTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="intactTitle" ErrorMessage="请输入标题！" />
作者<asp:TextBox ID="author" runat="server" />
来源<asp:TextBox ID="copyFrom" runat="server" />
作者邮箱<asp:TextBox ID="authorMail" runat="server" />
来源链接<asp:TextBox ID="copyFromLink" runat="server" />
相关信息<asp:TextBox ID="about" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="authorMail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不正确！" />
分页<asp:DropDownList ID="pageType" runat="server">
<asp:ListItem Value="0">不分页</asp:ListItem>
<asp:ListItem Value="1">自动分页</asp:ListItem>
<asp:ListItem Value="2">手动分页</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="autoPageCharNum" runat="server" Text="2000" />
<asp:Panel ID="ReadPointPanel" runat="server">阅读点数<asp:TextBox ID="readPoint" runat="server" Text="0" /></asp:Panel>
<input type="hidden" id="content1" runat="server" />
<input type="hidden" id="listTitle" runat="server" />
<asp:Button ID="ok" runat="server" CommandName="add" OnClick="ok_Click" />
<asp:Button ID="ok1" runat="server" CommandName="contribute" Text="投 稿" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
