<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.VoteReview" %>
<html>
<head><title></title>
</head>
<body>
<form id="newsMange" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="questionId" HeaderText="问题" />
<asp:BoundColumn DataField="Message" HeaderText="答案" />
<asp:BoundColumn DataField="userName" HeaderText="用户" />
<asp:BoundColumn DataField="IP" HeaderText="IP" />
<asp:BoundColumn DataField="IsSaved" HeaderText="状态" />
<asp:BoundColumn DataField="date" HeaderText="时间" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<span id="trEdit" runat="server"><asp:Button ID="allCheck" runat="server" Text="全 选" OnClick="allCheck_Click" />
<asp:Button ID="update" runat="server" Text="删 除" OnClick="update_Click" />
<asp:Button ID="Cancel" runat="server" Text="返 回" OnClick="Cancel_Click" /></span>
</form>
</body>
</html>
