<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageWebResear" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="questionnaireSpecialName" HeaderText="调查" />
<asp:BoundColumn DataField="ItemTypeName" HeaderText="布局" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" CausesValidation="false" /> <asp:LinkButton ID="QuestionManage" runat="server" CommandName="Manage" Text="问题" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:TextBox ID="ResearName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ResearName" ErrorMessage="*" />
<span id="ItemTemplate" runat="server"><asp:DropDownList ID="ItemType" runat="server" DataTextField="name" DataValueField="pkId" /></span>
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
<asp:Button ID="Cancel" runat="server" Text="取 消" CausesValidation="false" OnClick="Cancel_Click" />
</form>
</body>
</html>
