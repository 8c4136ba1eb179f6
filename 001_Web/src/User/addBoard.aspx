<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addBoard" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="name" ErrorMessage="*" />
<input type="hidden" id="content1" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="IsTop" runat="server" />
<asp:TextBox ID="showDay" runat="server" Text="7" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="showDay" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="showDay" Type="Integer" MinimumValue="0" MaximumValue="36500" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="showDay" Type="Integer" MinimumValue="0" MaximumValue="36500" ErrorMessage="*" />
<table>
<tr id="tr_Duplicate" runat="server"><td><asp:TextBox ID="txtDuplicateBigClass" runat="server" /><input type="hidden" id="hiddenName" runat="server" /><input type="hidden" id="hiddenValue" runat="server" /><input type="hidden" id="hiddenDuplicate" runat="server" /><input type="hidden" id="hiddenOldValue" runat="server" /></td></tr>
</table>
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="返 回" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
