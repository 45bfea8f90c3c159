// Controls of the page Reports/TA_UI_Report_TotalHoursList.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_TotalHoursList
{
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderEmployees;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.RadioButton rbtnSummaryReport;
    protected global::System.Web.UI.WebControls.RadioButton rbtnTotalLate;
    protected global::System.Web.UI.WebControls.TextBox txtEmpId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtMinWorkHours;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
}
