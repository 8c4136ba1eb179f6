<%@ WebService Language="C#" Class="Web.Service.GetWeatherOfTorsaNex" %>
