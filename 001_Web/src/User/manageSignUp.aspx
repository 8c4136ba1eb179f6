<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageSignUp" %>
<html>
<head><title>自定义表单</title>
<script type="text/javascript">
function SelectSignUpField(tableName, bigClassId, menuId) { window.open("SelectSignUpField.aspx?tableName=" + tableName + "&bigClassId=" + bigClassId + "&menuId=" + menuId, "select"); }
function success() { location.reload(); }
</script>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:HyperLink ID="hltable" runat="server" Text="表单设计" />
<asp:HyperLink ID="hlSignUpTable" runat="server" Text="报名记录" />
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="linkGrid_ItemCommand1">
<Columns>
<asp:BoundColumn DataField="PkId" HeaderText="编号" />
<asp:BoundColumn DataField="Name" HeaderText="字段名" />
<asp:BoundColumn DataField="Type" HeaderText="类型" />
<asp:BoundColumn DataField="Size" HeaderText="大小" />
<asp:BoundColumn DataField="ShowName" HeaderText="显示名" />
<asp:BoundColumn DataField="ShowType" HeaderText="显示类型" />
<asp:BoundColumn DataField="AllowNull" HeaderText="允许空" />
<asp:BoundColumn DataField="IsOnly" HeaderText="唯一" />
<asp:BoundColumn DataField="IsAddMark" HeaderText="水印" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="btnEdit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" />
<asp:LinkButton ID="btnDel" runat="server" CommandName="del" Text="删除" CausesValidation="false" />
<asp:LinkButton ID="btnView" runat="server" Text="查看" CausesValidation="false" />
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="IsSystem" HeaderText="系统" />
</Columns>
</asp:DataGrid>
<a name="buttom"></a>
<table>
<tr id="trEdit" runat="server" visible="false"><td>
字段名<asp:TextBox ID="txtName" runat="server" ReadOnly="true" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入字段名！" />
类型<asp:DropDownList ID="ddlType" runat="server">
<asp:ListItem Value="varchar">文本型</asp:ListItem>
<asp:ListItem Value="int">数字型</asp:ListItem>
<asp:ListItem Value="datetime">日期型</asp:ListItem>
</asp:DropDownList>
大小<asp:TextBox ID="txtSize" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtSize" ErrorMessage="请输入字段大小！" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtSize" Type="Integer" MinimumValue="1" MaximumValue="8000" ErrorMessage="字段大小在1到8000之间！" />
允许空<asp:DropDownList ID="ddlAllowNull" runat="server">
<asp:ListItem Value="1">是</asp:ListItem>
<asp:ListItem Value="0">否</asp:ListItem>
</asp:DropDownList>
唯一<asp:DropDownList ID="ddlIsOnly" runat="server">
<asp:ListItem Value="0">否</asp:ListItem>
<asp:ListItem Value="1">是</asp:ListItem>
</asp:DropDownList>
显示名<asp:TextBox ID="txtShowName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtShowName" ErrorMessage="请输入显示名！" />
显示类型<asp:DropDownList ID="ddlShowType" runat="server">
<asp:ListItem Value="单行文本框">单行文本框</asp:ListItem>
<asp:ListItem Value="多行文本框">多行文本框</asp:ListItem>
<asp:ListItem Value="下拉框">下拉框</asp:ListItem>
<asp:ListItem Value="多选框">选择框</asp:ListItem>
</asp:DropDownList>
<asp:Label ID="lbIsAddMark" runat="server" Text="加水印" Visible="false" />
<asp:DropDownList ID="ddlIsAddMark" runat="server" Visible="false">
<asp:ListItem Value="0">否</asp:ListItem>
<asp:ListItem Value="1">是</asp:ListItem>
</asp:DropDownList>
<asp:Label ID="lbMarkField" runat="server" Text="水印字段" Visible="false" />
<asp:DropDownList ID="ddlMarkField" runat="server" Visible="false" />
可选值<asp:TextBox ID="txtShowValue" runat="server" />
说明<asp:TextBox ID="txtShowComments" runat="server" />
<asp:Button ID="add" runat="server" Text="保存" OnClick="add_Click" />
</td></tr>
</table>
<asp:Button ID="btnSelect" runat="server" Text="选择字段" CausesValidation="false" />
<asp:Button ID="btnGenerate" runat="server" Text="生成表单" CausesValidation="false" OnClick="btnGenerate_Click" />
</form>
</body>
</html>
