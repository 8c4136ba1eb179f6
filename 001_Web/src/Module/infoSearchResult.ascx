<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.infoSearchResult" %>
<asp:GridView ID="SearchResult" runat="server" AllowPaging="true" AllowSorting="true"
    OnPageIndexChanging="SearchResult_PageIndexChanging" OnSorting="SearchResult_Sorting" OnRowDataBound="SearchResult_RowDataBound" />
