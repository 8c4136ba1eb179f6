<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.welcome" %>
<html>
<head><title></title></head>
<body>
欢迎使用网站管理系统
</body>
</html>
