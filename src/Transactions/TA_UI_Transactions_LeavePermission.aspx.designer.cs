using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_LeavePermission
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected Label lbl_Header, lblFilter, lbl_EmployeeId, lbl_EmployeeName, lblEmpSwipe, lblTimePeriod, lblPermissionStartDate, lblPermissionEndDate, lbl_Error;
    protected HiddenField Hidden1;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeeDetails, trSwipeCardNo;
    protected TextBox txtEmployeeId, txt_EmpName, txtSwipeCard, txtPermissionStartDate, txtPermissionEndDate;
    protected Button btn_Search, btn_Clear, btn_Add;
    protected global::DevExpress.Web.ASPxGridView grv_Permission;
    protected ObjectDataSource ObjectDataSource1, ObjectDataSource2;
}
