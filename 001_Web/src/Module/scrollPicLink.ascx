<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.scrollPicLink" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<marquee onmouseover="this.stop()" onmouseout="this.start()"><asp:DataList ID="ScrollPicLinkDataList" runat="server" RepeatDirection="Horizontal"><ItemTemplate><a href='<%# DataBinder.Eval(Container.DataItem, "[3]") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "[2]") %></a></ItemTemplate></asp:DataList></marquee>
<asp:HyperLink ID="PicLinkHyperlink" runat="server" />
