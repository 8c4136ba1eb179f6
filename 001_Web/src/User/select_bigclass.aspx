<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.selectBigClass" %>
<html>
<head><title></title>
<script type="text/javascript">
function ret() {
  var l = document.getElementById('d_b2'), n = [], v = [];
  for (var i = 0; i < l.options.length; i++) { n.push(l.options[i].text); v.push(l.options[i].value); }
  document.getElementById('d_name').value = n.join('|'); document.getElementById('d_value').value = v.join('|');
  if (opener) {
    opener.document.getElementById('hiddenName').value = n.join('|');
    opener.document.getElementById('hiddenValue').value = v.join('|');
    opener.document.getElementById('txtDuplicateBigClass').value = n.join('|');
  }
  window.close();
}
function templateChanged() {
  var s = document.getElementById('ddlTemplate');
  Web.Service.LoginService.GetBigClassBySX(s.options[s.selectedIndex].value, '', document.getElementById('txt_templates').value,
    document.getElementById('txt_userId').value, document.getElementById('txt_bigclassId').value, function (r) {
      var d = document.getElementById('d_b1'); d.options.length = 0;
      for (var i = 0; i < r.length; i++) d.options.add(new Option(r[i].Name, r[i].PkId));
    });
}
function move(from, to) {
  var a = document.getElementById(from), b = document.getElementById(to);
  while (a.selectedIndex >= 0) { var o = a.options[a.selectedIndex]; a.remove(a.selectedIndex); b.add(o); }
}
</script>
</head>
<body>
<form id="myform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server">
<Services><asp:ServiceReference Path="~/Service/LoginService.asmx" /></Services>
</asp:ScriptManager>
<asp:DropDownList ID="ddlTemplate" runat="server" DataTextField="name" DataValueField="pkId" onchange="templateChanged();" />
<asp:TextBox ID="txt_templates" runat="server" style="display:none" />
<asp:TextBox ID="txt_userId" runat="server" style="display:none" />
<asp:TextBox ID="txt_bigclassId" runat="server" style="display:none" />
<asp:ListBox ID="d_b1" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;&gt;" onclick="move('d_b1', 'd_b2');" />
<input type="button" value="&lt;&lt;" onclick="move('d_b2', 'd_b1');" />
<asp:ListBox ID="d_b2" runat="server" SelectionMode="Multiple" />
<input type="hidden" id="d_name" runat="server" />
<input type="hidden" id="d_value" runat="server" />
<input type="button" value="确 定" onclick="ret();" />
</form>
</body>
</html>
