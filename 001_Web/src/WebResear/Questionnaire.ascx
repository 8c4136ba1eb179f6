<%@ Control Language="C#" ClassName="Questionnaire" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // 学校评估问卷: shows the questions of questionnaire ResearId (the view pages' BigClassId) with
    // their options; the page's hidden Check ("question=option@") and Info ("option=text@") bring
    // back a school's answers. Saving or submitting opens WebResearVote.aspx, which reads the answers
    // from the hidden fields t='Info' and t='data' written into this block.
    public int ResearId;
</script>
<div id="questionnaire">
<% foreach (DataRow q in new DataAccess.GetData().WebResearQuestionByBigClassId(ResearId).Tables["table"].Rows) { %>
<div data-question="<%= q["pkId"] %>">
<p><%= HttpUtility.HtmlEncode(q["questionName"].ToString()) %></p>
<% foreach (DataRow o in new DataAccess.GetData().WebResearOptionsBypkId(Convert.ToInt32(q["pkId"])).Tables["table"].Rows) { %>
<% if (o["IsTextbox"].ToString() == "1") { %>
<label><%= HttpUtility.HtmlEncode(o["optionsName"].ToString()) %><input type="text" data-option="<%= o["pkId"] %>" /></label>
<% } else { %>
<label><input type="<%= q["optionsType"].ToString() == "2" ? "checkbox" : "radio" %>" name="q<%= q["pkId"] %>" value="<%= o["pkId"] %>" /><%= HttpUtility.HtmlEncode(o["optionsName"].ToString()) %></label>
<% } %>
<% } %>
</div>
<% } %>
</div>
<script type="text/javascript">
var Questionnaire = {
    researId: <%= ResearId %>,
    box: function () { return document.getElementById("questionnaire"); },
    hidden: function (t, value) {
        var input = document.createElement("input");
        input.type = "hidden";
        input.setAttribute("t", t);
        input.value = value;
        this.box().appendChild(input);
    },
    fill: function () {
        var check = document.getElementById("Check"), info = document.getElementById("Info");
        var inputs = this.box().getElementsByTagName("input"), i, j, pairs;
        pairs = check ? check.value.split("@") : [];
        for (i = 0; i < inputs.length; i++) {
            for (j = 0; j < pairs.length; j++) {
                if (inputs[i].type != "text" && pairs[j] == inputs[i].name.substring(1) + "=" + inputs[i].value) inputs[i].checked = true;
            }
        }
        // a school's texts (Info), or for the administrator the averages (Aver) and shares (Percent)
        var aver = document.getElementById("Aver"), percent = document.getElementById("Percent");
        pairs = (info ? info.value : "") + (aver ? aver.value : "");
        pairs = pairs.split("@");
        for (i = 0; i < inputs.length; i++) {
            for (j = 0; j < pairs.length; j++) {
                var p = pairs[j].split("=");
                if (inputs[i].type == "text" && p[0] == inputs[i].getAttribute("data-option")) inputs[i].value = p[1];
            }
        }
        pairs = percent ? percent.value.split("@") : [];
        for (i = 0; i < inputs.length; i++) {
            for (j = 0; j < pairs.length; j++) {
                var q = pairs[j].split("=");
                if (inputs[i].type != "text" && q[0] == inputs[i].name.substring(1) && q[1] == inputs[i].value) {
                    inputs[i].parentNode.appendChild(document.createTextNode(" " + q[2] + "%"));
                }
            }
        }
    },
    send: function (query) {
        var box = this.box(), blocks = box.getElementsByTagName("div"), old = box.getElementsByTagName("input");
        for (var k = old.length - 1; k >= 0; k--) if (old[k].getAttribute("t")) box.removeChild(old[k]);
        this.hidden("Info", this.researId + "=");
        for (var i = 0; i < blocks.length; i++) {
            var value = "*" + blocks[i].getAttribute("data-question") + "|", inputs = blocks[i].getElementsByTagName("input");
            for (var j = 0; j < inputs.length; j++) {
                if (inputs[j].type == "text" && inputs[j].value != "") value += "<ID%" + inputs[j].getAttribute("data-option") + "%ID>&<Text%" + inputs[j].value + "%Text>|";
                if (inputs[j].type != "text" && inputs[j].checked) value += "<ID%" + inputs[j].value + "%ID>=<Text%%Text>|";
            }
            this.hidden("data", value);
        }
        window.open("WebResearVote.aspx?ClientID=questionnaire" + query);
    }
};
window.onload = function () { Questionnaire.fill(); };
</script>
