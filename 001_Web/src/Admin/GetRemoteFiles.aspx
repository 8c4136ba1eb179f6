<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.Admin.GetRemoteFiles" %>
<html>
<head><title>远程抓取文件</title></head>
<body>
<form id="myForm" runat="server">
<input type="hidden" id="editFlag" runat="server" />
<asp:Label ID="aa" runat="server" />
<asp:Button ID="ok" runat="server" Text="确定" OnClick="ok_Click" />
<input type="hidden" id="content1" runat="server" />
<table><tr><td id="TD1" runat="server"></td></tr></table>
</form>
</body>
</html>
