<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.infoSearch" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<div class="<%= css %>">
<div id="InfoSearchContainer" runat="server"></div>
<div id="InfoSearchButton" runat="server">
<input type="button" id="SubmitInfoSearch" runat="server" value="查询" />
<input type="reset" id="HelpInfoSearch" runat="server" value="帮助" />
</div>
<asp:TextBox ID="WhereCondition" runat="server" style="display:none" />
<asp:TextBox ID="Result" runat="server" style="display:none" />
<asp:TextBox ID="ResultFormat" runat="server" style="display:none" />
<asp:TextBox ID="ConditionList" runat="server" style="display:none" />
<asp:TextBox ID="LayoutTemplate" runat="server" style="display:none" />
<asp:TextBox ID="UserDefineHelp" runat="server" style="display:none" />
</div>
<script type="text/javascript">
// 信息检索: the condition list is "field,relation,logic;..." (User/manageinfoSearch); the filled
// boxes become the where clause. Module/infoSearchResult on newsInfo.aspx?template=infosearch reads it,
// the encrypted select list and result format, the menu name and the layout from cookies.
function InfoSearch_Click(list) {
    function value(id) { return document.getElementById(id).value; }
    function cookie(name, v) { document.cookie = name + "=" + encodeURIComponent(v) + "; path=/"; }
    var conditions = value(list.condition).split(";"), boxes = list.conditionid.split(","), where = "";
    for (var i = 0, b = 0; i < conditions.length; i++) {
        var c = conditions[i].split(",");
        if (c.length < 2) continue;
        var v = document.getElementById(boxes[b++]).value.replace(/'/g, "");
        if (v == "") continue;
        var term = c[0] + " " + c[1] + " '" + (c[1] == "LIKE" ? "%" + v + "%" : v) + "'";
        where = where == "" ? term : where + " " + (c[2] || "AND") + " " + term;
    }
    cookie("condition", where);
    cookie("result", value(list.result));
    cookie("resultformat", value(list.resultformat));
    cookie("menuname", list.menuname);
    cookie("layouttemplateid", value(list.layouttemplateid));
    location.href = "<%= PathPrefix %>newsInfo.aspx?pkId=0&template=infosearch";
}
function MyHelp(list, e) {
    var help = document.getElementById(list.userDefineHelp).value.split("{$$}");
    if (help.length > 1 && help[1] != "") alert(help[1]);
}
</script>
