<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.askAnswer" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:HyperLink ID="AddMessageHyperLink" runat="server" Text="我要提问" Target="_blank" />
<div id="container" runat="server" style="overflow:auto">
<asp:DataList ID="AskList" runat="server" CssClass='<%# AskAnswerCss %>'>
<ItemTemplate>
<asp:TextBox ID="pkId" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "pkId") %>' />
<div>问：<%# DataBinder.Eval(Container.DataItem, "title") %>（<%# DataBinder.Eval(Container.DataItem, "author") %>）<%# FormatString(DataBinder.Eval(Container.DataItem, "content").ToString()) %></div>
<div>答：<%# FormatString(DataBinder.Eval(Container.DataItem, "reContent").ToString()) %> <%# ReplyUserName(DataBinder.Eval(Container.DataItem, "userId").ToString()) %></div>
<asp:LinkButton ID="reply" runat="server" CommandName="reply" Text="回答" Visible='<%# UserId != 0 %>' />
</ItemTemplate>
</asp:DataList>
</div>
<asp:HyperLink ID="more" runat="server" Visible="false" />
<asp:Image ID="Image1" runat="server" Visible="false" />
