<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.WebResear.WebResearVote" %>
<html>
<head><title>投票</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="VoteInfo" runat="server" />
<asp:Panel ID="verify" runat="server" Visible="false">
<asp:Label ID="Label2" runat="server" Text="验证码：" />
<img src="../Admin/verifyImg.aspx" alt="" />
<asp:TextBox ID="code" runat="server" />
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Save1_Click" />
</asp:Panel>
<asp:TextBox ID="Info" runat="server" style="display:none" />
<asp:TextBox ID="Data" runat="server" style="display:none" />
<asp:Button ID="Save1" runat="server" Text="投票" OnClick="Save1_Click" />
</form>
<script type="text/javascript">
// The answers come from the questionnaire (Module/WebResear) in the window that opened this one:
// its hidden fields t='Info' ("researId=") and t='data' ("*questionId|<ID%option%ID>=<Text%%Text>|...").
(function () {
    var info = document.getElementById("<%= Info.ClientID %>"), data = document.getElementById("<%= Data.ClientID %>");
    if (info.value != "" || !window.opener) return;
    var box = window.opener.document.getElementById("<%= ClientID %>");
    if (!box) return;
    var inputs = box.getElementsByTagName("input");
    for (var i = 0; i < inputs.length; i++) {
        var t = inputs[i].getAttribute("t");
        if (t == "Info" && info.value == "") info.value = inputs[i].value;
        if (t == "data") data.value += inputs[i].value;
    }
})();
</script>
</body>
</html>
