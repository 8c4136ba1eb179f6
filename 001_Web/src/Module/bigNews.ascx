<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.bigNews" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:DataList ID="newsGrid" runat="server" />
<asp:Label ID="ContentLabel" runat="server" />
