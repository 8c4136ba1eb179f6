<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageWebResearOptions" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="optionsName" HeaderText="选项" />
<asp:BoundColumn DataField="counter" HeaderText="票数" />
<asp:BoundColumn DataField="IsTextbox" HeaderText="带文本框" />
<asp:BoundColumn DataField="isPic" HeaderText="图片" />
<asp:BoundColumn DataField="txtName" Visible="false" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="trEdit" runat="server"><td>
<asp:Label ID="istextbox" runat="server" Text="带文本框" />
<asp:DropDownList ID="ddlIsTextbox" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIsTextbox_SelectedIndexChanged"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:Label ID="IsPic" runat="server" Text="图片选项" />
<asp:DropDownList ID="ddlIsPic" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIsPic_SelectedIndexChanged"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:Label ID="optionsname" runat="server" Text="选项" />
<asp:TextBox ID="txtName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtName" ErrorMessage="*" />
<span id="UploadImages" runat="server"></span><span id="pho" runat="server"></span>
<input type="hidden" id="imageName" runat="server" />
<asp:TextBox ID="width" runat="server" Text="0" /><asp:TextBox ID="height" runat="server" Text="0" />
<asp:Button ID="update" runat="server" Text="添 加" OnClick="update_Click" />
<asp:Button ID="BackToQuestion" runat="server" Text="返回问题" CausesValidation="false" OnClick="BackToQuestion_Click" />
</td></tr></table>
</form>
</body>
</html>
