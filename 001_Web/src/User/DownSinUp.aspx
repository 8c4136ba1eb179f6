<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_DownSinUp" %>
<html>
<head><title>下载</title></head>
<body>
<form id="form1" runat="server">
<asp:HyperLink ID="hyDown" runat="server" />
</form>
</body>
</html>
