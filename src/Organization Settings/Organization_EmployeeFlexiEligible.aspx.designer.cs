/// <summary>The controls of the page's markup that its code uses.</summary>
public partial class Organization_Settings_Organization_EmployeeFlexiEligible
{
    protected global::System.Web.UI.WebControls.Label lblEmployeeDetailsReport;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.Label lbl_FlexibleHours;
    protected global::System.Web.UI.WebControls.Label lblSelect;
    protected global::System.Web.UI.WebControls.RadioButton rdby2n;
    protected global::System.Web.UI.WebControls.RadioButton rdbn2y;
    protected global::System.Web.UI.WebControls.RadioButton rdbAll;
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    protected global::System.Web.UI.WebControls.Label lblFrom;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.Label lblTo;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_FromDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
}
