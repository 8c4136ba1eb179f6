<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.SelectSignUpField" %>
<html>
<head><title>选择字段</title>
<script type="text/javascript">
function move(from, to) {
  var f = document.getElementById(from), t = document.getElementById(to);
  for (var i = f.options.length - 1; i >= 0; i--) if (f.options[i].selected) { t.appendChild(f.options[i]); }
}
function keep() {
  var b = document.getElementById("d_b2"), n = [], v = [];
  for (var i = 0; i < b.options.length; i++) { n.push(b.options[i].text); v.push(b.options[i].value); }
  document.getElementById("d_name").value = n.join(","); document.getElementById("d_value").value = v.join(",");
}
</script>
</head>
<body>
<form id="myform" runat="server" onsubmit="keep()">
<asp:ListBox ID="d_b1" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="button" value="&gt;&gt;" onclick="move('d_b1','d_b2')" />
<input type="button" value="&lt;&lt;" onclick="move('d_b2','d_b1')" />
<asp:ListBox ID="d_b2" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="hidden" id="d_name" runat="server" />
<input type="hidden" id="d_value" runat="server" />
<input type="submit" value="确定" />
</form>
</body>
</html>
