public partial class Master_TA_UI_MasterLeaveTypeView
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlLeaveType;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.Label lbl_Leave;
    protected global::System.Web.UI.WebControls.Label lbl_LeaveType;
    protected global::System.Web.UI.WebControls.Label lbl_Des;
    protected global::System.Web.UI.WebControls.Label lbl_LeaveDescription;
    protected global::System.Web.UI.WebControls.Label lbl_Status;
    protected global::System.Web.UI.WebControls.Label lbl_RecordStatus;
    protected global::System.Web.UI.WebControls.Label lblCountFactor;
    protected global::System.Web.UI.WebControls.Label lblCountFactorData;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trCountFactor;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.Label lbl_EmpCategory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.Label lbl_EmpType;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lbl_Gender;
    protected global::System.Web.UI.WebControls.Label lblReligion;
    protected global::System.Web.UI.WebControls.Label lbl_Religion;
    protected global::System.Web.UI.WebControls.LinkButton btn_Modify;
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    protected global::System.Web.UI.WebControls.LinkButton btn_Cancel;
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
}
