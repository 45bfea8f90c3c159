<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_SystemLeft" %>
<div id="mnu" runat="server"><span class="LeftMenuHeader">System Settings</span>
  <a class="leftMenu" href="../System%20Settings/System_DateTimeFormat.aspx">Date and time formats</a>
  <a class="leftMenu" href="../System%20Settings/System_Branding.aspx">Branding</a>
  <a class="leftMenu" href="../System%20Settings/System_MultiLingual.aspx">Languages</a>
  <a class="leftMenu" href="../System%20Settings/System_ChangePassword.aspx">Change password</a>
  <a class="leftMenu" href="../System%20Settings/System_AuditTrail.aspx">Audit trail</a>
  <a class="leftMenu" href="../System%20Settings/SystemSetting_MailConfiguration.aspx">Mail configuration</a>
  <a class="leftMenu" href="../System%20Settings/SystemSetting_ViewLicenseInfo.aspx">Licence information</a>
</div>
