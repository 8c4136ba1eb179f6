<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageBigClass" %>
<html>
<head><title>栏目管理</title></head>
<body>
<form id="bigClass" runat="server">
<asp:DropDownList ID="ddlTemplate" runat="server" DataTextField="name" DataValueField="pkId" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged" />
<asp:DataGrid ID="bigClassGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:BoundColumn DataField="remark" />
<asp:BoundColumn DataField="template" />
<asp:BoundColumn DataField="cssName" />
<asp:BoundColumn DataField="morePageSize" />
<asp:TemplateColumn><ItemTemplate><asp:Label ID="isSystemItem" runat="server" Text='<%# Convert.ToInt32(DataBinder.Eval(Container.DataItem, "isSystemItem")) == 1 ? "是" : "否" %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" CommandName="edit" CausesValidation="false">编辑</asp:LinkButton>
<asp:LinkButton ID="LinkButton2" runat="server" CommandName="del" CausesValidation="false">删除</asp:LinkButton>
<asp:HyperLink ID="hyRss" runat="server" Target="_blank" NavigateUrl='<%# "../Rss.aspx?id=" + DataBinder.Eval(Container.DataItem, "pkId") %>'>RSS</asp:HyperLink>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="adminId" />
<asp:BoundColumn DataField="code" />
</Columns>
</asp:DataGrid>
<asp:Label ID="totalItem" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="HyperLink2" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入栏目名称" />
<asp:TextBox ID="remark" runat="server" />
<asp:DropDownList ID="itemPreview" runat="server" DataTextField="name" DataValueField="code" />
<asp:DropDownList ID="ddlTemplateType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplateType_SelectedIndexChanged" />
<asp:DropDownList ID="template" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:TextBox ID="cssTextBox" runat="server" />
<asp:TextBox ID="txt_pagesize" runat="server" />
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
<asp:Button ID="rewrite" runat="server" Text="重 写" CausesValidation="false" OnClick="rewrite_Click" />
<asp:DropDownList ID="cssDropDownList" runat="server" />
<a name="buttom"></a>
</form>
</body>
</html>
