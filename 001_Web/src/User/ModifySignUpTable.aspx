<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ModifySignUpTable" %>
<html>
<head><title>修改报名记录</title></head>
<body>
<form id="addNews" runat="server">
<asp:GridView ID="gvSignUp" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="ShowName" HeaderText="项目" />
<asp:TemplateField HeaderText="内容"><ItemTemplate></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Button ID="ok" runat="server" Text="保 存" OnClick="ok_Click" />
<asp:Button ID="cancel" runat="server" Text="取消" CausesValidation="false" OnClick="cancel_Click" />
</form>
</body>
</html>
