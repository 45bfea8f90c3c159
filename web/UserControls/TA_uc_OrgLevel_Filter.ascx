<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_OrgLevel_Filter" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/OrgLevels.js") %>'></script>
<div id="divOrgLevels"></div>
