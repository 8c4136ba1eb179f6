<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.addAd" %>
<html>
<head><title></title></head>
<body>
<form id="adform" runat="server">
<select id="adtype" runat="server"><option value="1">随机浮动</option><option value="2">对联广告</option><option value="4">弹出窗口</option><option value="7">上下浮动显示－右</option><option value="8">上下浮动显示－左</option><option value="9">全屏幕逐渐消失</option></select>
<asp:TextBox ID="title" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" ControlToValidate="title" ErrorMessage="*" />
<asp:TextBox ID="showUrl" runat="server" />
<asp:Image ID="pic" runat="server" />
<asp:Image ID="swf1" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator8" runat="server" ControlToValidate="showUrl" ErrorMessage="*" />
<asp:TextBox ID="url" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:TextBox ID="dating" runat="server" Text="0" />
<asp:TextBox ID="width" runat="server" Text="100" />
<asp:TextBox ID="height" runat="server" Text="100" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="width" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="height" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:TextBox ID="timing" runat="server" Text="0" />
<asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="timing" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:TextBox ID="right" runat="server" Text="0" />
<asp:TextBox ID="top" runat="server" Text="0" />
<asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="right" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator5" runat="server" ControlToValidate="top" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:TextBox ID="speed" runat="server" Text="10" />
<asp:RangeValidator ID="RangeValidator6" runat="server" ControlToValidate="speed" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" />
<asp:CheckBox ID="ShowCloseCheckBox" runat="server" />
<asp:Button ID="add" runat="server" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
<asp:TextBox ID="explain" runat="server" />
<asp:CheckBox ID="CheckBox1" runat="server" />
<asp:TextBox ID="AdPic" runat="server" />
<asp:DropDownList ID="goodAd" runat="server"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
