<%@ WebService Language="C#" Class="web.Service.CommonService" %>
