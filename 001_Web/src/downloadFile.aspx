<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.DownloadFile" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
