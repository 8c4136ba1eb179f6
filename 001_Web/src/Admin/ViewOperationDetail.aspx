<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ViewOperationDetail" %>
<html>
<head><title>操作日志详细</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>类型</td><td><asp:Label ID="lbType" runat="server" /></td></tr>
<tr><td>操作</td><td><asp:Label ID="lblOperation" runat="server" /></td></tr>
<tr><td>结果</td><td><asp:Label ID="lbResult" runat="server" /></td></tr>
<tr><td>操作人</td><td><asp:Label ID="lbUser" runat="server" /></td></tr>
<tr><td>时间</td><td><asp:Label ID="lblOperateTime" runat="server" /></td></tr>
<tr><td>IP</td><td><asp:Label ID="lblOperateIP" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label ID="lblRemark" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
