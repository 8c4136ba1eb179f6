<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.FlashGameAddScores" %>
