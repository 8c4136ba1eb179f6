<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="web.User.addNews" %>
<html>
<head><title></title></head>
<body>
<form id="addNews" runat="server">
<asp:TextBox ID="intactTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="intactTitle" ErrorMessage="*" />
<input type="hidden" id="listTitle" runat="server" />
<asp:CheckBox ID="useListTitle" runat="server" />
<asp:DropDownList ID="marqueeType" runat="server">
<asp:ListItem Value="0">无</asp:ListItem><asp:ListItem Value="1">左滚动</asp:ListItem><asp:ListItem Value="2">右滚动</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="speed" runat="server" Text="2" />
<asp:TextBox ID="subheading" runat="server" />
<asp:CheckBox ID="useSubHeading" runat="server" />
<input type="hidden" id="content1" runat="server" />
<input type="hidden" id="content2" runat="server" />
<asp:DropDownList ID="special1" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="grade" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="gate" runat="server">
<asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">内网</asp:ListItem><asp:ListItem Value="2">外网</asp:ListItem>
</asp:DropDownList>
<span id="div_old" runat="server"><asp:DropDownList ID="department" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:TextBox ID="copyFrom" runat="server" /></span>
<span id="div_new" runat="server"><asp:Label ID="Label1" runat="server" /><select id="DLunittype" runat="server"></select>
<asp:Label ID="Label2" runat="server" /><select id="DLarticlesource" runat="server"></select>
<asp:TextBox ID="txttype" runat="server" /><asp:TextBox ID="txtsource" runat="server" Text="0" /></span>
<asp:DropDownList ID="itemType" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:DropDownList ID="channel" runat="server" DataTextField="name" DataValueField="pkId" />
<asp:CheckBox ID="isRecommand" runat="server" />
<asp:CheckBox ID="isTop" runat="server" />
<asp:CheckBox ID="showReviewLink" runat="server" />
<asp:TextBox ID="author" runat="server" />
<asp:TextBox ID="authorMail" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="authorMail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="*" />
<asp:TextBox ID="copyFromLink" runat="server" />
<asp:TextBox ID="about" runat="server" />
<asp:DropDownList ID="pageType" runat="server">
<asp:ListItem Value="0">不分页</asp:ListItem><asp:ListItem Value="1">自动分页</asp:ListItem><asp:ListItem Value="2">手动分页</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="autoPageCharNum" runat="server" Text="1000" />
<asp:Panel ID="ReadPointPanel" runat="server"><asp:TextBox ID="readPoint" runat="server" Text="0" /></asp:Panel>
<asp:DropDownList ID="ValidDaysOption" runat="server">
<asp:ListItem Value="-1">永久有效</asp:ListItem><asp:ListItem Value="1">有效天数</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="ValidDays" runat="server" Text="-1" />
<asp:TextBox ID="defaultClick" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="defaultClick" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="*" />
<table>
<tr id="tr_Duplicate" runat="server"><td><asp:TextBox ID="txtDuplicateBigClass" runat="server" />
<input type="hidden" id="hiddenName" runat="server" /><input type="hidden" id="hiddenValue" runat="server" /><input type="hidden" id="hiddenOldValue" runat="server" /></td></tr>
<tr id="trContribute" runat="server"><td><asp:CheckBox ID="chkIsContribute" runat="server" /><asp:DropDownList ID="ddlContributeClass" runat="server" /></td></tr>
</table>
<asp:Button ID="ok" runat="server" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="返 回" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
