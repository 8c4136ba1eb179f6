<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.auditContribute" %>
<html>
<head><title>文稿审核</title></head>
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
<asp:TextBox ID="autoPageCharNum" runat="server" />
<asp:Panel ID="ReadPointPanel" runat="server">阅读点数<asp:TextBox ID="readPoint" runat="server" Text="0" /></asp:Panel>
<span id="eWebEditor1" runat="server"><input type="hidden" id="content1" runat="server" /></span>
<asp:Label ID="ContentLabel" runat="server" />
审核<asp:RadioButtonList ID="StateRadioButtonList" runat="server" RepeatDirection="Horizontal" />
专题<asp:DropDownList ID="special1" runat="server" DataTextField="name" DataValueField="pkId" />
级别<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
访问<asp:DropDownList ID="gate" runat="server">
<asp:ListItem Value="0">内外网</asp:ListItem>
<asp:ListItem Value="1">外网</asp:ListItem>
<asp:ListItem Value="2">内网</asp:ListItem>
</asp:DropDownList>
部门<asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" />
版式<asp:DropDownList ID="itemType" runat="server" DataTextField="name" DataValueField="pkId" />
频道<asp:DropDownList ID="channel" runat="server" DataTextField="name" DataValueField="pkId" />
滚动<asp:DropDownList ID="marqueeType" runat="server">
<asp:ListItem Value="0">不滚动</asp:ListItem>
<asp:ListItem Value="1">向左</asp:ListItem>
<asp:ListItem Value="2">向右</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="speed" runat="server" />
副标题<asp:TextBox ID="subheading" runat="server" />
<asp:CheckBox ID="useListTitle" runat="server" Text="使用列表标题" />
<asp:CheckBox ID="useSubHeading" runat="server" Text="使用副标题" />
<input type="hidden" id="listTitle" runat="server" />
推荐<asp:DropDownList ID="Setrecommand" runat="server" />
置顶<asp:DropDownList ID="SetTop" runat="server" />
重复栏目<asp:TextBox ID="txtDuplicateBigClass" runat="server" />
<input type="hidden" id="hiddenName" runat="server" />
<input type="hidden" id="hiddenValue" runat="server" />
批注<asp:DropDownList ID="ddlContributePostil" runat="server" DataTextField="title" DataValueField="content" onchange="document.getElementById('RemarkTextBox').value = this.value;" />
<asp:TextBox ID="RemarkTextBox" runat="server" TextMode="MultiLine" />
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="关闭" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
