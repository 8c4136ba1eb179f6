<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.userApply" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table id="UserApplyTable" runat="server">
<tr><td>单位名称</td><td><asp:TextBox ID="UnitName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="UnitName" ErrorMessage="请填写单位名称" Display="None" /></td></tr>
<tr><td>教育局编号</td><td><asp:TextBox ID="IBE" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="IBE" ErrorMessage="请填写教育局编号" Display="None" /></td></tr>
<tr><td>用户名</td><td><asp:TextBox ID="UserName" runat="server" MaxLength="20" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="UserName" ErrorMessage="请填写用户名" Display="None" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="UserName" ValidationExpression="\w{2,20}" ErrorMessage="用户名由2至20个字母、数字或下划线组成" Display="None" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="18" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Password" ErrorMessage="请填写密码" Display="None" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="Password" ValidationExpression=".{6,18}" ErrorMessage="密码为6至18个字符" Display="None" /></td></tr>
<tr><td>省</td><td><asp:TextBox ID="Province" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="Province" ErrorMessage="请填写省" Display="None" /></td></tr>
<tr><td>市</td><td><asp:TextBox ID="City" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="City" ErrorMessage="请填写市" Display="None" /></td></tr>
<tr><td>县</td><td><asp:TextBox ID="County" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="County" ErrorMessage="请填写县" Display="None" /></td></tr>
<tr><td>单位类型</td><td><asp:DropDownList ID="UnitType" runat="server">
<asp:ListItem Value="1">学校</asp:ListItem>
<asp:ListItem Value="2">教育局</asp:ListItem>
<asp:ListItem Value="3">其他</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="Phone" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="Phone" ErrorMessage="请填写电话" Display="None" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox ID="Email" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" Display="None" /></td></tr>
<tr><td>接收短信</td><td><asp:RadioButtonList ID="AllowSendSms" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="1" Selected="True">是</asp:ListItem>
<asp:ListItem Value="0">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>短信提醒</td><td><asp:RadioButtonList ID="AllowSmsRemind" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="1" Selected="True">是</asp:ListItem>
<asp:ListItem Value="0">否</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="Memo" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:Button ID="UserApplySave" runat="server" Text="提交申请" OnClick="UserApplySave_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
