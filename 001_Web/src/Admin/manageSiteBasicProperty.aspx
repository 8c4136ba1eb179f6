<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageSiteBasicProperty" %>
<html>
<head><title>网站基本属性</title></head>
<body>
<form id="system" runat="server">
<table>
<tr><td>按等级浏览</td><td><asp:DropDownList ID="grade" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>信息默认通过审核</td><td><asp:DropDownList ID="defaultPassed" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>允许评论</td><td><asp:DropDownList ID="review" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>显示评论者IP</td><td><asp:DropDownList ID="showIp" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>评论需审核</td><td><asp:DropDownList ID="reviewCheck" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>评论过滤词</td><td><asp:TextBox ID="reviewFiltrate" runat="server" /></td></tr>
<tr><td>评论间隔（秒）</td><td><asp:TextBox ID="reviewAlternation" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="reviewAlternation" ErrorMessage="请输入评论间隔" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="reviewAlternation" Type="Integer" MinimumValue="0" MaximumValue="86400" ErrorMessage="评论间隔应为0到86400的整数" /></td></tr>
<tr><td>每页条数</td><td><asp:TextBox ID="PageSize" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="PageSize" ErrorMessage="请输入每页条数" />
<asp:RangeValidator ID="RangeValidator7" runat="server" ControlToValidate="PageSize" Type="Integer" MinimumValue="1" MaximumValue="1000" ErrorMessage="每页条数应为1到1000的整数" /></td></tr>
<tr><td>显示点击数</td><td><asp:DropDownList ID="showClick" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>导航页</td><td><asp:TextBox ID="navPage" runat="server" /></td></tr>
<tr><td>导航页开关</td><td><asp:DropDownList ID="navGate" runat="server"><asp:ListItem Value="0">关</asp:ListItem><asp:ListItem Value="1">开</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>共享新闻地址</td><td><asp:TextBox ID="shareNewsUrl" runat="server" /></td></tr>
<tr><td>共享新闻模板</td><td><asp:DropDownList ID="shareNewsLayoutTemplateID" runat="server" DataTextField="name" DataValueField="pkId" /></td></tr>
<tr><td>页面缓存时间（秒）</td><td><asp:TextBox ID="outputCacheTime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="outputCacheTime" ErrorMessage="请输入页面缓存时间" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="outputCacheTime" Type="Integer" MinimumValue="0" MaximumValue="86400" ErrorMessage="页面缓存时间应为0到86400的整数" /></td></tr>
<tr><td>信息打开方式</td><td><asp:RadioButtonList ID="NewsOpenModeRButton" runat="server"><asp:ListItem Value="0">新窗口</asp:ListItem><asp:ListItem Value="1">本窗口</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>允许复制</td><td><asp:RadioButtonList ID="rdoIsAllowCopy" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
<tr id="trContribute" runat="server"><td>允许投稿</td><td><asp:RadioButtonList ID="rdoIsContribute" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>敏感词监控</td><td><asp:DropDownList ID="SensitiveWordMonitorEnable" runat="server"><asp:ListItem Value="False">关</asp:ListItem><asp:ListItem Value="True">开</asp:ListItem></asp:DropDownList></td></tr>
<tr id="SensitiveWordMonitorPostPlatformRow" runat="server"><td>报送监控平台</td><td><asp:DropDownList ID="SensitiveWordMonitorPostPlatform" runat="server"><asp:ListItem Value="False">否</asp:ListItem><asp:ListItem Value="True">是</asp:ListItem></asp:DropDownList></td></tr>
<tr id="SensitiveWordMonitorPostPlatformServiceUrlRow" runat="server"><td>监控平台服务地址</td><td><asp:TextBox ID="SensitiveWordMonitorPostPlatformServiceUrl" runat="server" /></td></tr>
</table>
<asp:Button ID="editSystem" runat="server" Text="保存" OnClick="editSystem_Click" />
<asp:Button ID="reset" runat="server" Text="重置" CausesValidation="false" OnClick="reset_Click" />
</form>
</body>
</html>
