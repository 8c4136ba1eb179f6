<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageUserApply" %>
<html>
<head><title>用户申请</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<table>
<tr id="UserApplyList" runat="server"><td>
<asp:GridView ID="UserApplyGrid" runat="server" AutoGenerateColumns="false" OnDataBound="UserApplyGrid_DataBound"
 OnRowEditing="UserApplyGrid_RowEditing" OnRowDeleting="UserApplyGrid_RowDeleting">
<Columns>
<asp:BoundField DataField="PkId" HeaderText="编号" />
<asp:BoundField DataField="UnitName" HeaderText="单位名称" />
<asp:BoundField DataField="IBE" HeaderText="单位代码" />
<asp:BoundField DataField="UserName" HeaderText="用户名" />
<asp:BoundField DataField="Province" HeaderText="省" />
<asp:BoundField DataField="City" HeaderText="市" />
<asp:BoundField DataField="County" HeaderText="县" />
<asp:BoundField DataField="Phone" HeaderText="电话" />
<asp:BoundField DataField="Email" HeaderText="邮箱" />
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="编辑" DeleteText="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="Description" runat="server" />
<asp:HyperLink ID="First" runat="server" Text="首页" />
<asp:HyperLink ID="Previous" runat="server" Text="上一页" />
<asp:HyperLink ID="Next" runat="server" Text="下一页" />
<asp:HyperLink ID="Last" runat="server" Text="末页" />
<asp:LinkButton ID="Export" runat="server" Text="导出Excel" OnClick="ExcelExport" />
</td></tr>
<tr id="UserApplyEdit" runat="server" visible="false"><td>
<asp:DetailsView ID="UserApplyDetails" runat="server" AutoGenerateRows="false">
<Fields>
<asp:TemplateField HeaderText="编号"><ItemTemplate><asp:Label ID="PkIdEdit" runat="server" Text='<%# Eval("PkId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="单位名称"><ItemTemplate><asp:TextBox ID="UnitNameEdit" runat="server" Text='<%# Eval("UnitName") %>' />
<asp:RequiredFieldValidator ID="UnitNameRequired" runat="server" ControlToValidate="UnitNameEdit" ErrorMessage="请输入单位名称" Text="*" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="单位代码"><ItemTemplate><asp:TextBox ID="IBEEdit" runat="server" Text='<%# Eval("IBE") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="用户名"><ItemTemplate><asp:TextBox ID="UserNameEdit" runat="server" Text='<%# Eval("UserName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="省"><ItemTemplate><asp:TextBox ID="ProvinceEdit" runat="server" Text='<%# Eval("Province") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="市"><ItemTemplate><asp:TextBox ID="CityEdit" runat="server" Text='<%# Eval("City") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="县"><ItemTemplate><asp:TextBox ID="CountyEdit" runat="server" Text='<%# Eval("County") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="单位类型"><ItemTemplate><asp:DropDownList ID="UnitTypeEdit" runat="server" SelectedValue='<%# Eval("UnitType").ToString() %>'>
<asp:ListItem Value="0">其他</asp:ListItem><asp:ListItem Value="1">学校</asp:ListItem><asp:ListItem Value="2">机关</asp:ListItem><asp:ListItem Value="3">企业</asp:ListItem>
</asp:DropDownList></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="电话"><ItemTemplate><asp:TextBox ID="PhoneEdit" runat="server" Text='<%# Eval("Phone") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="邮箱"><ItemTemplate><asp:TextBox ID="EmailEdit" runat="server" Text='<%# Eval("Email") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="短信"><ItemTemplate><asp:CheckBox ID="AllowSendSmsEdit" runat="server" Checked='<%# Convert.ToBoolean(Eval("AllowSendSms")) %>' Text="允许发送短信" />
<asp:CheckBox ID="AllowSmsRemindEdit" runat="server" Checked='<%# Convert.ToBoolean(Eval("AllowSmsRemind")) %>' Text="短信提醒" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="备注"><ItemTemplate><asp:TextBox ID="MemoEdit" runat="server" TextMode="MultiLine" Text='<%# Eval("Memo") %>' /></ItemTemplate></asp:TemplateField>
</Fields>
</asp:DetailsView>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:LinkButton ID="Save" runat="server" Text="保存" OnClick="UserApplySave_Click" />
<asp:LinkButton ID="Cancel" runat="server" Text="取消" CausesValidation="false" />
</td></tr>
</table>
</form>
</body>
</html>
