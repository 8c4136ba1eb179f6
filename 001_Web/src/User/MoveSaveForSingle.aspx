<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.MoveSaveForSingle" %>
<html>
<head><title>移动到栏目</title>
<script type="text/javascript">
function ok() {
  var s = document.getElementById("MoveTarget"), o = s.options[s.selectedIndex];
  if (!o) { window.close(); return; }
  var menuID = o.getAttribute("MenuID");
  window.returnValue = o.value + "," + menuID;
  if (window.opener) {
    var b = window.opener.document.getElementById("MoveTargetBigClassID"), m = window.opener.document.getElementById("MoveTargetMenuID");
    if (b && m) { b.value = o.value; m.value = menuID; var k = window.opener.document.getElementById("MoveSaveButton"); if (k) k.click(); }
  }
  window.close();
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="MoveTarget" runat="server" />
<input type="button" value="确定" onclick="ok()" />
<input type="button" value="取消" onclick="window.close()" />
</form>
</body>
</html>
