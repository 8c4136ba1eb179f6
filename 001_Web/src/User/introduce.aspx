<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.introduce" %>
<html>
<head><title>人物介绍</title></head>
<body>
<asp:HyperLink ID="image" runat="server" Target="_blank" />
<asp:Label ID="name" runat="server" />
<asp:Label ID="content" runat="server" />
</body>
</html>
