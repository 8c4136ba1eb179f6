<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Module.SearchTodayInHistory" %>
<asp:TextBox ID="itemParameters" runat="server" Visible="false" />
<input type="hidden" id="searchHappenDate" runat="server" />
<input type="text" name="happenDate" value="<%= happenDate %>" size="4" maxlength="4" />
<script type="text/javascript">function makeHappenDate() { return /^[0-9]{4}$/.test(document.getElementsByName('happenDate')[0].value); }</script>
<asp:Button ID="search" runat="server" Text="查询" />
