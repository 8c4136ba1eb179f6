<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageUsers" %>
<html>
<head><title>用户管理</title></head>
<body>
<form id="userManage" runat="server">
<asp:DropDownList ID="ddlUserType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserType_SelectedIndexChanged"><asp:ListItem Value="0">全部用户</asp:ListItem><asp:ListItem Value="1">平台用户</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label1" runat="server" Text="用户名" /> <asp:TextBox ID="userName" runat="server" />
<asp:CheckBox ID="blur" runat="server" Text="模糊查询" />
<asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
<asp:DataGrid ID="userGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="editUser">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="userName" DataNavigateUrlField="pkId" DataNavigateUrlFormatString="userInfo.aspx?pkId={0}" Target="_blank" HeaderText="用户名" />
<asp:BoundColumn DataField="fullName" HeaderText="姓名" />
<asp:BoundColumn DataField="sex" HeaderText="性别" />
<asp:TemplateColumn HeaderText="单位"><ItemTemplate><asp:Label ID="company" runat="server" Text='<%# Eval("company") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="departmentName" HeaderText="部门" />
<asp:BoundColumn DataField="gradeName" HeaderText="等级" />
<asp:BoundColumn DataField="email" HeaderText="电子邮件" />
<asp:BoundColumn DataField="logTime" HeaderText="注册时间" />
<asp:BoundColumn DataField="loginNum" HeaderText="登录次数" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:DropDownList ID="logState" runat="server" SelectedValue='<%# Eval("examine").ToString() %>'><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="修改" />
<asp:LinkButton ID="LinkButton2" runat="server" CommandName="del" CommandArgument='<%# Eval("userName") %>' Text="删除" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton3" runat="server" Text="授权" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="快速授权" />
<asp:LinkButton ID="btnUserInfoSearch" runat="server" Text="发布情况" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="userName" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
</form>
</body>
</html>
