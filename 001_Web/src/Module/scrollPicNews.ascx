<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.scrollPicNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<marquee onmouseover="this.stop()" onmouseout="this.start()"><asp:DataList ID="newsGrid" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "imageName") %><br /><a href='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' title='<%# DataBinder.Eval(Container.DataItem, "about") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "intactTitle") %></a></ItemTemplate></asp:DataList></marquee>
<asp:HyperLink ID="more" runat="server" Visible="false" />
