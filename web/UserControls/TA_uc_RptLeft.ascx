<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_RptLeft" %>
<div id="mnu" runat="server"><span class="LeftMenuHeader">Reports</span>
  <a class="leftMenu" href="../Reports/Report_OrgSettings.aspx">Organization settings</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_RawData.aspx">Raw data</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_DetailAttendance.aspx">Detailed attendance</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_MonthlyAttendance.aspx">Monthly attendance</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_LateInGrid.aspx">Late in</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_OverTime.aspx">Overtime</a>
  <a class="leftMenu" href="../Reports/TA_UI_Report_Summary.aspx">Summary</a>
</div>
