<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeavePolicyView" %>
<!DOCTYPE html>
<html id="htmlLeavePolicy" runat="server">
<head runat="server">
  <title>Leave Policy</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="stylebuild" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeavePolicy" runat="server" /></h3>
  <p><asp:Label ID="lbl_PolicyName" runat="server" />: <asp:Label ID="lblPolicyName" runat="server" /> <asp:Label ID="lbl_RecordStatus" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" />: <asp:Label ID="lblEmployeeCategory" runat="server" /> <asp:Label ID="lblEmpType" runat="server" />: <asp:Label ID="lblEmployeeType" runat="server" /> <asp:Label ID="lblGender" runat="server" />: <asp:Label ID="lbl_Gender" runat="server" /> <asp:Label ID="lblReligion" runat="server" />: <asp:Label ID="lbl_Religion" runat="server" /></p>
  <h4><asp:Label ID="lbl_LeaveConfi" runat="server" /></h4>
  <asp:Table ID="tbl_LeavePolicy" runat="server">
    <asp:TableHeaderRow>
      <asp:TableHeaderCell><asp:Label ID="lblLeaveType" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblApplicableDays" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell ID="hdrMaxDaysPerMon" runat="server"><asp:Label ID="lblMaxDaysPerMon" runat="server" /></asp:TableHeaderCell>
      <asp:TableHeaderCell><asp:Label ID="lblMaxDaysSpell" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblMinDaysSpell" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblSpellsyear" runat="server" /></asp:TableHeaderCell>
      <asp:TableHeaderCell><asp:Label ID="lblLOP" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblMaxLOP" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblCountWeekoff" runat="server" /></asp:TableHeaderCell>
      <asp:TableHeaderCell><asp:Label ID="lblBorrow" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblCarryOver" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblMAccdays" runat="server" /></asp:TableHeaderCell>
      <asp:TableHeaderCell><asp:Label ID="lblEncash" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblApplAfterDays" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblCalcFactor" runat="server" /></asp:TableHeaderCell>
      <asp:TableHeaderCell><asp:Label ID="lblWorkDays" runat="server" /></asp:TableHeaderCell><asp:TableHeaderCell><asp:Label ID="lblCountFactor" runat="server" /></asp:TableHeaderCell>
    </asp:TableHeaderRow>
  </asp:Table>
  <h4><asp:Label ID="lblPermissionHeading" runat="server" /></h4>
  <p><asp:Label ID="lbl_MaxPermissionHoursPerMonth" runat="server" />: <asp:Label ID="lblMaxHrsMonth" runat="server" /> <asp:Label ID="lbl_MaxNoOfInstancesPerMonth" runat="server" />: <asp:Label ID="lblMaxInsMonth" runat="server" /> <asp:Label ID="lbl_MaxPermissionHoursPerInstance" runat="server" />: <asp:Label ID="lblMaxHrsIns" runat="server" /></p>
  <p><asp:CheckBox ID="chkAfterLeave" runat="server" Enabled="false" /> <asp:CheckBox ID="chkBeforeLeave" runat="server" Enabled="false" /> <span style="display:none"><asp:Label ID="lblPermissionAfterLeaveData" runat="server" /> <asp:Label ID="lblPermissionBeforeLeaveData" runat="server" /> <asp:Label ID="lblOtHourWiseData" runat="server" /> <asp:Label ID="lblOtDayWiseData" runat="server" /></span></p>
  <h4><asp:Label ID="lblCompOffConfig" runat="server" /></h4>
  <p><asp:RadioButton ID="rbt_HourWise" runat="server" GroupName="CompOff" Enabled="false" /> <asp:RadioButton ID="rbt_DayWise" runat="server" GroupName="CompOff" Enabled="false" /></p>
  <p><asp:Label ID="lblHalfDayComoff" runat="server" />: <asp:Label ID="lblHalfDayComoffText" runat="server" /> <asp:Label ID="lblFullDayComoff" runat="server" />: <asp:Label ID="lblFullDayComoffText" runat="server" /> <asp:Label ID="lblValidsDays" runat="server" />: <asp:Label ID="lblValidsDaysText" runat="server" /></p>
</form>
</body>
</html>
