<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.operateSys" %>
<html>
<head><title>系统模板包</title>
<script type="text/javascript">
function showInfoZip(id){window.open('showInfo.aspx?pkId='+id);}
function previewTemplate(id){window.open('showTemplatePreview.aspx?pkId='+id);}
function showRemark(id,edit){window.open('ShowRemark.aspx?pkId='+id+'&edit='+edit);}
</script>
</head>
<body>
<form id="system" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:DropDownList ID="SysDropDownList" runat="server"><asp:ListItem Value="1">标准版</asp:ListItem><asp:ListItem Value="2">专业版</asp:ListItem><asp:ListItem Value="3">豪华版</asp:ListItem></asp:DropDownList>
<asp:DataGrid ID="pageGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="pageGrid_ItemCommand">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:TemplateColumn><ItemTemplate><asp:Label ID="InfoLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "remark") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="updateTime" />
<asp:BoundColumn />
<asp:BoundColumn DataField="type" />
<asp:BoundColumn DataField="zipName" />
<asp:BoundColumn DataField="isSystem" />
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="copyy" runat="server" CommandName="copy1" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>恢复</asp:LinkButton>
<asp:LinkButton ID="dell" runat="server" CommandName="del1" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="EditLinkButton" runat="server" CommandName="edit">编辑</asp:LinkButton>
<asp:LinkButton ID="AddInfoLinkButton" runat="server">说明</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:HyperLink ID="downBackup" runat="server" NavigateUrl='<%# "down.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>'>下载</asp:HyperLink>
<asp:LinkButton ID="view" runat="server">查看</asp:LinkButton>
<asp:LinkButton ID="previewTemplate" runat="server">预览</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:TextBox ID="bannerName" runat="server" />
<asp:TextBox ID="InfoTextBox" runat="server" />
<asp:DropDownList ID="SysDropDowdList" runat="server"><asp:ListItem Value="1">标准版</asp:ListItem><asp:ListItem Value="2">专业版</asp:ListItem><asp:ListItem Value="3">豪华版</asp:ListItem></asp:DropDownList>
<asp:Button ID="add" runat="server" Text="创建" OnClick="add_Click" />
<asp:Button ID="EditButton" runat="server" Text="修改" Visible="false" OnClick="EditButton_Click" />
</form>
</body>
</html>
