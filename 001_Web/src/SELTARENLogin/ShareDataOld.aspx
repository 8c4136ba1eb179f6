<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShareDataOld" %>
<html>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
