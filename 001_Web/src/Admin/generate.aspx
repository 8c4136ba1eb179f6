<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="true" Inherits="web.Admin.generate" %>
<html>
<head><title>生成静态页面</title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="GalvadorHidden" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="generateTextBox" runat="server" />
<asp:Button ID="GenerateButton" runat="server" Text="生成" OnClientClick="document.getElementById('GalvadorHidden').value=document.getElementById('generateFrame').contentWindow.document.documentElement.outerHTML;" OnClick="GenerateButton_Click" />
<asp:Button ID="Button4" runat="server" Text="检查" OnClick="Button4_Click" />
<asp:Button ID="Button3" runat="server" Text="删除" OnClick="Button3_Click" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="InfoLabel" runat="server" />
<iframe id="generateFrame" src="../GenerateDefault.aspx"></iframe>
</form>
</body>
</html>
