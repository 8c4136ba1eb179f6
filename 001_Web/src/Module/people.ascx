<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.people" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="newsGrid" runat="server"><ItemTemplate><a href='<%# PathPrefix + "User/introduce.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "pic") %><br /><%# DataBinder.Eval(Container.DataItem, "name") %></a></ItemTemplate></asp:DataList>
<asp:HyperLink ID="more" runat="server" Visible="false" />
