<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.mediaNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="image" runat="server" />
<asp:PlaceHolder ID="control" runat="server" />
