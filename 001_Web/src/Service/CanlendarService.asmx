<%@ WebService Language="C#" Class="Web.Service.CanlendarService" %>
