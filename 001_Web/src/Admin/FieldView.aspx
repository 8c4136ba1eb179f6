<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FieldView" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lbName" runat="server" />
<asp:Label ID="lbType" runat="server" />
<asp:Label ID="lbSize" runat="server" />
<asp:Label ID="lbAllowNull" runat="server" />
<asp:Label ID="lbShowName" runat="server" />
<asp:Label ID="lbShowType" runat="server" />
<asp:Label ID="lbShowValue" runat="server" />
<asp:Label ID="lbShowComments" runat="server" />
<asp:Label ID="lbIsSystem" runat="server" />
<asp:Label ID="lbIsOnly" runat="server" />
</form>
</body>
</html>
