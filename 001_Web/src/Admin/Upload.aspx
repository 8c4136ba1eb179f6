<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.Upload" %>
<html>
<head><title>上传文件</title></head>
<body>
<form id="myform" runat="server" enctype="multipart/form-data">
<input type="file" id="uploadfile" runat="server" />
<input type="text" id="netDiskUploadFile" runat="server" />
<input type="hidden" id="isSynch" runat="server" />
<input type="hidden" id="sType" runat="server" />
<input type="hidden" id="sAllowExt" runat="server" />
<input type="hidden" id="nAllowSize" runat="server" />
<input type="hidden" id="watermarkUseMode" runat="server" />
<input type="submit" value="上传" />
</form>
</body>
</html>
