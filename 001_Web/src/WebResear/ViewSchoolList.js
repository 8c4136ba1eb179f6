// 学校评估问卷的学校列表 (ViewFirstMain, ViewSecondMain; for the administrator): a page of the school
// accounts from Service/WebResear/SchoolVote.asmx/List (category 1: the first survey, 2: the second),
// each with the parts it has submitted and links to view its answers.
function SchoolList(containerId, category, pageIndex) {
    var parts = category == 1
        ? [["FirstSchoolInfo", "ViewFirstMain"], ["First", "ViewFirst"], ["Forth", "ViewForth"], ["Third", "ViewThird"],
           ["Second", "ViewSecond"], ["Fifth", "ViewFifth"], ["Sixth", "ViewSixth"]]
        : [["SecondResear", "ViewSecondMain"]];
    var req = new XMLHttpRequest();
    req.open("POST", "../Service/WebResear/SchoolVote.asmx/List", true);
    req.setRequestHeader("Content-Type", "application/json; charset=utf-8");
    req.onreadystatechange = function () {
        if (req.readyState != 4 || req.status != 200) return;
        var result = JSON.parse(req.responseText).d, html = "<table>";
        for (var i = 0; i < result.List.length; i++) {
            var school = result.List[i];
            html += "<tr><td>" + school.SchoolName + "</td>";
            for (var j = 0; j < parts.length; j++) {
                html += "<td><a href='" + parts[j][1] + ".aspx?userId=" + school.UserId + "'>" + (school[parts[j][0]] == 1 ? "已提交" : "未提交") + "</a></td>";
            }
            html += "</tr>";
        }
        html += "</table>";
        for (var p = 1; p <= result.PageCount; p++) {
            html += "<a href='javascript:SchoolList(\"" + containerId + "\"," + category + "," + p + ")'>" + p + "</a> ";
        }
        document.getElementById(containerId).innerHTML = html;
    };
    req.send(JSON.stringify({ pageSize: 20, pageIndex: pageIndex, category: category }));
}
