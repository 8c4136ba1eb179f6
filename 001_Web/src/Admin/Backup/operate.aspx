<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.operate" %>
<html>
<head><title>数据备份与恢复</title>
<script type="text/javascript">
function checkBackupType(buildByAsp){return true;}
function checkLastBackup(systemType,lastType,name,sbwVersion,version){return confirm('你确定要恢复“'+name+'”吗？');}
function showInfoZip(id){window.open('showInfo.aspx?pkId='+id);}
function previewTemplate(id){window.open('showTemplatePreview.aspx?pkId='+id);}
function showRemark(id,edit){window.open('ShowRemark.aspx?pkId='+id+'&edit='+edit);}
</script>
</head>
<body>
<form id="system" runat="server" enctype="multipart/form-data">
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
<asp:BoundColumn DataField="type" />
</Columns>
</asp:DataGrid>
<asp:TextBox ID="bannerName" runat="server" />
<asp:DropDownList ID="backupType" runat="server"><asp:ListItem Value="0">数据备份</asp:ListItem><asp:ListItem Value="1">完整备份</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="InfoTextBox" runat="server" />
<asp:Button ID="add" runat="server" Text="备份" OnClick="add_Click" />
<asp:Button ID="EditButton" runat="server" Text="修改" Visible="false" OnClick="EditButton_Click" />
<asp:Panel ID="Panel2" runat="server">
<asp:TextBox ID="uploadName" runat="server" />
<input type="file" id="uploadfile" runat="server" />
<asp:Button ID="upload" runat="server" Text="上传" OnClick="upload_Click" />
</asp:Panel>
<asp:Panel ID="Panel1" runat="server">
<asp:TextBox ID="urlName" runat="server" />
<asp:TextBox ID="url" runat="server" />
<asp:Button ID="downLoad" runat="server" Text="远程上传" OnClick="downLoad_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
<asp:Label ID="explain" runat="server" />
<asp:Button ID="auto" runat="server" Text="自动备份" OnClick="auto_Click" />
</asp:Panel>
<asp:HyperLink ID="HyperLink1" runat="server" />
</form>
</body>
</html>
