<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.managedownload" %>
<html>
<head><title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal"><ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate></asp:DataList>
<asp:DataGrid ID="linkGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="FileName" HeaderText="文件" />
<asp:BoundColumn DataField="FilePath" HeaderText="路径" />
<asp:BoundColumn DataField="FileSize" HeaderText="大小" />
<asp:BoundColumn DataField="Grade" HeaderText="年级" />
<asp:BoundColumn DataField="Subject" HeaderText="学科" />
<asp:BoundColumn DataField="AutoType" HeaderText="类型" />
<asp:BoundColumn DataField="Click" HeaderText="下载次数" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="edit" Text="编辑" CausesValidation="false" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="main" runat="server" Text="首页" OnClick="main_Click" />
<asp:LinkButton ID="lastPage" runat="server" Text="上一页" OnClick="lastPage_Click" />
<asp:LinkButton ID="nextPage" runat="server" Text="下一页" OnClick="nextPage_Click" />
<asp:LinkButton ID="over" runat="server" Text="尾页" OnClick="over_Click" />
<asp:Label ID="pageindex" runat="server" Text="1" />/<asp:Label ID="Totalpage" runat="server" /> <asp:Label ID="rowcount" runat="server" />
<asp:TextBox ID="gotopage" runat="server" /><asp:Button ID="GO" runat="server" Text="GO" OnClick="GO_Click" />
<asp:TextBox ID="FilePath" runat="server" />
<asp:TextBox ID="FileSize" runat="server" />
<asp:DropDownList ID="grade" runat="server" />
<asp:DropDownList ID="subject" runat="server" />
<asp:DropDownList ID="AutoType" runat="server" />
<asp:Button ID="update" runat="server" Text="添 加" OnClick="update_Click" />
</form>
</body>
</html>
