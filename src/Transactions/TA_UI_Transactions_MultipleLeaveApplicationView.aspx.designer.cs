using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationView
{
    protected Label LblLevelData, lblReason, lbl_EmployeeID, lbl_EmployeeID1, lbl_EmployeeName, lbl_EmployeeName1, lbl_HeaderLeaveApplication, lbl_Reason;
    protected Button btnModify, btn_Cancel, btn_Delete;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divLeaveConversation;
    protected GridView grv_LeaveApplication;
    protected SiteMapPath site;
    protected TextBox txtApprovalCC, txtReasonForCancel;
}
