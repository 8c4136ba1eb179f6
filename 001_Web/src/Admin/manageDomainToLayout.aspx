<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageDomainToLayout" %>
<html>
<head><title>域名与文章模板</title></head>
<body>
<form id="system" runat="server">
<asp:GridView ID="DomainToLayoutGD" runat="server" AutoGenerateColumns="false"
    OnRowEditing="DomainToLayoutGD_RowEditing" OnRowDeleting="DomainToLayoutGD_RowDeleting">
<Columns>
<asp:BoundField DataField="pkId" HeaderText="编号" />
<asp:BoundField DataField="domain" HeaderText="域名" />
<asp:BoundField DataField="layoutTemplateId" HeaderText="文章模板" />
<asp:BoundField DataField="memo" HeaderText="备注" />
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="修改" DeleteText="删除" />
</Columns>
</asp:GridView>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="insert" />
<asp:ValidationSummary ID="ValidationSummary2" runat="server" ValidationGroup="update" />
<asp:DetailsView ID="domainToLayoutDV" runat="server" AutoGenerateRows="false" Visible="false" DefaultMode="Edit"
    OnItemUpdating="domainToLayoutDV_ItemUpdating" OnItemInserting="domainToLayoutDV_ItemInserting"
    OnModeChanging="domainToLayoutDV_ModeChanging">
<Fields>
<asp:TemplateField HeaderText="域名">
<EditItemTemplate><asp:TextBox ID="domain" runat="server" Text='<%# Eval("domain") %>' />
<asp:RequiredFieldValidator ID="domainRequired" runat="server" ControlToValidate="domain" ValidationGroup="update" ErrorMessage="请输入域名" /></EditItemTemplate>
<InsertItemTemplate><asp:TextBox ID="domain" runat="server" />
<asp:RequiredFieldValidator ID="domainRequired" runat="server" ControlToValidate="domain" ValidationGroup="insert" ErrorMessage="请输入域名" /></InsertItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="文章模板">
<EditItemTemplate><asp:DropDownList ID="layoutTemplateID" runat="server" DataSource='<%# LayoutTemplateDataBind() %>' DataTextField="name" DataValueField="pkId" SelectedValue='<%# Eval("layoutTemplateId") %>' /></EditItemTemplate>
<InsertItemTemplate><asp:DropDownList ID="layoutTemplateID" runat="server" DataSource='<%# LayoutTemplateDataBind() %>' DataTextField="name" DataValueField="pkId" /></InsertItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="备注">
<EditItemTemplate><asp:TextBox ID="memo" runat="server" Text='<%# Eval("memo") %>' /></EditItemTemplate>
<InsertItemTemplate><asp:TextBox ID="memo" runat="server" /></InsertItemTemplate>
</asp:TemplateField>
<asp:TemplateField>
<EditItemTemplate><asp:Button ID="update" runat="server" CommandName="Update" CommandArgument='<%# Eval("pkId") %>' Text="保存" ValidationGroup="update" />
<asp:Button ID="cancel" runat="server" CommandName="Cancel" Text="取消" CausesValidation="false" /></EditItemTemplate>
<InsertItemTemplate><asp:Button ID="insert" runat="server" CommandName="Insert" Text="添加" ValidationGroup="insert" />
<asp:Button ID="cancel" runat="server" CommandName="Cancel" Text="取消" CausesValidation="false" /></InsertItemTemplate>
</asp:TemplateField>
</Fields>
</asp:DetailsView>
<asp:Button ID="Add" runat="server" Text="添加" CausesValidation="false" OnClick="Add_Click" />
</form>
</body>
</html>
