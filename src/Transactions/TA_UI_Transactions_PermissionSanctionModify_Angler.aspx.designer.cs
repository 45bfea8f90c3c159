public partial class Transactions_TA_UI_Transactions_PermissionSanctionModify_Angler
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_EmpName;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected global::System.Web.UI.WebControls.Label lblEmpID;
    protected global::System.Web.UI.WebControls.Label lblLevel;
    protected global::System.Web.UI.WebControls.Label lblPermissionApplicationDateData;
    protected global::System.Web.UI.WebControls.Label lbl_Permissiondate;
    protected global::System.Web.UI.WebControls.Label lblPermissionDate;
    protected global::System.Web.UI.WebControls.Label lbl_PermissionFromTime;
    protected global::System.Web.UI.WebControls.Label lblPermissionFromTime;
    protected global::System.Web.UI.WebControls.Label lbl_PermissionToTime;
    protected global::System.Web.UI.WebControls.Label lblPermissionToTime;
    protected global::System.Web.UI.WebControls.Label lblAppliedHours;
    protected global::System.Web.UI.WebControls.Label lbl_Reason;
    protected global::System.Web.UI.WebControls.Label lblReason;
    protected global::System.Web.UI.WebControls.Label lbl_Remarks;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtApprovalCC;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLeaveConversation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatus;
    protected global::System.Web.UI.WebControls.RadioButtonList rblStatus;
    protected global::System.Web.UI.WebControls.RadioButton rbApproved;
    protected global::System.Web.UI.WebControls.RadioButton rbForwarded;
    protected global::System.Web.UI.WebControls.RadioButton rbPending;
    protected global::System.Web.UI.WebControls.RadioButton rbRejected;
    protected global::System.Web.UI.WebControls.RadioButton rbReply;
    protected global::System.Web.UI.WebControls.RadioButton rbResend;
    protected global::System.Web.UI.WebControls.HiddenField hdnStatusofApplication;
    protected global::System.Web.UI.WebControls.HiddenField hdnAutorityLevel;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
