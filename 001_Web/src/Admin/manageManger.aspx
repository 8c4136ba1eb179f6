<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageManger" %>
<html>
<head><title>管理员管理</title>
<script type="text/javascript">function ShowDialog(pkId,name){window.open('managerAccredit.aspx?pkId='+pkId+'&name='+encodeURIComponent(name));}</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:DropDownList ID="ddlUserType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserType_SelectedIndexChanged"><asp:ListItem Value="0">全部管理员</asp:ListItem><asp:ListItem Value="1">平台管理员</asp:ListItem></asp:DropDownList>
<asp:DataGrid ID="adminDataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="adminName" HeaderText="管理员" />
<asp:BoundColumn DataField="fullName" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="备用管理员"><ItemTemplate><asp:DropDownList ID="allowAllAssign" runat="server" SelectedValue='<%# Eval("allowAllAssign").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="他人信息"><ItemTemplate><asp:DropDownList ID="allowEditOthersAdmin" runat="server" SelectedValue='<%# Eval("allowEditOthersAdmin").ToString() %>'><asp:ListItem Value="0">只管自己</asp:ListItem><asp:ListItem Value="1">可查看</asp:ListItem><asp:ListItem Value="2">可修改</asp:ListItem><asp:ListItem Value="3">可删除</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="超级管理员"><ItemTemplate><asp:DropDownList ID="isEqualAdmin" runat="server" SelectedValue='<%# Eval("isEqualAdmin").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="允许登录"><ItemTemplate><asp:DropDownList ID="allowLogin" runat="server" SelectedValue='<%# Eval("allowLogin").ToString() %>'><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="修改" />
<asp:LinkButton ID="del" runat="server" CommandName="del" CommandArgument='<%# Eval("adminName") %>' Text="删除" />
<asp:LinkButton ID="assign" runat="server" Text="管理范围" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="ok" runat="server" Text="保存表格" CausesValidation="false" OnClick="ok_Click" />
管理员 <asp:TextBox ID="adminName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="adminName" ErrorMessage="请输入管理员名" />
姓名 <asp:TextBox ID="fullName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="fullName" ErrorMessage="请输入姓名" />
密码 <asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" />
<asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
