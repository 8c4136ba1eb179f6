<%@ Application Language="C#" Inherits="web.User.Global" %>
