<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebResear.ViewSecondMain" %>
<%@ Register Src="Questionnaire.ascx" TagName="Questionnaire" TagPrefix="wr" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="ListService" runat="server"><script type="text/javascript" src="ViewSchoolList.js"></script></div>
<div id="ListContainer" runat="server"></div>
<wr:Questionnaire runat="server" ResearId="6" />
<table id="Submit" runat="server"><tr>
<td id="Save" runat="server"><input type="button" value="保存" onclick="Questionnaire.send('&amp;IsSaved=1')" /></td>
<td id="Vote" runat="server"><input type="button" value="提交" onclick="Questionnaire.send('&amp;IsShowResult=0')" /></td>
<td id="ViewDetail" runat="server"></td>
</tr></table>
<input type="hidden" id="Check" runat="server" />
<input type="hidden" id="Info" runat="server" />
<input type="hidden" id="Aver" runat="server" />
<input type="hidden" id="Percent" runat="server" />
</form>
<script type="text/javascript">
if (window.SchoolList && document.getElementById("ListContainer")) SchoolList("ListContainer", 2, 1);
// the text answers of each question with a text box (viewWebResearDetail.aspx)
(function () {
    var cell = document.getElementById("ViewDetail"), blocks = document.getElementById("questionnaire").getElementsByTagName("div");
    for (var i = 0; cell && i < blocks.length; i++) {
        var q = blocks[i].getAttribute("data-question");
        if (blocks[i].innerHTML.indexOf("type=\"text\"") > -1) cell.innerHTML += "<a href='viewWebResearDetail.aspx?QuestionId=" + q + "'>" + blocks[i].getElementsByTagName("p")[0].innerHTML + "</a> ";
    }
})();
</script>
</body>
</html>
