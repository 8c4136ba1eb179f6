<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Admin.ImportUserPrivilege" %>
<html>
<head><title>导出用户权限</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
