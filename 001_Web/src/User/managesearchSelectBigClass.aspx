<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.managesearchSelectBigClass" %>
<html>
<head><title>选择栏目</title>
<script type="text/javascript">
function move(from, to) {
  var f = document.getElementById(from), t = document.getElementById(to);
  for (var i = f.options.length - 1; i >= 0; i--) if (f.options[i].selected) { t.appendChild(f.options[i]); }
}
function load() {
  var n = document.getElementById("hiddenName").value, v = document.getElementById("hiddenValue").value, b = document.getElementById("d_b2");
  if (n == "") return;
  n = n.split("|"); v = v.split("|");
  for (var i = 0; i < n.length; i++) b.options.add(new Option(n[i], v[i]));
}
function keep() {
  var b = document.getElementById("d_b2"), n = [], v = [];
  for (var i = 0; i < b.options.length; i++) { n.push(b.options[i].text); v.push(b.options[i].value); }
  document.getElementById("hiddenName").value = n.join("|"); document.getElementById("hiddenValue").value = v.join("|");
}
</script>
</head>
<body onload="load()">
<form id="myform" runat="server" onsubmit="keep()">
<asp:ListBox ID="d_b1" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="button" value="&gt;&gt;" onclick="move('d_b1','d_b2')" />
<input type="button" value="&lt;&lt;" onclick="move('d_b2','d_b1')" />
<asp:ListBox ID="d_b2" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="hidden" id="hiddenName" runat="server" />
<input type="hidden" id="hiddenValue" runat="server" />
<asp:Button ID="Submit" runat="server" Text="保 存" OnClick="Submit_Click" />
</form>
</body>
</html>
