<%@ WebService Language="C#" Class="Web.Service.Task.MainResults" %>
