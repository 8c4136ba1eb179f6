<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.letterLink" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="newsGrid" runat="server"><ItemTemplate><asp:Image ID="pic" runat="server" Visible="false" ImageUrl='<%# flagPic %>' /><a href='<%# DataBinder.Eval(Container.DataItem, "[3]") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "[1]") %></a></ItemTemplate></asp:DataList>
<asp:HyperLink ID="Hyperlink2" runat="server" />
