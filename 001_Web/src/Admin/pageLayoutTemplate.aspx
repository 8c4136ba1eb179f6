<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.Admin.pageLayoutTemplate" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="bgpic" runat="server" />
<span id="bgpic1" runat="server"></span>
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<input type="hidden" id="content1" runat="server" />
<input type="hidden" id="HiddenPkId" runat="server" />
<asp:DropDownList ID="isArtDesign" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="itemWidth" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="HyperLink2" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入模板名称" />
</form>
</body>
</html>
