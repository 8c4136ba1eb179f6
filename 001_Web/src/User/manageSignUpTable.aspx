<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageSignUpTable" %>
<html>
<head><title>报名记录</title></head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:HyperLink ID="hlSignUpTable" runat="server" Text="表单设计" />
<asp:HyperLink ID="hltable" runat="server" Text="报名记录" />
<asp:DataGrid ID="dgSignUp" runat="server" DataKeyField="PkId" OnItemCommand="linkGrid_ItemCommand1">
<Columns>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:CheckBox ID="del" runat="server" />
<asp:LinkButton ID="btnView" runat="server" Text="查看" />
<asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="修改" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="showpage" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="删除选中" OnClick="btnSave_Click" />
<asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
<asp:Button ID="btnZipFile" runat="server" Text="压缩上传文件" OnClick="btnZipFile_Click" />
<asp:Button ID="btnCancel" runat="server" Text="返回" />
</form>
</body>
</html>
