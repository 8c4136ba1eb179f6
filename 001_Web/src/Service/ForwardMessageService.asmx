<%@ WebService Language="C#" Class="Web.Service.ForwardMessageService" %>
