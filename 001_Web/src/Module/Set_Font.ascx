<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.Set_Font" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<a href="javascript:void(0)" onclick="document.getElementById('__content').style.fontSize='16px'">大</a> <a href="javascript:void(0)" onclick="document.getElementById('__content').style.fontSize='14px'">中</a> <a href="javascript:void(0)" onclick="document.getElementById('__content').style.fontSize='12px'">小</a>
