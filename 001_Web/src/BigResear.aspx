<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.BigResear" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<input type="text" id="Area" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorArea" runat="server" ControlToValidate="Area" />
<input type="text" id="Address" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorAddress" runat="server" ControlToValidate="Address" />
<input type="text" id="Zipcode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorZipcode" runat="server" ControlToValidate="Zipcode" />
<input type="text" id="Name" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorName" runat="server" ControlToValidate="Name" />
<input type="text" id="Department" runat="server" />
<input type="text" id="Duty" runat="server" />
<input type="text" id="Phone" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorPhone" runat="server" ControlToValidate="Phone" />
<input type="text" id="Datey" runat="server" />
<input type="text" id="Datem" runat="server" />
<input type="text" id="Dated" runat="server" />
<asp:Button ID="Submit" runat="server" OnClick="Submit_Click" />
<input type="hidden" id="Info" runat="server" />
</form>
</body>
</html>
