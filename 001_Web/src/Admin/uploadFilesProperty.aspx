<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.uploadFilesProperty" %>
<html>
<head><title>上传文件属性</title></head>
<body>
<form id="system" runat="server">
<table>
<tr><td>图片类型</td><td><asp:TextBox ID="picType" runat="server" /></td><td>大小(K)</td><td><asp:TextBox ID="picSize" runat="server" /></td></tr>
<tr><td>动画类型</td><td><asp:TextBox ID="flashType" runat="server" /></td><td>大小(K)</td><td><asp:TextBox ID="flashSize" runat="server" /></td></tr>
<tr><td>媒体类型</td><td><asp:TextBox ID="mediaType" runat="server" /></td><td>大小(K)</td><td><asp:TextBox ID="mediaSize" runat="server" /></td></tr>
<tr><td>其他类型</td><td><asp:TextBox ID="otherType" runat="server" /></td><td>大小(K)</td><td><asp:TextBox ID="otherSize" runat="server" /></td></tr>
<tr><td>远程图片类型</td><td><asp:TextBox ID="remoteType" runat="server" /></td><td>大小(K)</td><td><asp:TextBox ID="remoteSize" runat="server" /></td></tr>
<tr id="trInfo" runat="server"><td colspan="4"><asp:Label ID="lblInfo" runat="server" /></td></tr>
<tr><td>水印</td><td><asp:DropDownList ID="watermarkUseMode" runat="server"><asp:ListItem Value="0">关闭</asp:ListItem><asp:ListItem Value="1">开启</asp:ListItem></asp:DropDownList></td>
<td>水印方式</td><td><asp:DropDownList ID="watermarkStat" runat="server"><asp:ListItem Value="0">文字</asp:ListItem><asp:ListItem Value="1">图片</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>水印文字</td><td colspan="3"><asp:TextBox ID="watermarkText" runat="server" /></td></tr>
<tr><td>文字颜色</td><td><asp:TextBox ID="watermarkFontColor" runat="server" /><table id="watermarkFontColorTable" runat="server"><tr><td></td></tr></table></td>
<td>阴影颜色</td><td><asp:TextBox ID="watermarkShadowColor" runat="server" /><table id="watermarkShadowColorTable" runat="server"><tr><td></td></tr></table></td></tr>
<tr><td>字体大小</td><td><asp:TextBox ID="watermarkFontSize" runat="server" /></td><td>阴影大小</td><td><asp:TextBox ID="watermarkShadowSize" runat="server" /></td></tr>
<tr><td>字体</td><td colspan="3"><asp:DropDownList ID="watermarkFont" runat="server"><asp:ListItem>Arial</asp:ListItem><asp:ListItem>宋体</asp:ListItem><asp:ListItem>黑体</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>水印图片</td><td colspan="3"><asp:TextBox ID="watermarkPic" runat="server" /><span id="watermarkPic1" runat="server"></span></td></tr>
<tr><td>透明效果</td><td><asp:TextBox ID="watermarkClarity" runat="server" /></td>
<td>位置</td><td><asp:DropDownList ID="watermarkPlace" runat="server"><asp:ListItem Value="LT">左上</asp:ListItem><asp:ListItem Value="LM">左中</asp:ListItem><asp:ListItem Value="LB">左下</asp:ListItem><asp:ListItem Value="TM">上中</asp:ListItem><asp:ListItem Value="MM">正中</asp:ListItem><asp:ListItem Value="BM">下中</asp:ListItem><asp:ListItem Value="RT">右上</asp:ListItem><asp:ListItem Value="RM">右中</asp:ListItem><asp:ListItem Value="RB">右下</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Button ID="editSystem" runat="server" Text="保存" OnClick="editSystem_Click" />
<asp:Button ID="reset" runat="server" Text="重置" OnClick="reset_Click" />
</form>
</body>
</html>
