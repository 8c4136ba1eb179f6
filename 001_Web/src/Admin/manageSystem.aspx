<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.manageSystem" %>
<html>
<head><title>网站管理</title></head>
<frameset cols="200,*">
<frame name="left" src="left.aspx" />
<frame name="main" src="welcome.aspx" />
</frameset>
</html>
