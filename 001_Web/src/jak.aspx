<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.jak" %>
<html>
<head id="Head1" runat="server"><title>资源下载</title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="Image1" runat="server" Visible="false" />
<asp:Label ID="Title" runat="server" />
关键字 <asp:TextBox ID="keywords" runat="server" />
<asp:Label ID="GradeText" runat="server" Text="年级" /> <asp:DropDownList ID="grade" runat="server" />
<asp:Label ID="SubjectText" runat="server" Text="学科" /> <asp:DropDownList ID="subject" runat="server" />
<asp:Label ID="AutoTypeText" runat="server" Text="类型" /> <asp:DropDownList ID="AutoType" runat="server" />
<asp:Button ID="submit1" runat="server" Text="搜索" OnClick="submit1_Click" />
<asp:Button ID="reset1" runat="server" Text="重置" OnClick="reset1_Click" />
<asp:Label ID="ResultText" runat="server" />
<div id="DataShow" runat="server">
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="资源" DataTextField="FileName" DataNavigateUrlField="pkId" DataNavigateUrlFormatString="downloadFile.aspx?pkId={0}" Target="_blank" />
<asp:BoundColumn HeaderText="类型" DataField="AutoType" />
<asp:BoundColumn HeaderText="大小(K)" DataField="FileSize" />
<asp:BoundColumn HeaderText="下载次数" DataField="Click" />
<asp:BoundColumn HeaderText="更新时间" DataField="updatetime" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="main" runat="server" Text="首页" OnClick="main_Click" />
<asp:LinkButton ID="lastPage" runat="server" Text="上一页" OnClick="lastPage_Click" />
<asp:LinkButton ID="nextPage" runat="server" Text="下一页" OnClick="nextPage_Click" />
<asp:LinkButton ID="over" runat="server" Text="尾页" OnClick="over_Click" />
第<asp:Label ID="pageindex" runat="server" Text="1" />页 共<asp:Label ID="Totalpage" runat="server" />页
<asp:Label ID="rowcount" runat="server" />条
<asp:TextBox ID="gotopage" runat="server" /> <asp:Button ID="GO" runat="server" Text="转到" OnClick="GO_Click" />
</div>
</form>
</body>
</html>
