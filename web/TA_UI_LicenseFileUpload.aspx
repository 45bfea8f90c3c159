<%@ Page Language="C#" %>
<% Response.Redirect("~/System Settings/SystemSetting_LicenseUpdater.aspx"); %>
