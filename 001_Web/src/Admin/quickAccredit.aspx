<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.quickAccredit" %>
<html>
<head><title>快速授权</title>
<script type="text/javascript">
// Hidden2: each column's rights "menuId:rights;"; setPrivilege.aspx edits one column's
function setPrivilege(menuId, userId) { window.open('setPrivilege.aspx?menuId=' + menuId + '&userId=' + userId); }
function setValues() { }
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
