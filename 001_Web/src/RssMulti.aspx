<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.RssMulti" ContentType="text/xml" %><?xml version="1.0" encoding="utf-8"?>
<rss version="2.0">
<channel>
<title><%= Server.HtmlEncode(ClassTitle == "" ? name : ClassTitle) %></title>
<link><%= PathPrefix %></link>
<description><%= Server.HtmlEncode(ClassTitle == "" ? name : ClassTitle) %></description>
<asp:Repeater ID="RSSRepeater" runat="server"><ItemTemplate>
<item>
<title><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "intactTitle").ToString()) %></title>
<link><%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %></link>
<author><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "Author").ToString()) %></author>
<pubDate><%# Convert.ToDateTime(DataBinder.Eval(Container.DataItem, "updateTime")).ToString("r") %></pubDate>
</item>
</ItemTemplate></asp:Repeater>
</channel>
</rss>
