// Controls of the page Reports/TA_UI_Report_LeaveAnalysis.aspx that its class uses (declared here, the class does not declare them).
public partial class Reports_TA_UI_Report_LeaveAnalysis
{
    protected global::System.Web.UI.WebControls.Label lblLeaveAnalysisReport;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderLeaveApplication;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    protected global::System.Web.UI.WebControls.Label lblFrom;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.Label lblTo;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_FromDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ToDate;
    protected global::System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    protected global::System.Web.UI.WebControls.Label lblIntimationType;
    protected global::System.Web.UI.WebControls.CheckBox chkPlannedLeave;
    protected global::System.Web.UI.WebControls.CheckBox chkUnPlannedLeaveWI;
    protected global::System.Web.UI.WebControls.CheckBox chkUnPlannedLeaveWOI;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    protected global::System.Web.UI.WebControls.GridView grdRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtEntryDate;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.LinkButton btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
}
