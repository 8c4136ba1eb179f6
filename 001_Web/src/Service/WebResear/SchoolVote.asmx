<%@ WebService Language="C#" Class="Web.Service.WebResear.SchoolVote" %>
