<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.menuSet" %>
<html>
<head><title>菜单模板管理</title>
<script type="text/javascript">function menuPreview(p){window.open('previewMenu.aspx?type=0&param='+p);}</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" />
<asp:BoundColumn DataField="name" />
<asp:BoundColumn DataField="BgPic" />
<asp:BoundColumn DataField="backGroundPic" />
<asp:BoundColumn DataField="width" />
<asp:BoundColumn DataField="Effect" />
<asp:BoundColumn DataField="fontSize" />
<asp:BoundColumn DataField="fontColor" />
<asp:BoundColumn DataField="SelectedTextColor" />
<asp:BoundColumn DataField="SelectedColor" />
<asp:BoundColumn DataField="BackgroundColor" />
<asp:BoundColumn DataField="OuterHighlightColor" />
<asp:BoundColumn DataField="OuterShadowColor" />
<asp:BoundColumn DataField="InnerHighlightColor" />
<asp:BoundColumn DataField="InnerShadowColor" />
<asp:BoundColumn DataField="MenuShow" />
<asp:BoundColumn DataField="rowNum" />
<asp:BoundColumn DataField="isSystem" />
<asp:BoundColumn DataField="adminId" />
<asp:TemplateColumn><ItemTemplate>
<asp:LinkButton ID="edit" runat="server" CommandName="edit" CausesValidation="false">编辑</asp:LinkButton>
<asp:LinkButton ID="del" runat="server" CommandName="del" CausesValidation="false" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "name") %>'>删除</asp:LinkButton>
<asp:LinkButton ID="copy" runat="server" CommandName="copy" CausesValidation="false">复制</asp:LinkButton>
<asp:LinkButton ID="PreviewLinkButton" runat="server" CausesValidation="false">预览</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Id" runat="server" />
<asp:TextBox ID="name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" />
<asp:TextBox ID="menuBackGroundPic" runat="server" />
<asp:Image ID="pic" runat="server" />
<asp:TextBox ID="menuBgPic" runat="server" />
<asp:Image ID="pic1" runat="server" />
<asp:DropDownList ID="menuFontSize" runat="server"><asp:ListItem>12px</asp:ListItem><asp:ListItem>14px</asp:ListItem><asp:ListItem>16px</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="subMenuPic" runat="server" />
<asp:Image ID="pic2" runat="server" />
<asp:DropDownList ID="menuEffect" runat="server"><asp:ListItem>scroll</asp:ListItem><asp:ListItem>fade</asp:ListItem><asp:ListItem>pixelate</asp:ListItem><asp:ListItem>diagonalwipe</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="menuShow" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="itemIconHeight" runat="server" Text="0" />
<asp:TextBox ID="itemIconWidth" runat="server" Text="0" />
<asp:TextBox ID="PaddingLeft" runat="server" Text="5" />
<asp:TextBox ID="itemIconRightWidth" runat="server" Text="0" />
<asp:DropDownList ID="subMenuFontSizeDropdownlist" runat="server"><asp:ListItem>12px</asp:ListItem><asp:ListItem>14px</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="DividerHeight" runat="server" Text="1" />
<input type="text" id="DividerColor" runat="server" value="#C0C0C0" />
<table id="Table18" runat="server"><tr><td></td></tr></table>
<asp:DropDownList ID="DividerImageAlignment" runat="server"><asp:ListItem>left</asp:ListItem><asp:ListItem>center</asp:ListItem><asp:ListItem>right</asp:ListItem></asp:DropDownList>
<input type="text" id="fontColor" runat="server" />
<table id="Table2" runat="server"><tr><td></td></tr></table>
<input type="text" id="SelectedTextColor" runat="server" />
<table id="Table4" runat="server"><tr><td></td></tr></table>
<input type="text" id="SelectedColor" runat="server" />
<table id="Table6" runat="server"><tr><td></td></tr></table>
<input type="text" id="BackgroundColor" runat="server" />
<table id="Table8" runat="server"><tr><td></td></tr></table>
<input type="text" id="OuterHighlightColor" runat="server" />
<table id="Table10" runat="server"><tr><td></td></tr></table>
<input type="text" id="OuterShadowColor" runat="server" />
<table id="Table12" runat="server"><tr><td></td></tr></table>
<input type="text" id="InnerHighlightColor" runat="server" />
<table id="Table14" runat="server"><tr><td></td></tr></table>
<input type="text" id="InnerShadowColor" runat="server" />
<table id="Table16" runat="server"><tr><td></td></tr></table>
<asp:TextBox ID="RowNumTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="RowNumTextBox" ErrorMessage="请输入每行菜单数" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="RowNumTextBox" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="请输入0到100的整数" />
<asp:DropDownList ID="fontWeightDropDownList" runat="server"><asp:ListItem>normal</asp:ListItem><asp:ListItem>bold</asp:ListItem></asp:DropDownList>
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
<input type="hidden" id="Hidden1" runat="server" />
<asp:Image ID="Image1" runat="server" />
</form>
</body>
</html>
