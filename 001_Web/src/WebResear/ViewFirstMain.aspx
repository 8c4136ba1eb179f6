<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.WebResear.ViewFirstMain" %>
<%@ Register Src="Questionnaire.ascx" TagName="Questionnaire" TagPrefix="wr" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<div id="ListService" runat="server"><script type="text/javascript" src="ViewSchoolList.js"></script></div>
<div id="ListContainer" runat="server"></div>
<wr:Questionnaire runat="server" ResearId="11" />
<div id="Submit" runat="server"><input type="button" value="保存" onclick="Questionnaire.send('&amp;IsSubmitSchoolInfo=1')" /></div>
<div id="Vote" runat="server"><a href="ViewFirst.aspx">详细数据投票</a></div>
<input type="hidden" id="Info" runat="server" />
</form>
<script type="text/javascript">
if (window.SchoolList && document.getElementById("ListContainer")) SchoolList("ListContainer", 1, 1);
</script>
</body>
</html>
