<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addpopWindow" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<asp:TextBox ID="title" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="title" ErrorMessage="*" />
<asp:TextBox ID="order" runat="server" Text="0" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="order" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="order" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:TextBox ID="popDay" runat="server" Text="1" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="popDay" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="popDay" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:TextBox ID="width" runat="server" Text="300" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="width" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="width" Type="Integer" MinimumValue="1" MaximumValue="2000" ErrorMessage="*" />
<asp:TextBox ID="height" runat="server" Text="200" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="height" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="height" Type="Integer" MinimumValue="1" MaximumValue="2000" ErrorMessage="*" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
<input type="hidden" id="content1" runat="server" />
</form>
</body>
</html>
