<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageSignUpField" %>
<html>
<head><title>报名字段库管理</title></head>
<body>
<form id="signUpFieldForm" runat="server">
<asp:DataGrid ID="dvSignUpField" runat="server" AutoGenerateColumns="false" OnItemCommand="dvSignUpField_ItemCommand">
<Columns>
<asp:BoundColumn DataField="PkId" />
<asp:BoundColumn DataField="Name" />
<asp:BoundColumn DataField="Type" />
<asp:BoundColumn DataField="Size" />
<asp:BoundColumn DataField="ShowName" />
<asp:BoundColumn DataField="ShowType" />
<asp:BoundColumn DataField="AllowNull" />
<asp:BoundColumn DataField="IsSystem" />
<asp:BoundColumn DataField="IsOnly" />
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="btnEdit" runat="server" CommandName="edit" CausesValidation="false">编辑</asp:LinkButton>
<asp:LinkButton ID="btnDel" runat="server" CommandName="del" CausesValidation="false">删除</asp:LinkButton>
<asp:LinkButton ID="btnView" runat="server" CausesValidation="false">查看</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:TextBox ID="txtName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入字段名称" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="varchar">文本型</asp:ListItem><asp:ListItem Value="int">数字型</asp:ListItem><asp:ListItem Value="datetime">日期型</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtSize" runat="server" Text="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtSize" ErrorMessage="请输入字段大小" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtSize" Type="Integer" MinimumValue="1" MaximumValue="4000" ErrorMessage="字段大小须为1到4000的整数" />
<asp:DropDownList ID="ddlAllowNull" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlIsOnly" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtShowName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtShowName" ErrorMessage="请输入显示名称" />
<asp:DropDownList ID="ddlShowType" runat="server"><asp:ListItem>单行文本框</asp:ListItem><asp:ListItem>多行文本框</asp:ListItem><asp:ListItem>下拉框</asp:ListItem><asp:ListItem>多选框</asp:ListItem><asp:ListItem>图片上传</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtShowValue" runat="server" />
<asp:TextBox ID="txtShowComments" runat="server" />
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
<asp:Button ID="rewrite" runat="server" Text="重 写" CausesValidation="false" OnClick="rewrite_Click" />
<a name="buttom"></a>
</form>
</body>
</html>
