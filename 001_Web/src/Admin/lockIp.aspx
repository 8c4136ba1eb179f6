<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.bigClass" %>
<%-- The locked IP ranges (class bigClass). Admin/bigClass.aspx would be Admin/BigClass.aspx (the columns page) to ASP.NET, whose virtual paths ignore case. --%>
<html>
<head><title>内网IP地址管理</title></head>
<body>
<form id="grade" runat="server">
<a id="departmentLink" runat="server" href="department.aspx">部门管理</a>
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false" OnItemCommand="editGrade">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="sip1" HeaderText="名称" />
<asp:BoundColumn DataField="sip2" HeaderText="说明" />
<asp:BoundColumn DataField="ipString1" HeaderText="起始IP" />
<asp:BoundColumn DataField="ipString2" HeaderText="结束IP" />
<asp:ButtonColumn CommandName="edit" Text="修改" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton2" runat="server" CommandName="del" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
名称 <asp:TextBox ID="sip1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="sip1" ErrorMessage="请输入名称" />
说明 <asp:TextBox ID="sip2" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="sip2" ErrorMessage="请输入说明" />
起始IP <asp:TextBox ID="ip1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ip1" ErrorMessage="请输入起始IP" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="ip1" ValidationExpression="\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}" ErrorMessage="起始IP格式不对" />
结束IP <asp:TextBox ID="ip2" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ip2" ErrorMessage="请输入结束IP" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="ip2" ValidationExpression="\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}" ErrorMessage="结束IP格式不对" />
<asp:Button ID="ok" runat="server" Text="添加" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
