<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.WebResearResultCakeView" %>
<html>
<head><title>调查结果</title></head>
<body>
<form id="form1" runat="server">
<img src="../WebResearResultCake.aspx" alt="" />
<asp:Button ID="ViewPole" runat="server" Text="柱状图" OnClick="ViewPole_Click" />
</form>
</body>
</html>
