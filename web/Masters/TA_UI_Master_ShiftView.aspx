<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftView" %>
<!DOCTYPE html>
<html id="htmlShift" runat="server">
<head id="Head1" runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderShiftTiming" runat="server" /></h3>
  <asp:Label ID="lblError" runat="server" />
  <asp:Label ID="lbl_General" runat="server" />
  <asp:Label ID="lbl_OrganizationLevel" runat="server" /> <asp:Label ID="lbl_OrgLevel" runat="server" />
  <asp:Label ID="lblDefaultShift" runat="server" /> <asp:Label ID="lblYesNo" runat="server" />
  <asp:Label ID="lbl_ShiftName1" runat="server" /> <asp:Label ID="lbl_ShiftName" runat="server" />
  <asp:Label ID="lbl_ShiftShortName1" runat="server" /> <asp:Label ID="lblShiftShortName" runat="server" />
  <asp:Label ID="lbl_ShiftDescription" runat="server" /> <asp:Label ID="lbl_ShiftDescr" runat="server" />
  <div id="lblshiftType" runat="server"><asp:Label ID="lblSeriveType" runat="server" /></div>
  <div id="lblshiftType1" runat="server"><asp:Label ID="lblServiceTypeData" runat="server" /></div>
  <asp:Label ID="lbl_ShiftTimings" runat="server" />
  <asp:Label ID="lbl_ShiftTiming1" runat="server" /> <asp:Label ID="lbl_ShiftTiming" runat="server" />
  <asp:Label ID="lbl24HrsShift" runat="server" /> <asp:Label ID="lbl24HrsShift_Data" runat="server" />
  <asp:Label ID="lbl_FirstHalfTimings" runat="server" /> <asp:Label ID="lblFirstHalfTimings" runat="server" />
  <asp:Label ID="lbl_SecondHalfTimings" runat="server" /> <asp:Label ID="lblSecondHalfTimings" runat="server" />
  <asp:Label ID="lblFirstHalfWorkHrs" runat="server" /> <asp:Label ID="lblFirstHalfWorkHrsData" runat="server" />
  <asp:Label ID="lblSecondHalfWorkHrs" runat="server" /> <asp:Label ID="lblSecondHalfWorkHrsData" runat="server" />
  <asp:Label ID="lbl_GraceShiftIn1" runat="server" /> <asp:Label ID="lbl_GraceShiftin" runat="server" />
  <asp:Label ID="lbl_GraceShiftOut1" runat="server" /> <asp:Label ID="lbl_GraceShiftout" runat="server" />
  <asp:Label ID="lbl_BreakTimings1" runat="server" />
  <asp:Label ID="lbl_StartTime1" runat="server" /> <asp:Label ID="lbl_brkin1" runat="server" /> <asp:Label ID="lbl_EndTime1" runat="server" /> <asp:Label ID="lbl_brkout1" runat="server" />
  <asp:Label ID="lbl_StartTime2" runat="server" /> <asp:Label ID="lbl_brkin2" runat="server" /> <asp:Label ID="lbl_EndTime2" runat="server" /> <asp:Label ID="lbl_brkout2" runat="server" />
  <asp:Label ID="lbl_StartTime3" runat="server" /> <asp:Label ID="lbl_brkin3" runat="server" /> <asp:Label ID="lbl_EndTime3" runat="server" /> <asp:Label ID="lbl_brkout3" runat="server" />
  <asp:Label ID="lbl_OverTime" runat="server" />
  <asp:Label ID="lbl_MinimumExtraTimeforOT" runat="server" /> <asp:Label ID="lbl_MinOt" runat="server" />
  <asp:Label ID="lbl_MaximumExtraTimeforOT" runat="server" /> <asp:Label ID="lbl_MaxOt" runat="server" />
  <asp:Label ID="lbl_OvertimeOnWorkingDays" runat="server" /> <asp:Label ID="lbl_OtWorkingday" runat="server" />
  <asp:Label ID="lbl_TotalWorkingHours" runat="server" /> <asp:Label ID="lbl_TotalWorkinghrs" runat="server" />
  <asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" />
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>
