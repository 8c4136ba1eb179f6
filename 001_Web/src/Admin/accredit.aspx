<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.accredit" %>
<html>
<head><title>权限管理</title>
<script type="text/javascript">
// Hidden1: "权限名+栏目号=值|..." as the tree was drawn; a select changes its entry, setValues hands it back in Hidden2
function changeValue(id, menuId, value) {
    var hidden = document.getElementById('Hidden1'), items = hidden.value.split('|');
    for (var i = 0; i < items.length; i++) { if (items[i].split('=')[0] == id) items[i] = id + '=' + value; }
    hidden.value = items.join('|');
}
function setValues() { document.getElementById('Hidden2').value = document.getElementById('Hidden1').value + '|'; }
function OnTreeNodeChecked() { }
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="userName" runat="server" />
<asp:TreeView ID="treeMenu" runat="server" ShowCheckBoxes="All" ExpandDepth="FullyExpand" />
<asp:Label ID="checkLabel" runat="server" Visible="false" />
<asp:Button ID="selectTrue" runat="server" Text="全选" OnClick="selectTrue_Click" />
<asp:Button ID="selectFalse" runat="server" Text="全不选" OnClick="selectFalse_Click" />
<asp:Button ID="checkButton" runat="server" Text="确定" OnClick="checkButton_Click" />
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="javascript:window.close()">关闭</asp:HyperLink>
<asp:HyperLink ID="HyperLink2" runat="server" />
<input type="hidden" id="Hidden1" runat="server" />
<input type="hidden" id="Hidden2" runat="server" />
</form>
</body>
</html>
