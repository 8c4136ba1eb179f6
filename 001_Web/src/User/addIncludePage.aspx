<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.addIncludePage1" %>
<html>
<head><title></title></head>
<body>
<form id="addFileDown" runat="server">
<asp:TextBox ID="explain" runat="server" />
<asp:CheckBox ID="CheckBox1" runat="server" />
<asp:TextBox ID="pageUrl" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="pageUrl" ErrorMessage="*" />
<asp:TextBox ID="height" runat="server" Text="300" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="height" Type="Integer" MinimumValue="0" MaximumValue="10000" ErrorMessage="*" />
<asp:CheckBox ID="iframeborder" runat="server" />
<asp:CheckBox ID="iframescroll" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
<asp:Label ID="state" runat="server" />
</form>
</body>
</html>
