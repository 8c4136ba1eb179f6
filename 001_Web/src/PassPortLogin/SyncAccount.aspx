<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PassPortLogin.syncAccount" %>
