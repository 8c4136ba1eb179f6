<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Editor.Dialog.netDisk" %>
<html>
<head><title>网络硬盘</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
