<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.privilioLay3" %>
<html>
<head><title>系统菜单及栏目管理</title>
<script type="text/javascript">
function selectItem(id){window.open('selectItem.aspx?parentId='+id);}
function preview(id){window.open('../Module.previewEffect.aspx?layoutTemplateId='+id);}
function effectPreview(id){window.open('../index.aspx?pkId='+id);}
function ShowDialog(menuId,width,name,parentId,client){window.open('visualArtDesign.aspx?menuId='+menuId+'&width='+width+'&name='+name+'&parentId='+parentId+'&itemNum=');}
function selectContributeItem(id){window.open('selectContributeItem.aspx?bigClassId='+id);}
function SelectBigClass(id){window.open('SelectBigClassItem.aspx?menuId='+id);}
function SelectImageNewsBigClass(id){window.open('selectImageNewsBigClassItem.aspx?menuId='+id);}
function SelectArticleStatistics(id){window.open('GetArticleStatistics.aspx?menuId='+id);}
</script>
</head>
<body>
<form id="mainMenu" runat="server">
<asp:Label ID="menuText" runat="server" />
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:LinkButton ID="menuName" runat="server" CommandName="nav" CausesValidation="false" /><asp:Label ID="menuPkIdName" runat="server" Visible="false" /></ItemTemplate>
</asp:DataList>
<asp:DataGrid ID="menu" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:BoundColumn DataField="remark" />
<asp:BoundColumn DataField="mode" />
<asp:TemplateColumn><ItemTemplate><asp:DropDownList ID="position" runat="server" DataSource='<%# positionDv %>' DataTextField="ItemField" DataValueField="NumField" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:DropDownList ID="moreItem" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="NewsInfoItemDropDownList" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:CheckBox ID="navigate" runat="server" Checked='<%# Convert.ToInt32(DataBinder.Eval(Container.DataItem, "navigate")) == 1 %>' />
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:TextBox ID="gridOrder" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ordering") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:DropDownList ID="gateGrid" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "gate").ToString() %>'><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="artDesign" runat="server" CausesValidation="false">美工</asp:LinkButton>
<asp:DropDownList ID="artDesignDropDownList" runat="server" DataTextField="name" DataValueField="pkId" />
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="edit" runat="server" CommandName="edit" CausesValidation="false">编辑</asp:LinkButton>
<asp:LinkButton ID="del" runat="server" CommandName="del" CausesValidation="false" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="insert" runat="server" CommandName="insert" CausesValidation="false">子菜单</asp:LinkButton>
<asp:LinkButton ID="manage" runat="server" CommandName="manage" CausesValidation="false">管理</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:DropDownList ID="displayRoot" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "displayRoot").ToString() == "0" ? "0" : "1" %>'><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gradeId" />
<asp:BoundColumn DataField="itemId" />
<asp:BoundColumn DataField="layoutTemplateId" />
<asp:BoundColumn DataField="address" />
<asp:BoundColumn DataField="displayRoot" />
<asp:BoundColumn DataField="artDesignTemplateId" />
</Columns>
</asp:DataGrid>
<asp:Button ID="saveGrid" runat="server" Text="保存" CausesValidation="false" OnClick="saveGrid_Click" />
<asp:Button ID="itemEdit" runat="server" Text="栏目选择" CausesValidation="false" OnClick="itemEdit_Click" />
<asp:Button ID="templatePreview" runat="server" Text="模板预览" CausesValidation="false" />
<asp:Button ID="effect" runat="server" Text="效果预览" CausesValidation="false" />
<asp:Button ID="Delete" runat="server" Text="清空" CausesValidation="false" OnClick="Delete_Click" />
<asp:Label ID="addMenuText" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="HyperLink2" runat="server" />
<asp:Panel ID="commonPanel" runat="server">
<asp:TextBox ID="name" runat="server" />
<asp:TextBox ID="remark" runat="server" />
<asp:Label ID="modeText" runat="server" Text="模式" />
<asp:DropDownList ID="mode" runat="server" DataTextField="name" DataValueField="pkId" AutoPostBack="true" OnSelectedIndexChanged="mode_SelectedIndexChanged" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem></asp:DropDownList>
</asp:Panel>
<asp:Panel ID="subMenuPanel" runat="server">
<span id="pic" runat="server"></span>
<input type="hidden" id="subMenuPic" runat="server" />
</asp:Panel>
<asp:Panel ID="itemPagePanel" runat="server">
<asp:DropDownList ID="layoutTemplate" runat="server" DataTextField="name" DataValueField="pkId" />
</asp:Panel>
<asp:Panel ID="linkPanel" runat="server">
<asp:TextBox ID="ipAddress" runat="server" />
<asp:DropDownList ID="target" runat="server"><asp:ListItem Value="_self">本窗口</asp:ListItem><asp:ListItem Value="_blank">新窗口</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="channelLink" runat="server" DataTextField="name" DataValueField="address" />
</asp:Panel>
<asp:Panel ID="itemSetPanel" runat="server">
<asp:TextBox ID="recordNum" runat="server" />
<asp:Label ID="column" runat="server" Text="列数" />
<asp:TextBox ID="columnNum" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="columnNum" Type="Integer" MinimumValue="1" MaximumValue="10" ErrorMessage="请输入1到10的整数" />
<asp:CheckBox ID="userIntercept" runat="server" />
<asp:Label ID="lnums" runat="server" Text="截取字数" />
<asp:TextBox ID="interceptNums" runat="server" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="interceptNums" Type="Integer" MinimumValue="1" MaximumValue="1000" ErrorMessage="请输入1到1000的整数" />
<asp:Button ID="contributeSelect" runat="server" Text="投稿栏目" CausesValidation="false" />
<asp:Button ID="btnSelectBigClass" runat="server" Text="关联栏目" CausesValidation="false" />
<asp:DropDownList ID="ddlContributeSortType" runat="server"><asp:ListItem Value="0">按投稿数</asp:ListItem><asp:ListItem Value="1">按采用数</asp:ListItem></asp:DropDownList>
</asp:Panel>
<asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
<asp:Button ID="reset" runat="server" Text="重选" CausesValidation="false" OnClick="Reset1_ServerClick" />
<input type="hidden" id="localAddress" runat="server" />
</form>
</body>
</html>
