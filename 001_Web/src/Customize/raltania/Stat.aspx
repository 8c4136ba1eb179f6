<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Customize.raltania.Stat" %>
<html>
<head><title>文章统计</title>
<script type="text/javascript">
function moveColumns() {
    var source = document.getElementById('SelectSourceList'), destination = document.getElementById('SelectDestinationList'), ids = [];
    for (var i = 0; i < source.options.length; i++) {
        if (source.options[i].selected) destination.options.add(new Option(source.options[i].text, source.options[i].value));
    }
    for (var j = 0; j < destination.options.length; j++) ids.push(destination.options[j].value);
    document.getElementById('ResultValueList').value = ids.join(',');
    return false;
}
</script>
</head>
<body>
<form id="form1" runat="server">
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式：2010-01-01" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式：2010-01-01" />
用户 <asp:TextBox ID="Username" runat="server" />
<br />
<asp:ListBox ID="SelectSourceList" runat="server" SelectionMode="Multiple" />
<asp:Button ID="ResultClientButton" runat="server" Text="&gt;&gt;" OnClientClick="return moveColumns();" CausesValidation="false" />
<asp:ListBox ID="SelectDestinationList" runat="server" SelectionMode="Multiple" />
<asp:TextBox ID="ResultValueList" runat="server" style="display:none" />
<asp:Button ID="Button2" runat="server" Text="统计" OnClick="Search_Click" />
<br />
用户数 <asp:Label ID="user_count" runat="server" /> 文章数 <asp:Label ID="news_count" runat="server" /> 通过数 <asp:Label ID="passed_count" runat="server" />
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="fullName" HeaderText="用户" />
<asp:BoundColumn DataField="newsCount" HeaderText="发表文章" />
<asp:BoundColumn DataField="passedCount" HeaderText="审核通过" />
</Columns>
</asp:DataGrid>
<asp:Label ID="showPage" runat="server" />
<asp:Label ID="Showmessage" runat="server" />
</form>
</body>
</html>
