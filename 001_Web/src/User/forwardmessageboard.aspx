<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.forwardmessageboard" %>
<html>
<head><title></title>
<script type="text/javascript">
function findUsers() {
  Web.Service.LoginService.GetUserTrueNameByFilter(document.getElementById('searchName').value, function (r) {
    var l = document.getElementById('foundUsers'); l.options.length = 0;
    for (var i = 0; i < r.length; i++) l.options.add(new Option(r[i].FullName, r[i].UserName + '@' + r[i].FullName));
  });
}
function selectUsers() {
  var l = document.getElementById('foundUsers'), s = '';
  for (var i = 0; i < l.options.length; i++) if (l.options[i].selected) s += l.options[i].value + '|';
  document.getElementById('selectedTxt').value = s;
}
</script>
</head>
<body>
<form id="myform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server">
<Services><asp:ServiceReference Path="~/Service/LoginService.asmx" /></Services>
</asp:ScriptManager>
<input type="hidden" id="selectedTxt" runat="server" />
<input type="text" id="searchName" /><input type="button" value="查 找" onclick="findUsers();" />
<select id="foundUsers" multiple="multiple"></select>
<asp:TextBox ID="AuthorTextBox" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RadioButtonList ID="Sex" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem><asp:ListItem Value="">保密</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="TelTextBox" runat="server" />
<asp:TextBox ID="EmailTextBox" runat="server" />
<asp:TextBox ID="HomePageTextBox" runat="server" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="isTop" runat="server" />
<asp:Label ID="IpLabel" runat="server" />
<asp:TextBox ID="TitleTextBox" runat="server" />
<asp:TextBox ID="ContentTextBox" runat="server" TextMode="MultiLine" />
<asp:CheckBox ID="IsSecrecy" runat="server" />
<asp:Panel ID="RePanel" runat="server" Visible="false"><asp:TextBox ID="ReContentTextBox" runat="server" TextMode="MultiLine" /></asp:Panel>
<asp:Button ID="Save" runat="server" Text="转 发" OnClientClick="selectUsers();" OnClick="Save_Click" />
</form>
</body>
</html>
