<%@ WebService Language="C#" Class="Web.Service.SensitiveWordMonitor" %>
