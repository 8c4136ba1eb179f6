<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addMediaNews" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<input type="hidden" id="listTitle" runat="server" />
<asp:DropDownList ID="special1" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="itemType" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:TextBox ID="intactTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="intactTitle" ErrorMessage="*" />
<asp:TextBox ID="subheading" runat="server" />
<span id="pho" runat="server"></span>
<asp:TextBox ID="width" runat="server" />
<asp:TextBox ID="height" runat="server" />
<input type="checkbox" id="AutoPlay" runat="server" />
<asp:CheckBox ID="isRecommand" runat="server" />
<asp:CheckBox ID="isTop" runat="server" />
<asp:TextBox ID="author" runat="server" />
<asp:TextBox ID="authorMail" runat="server" />
<asp:TextBox ID="copyFromLink" runat="server" />
<asp:TextBox ID="about" runat="server" />
<asp:DropDownList ID="pageType" runat="server"><asp:ListItem Value="0">不分页</asp:ListItem><asp:ListItem Value="1">自动分页</asp:ListItem><asp:ListItem Value="2">手动分页</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="autoPageCharNum" runat="server" Text="1000" />
<asp:Panel ID="ReadPointPanel" runat="server"><asp:TextBox ID="readPoint" runat="server" Text="0" /></asp:Panel>
<asp:TextBox ID="defaultClick" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="defaultClick" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="*" />
<input type="hidden" id="content1" runat="server" />
<input type="hidden" id="imageName" runat="server" />
<span id="div_old" runat="server"><asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" /><asp:TextBox ID="copyFrom" runat="server" /></span>
<span id="div_new" runat="server"><asp:Label ID="Label1" runat="server" /><select id="DLunittype" runat="server"></select><asp:Label ID="Label2" runat="server" /><select id="DLarticlesource" runat="server"></select><asp:TextBox ID="txttype" runat="server" /><asp:TextBox ID="txtsource" runat="server" Text="0" /></span>
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="返 回" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
