<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.discussReview" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<asp:Label ID="title" runat="server" />
<asp:Label ID="content" runat="server" />
<asp:DataGrid ID="reviewInfo" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn Visible="false"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "title") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn Visible="false"><ItemTemplate><img src='<%# DataBinder.Eval(Container.DataItem, "userPhoto") %>' alt="" /> <%# DataBinder.Eval(Container.DataItem, "ipAddress") %> <%# DataBinder.Eval(Container.DataItem, "name") %> <%# DataBinder.Eval(Container.DataItem, "updateTime") %><br /><%# DataBinder.Eval(Container.DataItem, "content") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn Visible="false"><ItemTemplate><img src='<%# DataBinder.Eval(Container.DataItem, "userPhoto") %>' alt="" /> <%# DataBinder.Eval(Container.DataItem, "name") %> <%# DataBinder.Eval(Container.DataItem, "updateTime") %><br /><%# DataBinder.Eval(Container.DataItem, "content") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="noReview" runat="server" />
<table><tr><td id="turnover" runat="server"><asp:Label ID="showPage" runat="server" /></td></tr></table>
<table>
<tr><td><asp:Label ID="appearReviewNews" runat="server" /></td></tr>
<tr><td><asp:TextBox ID="reviewName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="reviewName" EnableClientScript="false" /></td></tr>
<tr><td><asp:TextBox ID="reviewContent" runat="server" TextMode="MultiLine" Rows="5" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="reviewContent" EnableClientScript="false" /></td></tr>
<tr><td><asp:Button ID="okReview" runat="server" Text="发表" OnClick="okReview_Click" /></td></tr>
</table>
<script type="text/javascript">
// refuses an empty comment and one holding a filtered word (site property reviewFiltrate, "a|b")
function validReview(id, filtrate) {
    var box = document.getElementById(id + "_reviewContent"), text = box.value.replace(/^\s+|\s+$/g, "");
    if (text == "") return false;
    var words = filtrate.split("|");
    for (var i = 0; i < words.length; i++) {
        if (words[i] != "" && text.indexOf(words[i]) > -1) return false;
    }
    return true;
}
</script>
