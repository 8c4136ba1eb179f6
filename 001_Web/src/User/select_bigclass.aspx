<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.selectBigClass" %>
<html>
<head><title>选择重复栏目</title>
<script type="text/javascript">
function move(from, to) {
  var f = document.getElementById(from), t = document.getElementById(to);
  for (var i = f.options.length - 1; i >= 0; i--) if (f.options[i].selected) { t.appendChild(f.options[i]); }
}
function ok() {
  var b = document.getElementById("d_b2"), n = [], v = [];
  for (var i = 0; i < b.options.length; i++) { n.push(b.options[i].text); v.push(b.options[i].value); }
  document.getElementById("d_name").value = n.join(","); document.getElementById("d_value").value = v.join("|");
  if (window.opener) {
    var t = window.opener.document.getElementById("txtDuplicateBigClass"), h = window.opener.document.getElementById("hiddenValue"), m = window.opener.document.getElementById("hiddenName");
    if (t) t.value = n.join(","); if (h) h.value = v.join("|"); if (m) m.value = n.join(",");
  }
  window.returnValue = v.join("|");
  window.close();
}
function templateChanged() {
  var s = document.getElementById("ddlTemplate");
  Web.Service.LoginService.GetBigClassBySX(s.options[s.selectedIndex].value, "", document.getElementById("txt_templates").value,
    document.getElementById("txt_userId").value, document.getElementById("txt_bigclassId").value, function (r) {
      var d = document.getElementById("d_b1"); d.options.length = 0;
      for (var i = 0; i < r.length; i++) d.options.add(new Option(r[i].Name, r[i].PkId));
    });
}
</script>
</head>
<body>
<form id="myform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server">
<Services><asp:ServiceReference Path="~/Service/LoginService.asmx" /></Services>
</asp:ScriptManager>
<asp:DropDownList ID="ddlTemplate" runat="server" DataTextField="name" DataValueField="pkId" onchange="templateChanged()" />
<asp:TextBox ID="txt_templates" runat="server" style="display:none" />
<asp:TextBox ID="txt_userId" runat="server" style="display:none" />
<asp:TextBox ID="txt_bigclassId" runat="server" style="display:none" />
<asp:ListBox ID="d_b1" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="button" value="&gt;&gt;" onclick="move('d_b1','d_b2')" />
<input type="button" value="&lt;&lt;" onclick="move('d_b2','d_b1')" />
<asp:ListBox ID="d_b2" runat="server" SelectionMode="Multiple" Rows="12" />
<input type="hidden" id="d_name" runat="server" />
<input type="hidden" id="d_value" runat="server" />
<input type="button" value="确定" onclick="ok()" />
</form>
</body>
</html>
