<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User.manageInfos" %>
<%@ Register TagPrefix="uc1" TagName="menuout" Src="../Module/menuout.ascx" %>
<html>
<head><title>信息管理</title></head>
<body>
<uc1:menuout ID="MenuBack1" runat="server" />
</body>
</html>
