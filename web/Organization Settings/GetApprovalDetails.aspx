<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_GetApprovalDetails" %>
<form id="form1" runat="server"></form>
