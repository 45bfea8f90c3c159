// Controls of the page Reports/TA_UI_Report_DetailAttendance.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_DetailAttendance
{
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderDetailedAttendance;
    protected global::System.Web.UI.WebControls.LinkButton btnBack;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
    protected global::System.Web.UI.WebControls.LinkButton btn_EporttoXML;
    protected global::System.Web.UI.WebControls.LinkButton btn_Export;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl conHeader;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divdateTime;
    protected global::System.Web.UI.WebControls.HiddenField hdnReportFilters;
    protected global::System.Web.UI.WebControls.Label lblDateFilter;
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    protected global::System.Web.UI.WebControls.Label lblDetailedAttendanceReport;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lblFrom;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    protected global::System.Web.UI.WebControls.Label lblTo;
    protected global::System.Web.UI.WebControls.RadioButton rbCustom;
    protected global::System.Web.UI.WebControls.RadioButton rbThisMonth;
    protected global::System.Web.UI.WebControls.RadioButton rbThisweek;
    protected global::System.Web.UI.WebControls.RadioButton rbpreviousMonth;
    protected global::System.Web.UI.WebControls.RadioButton rbpreviousweek;
    protected global::System.Web.UI.WebControls.RadioButton rbtNormalReport;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator reqToDate;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trView;
    protected global::System.Web.UI.WebControls.TextBox txtEmpId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
}
