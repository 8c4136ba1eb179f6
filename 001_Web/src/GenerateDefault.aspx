<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.GenerateDefault" %>
<html>
<head><title><%= site %></title>
<script type="text/javascript">
function generate()
{
    document.getElementById("GaldazaHidden").value = document.body.innerHTML;
}
</script>
</head>
<body>
<form id="privilio" runat="server">
<input type="hidden" id="GaldazaHidden" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" OnClientClick="generate();" OnClick="Button1_Click" />
<asp:PlaceHolder ID="left" runat="server" />
</form>
</body>
</html>
