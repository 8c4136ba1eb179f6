<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.ManageTasks" %>
<html>
<head><title>课题管理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:DataList ID="menuNav" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Label ID="menuName" runat="server" /></ItemTemplate>
</asp:DataList>
<table>
<tr id="AddButtonBox" runat="server"><td>
<a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=add">添加课题</a>
</td></tr>
<tr id="ListContainer" runat="server" visible="false"><td>
<table>
<tr><th>编号</th><th>课题名称</th><th>申报单位</th><th>填报时间</th><th>状态</th><th>填报人</th><th>操作</th></tr>
<% if (_tasks != null) foreach (DataAccess.Model.Task.Tasks t in _tasks) { %>
<tr><td><%= Server.HtmlEncode(t.NO) %></td><td><%= Server.HtmlEncode(t.Title) %></td><td><%= Server.HtmlEncode(t.Department) %></td>
<td><%= t.JoinTime.ToString("yyyy-MM-dd") %></td><td><%= t.Status %></td><td><%= Server.HtmlEncode(GetUser(t.UserID)) %></td>
<td><a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=edd&step=0&tid=<%= t.ID %>">查看</a>
<a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=ed&tid=<%= t.ID %>">修改</a>
<a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=edd&step=1&tid=<%= t.ID %>">填写</a>
<a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=ds&tid=<%= t.ID %>">提交</a>
<a href="ManageTasks.aspx?bigClassID=<%= BigClassId %>&menuID=<%= menuId %>&ac=del&tid=<%= t.ID %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
<% } %>
</table>
<asp:Label ID="showPage" runat="server" />
</td></tr>
<tr id="AddContainer" runat="server" visible="false"><td>
课题编号<asp:TextBox ID="TxtNo" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtNo" ErrorMessage="请输入课题编号" />
课题名称<asp:TextBox ID="TxtTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtTitle" ErrorMessage="请输入课题名称" />
申报单位<asp:TextBox ID="TxtDepartment" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtDepartment" ErrorMessage="请输入申报单位" />
填报时间<asp:TextBox ID="TxtJoinTime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TxtJoinTime" ErrorMessage="请输入填报时间" />
<asp:Button ID="AddSave" runat="server" Text="添 加" Visible="false" OnClick="AddSave_Click" />
<asp:Button ID="EditSave" runat="server" Text="修 改" Visible="false" OnClick="EditSave_Click" />
</td></tr>
<tr id="EditContainer" runat="server" visible="false"><td>
<% string stepUrl = "ManageTasks.aspx?bigClassID=" + BigClassId + "&menuID=" + menuId + "&ac=edd&tid=" + TID + "&step="; %>
<asp:HyperLink ID="FirstNav" runat="server" Text="负责人与参加者" />
<asp:HyperLink ID="SecondNav" runat="server" Text="相关研究成果" />
<asp:HyperLink ID="ThirdNav" runat="server" Text="承担课题" />
<asp:HyperLink ID="FourthNav" runat="server" Text="设计论证" />
<asp:HyperLink ID="FifthNav" runat="server" Text="可行性分析" />
<asp:HyperLink ID="SixthNav" runat="server" Text="主要成果" />
<asp:HyperLink ID="SeventhNav" runat="server" Text="申报单位意见" />
<span id="TotalGroupNav" runat="server" visible="false"><asp:HyperLink ID="EighthNav" runat="server" Text="总课题组意见" /></span>
<span id="LeadingGroupNav" runat="server" visible="false"><asp:HyperLink ID="NinthNav" runat="server" Text="领导小组意见" /></span>
<a href="<%= stepUrl %>0">查看</a> <a href="<%= stepUrl %>1">1</a> <a href="<%= stepUrl %>2">2</a> <a href="<%= stepUrl %>3">3</a> <a href="<%= stepUrl %>4">4</a>
<a href="<%= stepUrl %>5">5</a> <a href="<%= stepUrl %>6">6</a> <a href="<%= stepUrl %>7">7</a> <a href="<%= stepUrl %>8">8</a> <a href="<%= stepUrl %>9">9</a>
</td></tr>
<tr id="ViewContainer" runat="server" visible="false"><td>
<asp:PlaceHolder ID="ViewDetailContainer" runat="server" />
<asp:Button ID="DownLoadFile" runat="server" Text="下载附件" CausesValidation="false" OnClick="DownLoadFile_Click" />
</td></tr>
<tr id="TasksContainer" runat="server" visible="false"><td>
负责人<asp:TextBox ID="TxtResponsiblePersons" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="TxtResponsiblePersons" ErrorMessage="请输入负责人" />
性别<asp:RadioButtonList ID="TxtRPSex" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem><asp:ListItem Value="3">保密</asp:ListItem>
</asp:RadioButtonList>
民族<asp:DropDownList ID="TxtRPNational" runat="server" DataTextField="Title" DataValueField="Value" />
出生日期<asp:TextBox ID="TxtRPBirthday" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="TxtRPBirthday" ErrorMessage="请输入出生日期" />
职务<asp:DropDownList ID="TxtRPPositions" runat="server" DataTextField="Title" DataValueField="Value" />
职称<asp:DropDownList ID="TxtRPTitle" runat="server" DataTextField="Title" DataValueField="Value" />
电子邮件<asp:TextBox ID="TxtRPEmail" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="TxtRPEmail" ErrorMessage="请输入电子邮件" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtRPEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" />
学位<asp:DropDownList ID="TxtRPEducation" runat="server" DataTextField="Title" DataValueField="Value" />
邮政编码<asp:TextBox ID="TxtRPPostCode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="TxtRPPostCode" ErrorMessage="请输入邮政编码" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TxtRPPostCode" ValidationExpression="\d{6}" ErrorMessage="邮政编码为六位数字" />
电话<asp:TextBox ID="TxtRPPhone" runat="server" />
专业<asp:TextBox ID="TxtRPExpertise" runat="server" />
通讯地址<asp:TextBox ID="TxtRPAddress" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="TxtRPAddress" ErrorMessage="请输入通讯地址" />
工作单位<asp:TextBox ID="TxtRPWorkDepartment" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="TxtRPWorkDepartment" ErrorMessage="请输入工作单位" />
预期最终成果<asp:CheckBoxList ID="TxtFinalResultsExpected" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="1">专著</asp:ListItem><asp:ListItem Value="2">译著</asp:ListItem><asp:ListItem Value="4">论文集</asp:ListItem>
<asp:ListItem Value="8">研究报告</asp:ListItem><asp:ListItem Value="16">工具书</asp:ListItem><asp:ListItem Value="32">电脑软件</asp:ListItem><asp:ListItem Value="64">其它</asp:ListItem>
</asp:CheckBoxList>
参加者：职称<asp:DropDownList ID="TxtPATitle" runat="server" DataTextField="Title" DataValueField="Value" />
职务<asp:DropDownList ID="TxtPAPosition" runat="server" DataTextField="Title" DataValueField="Value" />
学位<asp:DropDownList ID="TxtPAEducation" runat="server" DataTextField="Title" DataValueField="Value" />
<asp:Button ID="FirstSave" runat="server" Text="保 存" OnClick="FirstSave_Click" />
</td></tr>
<tr id="RelatedResearchResultsContainer" runat="server" visible="false"><td>相关研究成果（由页面脚本通过 Service/Task 维护）</td></tr>
<tr id="ResearchUndertakensContainer" runat="server" visible="false"><td>承担课题（由页面脚本通过 Service/Task 维护）</td></tr>
<tr id="DesignVerificationIssuesContainer" runat="server" visible="false"><td>
<asp:TextBox ID="TxtDesignVerificationIssues" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="TxtDesignVerificationIssues" ErrorMessage="请填写课题设计论证" />
<asp:Button ID="FourthSave" runat="server" Text="保 存" OnClick="FourthSave_Click" />
</td></tr>
<tr id="CompletedTheFeasibilityAnalysisContainer" runat="server" visible="false"><td>
<asp:TextBox ID="TxtCompletedTheFeasibilityAnalysis" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" ControlToValidate="TxtCompletedTheFeasibilityAnalysis" ErrorMessage="请填写可行性分析" />
<asp:Button ID="FifthSave" runat="server" Text="保 存" OnClick="FifthSave_Click" />
</td></tr>
<tr id="SixthContainer" runat="server" visible="false"><td>主要成果与最终研究成果（由页面脚本通过 Service/Task 维护）</td></tr>
<tr id="ApplyDepartmentContainer" runat="server" visible="false"><td>
<asp:TextBox ID="TxtTaskApplyDepartmentViews" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" ControlToValidate="TxtTaskApplyDepartmentViews" ErrorMessage="请填写申报单位意见" />
领导人<asp:TextBox ID="TxtTaskApplyDepartmentViewsUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" ControlToValidate="TxtTaskApplyDepartmentViewsUserName" ErrorMessage="请填写领导人" />
时间<asp:TextBox ID="TxtTaskApplyDepartmentViewsUserNameTime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" ControlToValidate="TxtTaskApplyDepartmentViewsUserNameTime" ErrorMessage="请填写时间" />
<asp:Button ID="TADVSave" runat="server" Text="保 存" OnClick="TADVSave_Click" />
</td></tr>
<tr id="TotalGroupViewsContainer" runat="server" visible="false"><td>
<asp:TextBox ID="TxtTotalGroupViews" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator14" runat="server" ControlToValidate="TxtTotalGroupViews" ErrorMessage="请填写总课题组意见" />
<asp:RadioButtonList ID="TxtTGVStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem>同意</asp:ListItem><asp:ListItem>不同意</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="TxtTotalGroupUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" ControlToValidate="TxtTotalGroupUserName" ErrorMessage="请填写审核人" />
<asp:TextBox ID="TxtTotalGroupUserNameTime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="TxtTotalGroupUserNameTime" ErrorMessage="请填写时间" />
<asp:Button ID="TGVSave" runat="server" Text="保 存" OnClick="TGVSave_Click" />
</td></tr>
<tr id="LeadingGroupViewsContainer" runat="server" visible="false"><td>
<asp:TextBox ID="TxtLeadingGroupViews" runat="server" TextMode="MultiLine" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator15" runat="server" ControlToValidate="TxtLeadingGroupViews" ErrorMessage="请填写领导小组意见" />
<asp:RadioButtonList ID="TxtLGVStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem>同意</asp:ListItem><asp:ListItem>不同意</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="TxtLeadingGroupViewsUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator19" runat="server" ControlToValidate="TxtLeadingGroupViewsUserName" ErrorMessage="请填写审核人" />
<asp:TextBox ID="TxtLeadingGroupViewsUserNameTime" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator20" runat="server" ControlToValidate="TxtLeadingGroupViewsUserNameTime" ErrorMessage="请填写时间" />
<asp:Button ID="LGVSave" runat="server" Text="保 存" OnClick="LGVSave_Click" />
</td></tr>
</table>
</form>
</body>
</html>
