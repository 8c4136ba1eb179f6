<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.managerBanner" %>
<html>
<head><title>广告横幅管理</title></head>
<body>
<form id="system" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:DataGrid ID="pageGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:BoundColumn DataField="explain" />
<asp:BoundColumn DataField="material" />
<asp:BoundColumn DataField="url" />
<asp:TemplateColumn><ItemTemplate><asp:TextBox ID="grouping" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "grouping") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="editt" runat="server" CommandName="edit" CausesValidation="false">编辑</asp:LinkButton>
<asp:LinkButton ID="dell" runat="server" CommandName="del1" CausesValidation="false" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="copy" runat="server" CommandName="copy1" CausesValidation="false">复制</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="isSystem" />
<asp:BoundColumn DataField="adminId" />
</Columns>
</asp:DataGrid>
<asp:Button ID="ok" runat="server" Text="保存列表设置" CausesValidation="false" OnClick="ok_Click" />
<asp:TextBox ID="bannerName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="bannerName" ErrorMessage="请输入名称" />
<asp:TextBox ID="bannerExplain" runat="server" />
<asp:TextBox ID="bannerUrl" runat="server" />
<asp:TextBox ID="bannerGrouping" runat="server" Text="0" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="bannerGrouping" Operator="DataTypeCheck" Type="Integer" ErrorMessage="请输入整数" />
<asp:TextBox ID="bannerMaterial" runat="server" />
<asp:Image ID="pic1" runat="server" />
<asp:Image ID="swf2" runat="server" />
<asp:TextBox ID="bannerBackGround" runat="server" />
<asp:Image ID="pic11" runat="server" />
<asp:Button ID="add" runat="server" Text="添 加" OnClick="add_Click" />
</form>
</body>
</html>
