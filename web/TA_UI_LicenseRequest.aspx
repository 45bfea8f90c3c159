<%@ Page Language="C#" %>
<% Response.Redirect("~/System Settings/SystemSetting_LicenseRequest.aspx"); %>
