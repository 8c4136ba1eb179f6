<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.GameTitleList" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="gameTitleListGrid" runat="server">
<ItemTemplate><asp:Image ID="gameTitlePic" runat="server" Visible="false" ImageUrl='<%# titlePic %>' /><asp:HyperLink ID="intactTitle" runat="server" NavigateUrl='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "intactTitle") %>' /><asp:Label ID="click" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "click") %>' /><asp:Label ID="isTop" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "isTop") %>' /><asp:Label ID="pkId" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "pkId") %>' /><asp:Label ID="updateTime" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "updateTime") %>' /><asp:Label ID="useListTitle" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "useListTitle") %>' /><asp:Label ID="useSubHeading" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "useSubHeading") %>' /></ItemTemplate>
</asp:DataList>
<asp:HyperLink ID="more" runat="server" Visible="false" />
<asp:Image ID="Image1" runat="server" Visible="false" />
