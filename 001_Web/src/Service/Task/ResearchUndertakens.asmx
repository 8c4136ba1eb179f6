<%@ WebService Language="C#" Class="Web.Service.Task.ResearchUndertakens" %>
