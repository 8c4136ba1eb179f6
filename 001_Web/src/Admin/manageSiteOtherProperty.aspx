<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageSiteOtherProperty" %>
<html>
<head><title>网站其他属性</title></head>
<body>
<form id="system" runat="server">
<table>
<tr><td>访问人次</td><td><asp:TextBox ID="stat" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ControlToValidate="stat" ErrorMessage="请输入访问人次" />
<asp:RangeValidator ID="Rangevalidator3" runat="server" ControlToValidate="stat" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="访问人次应为整数" /></td></tr>
<tr><td>信息默认点击数</td><td><asp:TextBox ID="newsDefaultClick" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="newsDefaultClick" ErrorMessage="请输入默认点击数" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="newsDefaultClick" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="默认点击数应为整数" /></td></tr>
<tr><td>新信息标记（小时）</td><td><asp:TextBox ID="showNewHour" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="showNewHour" ErrorMessage="请输入小时数" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="showNewHour" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="小时数应为整数" /></td></tr>
<tr><td>热点信息点击数</td><td><asp:TextBox ID="showHotClick" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="showHotClick" ErrorMessage="请输入点击数" />
<asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="showHotClick" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="点击数应为整数" /></td></tr>
<tr id="generateTr" runat="server"><td>生成静态页</td><td><asp:Label ID="GenerateLabel" runat="server" />
<asp:Button ID="Button1" runat="server" Text="切换" CausesValidation="false" OnClick="Button1_Click" />
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="generate.aspx">生成</asp:HyperLink></td></tr>
<tr id="AdminStrongPasswordTR" runat="server"><td>管理员密码强度</td><td><asp:DropDownList ID="AdminStrongPasswordRank" runat="server"><asp:ListItem Value="1">弱</asp:ListItem><asp:ListItem Value="2">中</asp:ListItem><asp:ListItem Value="3">强</asp:ListItem></asp:DropDownList></td></tr>
<tr id="UserStrongPasswordTR" runat="server"><td>用户密码强度</td><td><asp:DropDownList ID="UserStrongPasswordRank" runat="server"><asp:ListItem Value="1">弱</asp:ListItem><asp:ListItem Value="2">中</asp:ListItem><asp:ListItem Value="3">强</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Button ID="editSystem" runat="server" Text="保存" OnClick="editSystem_Click" />
<asp:Button ID="reset" runat="server" Text="重置" CausesValidation="false" OnClick="reset_Click" />
<table>
<tr id="AspInfo" runat="server"><td>
网站地址：<asp:Label ID="lblAddress" runat="server" />
分配空间(M)：<asp:Label ID="lblSpace" runat="server" />
图片空间(M)：<asp:Label ID="lblImageSpace" runat="server" />
备份空间(M)：<asp:Label ID="lblBackupSpace" runat="server" />
已用空间(M)：<asp:Label ID="lblUsedSpace" runat="server" />
<asp:Label ID="lblWarning" runat="server" />
<asp:Button ID="btnReStat" runat="server" Text="重新统计" CausesValidation="false" OnClick="btnReStat_Click" />
</td></tr>
</table>
</form>
</body>
</html>
