<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageinfoSearch" %>
<html>
<head><title>信息查询</title>
<script type="text/javascript">
function selectOf(cellId) { return document.getElementById(cellId).getElementsByTagName("select")[0]; }
function AddCondition() {
  var f = selectOf("AddFields"), r = selectOf("AddRelations"), l = selectOf("AddLogicals");
  var c = document.getElementById("ConditionValueList"), w = document.getElementById("WhereConditionValueList");
  var v = f.value + "," + r.value + "," + l.value + ";";
  c.value += v; w.value += v;
  var row = document.getElementById("ConditionTable").insertRow(-1);
  row.insertCell(-1).innerHTML = f.value; row.insertCell(-1).innerHTML = r.value; row.insertCell(-1).innerHTML = "前台用户输入值"; row.insertCell(-1).innerHTML = l.value;
}
function ConditionRowDelete(e) { var tr = (e.target || e.srcElement).parentNode.parentNode; tr.parentNode.removeChild(tr); }
function ResultKeep() {
  var d = document.getElementById("SelectDestinationList"), v = [];
  for (var i = 0; i < d.options.length; i++) v.push(d.options[i].value);
  document.getElementById("ResultValueList").value = v.join(",");
}
function move(from, to) {
  var f = document.getElementById(from), t = document.getElementById(to);
  for (var i = f.options.length - 1; i >= 0; i--) if (f.options[i].selected) { t.appendChild(f.options[i]); }
  ResultKeep();
}
var fieldlist = [];
function ShowResultFormat() {
  var s = [];
  for (var i = 0; i < fieldlist.length; i++) { var f = fieldlist[i]; s.push([f.fieldName, f.width, f.wrap, f.fontColor, f.backgroundColor, f.fontSize, f.format].join(";")); }
  document.getElementById("ResultFormatText").value = s.join(",\n");
}
function ResultFormatKeep() { document.getElementById("TxtResultFormat").value = document.getElementById("ResultFormatText").value.replace(/\s*\n\s*/g, ""); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<asp:LinkButton ID="Import" runat="server" Text="导入数据" OnClick="Import_Click" />
<asp:LinkButton ID="Condition" runat="server" Text="查询条件" OnClick="Condition_Click" />
<a id="ResultClientButton" runat="server" href="#result">查询结果</a>
<asp:LinkButton ID="ClearData" runat="server" Text="清除数据" OnClick="ClearData_Click" />
<asp:LinkButton ID="ResultFormat" runat="server" Text="结果格式" OnClick="ResultFormat_Click" />
<asp:LinkButton ID="Memo" runat="server" Text="帮助说明" OnClick="Memo_Click" />
<table>
<tr id="InfoListBox" runat="server"><td>
<asp:GridView ID="InfoList" runat="server" OnDataBound="InfoList_DataBound" />
<asp:Label ID="Description" runat="server" />
<asp:HyperLink ID="First" runat="server" Text="首页" />
<asp:HyperLink ID="Previous" runat="server" Text="上一页" />
<asp:HyperLink ID="Next" runat="server" Text="下一页" />
<asp:HyperLink ID="Last" runat="server" Text="末页" />
<a name="result"></a>
<asp:ListBox ID="SelectSourceList" runat="server" SelectionMode="Multiple" Rows="8" />
<input type="button" value="&gt;&gt;" onclick="move('SelectSourceList','SelectDestinationList')" />
<input type="button" value="&lt;&lt;" onclick="move('SelectDestinationList','SelectSourceList')" />
<asp:ListBox ID="SelectDestinationList" runat="server" SelectionMode="Multiple" Rows="8" />
<asp:TextBox ID="ResultValueList" runat="server" style="display:none" />
<asp:LinkButton ID="Result" runat="server" Text="保存查询结果" OnClientClick="ResultKeep()" OnClick="Result_Click" />
</td></tr>
<tr id="ConditionBox" runat="server" visible="false"><td>
<asp:Table ID="ConditionTable" runat="server">
<asp:TableRow><asp:TableCell>字段</asp:TableCell><asp:TableCell>关系</asp:TableCell><asp:TableCell>值</asp:TableCell><asp:TableCell>逻辑</asp:TableCell><asp:TableCell></asp:TableCell></asp:TableRow>
<asp:TableRow></asp:TableRow>
</asp:Table>
<table><tr><td id="AddFields" runat="server"></td><td id="AddRelations" runat="server"></td><td>前台用户输入值</td><td id="AddLogicals" runat="server"></td>
<td><input type="button" value="添 加" onclick="AddCondition()" /></td></tr></table>
<asp:HiddenField ID="ConditionValueList" runat="server" />
<asp:HiddenField ID="WhereConditionValueList" runat="server" />
<asp:Button ID="ConditionSave" runat="server" Text="保存条件" OnClick="ConditionSave_Click" />
</td></tr>
<tr id="ImportBox" runat="server" visible="false"><td>
<asp:FileUpload ID="ExcelFile" runat="server" />
<asp:Button ID="ImportSaveButton" runat="server" Text="导入" OnClick="ImportSaveButton_Click" />
</td></tr>
<tr id="ResultFormatBox" runat="server" visible="false"><td>
<textarea id="ResultFormatText" rows="8" cols="80"></textarea>
<asp:HiddenField ID="TxtResultFormat" runat="server" />
<asp:Button ID="ResultFormatSaveButton" runat="server" Text="保存格式" OnClientClick="ResultFormatKeep()" OnClick="ResultFormatSaveButton_Click" />
</td></tr>
<tr id="MemoBox" runat="server" visible="false"><td>
<asp:DropDownList ID="DDLIsUserDefineHelp" runat="server">
<asp:ListItem Value="0">默认帮助</asp:ListItem>
<asp:ListItem Value="1">自定义帮助</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="TxtUserDefineHelp" runat="server" TextMode="MultiLine" />
<asp:Button ID="MemoSave" runat="server" Text="保存" OnClick="MemoSave_Click" />
</td></tr>
</table>
</form>
</body>
</html>
