public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lblEmployeeIdData;
    protected global::System.Web.UI.WebControls.Label lbl_EmpName;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected global::System.Web.UI.WebControls.Label lblLevel;
    protected global::System.Web.UI.WebControls.Label lblLeaveApplicationDateData;
    protected global::System.Web.UI.WebControls.Label lblLeaveAvailedMonthData;
    protected global::System.Web.UI.WebControls.Label lblLeaveAvailedYearData;
    protected global::System.Web.UI.WebControls.Label lbl_Reason;
    protected global::System.Web.UI.WebControls.Label lblReason;
    protected global::System.Web.UI.WebControls.Label lbl_Remarks;
    protected global::System.Web.UI.WebControls.HiddenField hdnEmployeeId;
    protected global::System.Web.UI.WebControls.HiddenField hdnStatusofApplication;
    protected global::System.Web.UI.WebControls.HiddenField hdnAutorityLevel;
    protected global::System.Web.UI.WebControls.GridView grv_LeaveApplication;
    protected global::System.Web.UI.WebControls.RadioButton rbtnP;
    protected global::System.Web.UI.WebControls.RadioButton rbtnUPWI;
    protected global::System.Web.UI.WebControls.RadioButton rbtnUPWOI;
    protected global::System.Web.UI.WebControls.RadioButton rbApproved;
    protected global::System.Web.UI.WebControls.RadioButton rbForwarded;
    protected global::System.Web.UI.WebControls.RadioButton rbPending;
    protected global::System.Web.UI.WebControls.RadioButton rbRejected;
    protected global::System.Web.UI.WebControls.RadioButton rbResend;
    protected global::System.Web.UI.WebControls.RadioButton rbReply;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLeaveConversation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNotesConversation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatus;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtApprovalTO;
    protected global::System.Web.UI.WebControls.TextBox txtApprovalCC;
    protected global::System.Web.UI.WebControls.CheckBox chkBoxPrivateNotes;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
