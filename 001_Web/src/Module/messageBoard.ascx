<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.MessageBoard" %>
<script type="text/javascript">function CheckSearch() { return true; }</script>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<table id="TopTable" runat="server">
<tr><td>
查看编号 <asp:TextBox ID="NameTextBox" runat="server" /> 查看密码 <asp:TextBox ID="PwdTextBox" runat="server" TextMode="Password" />
<asp:Button ID="OkButton" runat="server" Text="查看保密留言" OnClick="OkButton_Click" />
<asp:HyperLink ID="MainHyperlink" runat="server" Text="全部留言" />
<asp:LinkButton ID="LBLinkButton" runat="server" Text="标题列表" OnClick="LBLinkButton_Click" />
<asp:LinkButton ID="PPLinkButton" runat="server" Text="详细列表" OnClick="PPLinkButton_Click" />
<asp:HyperLink ID="AddMessageHyperLink" runat="server" Text="我要留言" Target="_blank" />
</td></tr>
</table>
<asp:DataGrid ID="newsGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false" CssClass='<%# messageBoardCss %>'>
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Image ID="PicImage" runat="server" ImageUrl='<%# titlePic %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="pkId" HeaderText="编号" Visible="false" />
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><asp:HyperLink ID="TitleHyperLink" runat="server" Target="_blank" NavigateUrl='<%# PathPrefix + "User/MessageBoardDetail.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' /> <asp:Label ID="TimeLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "updateTime") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="author" HeaderText="留言人" Visible="false" />
<asp:BoundColumn DataField="click" HeaderText="点击" Visible="false" />
<asp:BoundColumn DataField="isTop" Visible="false" />
<asp:BoundColumn DataField="updateTime" HeaderText="留言时间" Visible="false" />
<asp:BoundColumn HeaderText="回复" Visible="false" />
<asp:TemplateColumn HeaderText="回复时间" Visible="false"><ItemTemplate><asp:Label ID="ReTimeLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "retime") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="userId" HeaderText="回复人" Visible="false" />
<asp:TemplateColumn Visible="false"><ItemTemplate>
<asp:HyperLink ID="PTitleHyperLink" runat="server" Target="_blank" NavigateUrl='<%# PathPrefix + "User/MessageBoardDetail.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' />
<%# DataBinder.Eval(Container.DataItem, "author") %> <%# DataBinder.Eval(Container.DataItem, "updateTime") %>
<asp:Label ID="IpLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "updateIp") %>' />
<div><%# FormatString(DataBinder.Eval(Container.DataItem, "content").ToString()) %></div>
<asp:Panel ID="preply" runat="server"><asp:Label ID="PReplyLabel" runat="server" Text='<%# "回复：" + FormatString(DataBinder.Eval(Container.DataItem, "reContent").ToString()) %>' /></asp:Panel>
<asp:LinkButton ID="PReplyLinkButton" runat="server" CommandName="reply" Text="回复" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="more" runat="server" Visible="false" />
<table id="SearchTable" runat="server">
<tr><td>
<asp:DropDownList ID="TypeDropDownList" runat="server">
<asp:ListItem Value="title">标题</asp:ListItem>
<asp:ListItem Value="author">留言人</asp:ListItem>
<asp:ListItem Value="content">内容</asp:ListItem>
<asp:ListItem Value="updateTime">日期</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="KeyTextBox" runat="server" /> <asp:Button ID="SearchButton" runat="server" Text="搜索" OnClick="SearchButton_Click" />
</td></tr>
</table>
<asp:Image ID="Image1" runat="server" Visible="false" />
