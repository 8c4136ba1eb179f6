<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_SignUpTableRecordDetail" %>
<html>
<head runat="server"><title>报名记录</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvSignUp" runat="server" AutoGenerateColumns="false" DataKeyNames="Name,ShowType">
<Columns>
<asp:BoundField DataField="ShowName" HeaderText="项目" />
<asp:BoundField HeaderText="内容" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
