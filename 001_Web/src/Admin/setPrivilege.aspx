<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.setPrivilege" %>
<html>
<head><title><%= title %></title>
<script type="text/javascript">
// Hidden2: "权限名=值|..." of the column Hidden1; a select changes its entry
function changeValue(id, value) {
    var hidden = document.getElementById('Hidden2'), items = hidden.value.split('|');
    for (var i = 0; i < items.length; i++) { if (items[i].split('=')[0] == id) items[i] = id + '=' + value; }
    hidden.value = items.join('|');
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:TreeView ID="treeView" runat="server" />
<input type="hidden" id="Hidden1" runat="server" />
<input type="hidden" id="Hidden2" runat="server" />
</form>
</body>
</html>
