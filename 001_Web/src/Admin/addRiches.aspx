<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.addRiches" %>
<html>
<head><title>增减点数和天数</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="usersLabel" runat="server" />
<asp:DataGrid ID="riches" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="updateTime" HeaderText="时间" />
<asp:BoundColumn DataField="addPoint" HeaderText="增加点数" />
<asp:BoundColumn DataField="subPoint" HeaderText="减少点数" />
<asp:BoundColumn DataField="addDays" HeaderText="增加天数" />
<asp:BoundColumn DataField="subDays" HeaderText="减少天数" />
<asp:BoundColumn DataField="remark" HeaderText="说明" />
</Columns>
</asp:DataGrid>
点数 <asp:TextBox ID="addPoint" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="addPoint" ErrorMessage="请输入点数" />
天数 <asp:TextBox ID="addDays" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="addDays" ErrorMessage="请输入天数" />
说明 <asp:TextBox ID="remark" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="remark" ErrorMessage="请输入说明" />
<asp:Button ID="add" runat="server" Text="确定" OnClick="add_Click" />
<input type="hidden" id="isAdd" runat="server" />
</form>
</body>
</html>
