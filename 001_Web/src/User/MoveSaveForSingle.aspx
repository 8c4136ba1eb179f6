<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.MoveSaveForSingle" %>
<html>
<head><title></title>
<script type="text/javascript">
function choose() {
  var s = document.getElementById('MoveTarget');
  if (s.selectedIndex < 0) return;
  var o = s.options[s.selectedIndex];
  opener.document.getElementById('MoveTargetBigClassID').value = o.value;
  opener.document.getElementById('MoveTargetMenuID').value = o.getAttribute('MenuID');
  opener.document.getElementById('MoveSaveButton').click();
  window.close();
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="MoveTarget" runat="server" />
<input type="button" value="确 定" onclick="choose();" />
</form>
</body>
</html>
