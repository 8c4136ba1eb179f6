<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addPeople" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<asp:TextBox ID="name" runat="server" />
<span id="pho" runat="server"></span>
<asp:TextBox ID="width" runat="server" Text="0" />
<asp:TextBox ID="height" runat="server" Text="0" />
<asp:DropDownList ID="sex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="department" runat="server" />
<asp:TextBox ID="honorType" runat="server" />
<asp:TextBox ID="honorGrade" runat="server" />
<select id="introduceType" runat="server"><option value="0">人物</option><option value="1">事物</option></select>
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" CausesValidation="false" OnClick="cancel_Click" />
<input type="hidden" id="infoBody" runat="server" />
<input type="hidden" id="imageName" runat="server" />
<input type="hidden" id="content1" runat="server" />
</form>
</body>
</html>
