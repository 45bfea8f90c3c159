public partial class Transactions_TA_UI_Transactions_BonusLeaveAllocation
{
    protected global::System.Web.UI.WebControls.Label lblBonusLeave;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblLoading;
    protected global::System.Web.UI.WebControls.Panel pnlLoading;
    protected global::System.Web.UI.WebControls.Panel pnlProgress;
    protected global::System.Web.UI.WebControls.HiddenField hdnProgress;
    protected global::AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected global::System.Web.UI.UpdatePanel upLeave;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected global::AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::AjaxControlToolkit.AutoCompleteExtender acEmpName;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::AjaxControlToolkit.AutoCompleteExtender acEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected global::UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderBonusLeave;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.GridView gvEmpBonusLeave;
    protected global::System.Web.UI.WebControls.ValidationSummary vsBonusLeaveSummary;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeGrid;
}
