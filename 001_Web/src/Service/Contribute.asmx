<%@ WebService Language="C#" Class="web.Contribute" %>
