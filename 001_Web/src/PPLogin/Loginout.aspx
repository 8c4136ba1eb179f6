<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PPLogin.Loginout" %>
