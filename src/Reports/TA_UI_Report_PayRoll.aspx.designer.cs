public partial class Reports_TA_UI_Report_PayRoll
{
    protected global::System.Web.UI.WebControls.Label lblPayrollReport;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lbl_Mandatory;
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected global::AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.HiddenField Hidden2;
    protected global::System.Web.UI.WebControls.HiddenField hdnReportFilters;
    protected global::System.Web.UI.WebControls.HiddenField hdnReportType1;
    protected global::System.Web.UI.WebControls.HiddenField hdnCompanyId1;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected global::System.Web.UI.WebControls.Label lblDuration;
    protected global::System.Web.UI.WebControls.DropDownList ddlDuration;
    protected global::UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderPayRoll;
    protected global::System.Web.UI.UpdatePanel upOrgLevel;
    protected global::System.Web.UI.WebControls.RadioButton rbtNormalReport;
    protected global::System.Web.UI.WebControls.RadioButton rbtGraphReport;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Button IDTest1;
}
