<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_FieldView" %>
<html>
<head><title>字段</title></head>
<body>
<form id="form1" runat="server">
字段名<asp:Label ID="lbName" runat="server" />
类型<asp:Label ID="lbType" runat="server" />
大小<asp:Label ID="lbSize" runat="server" />
显示名<asp:Label ID="lbShowName" runat="server" />
显示类型<asp:Label ID="lbShowType" runat="server" />
可选值<asp:Label ID="lbShowValue" runat="server" />
说明<asp:Label ID="lbShowComments" runat="server" />
系统字段<asp:Label ID="lbIsSystem" runat="server" />
允许空<asp:Label ID="lbAllowNull" runat="server" />
唯一<asp:Label ID="lbIsOnly" runat="server" />
</form>
</body>
</html>
