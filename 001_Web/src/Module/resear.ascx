<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.resear" %>
<div class="<%= researCss %>">
<asp:Label ID="title" runat="server" />
<asp:RadioButtonList ID="sati" runat="server" DataTextField="name" DataValueField="pkId" />
<input type="button" id="toupiao" runat="server" value="投票" onclick="researVote(this)" />
<a href="<%= PathPrefix %>User/resear.aspx?bigClassId=<%= bigClassPkId %>" target="_blank">查看</a>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
</div>
<script type="text/javascript">
function researVote(button) {
    var inputs = button.parentNode.getElementsByTagName("input");
    for (var i = 0; i < inputs.length; i++) {
        if (inputs[i].type == "radio" && inputs[i].checked) {
            window.open("<%= PathPrefix %>User/resear.aspx?bigClassId=<%= bigClassPkId %>&pkId=" + inputs[i].value);
            return;
        }
    }
}
</script>
