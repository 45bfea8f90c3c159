using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_LeaveApplication
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected Label lbl_Header, lblFilter, lbl_EmployeeId, lbl_EmployeeName, lblEmpSwipe, lblTimePeriod, lblLeaveStartDate, lblLeaveEndDate, lbl_Error, lblDataView;
    protected HiddenField Hidden1, Hidden2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeeDetails, trSwipeCardNo;
    protected TextBox txtEmployeeId, txt_EmpName, txtSwipeCard, txtLeaveStartDate, txtLeaveEndDate;
    protected Button btn_Search, btn_Clear, btn_Add;
    protected global::DevExpress.Web.ASPxGridView grv_LeaveApplication;
    protected ObjectDataSource ObjectDataSource1, ObjectDataSource2, ObjectDataSource3, ObjectDataSource4;
}
