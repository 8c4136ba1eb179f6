<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.ListLink" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="ListLinkDataList" runat="server"><ItemTemplate><asp:Label ID="IdLabel" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "pkId") %>' /><asp:Label ID="GroupNameLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "groupname") %>' /><br /><asp:ListBox ID="LinkListBox" runat="server" ondblclick="if(this.value!='')window.open(this.value)" /></ItemTemplate></asp:DataList>
