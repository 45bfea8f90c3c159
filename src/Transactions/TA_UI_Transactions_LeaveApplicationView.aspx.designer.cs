using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationView
{
    protected HtmlGenericControl htmlLeaveView, divLeaveConversation;
    protected HtmlLink stylebootstrap, stylefontawesome, styleAdminLTE, stylecustom, stylefonts;
    protected Label lbl_HeaderLeaveApplication, lbl_EmployeeID1, lbl_EmployeeID, lbl_EmployeeName1, lbl_EmployeeName, lbl_LeaveApplicationDate1, lbl_LeaveApplicationDate,
        lbl_LeaveRestrictedHoliday, lblType, lbl_LeaveType, lblLeaveType, lbl_Numberofdaysapplied, lblNumberofdaysapplied, lbl_From, lblFromDate, lbl_To, lblToDate,
        lbl_FromSession, lblSessionFrom, lbl_ToSession, lblSessionTo, lbl_Reason, lblReason;
    protected Button btn_Delete, btn_Cancel;
}
