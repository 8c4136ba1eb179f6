<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Set_Zoom" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<a href="javascript:void(0)" onclick="document.body.style.zoom=(parseFloat(document.body.style.zoom||1)+0.1)">放大</a> <a href="javascript:void(0)" onclick="document.body.style.zoom=(parseFloat(document.body.style.zoom||1)-0.1)">缩小</a>
