<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Shift.js"></script></asp:Content>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_ShiftTiming" runat="server" /></h3>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="DefaultShiftCount" runat="server" />
  <asp:Label ID="lbl_General" runat="server" />
  <asp:Label ID="lblCompany" runat="server" /> <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lblDefaultShift" runat="server" /> <asp:RadioButton ID="rbtnYes" runat="server" GroupName="Default" /><asp:RadioButton ID="rbtnNo" runat="server" GroupName="Default" Checked="true" />
  <asp:Label ID="lbl24HrsShift" runat="server" /> <asp:RadioButton ID="rb24HrsShiftYes" runat="server" GroupName="Hrs24" /><asp:RadioButton ID="rb24HrsShiftNo" runat="server" GroupName="Hrs24" Checked="true" />
  <asp:Label ID="lbl_ShiftName" runat="server" /> <asp:TextBox ID="txt_ShiftName" runat="server" MaxLength="100" />
  <asp:Label ID="lbl_ShiftShortName" runat="server" /> <asp:TextBox ID="txtShiftShortName" runat="server" MaxLength="20" />
  <asp:Label ID="lbl_ShiftDescription" runat="server" /> <asp:TextBox ID="txt_ShiftDescription" runat="server" TextMode="MultiLine" />
  <div id="lblshiftType" runat="server"><asp:Label ID="lblService" runat="server" /></div>
  <div id="lblshiftType1" runat="server"><asp:RadioButton ID="rbFreeScan" runat="server" GroupName="ShiftType" Checked="true" /><asp:RadioButton ID="rbFunctionKey" runat="server" GroupName="ShiftType" /></div>
  <asp:Label ID="lbl_ShiftTimings" runat="server" />
  <asp:Label ID="lbl_ShiftIn" runat="server" /> <asp:TextBox ID="txt_ShiftInTime" runat="server" />
  <asp:Label ID="lbl_ShiftOut" runat="server" /> <asp:TextBox ID="txt_ShiftOuttime" runat="server" />
  <asp:Label ID="lbl_GraceShiftIn" runat="server" /> <asp:TextBox ID="txt_GraceShiftIn" runat="server" />
  <asp:Label ID="lbl_GraceShiftOut" runat="server" /> <asp:TextBox ID="txt_GraceShiftOut" runat="server" />
  <asp:Label ID="lbl_FirstHalfStartTime" runat="server" /> <asp:TextBox ID="txt_FirstHalfStartTime" runat="server" />
  <asp:Label ID="lbl_FirstHalfEndTime" runat="server" /> <asp:TextBox ID="txt_FirstHalfEndTime" runat="server" />
  <asp:Label ID="lbl_SecondHalfStartTime" runat="server" /> <asp:TextBox ID="txt_SecondHalfStartTime" runat="server" />
  <asp:Label ID="lbl_SecondHalfEndTime" runat="server" /> <asp:TextBox ID="txt_SecondHalfEndTime" runat="server" />
  <asp:Label ID="lblFirstHalfWorkHrs" runat="server" /> <asp:TextBox ID="txtFirstHalfWorkHrs" runat="server" /> <asp:Label ID="Label1" runat="server" />
  <asp:Label ID="lblSecondHalfWorkHrs" runat="server" /> <asp:TextBox ID="txtSecondHalfWorkHrs" runat="server" /> <asp:Label ID="Label2" runat="server" />
  <asp:Label ID="lbl_BreakTimings" runat="server" /> <asp:Label ID="lblBreakHours" runat="server" />
  <asp:Label ID="lbl_StartTime1" runat="server" /> <asp:TextBox ID="txt_BreakStratTime1" runat="server" /> <asp:Label ID="lbl_EndTime1" runat="server" /> <asp:TextBox ID="txt_BreakEndTime1" runat="server" />
  <asp:Label ID="lbl_StartTime2" runat="server" /> <asp:TextBox ID="txt_BreakStartTime2" runat="server" /> <asp:Label ID="lbl_EndTime2" runat="server" /> <asp:TextBox ID="txt_BreakEndTime2" runat="server" />
  <asp:Label ID="lbl_StartTime3" runat="server" /> <asp:TextBox ID="txt_BreakStartTime3" runat="server" /> <asp:Label ID="lbl_EndTime3" runat="server" /> <asp:TextBox ID="txt_BreakEndTime3" runat="server" />
  <asp:Label ID="lbl_StraightShiftReq" runat="server" /> <asp:CheckBox ID="ckbStaightShift" runat="server" />
  <asp:Label ID="lbl_AttendancePresentMinHrs" runat="server" /> <asp:Label ID="lbl_MaxShiftWorkHours" runat="server" />
  <asp:Label ID="lbl_OverTime" runat="server" />
  <asp:Label ID="lbl_MinimumExtraTimeforOT" runat="server" /> <asp:TextBox ID="txt_MinOTtmie" runat="server" />
  <asp:Label ID="lbl_MaximumExtraTimeforOT" runat="server" /> <asp:TextBox ID="txt_MaxOTtime" runat="server" />
  <asp:Label ID="lbl_OvertimeOnWorkingDays" runat="server" /> <asp:TextBox ID="txt_OverTimeWorkingDays" runat="server" />
  <asp:Label ID="lbl_TotalWorkingHours" runat="server" /> <asp:TextBox ID="txt_TotalWorkingHourrs" runat="server" /> <asp:Label ID="lbl_hrs3" runat="server" />
  <asp:LinkButton ID="btnCalculateHrs" runat="server" OnClientClick="CalculateHours(); return false;" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="return ShiftCheck();" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>
