<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.selectItem" %>
<html>
<head><title>栏目选择</title></head>
<body>
<form id="myform" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:DropDownList ID="ddlTemplate" runat="server" DataTextField="name" DataValueField="pkId" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged" />
<asp:ListBox ID="d_b1" runat="server" SelectionMode="Multiple" />
<asp:ListBox ID="d_b2" runat="server" SelectionMode="Multiple" />
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<input type="hidden" id="d_name" runat="server" />
<input type="hidden" id="d_value" runat="server" />
</form>
</body>
</html>
