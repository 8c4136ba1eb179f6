<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.newsCalendar" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<div id="<%= ClientID %>_box" style="width:<%= Width %>px">
<div id="<%= ClientID %>_calendar"></div>
<asp:RadioButtonList ID="viewSelect" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="day" Selected="True">日</asp:ListItem>
<asp:ListItem Value="week">周</asp:ListItem>
<asp:ListItem Value="month">月</asp:ListItem>
</asp:RadioButtonList>
</div>
<script type="text/javascript">
// 新闻日历: draws the month, asks Service/CanlendarService.asmx/GetNewsCountByDay ("day|count@...")
// which days have news, and opens the day, week or month chosen in moreInfo.aspx.
(function () {
    var box = "<%= ClientID %>", bigClassId = <%= bigClassPkId %>;
    var linkUrl = "<%= PathPrefix %><%= LinkUrl %>";
    var shown = new Date();
    function view() {
        var radios = document.getElementById(box + "_box").getElementsByTagName("input");
        for (var i = 0; i < radios.length; i++) if (radios[i].checked) return radios[i].value;
        return "day";
    }
    function open(y, m, d) {
        window.open(linkUrl + "@content=" + y + "-" + m + "-" + d + "*type=" + view());
    }
    function draw(y, m, counts) {
        var first = new Date(y, m - 1, 1).getDay(), days = new Date(y, m, 0).getDate();
        var html = "<table><tr><td><a href='javascript:void(0)' data-move='-1'>&lt;</a></td><td colspan='5'>" + y + "年" + m + "月</td><td><a href='javascript:void(0)' data-move='1'>&gt;</a></td></tr><tr>";
        var names = "日一二三四五六";
        for (var i = 0; i < 7; i++) html += "<td>" + names.charAt(i) + "</td>";
        html += "</tr><tr>";
        for (var i = 0; i < first; i++) html += "<td></td>";
        for (var d = 1; d <= days; d++) {
            if ((first + d - 1) % 7 == 0 && d > 1) html += "</tr><tr>";
            html += counts[d] ? "<td><a href='javascript:void(0)' data-day='" + d + "' title='" + counts[d] + "'><b>" + d + "</b></a></td>" : "<td>" + d + "</td>";
        }
        html += "</tr></table>";
        var cal = document.getElementById(box + "_calendar");
        cal.innerHTML = html;
        var links = cal.getElementsByTagName("a");
        for (var i = 0; i < links.length; i++) {
            links[i].onclick = function () {
                if (this.getAttribute("data-day")) open(y, m, this.getAttribute("data-day"));
                else { shown = new Date(y, m - 1 + parseInt(this.getAttribute("data-move"), 10), 1); load(); }
            };
        }
    }
    function load() {
        var y = shown.getFullYear(), m = shown.getMonth() + 1;
        var req = new XMLHttpRequest();
        req.open("POST", "<%= PathPrefix %>Service/CanlendarService.asmx/GetNewsCountByDay", true);
        req.setRequestHeader("Content-Type", "application/json; charset=utf-8");
        req.onreadystatechange = function () {
            if (req.readyState != 4) return;
            var counts = {};
            if (req.status == 200) {
                var items = JSON.parse(req.responseText).d.split("@");
                for (var i = 0; i < items.length; i++) {
                    var p = items[i].split("|");
                    if (p.length == 2) counts[p[0]] = p[1];
                }
            }
            draw(y, m, counts);
        };
        req.send(JSON.stringify({ NewCanlendarBigClassId: bigClassId, month: m, year: y }));
    }
    load();
})();
</script>
