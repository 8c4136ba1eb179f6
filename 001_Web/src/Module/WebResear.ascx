<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.WebResear" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<div id="<%= ClientID %>" class="<%= researCss %>" data-webresear="1">
<div id="ResearList" runat="server" visible="false">
<asp:DataGrid ID="dgResearList" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><a href='<%# PathPrefix + "newsInfo.aspx?pkId=" + DataBinder.Eval(Container.DataItem, "pkId") + "&IsWebResear=1&bigClassId=" + bigClassPkId %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "questionnaireSpecialName") %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="more" runat="server" Visible="false" />
</div>
<div id="WebResearDiv" runat="server">
<asp:Label ID="QuestionnaireTitle" runat="server"><%= GetTitle() %></asp:Label>
<asp:GridView ID="gvSignUp" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns><asp:TemplateField><ItemTemplate></ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<asp:Panel ID="abs" runat="server">
<asp:Panel ID="Submit1" runat="server">
<input type="button" id="toupiao" runat="server" value="投票" onclick="Symevo.WebResear.Vote(this)" />
</asp:Panel>
<asp:Panel ID="VoteView" runat="server">
<a href="<%= PathPrefix %>WebResearResultPole.aspx?bigClassPkId=<%= ResearPkId %>" target="_blank">查看结果</a>
</asp:Panel>
</asp:Panel>
</div>
</div>
<script type="text/javascript">
// 网上调查: each question keeps its answer in its hidden field t='data' (id = question + 10000):
// "*question|" then "<ID%option%ID>=<Text%%Text>|" for a chosen option and "<ID%option%ID>&<Text%text%Text>|"
// for a filled text box; WebResearVote.aspx reads these fields from this window.
var Symevo = Symevo || {};
Symevo.WebResear = Symevo.WebResear || {
    Rebuild: function (questionId) {
        var hidden = document.getElementById(questionId);
        var value = hidden.value.substring(0, hidden.value.indexOf("|") + 1);
        var inputs = hidden.parentNode.getElementsByTagName("input");
        for (var i = 0; i < inputs.length; i++) {
            var input = inputs[i], click = input.getAttribute("onclick") || "";
            if ((input.type == "radio" || input.type == "checkbox") && input.checked && click.indexOf("Txt(") < 0) {
                value += "<ID%" + input.value + "%ID>=<Text%%Text>|";
            }
            if (input.type == "text" && !input.disabled && input.value != "") {
                value += "<ID%" + input.getAttribute("optionsId") + "%ID>&<Text%" + input.value + "%Text>|";
            }
        }
        hidden.value = value;
    },
    Boxes: function (questionId, option) {
        var inputs = document.getElementById(questionId).parentNode.getElementsByTagName("input");
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].type == "text") inputs[i].disabled = inputs[i].getAttribute("optionsId") != option;
        }
    },
    CheckFormrd: function (radio, questionId, textOption) { this.Boxes(questionId, null); this.Rebuild(questionId); },
    CheckFormrdTxt: function (radio, questionId, textOption) { this.Boxes(questionId, radio.value); this.Rebuild(questionId); },
    CheckFormcb: function (box, questionId, option) { this.Rebuild(questionId); },
    CheckFormcbTxt: function (box, questionId, option) {
        var inputs = document.getElementById(questionId).parentNode.getElementsByTagName("input");
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].type == "text" && inputs[i].getAttribute("optionsId") == option) inputs[i].disabled = !box.checked;
        }
        this.Rebuild(questionId);
    },
    CheckFormtxb: function (text, questionId, question) { this.Rebuild(questionId); },
    Vote: function (button) {
        var box = button;
        while (!box.getAttribute("data-webresear")) box = box.parentNode;
        window.open("<%= PathPrefix %>WebResearVote.aspx?ClientID=" + box.id);
    }
};
</script>
