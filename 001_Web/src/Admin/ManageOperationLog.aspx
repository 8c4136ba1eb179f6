<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.ManageOperationLog" %>
<html>
<head><title>操作日志</title></head>
<body>
<form id="frmOperateList" runat="server">
<asp:LinkButton ID="btnSend" runat="server" Text="管理员操作日志" OnClick="btnSend_Click" />
<asp:LinkButton ID="btnExecute" runat="server" Text="普通用户操作日志" OnClick="btnExecute_Click" />
<asp:DataGrid ID="logList" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pkId" HeaderText="编号" />
<asp:BoundColumn DataField="operation" HeaderText="操作" />
<asp:BoundColumn DataField="operationUserName" HeaderText="操作人" />
<asp:BoundColumn DataField="operationIp" HeaderText="IP" />
<asp:BoundColumn DataField="operationTime" HeaderText="时间" />
<asp:BoundColumn DataField="operationResult" HeaderText="结果" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnView" runat="server" Text="查看" /><a href='ViewOperationDetail.aspx?pkId=<%# Eval("pkId") %>'>详细</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="lblPage" runat="server" />
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
</form>
</body>
</html>
