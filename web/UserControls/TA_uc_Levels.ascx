<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_Levels" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/OrgLevels.js") %>'></script>
<table><tr><td id="set" runat="server"><div id="divOrgLevels"></div></td></tr></table>
