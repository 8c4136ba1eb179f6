<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageWebResearQuestion" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:TextBox ID="title" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="title" ErrorMessage="*" ValidationGroup="special" />
<asp:CheckBox ID="IsShow" runat="server" /> <asp:CheckBox ID="IsShowNumber" runat="server" />
<asp:DropDownList ID="IsAnonymity" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="IsVerify" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="validDays" runat="server" AutoPostBack="true" OnSelectedIndexChanged="validDays_SelectedIndexChanged"><asp:ListItem Value="1">永久有效</asp:ListItem><asp:ListItem Value="2">停止</asp:ListItem><asp:ListItem Value="3">有效天数</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="Days" runat="server" /><asp:Label ID="day" runat="server" Text="天" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Days" ErrorMessage="*" ValidationGroup="special" />
<asp:RangeValidator ID="Daysva" runat="server" ControlToValidate="Days" Type="Integer" MinimumValue="1" MaximumValue="36500" ErrorMessage="*" ValidationGroup="special" />
<asp:Label ID="style" runat="server" Text="限制方式" />
<asp:DropDownList ID="restrictMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="restrictMode_SelectedIndexChanged"><asp:ListItem Value="0">不限制</asp:ListItem><asp:ListItem Value="1">只能投一次</asp:ListItem><asp:ListItem Value="2">间隔时间</asp:ListItem></asp:DropDownList>
<asp:Label ID="objectlabel" runat="server" Text="限制对象" />
<asp:DropDownList ID="restrictObject" runat="server"><asp:ListItem Value="1">用户</asp:ListItem><asp:ListItem Value="2">IP</asp:ListItem></asp:DropDownList>
<asp:Label ID="Time" runat="server" Text="间隔" />
<asp:TextBox ID="restrictDays" runat="server" />
<asp:DropDownList ID="day2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="day2_SelectedIndexChanged"><asp:ListItem Value="1">天</asp:ListItem><asp:ListItem Value="2">小时</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="restrictDays" ErrorMessage="*" ValidationGroup="special" />
<asp:RangeValidator ID="restrictDaysva" runat="server" ControlToValidate="restrictDays" Type="Integer" MinimumValue="0" MaximumValue="100000" ErrorMessage="*" ValidationGroup="special" />
<asp:Button ID="ok" runat="server" ValidationGroup="special" OnClick="ok_Click" />
<asp:Button ID="add" runat="server" Text="添加问题" CausesValidation="false" OnClick="add_Click" />
<asp:Button ID="BackToResear" runat="server" Text="返回调查" CausesValidation="false" OnClick="BackToResear_Click" />
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="questionName" HeaderText="问题" />
<asp:BoundColumn DataField="optionsCount" HeaderText="选项数" />
<asp:BoundColumn DataField="optionsType" HeaderText="类型" />
<asp:BoundColumn DataField="NotNull" HeaderText="必答" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" CausesValidation="false" /> <asp:LinkButton ID="AddOptions" runat="server" CommandName="AddOptions" Text="选项" CausesValidation="false" /> <asp:LinkButton ID="VoteReview" runat="server" CommandName="VoteReview" Text="答案" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="trEdit" runat="server" visible="false"><td>
<asp:TextBox ID="txtName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtName" ErrorMessage="*" ValidationGroup="question" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="radio">单选</asp:ListItem><asp:ListItem Value="check">多选</asp:ListItem><asp:ListItem Value="text">填空</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlAllowNull" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
<asp:Button ID="update" runat="server" ValidationGroup="question" OnClick="update_Click" />
<asp:Button ID="Cancel" runat="server" Text="取 消" CausesValidation="false" OnClick="Cancel_Click" />
</td></tr></table>
</form>
</body>
</html>
