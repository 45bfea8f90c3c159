using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_LeavePermissionView
{
    protected Label lbl_EmpName, lbl_EmployeeName, lblEmployeeIdData, lbl_PermissionApplicationDate, lbl_Permissiondate, lblPermissionDate, lbl_PermissionFromTime, lblPermissionFromTime,
        lbl_PermissionToTime, lblPermissionToTime, lblAppliedHours, lbl_Reason, lblReason, lbl_Remarks, lblRemarks, lbl_Status, lblStatus;
    protected TextBox txtApprovalCC, txtReasonForCancel;
    protected Button btnModify, btnBack, btn_Delete;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divLeaveConversation;
}
