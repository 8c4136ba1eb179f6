<%@ WebService Language="C#" Class="Web.Service.FlashGameGetRankService" %>
