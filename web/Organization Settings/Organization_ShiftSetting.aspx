<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_ShiftSetting" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/Sms.js"></script>
  <script type="text/javascript" src="../js/OrgSettings.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="Hidden2" runat="server" />
  <asp:HiddenField ID="hdf_OTRoundoff" runat="server" />
  <asp:HiddenField ID="hdf_controlID" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <ul>
    <li id="liGeneral" runat="server"><a href="#tab1"><asp:Label ID="lblGeneralTab" runat="server" /></a></li>
    <li id="liOTCompoff" runat="server"><a href="#tab2"><asp:Label ID="lblOTCompTab" runat="server" /></a></li>
    <li id="lirepConfig" runat="server"><a href="#tab3"><asp:Label ID="lblReportConfigTab" runat="server" /></a></li>
    <li id="liApproval" runat="server"><a href="#tab4"><asp:Label ID="lblApprovalTab" runat="server" /></a></li>
    <li id="liMyPref" runat="server"><a href="#tab5"><asp:Label ID="lblMyPrefTab" runat="server" /></a></li>
    <li id="liMailConfig" runat="server"><a href="#tab6"><asp:Label ID="lblMailTab" runat="server" /></a></li>
  </ul>

  <div id="tab1" runat="server">
    <asp:Label ID="lblCompany" runat="server" />
    <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true" onchange="LoadShiftSetting(this, 'Gen')"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lbl_CompanyDetails" runat="server" />
    <asp:Label ID="lbl_ShiftMax" runat="server" /> <asp:TextBox ID="txtBeforeShiftMax" runat="server" MaxLength="5" /> <asp:Label ID="Label1" runat="server" />
    <asp:Label ID="lbl_AfterShiftmax" runat="server" /> <asp:TextBox ID="txtAfterShiftMax" runat="server" MaxLength="5" /> <asp:Label ID="Label2" runat="server" />
    <asp:Label ID="lbl_ShiftBreak" runat="server" /> <asp:TextBox ID="txtShiftBreak" runat="server" MaxLength="5" />
    <asp:Label ID="lbl_ShitMaxbreak" runat="server" /> <asp:TextBox ID="txtShiftMaxBreak" runat="server" MaxLength="5" />
    <asp:Label ID="lbl_WeeklyWorkinghrs" runat="server" /> <asp:TextBox ID="txtWorkingHoursWeek" runat="server" MaxLength="6" />
    <asp:Label ID="lbl_MonthlyWorkinghrs" runat="server" /> <asp:TextBox ID="txtWorkingHoursMonth" runat="server" MaxLength="6" />
    <asp:Label ID="lbl_MonthClosureDate" runat="server" /> <asp:TextBox ID="txtMonthClosureDate" runat="server" />
    <asp:CustomValidator ID="CVMonthClosureDate" runat="server" ControlToValidate="txtMonthClosureDate" OnServerValidate="CompareTodate" Display="None" />
    <asp:Label ID="lblWeeklyOffStartHours" runat="server" /> <asp:Label ID="lblWeekOffStartHours" runat="server" /> <asp:TextBox ID="txtWeekOffStartHours" runat="server" MaxLength="5" />
    <asp:Label ID="lbl_ShiftMax_24HrsShift" runat="server" /> <asp:TextBox ID="txtBeforeShiftMax_24HrsShift" runat="server" MaxLength="5" />
    <asp:Label ID="lblWeekOffStartHours_24HrsShift" runat="server" /> <asp:TextBox ID="txtWeekOffStartHours_24HrsShift" runat="server" MaxLength="5" />
    <asp:Label ID="lblDataProcess" runat="server" />
    <asp:Label ID="lblTimeInterval" runat="server" /> <asp:TextBox ID="txtTimeInterval" runat="server" MaxLength="5" />
    <asp:Label ID="lblIgnoreDuplicatePunches" runat="server" />
    <asp:RadioButton ID="rbtIgnoreDuplicatesYes" runat="server" GroupName="IgnoreDuplicates" /><asp:RadioButton ID="rbtIgnoreDuplicatesNo" runat="server" GroupName="IgnoreDuplicates" Checked="true" />
    <asp:CheckBox ID="chkboxFreescan" runat="server" />
    <asp:Label ID="lbl_LeaveOnSuc" runat="server" /> <asp:Label ID="lblNoOfSuccessiveDays" runat="server" /> <asp:TextBox ID="txtNoOfSuccessiveDays" runat="server" MaxLength="3" />
    <div id="trException" runat="server">
      <asp:Label ID="lblExceptionDetails" runat="server" />
      <asp:CheckBoxList ID="chkboxExceptionDetails" runat="server"><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" /></asp:CheckBoxList>
      <asp:Label ID="lbl_Note" runat="server" />
    </div>
    <asp:Label ID="lblLuchDeductionSettings" runat="server" />
    <asp:Label ID="lblisLunchDeduct" runat="server" />
    <asp:RadioButton ID="rbtnYesLunch" runat="server" GroupName="Lunch" /><asp:RadioButton ID="rbtnNoLunch" runat="server" GroupName="Lunch" Checked="true" />
    <asp:Label ID="lblDeductionHours" runat="server" /> <asp:TextBox ID="txtDeductionHours" runat="server" MaxLength="5" />
    <div id="divDefaultlunch" runat="server">
      <asp:TextBox ID="txtDefaultLunch" runat="server" MaxLength="5" Text="01:00" />
      <asp:TextBox ID="txtLunchHrs" runat="server" MaxLength="5" Text="00:10" />
    </div>
    <asp:Label ID="lblExceptionHrs" runat="server" /> <asp:TextBox ID="txtExceptionHrs" runat="server" MaxLength="5" />
    <asp:TextBox ID="txtExceptionHours" runat="server" MaxLength="5" Text="00:40" />
    <asp:TextBox ID="txtNoInstances" runat="server" MaxLength="3" Text="0" />
    <asp:TextBox ID="txtNoLeaveDeduction" runat="server" MaxLength="5" Text="0" />
    <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lblMandat" runat="server" />
    <asp:LinkButton ID="btnSaveShiftSetting" runat="server" OnClick="btn_Add_Click" OnClientClick="return ShiftSettingSave('Gen');" />
  </div>

  <div id="tab2" runat="server">
    <asp:Label ID="lblCompany2" runat="server" />
    <asp:DropDownList ID="ddlCompanyOT" runat="server" AppendDataBoundItems="true" onchange="LoadShiftSetting(this, 'OT')"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList>
    <asp:Label ID="lbl_CompanyDetails1" runat="server" />
    <div id="trOvertimehead" runat="server"><asp:Label ID="lblOverTimeSettings" runat="server" /></div>
    <div id="trOverTime" runat="server">
      <asp:Label ID="lbl_OverTimeOnHolidays" runat="server" /> <asp:TextBox ID="txt_OvertmeOnholidays" runat="server" MaxLength="5" />
      <asp:RangeValidator ID="RngOverTimeOnHolidays" runat="server" ControlToValidate="txt_OvertmeOnholidays" Type="Double" MinimumValue="0" MaximumValue="24" Display="Dynamic" />
    </div>
    <div id="trWkOff" runat="server">
      <asp:Label ID="lbl_OverTimeOnWeeklyOff" runat="server" /> <asp:TextBox ID="txt_OvertimeOnWeeklyOff" runat="server" MaxLength="5" />
      <asp:RangeValidator ID="RngOverTimeOnWeeklyOff" runat="server" ControlToValidate="txt_OvertimeOnWeeklyOff" Type="Double" MinimumValue="0" MaximumValue="24" Display="Dynamic" />
    </div>
    <div id="trHoliWkOff" runat="server">
      <asp:Label ID="lblHoliWeek" runat="server" /> <asp:Label ID="lblOption" runat="server" />
      <asp:RadioButton ID="rbtnHoliday" runat="server" GroupName="HoliWeekOff" Checked="true" /><asp:RadioButton ID="rbtnWeekoff" runat="server" GroupName="HoliWeekOff" />
    </div>
    <asp:Label ID="lblFlexible" runat="server" />
    <asp:RadioButton ID="rbtnYes" runat="server" GroupName="Flexible" /><asp:RadioButton ID="rbtnNo" runat="server" GroupName="Flexible" Checked="true" />
    <asp:RadioButton ID="rbtnOrganization" runat="server" GroupName="FlexiType" Checked="true" /><asp:RadioButton ID="rbtnIndividualEmployee" runat="server" GroupName="FlexiType" />
    <div id="divFlexibleParameter" runat="server">
      <asp:Label ID="lblFlexibleHours" runat="server" />
      <asp:Label ID="lblFullDay" runat="server" /> <asp:RadioButton ID="rbFullDayYes" runat="server" GroupName="FullDay" Checked="true" /><asp:RadioButton ID="rbFullDayNo" runat="server" GroupName="FullDay" />
      <asp:Label ID="lblHalfDay" runat="server" /> <asp:RadioButton ID="rbHalfDayYes" runat="server" GroupName="HalfDay" Checked="true" /><asp:RadioButton ID="rbHalfDayNo" runat="server" GroupName="HalfDay" />
    </div>
    <div id="trOTRoundOff" runat="server">
      <asp:Label ID="lblOTRoundOff" runat="server" />
      <asp:RadioButton ID="rbtnOTEnable" runat="server" GroupName="OTRoundOff" /><asp:RadioButton ID="rbtnOTDisable" runat="server" GroupName="OTRoundOff" Checked="true" />
      <asp:Label ID="lblStartTime" runat="server" /> <asp:Label ID="lblEndTime" runat="server" /> <asp:Label ID="lblRoundedAs" runat="server" /> <asp:Label ID="Label3" runat="server" />
      <div id="divOTRoundoff"></div>
      <asp:LinkButton ID="btnAdd" runat="server" OnClientClick="return AddOTRow();" />
    </div>
    <div id="NonFlexiSettings" runat="server">
      <asp:Label ID="lblNonFlexiSettings" runat="server" />
      <asp:Label ID="lblAfterShiftTime" runat="server" /> <asp:CheckBox ID="chkboxAfterShiftTime" runat="server" />
      <asp:Label ID="lblBeforeShiftTime" runat="server" /> <asp:CheckBox ID="chkboxBeforeShiftTime" runat="server" />
      <asp:Label ID="lblConsiderDefinedWorkHours" runat="server" />
      <asp:RadioButton ID="rbtnDefinedWorkHoursYes" runat="server" GroupName="DefinedWorkHours" /><asp:RadioButton ID="rbtnDefinedWorkHoursNo" runat="server" GroupName="DefinedWorkHours" Checked="true" />
    </div>
    <div id="trFlexiOverTime" runat="server">
      <asp:Label ID="lblFlexSettings" runat="server" />
      <asp:Label ID="lblflexAfter" runat="server" /> <asp:CheckBox ID="chkflexAfter" runat="server" />
      <asp:Label ID="lblflexBefore" runat="server" /> <asp:CheckBox ID="chkflexBefore" runat="server" />
    </div>
    <div id="Compoff" runat="server"><asp:Label ID="lblCompensation" runat="server" /> <asp:TextBox ID="txtCompensationDays" runat="server" MaxLength="3" /></div>
    <div id="trOTCompOffSettings" runat="server"><asp:Label ID="lblOTCompOffSettings" runat="server" /></div>
    <div id="trHalfDayComoff" runat="server"><asp:Label ID="lblHalfDayComoff" runat="server" /> <asp:TextBox ID="txtHalfDayComoff" runat="server" MaxLength="5" /></div>
    <div id="trFullDayComoff" runat="server"><asp:Label ID="lblFullDayComoff" runat="server" /> <asp:TextBox ID="txtFullDayComoff" runat="server" MaxLength="5" /></div>
    <asp:Label ID="lblValidsDays" runat="server" /> <asp:TextBox ID="txtValidsDays" runat="server" MaxLength="3" />
    <div id="DivCompoff" runat="server">
      <asp:Label ID="lblCompoffRequest" runat="server" />
      <asp:RadioButton ID="rbtCompoffRequestYes" runat="server" GroupName="CompoffRequest" /><asp:RadioButton ID="rbtCompoffRequestNo" runat="server" GroupName="CompoffRequest" Checked="true" />
      <asp:Label ID="lbl_Comoffcarry" runat="server" />
      <asp:RadioButton ID="rbtnCompCarryYes" runat="server" GroupName="CompCarry" /><asp:RadioButton ID="rbtnCompCarryNo" runat="server" GroupName="CompCarry" Checked="true" />
    </div>
    <asp:Label ID="lbl_IndicatesMandatoryFields2" runat="server" />
    <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="return ShiftSettingSave('OT');" />
  </div>

  <div id="tab3" runat="server">
    <asp:Label ID="lbl_ReportCon" runat="server" />
    <asp:Label ID="lbl_WeekStartDay" runat="server" />
    <asp:DropDownList ID="ddlWeekStartDay" runat="server" onchange="GetWeekCount()"><asp:ListItem Value="1" Text="Sunday" /><asp:ListItem Value="2" Text="Monday" /><asp:ListItem Value="3" Text="Tuesday" /><asp:ListItem Value="4" Text="Wednesday" /><asp:ListItem Value="5" Text="Thursday" /><asp:ListItem Value="6" Text="Friday" /><asp:ListItem Value="7" Text="Saturday" /></asp:DropDownList>
    <asp:Label ID="lbl_WeekEndDay" runat="server" />
    <asp:DropDownList ID="ddlWeekEndDay" runat="server" onchange="GetWeekCount()"><asp:ListItem Value="1" Text="Sunday" /><asp:ListItem Value="2" Text="Monday" /><asp:ListItem Value="3" Text="Tuesday" /><asp:ListItem Value="4" Text="Wednesday" /><asp:ListItem Value="5" Text="Thursday" /><asp:ListItem Value="6" Text="Friday" /><asp:ListItem Value="7" Text="Saturday" /></asp:DropDownList>
    <asp:Label ID="lbl_DayCount1" runat="server" /> <span id="spnWeekCount"></span>
    <asp:Label ID="lbl_ReportCon1" runat="server" />
    <asp:Label ID="lblMonthStartDate" runat="server" /> <asp:DropDownList ID="ddlMonthStrDate" runat="server" onchange="GetMonthCount()"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblMonthEndDate" runat="server" /> <asp:DropDownList ID="ddlMonthEndDate" runat="server" onchange="GetMonthCount()"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lbl_DayCount2" runat="server" /> <span id="spnMonthCount"></span>
    <asp:Label ID="lbl_IndicatesMandatoryFields3" runat="server" />
    <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  </div>

  <div id="tab4" runat="server">
    <asp:Label ID="lblApprovalCompany" runat="server" />
    <asp:DropDownList ID="ddlApprovalCompany" runat="server" AppendDataBoundItems="true" onchange="LoadApproval(this)"><asp:ListItem Value="0" /></asp:DropDownList>
    <div id="trPattern" runat="server"><asp:Label ID="lbl_Pattern" runat="server" /> <asp:RadioButton ID="rbtnYesPattern" runat="server" GroupName="Pattern" /><asp:RadioButton ID="rbtnNoPattern" runat="server" GroupName="Pattern" Checked="true" /></div>
    <div id="trRoster" runat="server"><asp:Label ID="lbl_Roster" runat="server" /> <asp:RadioButton ID="rbtnYesRoster" runat="server" GroupName="Roster" /><asp:RadioButton ID="rbtnNoRoster" runat="server" GroupName="Roster" Checked="true" /></div>
    <div id="trOTApproval" runat="server"><asp:Label ID="lbl_OTApproval" runat="server" /> <asp:RadioButton ID="rbtnYesOTApproval" runat="server" GroupName="OTApproval" /><asp:RadioButton ID="rbtnNoOTApproval" runat="server" GroupName="OTApproval" Checked="true" /></div>
    <div id="trLeaveSanction" runat="server"><asp:Label ID="lbl_LeaveSanction" runat="server" /> <asp:RadioButton ID="rbtnYesLeaveSanction" runat="server" GroupName="LeaveSanction" /><asp:RadioButton ID="rbtnNoLeaveSanction" runat="server" GroupName="LeaveSanction" Checked="true" /></div>
    <div id="trPermissionSanction" runat="server"><asp:Label ID="lbl_PermissionSanction" runat="server" /> <asp:RadioButton ID="rbtnYesPermissionSanction" runat="server" GroupName="PermissionSanction" /><asp:RadioButton ID="rbtnNoPermissionSanction" runat="server" GroupName="PermissionSanction" Checked="true" /></div>
    <div id="trManualEntry" runat="server"><asp:Label ID="lbl_ManualEntry" runat="server" /> <asp:RadioButton ID="rbtnYesManualEntry" runat="server" GroupName="ManualEntry" /><asp:RadioButton ID="rbtnNoManualEntry" runat="server" GroupName="ManualEntry" Checked="true" /></div>
    <div id="trOnDutyEntry" runat="server"><asp:Label ID="lbl_OnDutyEntry" runat="server" /> <asp:RadioButton ID="rbtnYesOnDutyEntry" runat="server" GroupName="OnDutyEntry" /><asp:RadioButton ID="rbtnNoOnDutyEntry" runat="server" GroupName="OnDutyEntry" Checked="true" /></div>
    <div id="trApproval" runat="server"><asp:Label ID="lblApproval" runat="server" /> <asp:RadioButton ID="rbtnYesApproval" runat="server" GroupName="Approval" /><asp:RadioButton ID="rbtnNoApproval" runat="server" GroupName="Approval" Checked="true" /></div>
    <asp:Label ID="lbl_IndicatesMandatoryFields4" runat="server" /> <asp:Label ID="lbl_Man" runat="server" />
    <asp:LinkButton ID="btnSaveApprovalSet" runat="server" OnClick="btnSaveApprovalSet_Click" OnClientClick="return ApprovalSave();" />
  </div>

  <div id="tab5" runat="server">
    <asp:Label ID="lbl_HeaderDateandTimeFormat" runat="server" />
    <asp:RadioButton ID="rbtnddmmyyyy" runat="server" GroupName="DateFormat" Text="dd/MM/yyyy" /><asp:RadioButton ID="rbtnmmddyyyy" runat="server" GroupName="DateFormat" Text="MM/dd/yyyy" /><asp:RadioButton ID="rbtnddmmmyy" runat="server" GroupName="DateFormat" Text="dd-MMM-yyyy" />
    <asp:RadioButton ID="rbtnhhmmsstt" runat="server" GroupName="TimeFormat" Text="hh:mm tt" /><asp:RadioButton ID="rbtnHHmmss" runat="server" GroupName="TimeFormat" Text="HH:mm" />
    <asp:Label ID="lbl_Branding" runat="server" />
    <asp:Label ID="lbl_CusLogo" runat="server" /> <asp:FileUpload ID="fp_Upload" runat="server" />
    <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
    <asp:RadioButtonList ID="rbtDomain" runat="server"><asp:ListItem Value="0" Text="Yes" /><asp:ListItem Value="1" Text="No" Selected="True" /></asp:RadioButtonList>
    <asp:Label ID="lblDomain" runat="server" /> <asp:TextBox ID="txt_DomainName" runat="server" />
    <asp:Label ID="lblUserName" runat="server" /> <asp:TextBox ID="txt_AdminUserName" runat="server" />
    <asp:Label ID="lblPassword" runat="server" /> <asp:TextBox ID="txt_AdminPassword" runat="server" TextMode="Password" />
    <asp:LinkButton ID="lnhbtnTestDomain" runat="server" OnClick="lnhbtnTestDomain_Click" OnClientClick="return TestDomain();" />
    <asp:Label ID="lbl_IndicatesMandatoryFields5" runat="server" />
    <asp:LinkButton ID="lnkbtnmyReferences" runat="server" OnClick="lnkbtnmyReferences_Click" OnClientClick="return confirm(MsgMyReferences[3]);" />
  </div>

  <div id="tab6" runat="server">
    <asp:Label ID="lblEmailSettingsConfig" runat="server" />
    <asp:Label ID="lblMailId" runat="server" /> <asp:TextBox ID="txtMailId" runat="server" />
    <asp:Label ID="lblServerIP" runat="server" /> <asp:TextBox ID="txtIPAddress" runat="server" />
    <asp:Label ID="lblSMTPPort" runat="server" /> <asp:TextBox ID="txtSMTPPort" runat="server" MaxLength="5" />
    <asp:Label ID="lblSSLEnable" runat="server" /> <asp:RadioButton ID="rbtnSSLYes" runat="server" GroupName="SSL" /><asp:RadioButton ID="rbtnSSLNo" runat="server" GroupName="SSL" />
    <asp:Label ID="lblAuthentication" runat="server" />
    <asp:RadioButton ID="rbtnAuthenticationYes" runat="server" GroupName="Authentication" onclick="AuthenticateUserEnableDisable(1)" /><asp:RadioButton ID="rbtnAuthenticationNo" runat="server" GroupName="Authentication" onclick="AuthenticateUserEnableDisable(0)" />
    <asp:TextBox ID="txtUserName" runat="server" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
    <asp:Label ID="lbl_IndicatesMandatoryFields6" runat="server" />
    <asp:LinkButton ID="lnkMailConfig" runat="server" OnClick="lnkMailConfig_Click" OnClientClick="return MailSettingsCheck();" />
    <asp:Label ID="Label11" runat="server" />
    <asp:Label ID="lbl_EmailIDTest" runat="server" /> <asp:TextBox ID="txtEmailIDTest" runat="server" />
    <asp:Label ID="mailSendingmethod" runat="server" Visible="false" />
    <asp:LinkButton ID="lnkTestEmail" runat="server" OnClick="lnkTestEmail_Click" />
  </div>
</asp:Content>
