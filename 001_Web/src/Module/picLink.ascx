<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.picLink" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="newsGrid" runat="server" RepeatDirection="Horizontal"><ItemTemplate><a href='<%# DataBinder.Eval(Container.DataItem, "[3]") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "[2]") %></a></ItemTemplate></asp:DataList>
