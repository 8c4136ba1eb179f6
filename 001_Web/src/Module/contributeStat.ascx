<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.contributeStat" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<input type="hidden" id="Hidden1" runat="server" />
<asp:TextBox ID="txtYear" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtYear" ErrorMessage="请输入年份" Display="None" /><asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtYear" ValidationExpression="\d{4}" ErrorMessage="年份应为四位数字" Display="None" />
<asp:DropDownList ID="ddlMonth" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lblInfo" runat="server" />
<asp:GridView ID="gvStatResult" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateField><ItemTemplate><asp:HyperLink ID="linkUnit" runat="server" NavigateUrl='<%# Eval("unitId") %>' Text='<%# Eval("unitName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="contributeCount" />
<asp:BoundField DataField="adoptCount" />
</Columns>
</asp:GridView>
<asp:Label ID="lblPage" runat="server" />
