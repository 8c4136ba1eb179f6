<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.User._default" %>
