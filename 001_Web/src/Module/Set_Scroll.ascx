<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Set_Scroll" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<a href="javascript:void(0)" onclick="setInterval(function(){window.scrollBy(0,1)},50)">滚屏</a>
