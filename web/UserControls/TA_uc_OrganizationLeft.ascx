<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_OrganizationLeft" %>
<div id="mnu" runat="server"><span class="LeftMenuHeader">Organization Settings</span>
  <a class="leftMenu" href="../Masters/TA_UI_Master_OrganisationLevels.aspx">Organization levels</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_YearSetting.aspx">Year settings</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_HolidaySetting.aspx">Holiday settings</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_ShiftSetting.aspx">Shift settings</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_Tempweekdaylist.aspx">Temporary weekdays</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_AddlWeekoff.aspx">Additional week-offs</a>
  <a class="leftMenu" href="../Organization%20Settings/Organization_NewsView.aspx">News</a>
  <a class="leftMenu" href="../Organization%20Settings/LoginList.aspx">Logins</a>
  <a class="leftMenu" href="../Reports/Report_OrgSettings.aspx">Organization settings report</a>
</div>
