<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageUnitInfo" %>
<html>
<head><title>使用单位基本信息</title></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>网站名称</td><td><asp:TextBox ID="siteName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="siteName" ErrorMessage="请输入网站名称" /></td></tr>
<tr><td>网站地址</td><td><asp:TextBox ID="siteUrl" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="siteUrl" ErrorMessage="请输入网站地址" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="siteUrl" ValidationExpression="https?://.+" ErrorMessage="网站地址格式不对" /></td></tr>
<tr><td>单位名称</td><td><asp:TextBox ID="unitName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="unitName" ErrorMessage="请输入单位名称" /></td></tr>
<tr><td>序列号</td><td><asp:TextBox ID="seiral" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="seiral" ErrorMessage="请输入序列号" /></td></tr>
<tr><td>单位地址</td><td><asp:TextBox ID="unitAddress" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="Phone" runat="server" /></td></tr>
<tr><td>联系人</td><td><asp:TextBox ID="mailName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="mailName" ErrorMessage="请输入联系人" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="mail" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="mail" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" /></td></tr>
<tr><td>版权信息</td><td><asp:TextBox ID="copyRight" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="copyRight" ErrorMessage="请输入版权信息" /></td></tr>
<tr><td>版本</td><td><asp:TextBox ID="version" runat="server" /> <asp:Label ID="versionId" runat="server" /></td></tr>
</table>
<asp:Button ID="ok" runat="server" Text="保存" OnClick="ok_Click" />
<asp:Button ID="reset" runat="server" Text="重置" CausesValidation="false" OnClick="reset_Click" />
</form>
</body>
</html>
