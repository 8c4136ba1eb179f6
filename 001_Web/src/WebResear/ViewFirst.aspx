<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebResear.ViewFirst" %>
<%@ Register Src="Questionnaire.ascx" TagName="Questionnaire" TagPrefix="wr" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<wr:Questionnaire runat="server" ResearId="4" />
<table id="Submit" runat="server"><tr>
<td id="Save" runat="server"><input type="button" value="保存" onclick="Questionnaire.send('&amp;IsSaved=1')" /></td>
<td><input type="button" value="提交" onclick="Questionnaire.send('&amp;IsShowResult=0')" /></td>
</tr></table>
<input type="hidden" id="Check" runat="server" />
<input type="hidden" id="Info" runat="server" />
<input type="hidden" id="Aver" runat="server" />
<input type="hidden" id="Percent" runat="server" />
</form>
</body>
</html>
