public partial class Transactions_TA_UI_Transactions_ManualTimeEntrySanctionModify
{
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_Error;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_EmpName;
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected global::System.Web.UI.WebControls.Label lbl_ManualTimeEntryDate;
    protected global::System.Web.UI.WebControls.Label lblManualTimeEntry_Date;
    protected global::System.Web.UI.WebControls.Label lbl_InEntry;
    protected global::System.Web.UI.WebControls.Label lblInDateTime;
    protected global::System.Web.UI.WebControls.Label lbl_OutEntry;
    protected global::System.Web.UI.WebControls.Label lblOutDateTime;
    protected global::System.Web.UI.WebControls.Label lbl_Reason;
    protected global::System.Web.UI.WebControls.Label lblReason;
    protected global::System.Web.UI.WebControls.RadioButtonList rblStatus;
    protected global::System.Web.UI.WebControls.Label lbl_Remarks;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
}
