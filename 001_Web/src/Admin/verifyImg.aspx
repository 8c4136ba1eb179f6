<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.verifyImg" %>
