<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.ColumnList" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:TreeView ID="Menu" runat="server" />
<asp:PlaceHolder ID="Content" runat="server" />
