<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.itemReview" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="reviewNews" runat="server" />
<asp:LinkButton ID="reviewButton" runat="server" Text="查看评论" OnClick="reviewButton_Click" CausesValidation="false" />
<asp:DataGrid ID="reviewInfo" runat="server" AutoGenerateColumns="false" ShowHeader="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "title") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn Visible="false"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ipAddress") %> <%# DataBinder.Eval(Container.DataItem, "name") %> <%# DataBinder.Eval(Container.DataItem, "updateTime") %><br /><%# DataBinder.Eval(Container.DataItem, "content") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn Visible="false"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "name") %> <%# DataBinder.Eval(Container.DataItem, "updateTime") %><br /><%# DataBinder.Eval(Container.DataItem, "content") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="noReview" runat="server" />
<table id="allowReview" runat="server">
<tr><td><asp:Label ID="appearReviewNews" runat="server" /></td></tr>
<tr><td><asp:TextBox ID="reviewName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="reviewName" EnableClientScript="false" /></td></tr>
<tr><td><asp:TextBox ID="reviewContent" runat="server" TextMode="MultiLine" Rows="5" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="reviewContent" EnableClientScript="false" /></td></tr>
<tr><td><asp:Button ID="okReview" runat="server" Text="发表评论" OnClick="okReview_Click" /></td></tr>
</table>
