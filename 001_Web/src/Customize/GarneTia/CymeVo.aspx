<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customize.GarneTia.CymeVo" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="GXTitle" runat="server" />
<asp:Label ID="GXMemo" runat="server" />
<asp:Button ID="DownloadFile" runat="server" OnClick="DownloadFile_Click" Text="下载" />
<asp:FileUpload ID="AddFile" runat="server" />
<asp:Button ID="AddSave" runat="server" OnClick="AddSave_Click" Text="上传" />
</form>
</body>
</html>
