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
function move(from, to) {
  var a = document.getElementById(from), b = document.getElementById(to);
  while (a.selectedIndex >= 0) { var o = a.options[a.selectedIndex]; a.remove(a.selectedIndex); b.add(o); }
}
</script>
</head>
<body>
<form id="myform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:DropDownList ID="ddlTemplate" runat="server" DataTextField="name" DataValueField="pkId" />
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
