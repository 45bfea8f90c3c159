<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_OrganizationLevels_Mandatory" %>
<script type="text/javascript" src='<%= ResolveUrl("~/js/OrgLevels.js") %>'></script>
<asp:Panel ID="pnlLevel" runat="server" />
