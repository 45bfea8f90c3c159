using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdmin
{
    protected Label lbl_Header, lbl_EmployeeId, lbl_EmployeeName, lblEmpSwipe, lblTimePeriod, lblLeaveStartDate, lblLeaveEndDate, lbl_Error;
    protected HiddenField Hidden1;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeeDetails, trSwipeCardNo;
    protected TextBox txtEmployeeId, txt_EmpName, txtSwipeCard, txtLeaveStartDate, txtLeaveEndDate;
    protected Button btn_Search, btn_Clear, btn_Add;
    protected GridView grv_LeaveApplication;
    protected ObjectDataSource ObjectDataSource1, ObjectDataSource2;
}
