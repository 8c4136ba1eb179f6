<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.MessageBoardSummary" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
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
<div><%# DataBinder.Eval(Container.DataItem, "content") %></div>
<asp:Panel ID="preply" runat="server"><asp:Label ID="PReplyLabel" runat="server" Text='<%# "回复：" + DataBinder.Eval(Container.DataItem, "reContent") %>' /></asp:Panel>
<asp:LinkButton ID="PReplyLinkButton" runat="server" CommandName="reply" Text="回复" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Image ID="Image1" runat="server" Visible="false" />
