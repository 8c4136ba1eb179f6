<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.addPicLink" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<input type="hidden" id="Hidden1" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" />
<span id="pho" runat="server"></span>
<asp:TextBox ID="height" runat="server" />
<asp:TextBox ID="width" runat="server" />
<asp:TextBox ID="url" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="url" ErrorMessage="*" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
<input type="hidden" id="pic" runat="server" />
</form>
</body>
</html>
