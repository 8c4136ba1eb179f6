<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.SELTARENLogin.SeltarenLogout" %>
