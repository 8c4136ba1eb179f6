<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.special" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Image ID="pic" runat="server" Visible="false" />
<asp:Label ID="IdLabel" runat="server" Visible="false" />
<asp:DataList ID="SpecialDataList" runat="server"><ItemTemplate><asp:Image ID="pic" runat="server" Visible="false" ImageUrl='<%# flagPic %>' /><asp:HyperLink ID="title" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' /><asp:Label ID="IdLabel" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "pkId") %>' /></ItemTemplate></asp:DataList>
