<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customize.torsanex.GetOnlineAccountIds" %>
