using System.Web.UI.WebControls;

public partial class Masters_TA_UI_Master_ShiftAdd
{
    protected Label lbl_ShiftTiming, lbl_IndicatesMandatoryFields, lbl_General, lblCompany, lblEmpCategory, lblDefaultShift, lbl24HrsShift, lbl_ShiftName, lbl_ShiftShortName,
        lbl_ShiftDescription, lblService, lbl_ShiftTimings, lbl_ShiftIn, lbl_ShiftOut, lbl_GraceShiftIn, lbl_GraceShiftOut, lbl_FirstHalfStartTime, lbl_FirstHalfEndTime,
        lbl_SecondHalfStartTime, lbl_SecondHalfEndTime, lblFirstHalfWorkHrs, Label1, lblSecondHalfWorkHrs, Label2, lbl_BreakTimings, lblBreakHours, lbl_StartTime1, lbl_EndTime1,
        lbl_StartTime2, lbl_EndTime2, lbl_StartTime3, lbl_EndTime3, lbl_StraightShiftReq, lbl_AttendancePresentMinHrs, lbl_MaxShiftWorkHours, lbl_OverTime,
        lbl_MinimumExtraTimeforOT, lbl_MaximumExtraTimeforOT, lbl_OvertimeOnWorkingDays, lbl_TotalWorkingHours, lbl_hrs3;
    protected HiddenField DefaultShiftCount;
    protected DropDownList ddlCompany, ddlEmpCatagory;
    protected RadioButton rbtnYes, rbtnNo, rb24HrsShiftYes, rb24HrsShiftNo, rbFreeScan, rbFunctionKey;
    protected CheckBox ckbStaightShift;
    protected TextBox txt_ShiftName, txtShiftShortName, txt_ShiftDescription, txt_ShiftInTime, txt_ShiftOuttime, txt_GraceShiftIn, txt_GraceShiftOut, txt_FirstHalfStartTime,
        txt_FirstHalfEndTime, txt_SecondHalfStartTime, txt_SecondHalfEndTime, txtFirstHalfWorkHrs, txtSecondHalfWorkHrs, txt_BreakStratTime1, txt_BreakEndTime1,
        txt_BreakStartTime2, txt_BreakEndTime2, txt_BreakStartTime3, txt_BreakEndTime3, txt_MinOTtmie, txt_MaxOTtime, txt_OverTimeWorkingDays, txt_TotalWorkingHourrs;
    protected LinkButton btnCalculateHrs, btn_Add, btn_Cancel;
}
