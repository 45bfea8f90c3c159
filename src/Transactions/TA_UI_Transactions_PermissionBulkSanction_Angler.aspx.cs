/*
 * Lists permission requests that are waiting for sanction in a grid, and lets the logged-in
 * reporting person or sanctioning authority forward or approve several of them at once. Page_Load
 * restores the filter (level, status, swipe card, name, code and date range) from Session or the
 * query string, and fills missing dates with the active year's bounds. It binds the grid on every
 * request and, on the first load only, decides which action buttons show. btnForward_Click and
 * btnApprove_Click walk the IDs in hdnSelectRow and update each request's status and conversation.
 * For each request they then build the mail thread with ControlCreation and send a notice through
 * SendMail, passing per-request data through fields and ViewState. Both handlers end by restoring
 * Status from the query string and binding the grid again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.UI.DataVisualization.Charting;
using System.Net.Mail;
using System.Net.Mime;
using System.Resources;
using DevExpress.Web;
using System.Web.SessionState;
using System.Globalization;
using System.Collections;
using Settings;


/// <summary>
/// Inherits Base.BasePage, whose Page_Load runs first and which supplies Message. The click
/// handlers depend on this page's Page_Load having already set LevelId, Status and the date range
/// and bound the grid, because it runs before them on every postback.
/// </summary>
public class Transactions_TA_UI_Transactions_PermissionBulkSanction_Angler : Base.BasePage
{
    #region " Controls "
    /// <summary>
    /// ASP.NET assigns these fields from the page markup by matching control IDs. A field whose ID
    /// is missing from the markup stays null, and the first use of it throws
    /// NullReferenceException.
    /// </summary>
    protected Label lbl_HeaderPermissionSanction;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected HiddenField hdnLeaveApplicationId;
    protected HtmlGenericControl divMandatory;
    protected Label lblSelectEmployee;
    protected HtmlGenericControl iframePopup;
    /// <summary>
    /// Holds the ticked permission IDs as text. Both action handlers turn it into an array and pass
    /// each entry through Convert.ToInt32, so a non-numeric entry throws FormatException.
    /// </summary>
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    /// <summary>
    /// LoadStrings captions columns 1 to 6 by index, and Page_Load hides column 0 whenever neither
    /// action is offered. HtmlRowCreated writes the duration text into cell 3 or cell 4, depending
    /// on whether the row has a chkSelect control.
    /// </summary>
    protected ASPxGridView gdPermissionSanctionView;
    protected Label lblRemarks;
    protected TextBox txtRemarks;
    protected Label lblApprovalTO;
    protected TextBox txtApprovalTO;
    protected Button btnApprovalTO;
    protected HtmlGenericControl tdApprovalTo;
    protected Label lblApprovalCC;
    /// <summary>
    /// SendMail splits its text on semicolons and adds each part to CC, so every part must be a
    /// well-formed address or that mail is not sent.
    /// </summary>
    protected TextBox txtApprovalCC;
    protected Button btnApprovalCC;
    /// <summary>
    /// Page_Load shows this together with divMandatory only when Approve or Forward is offered, and
    /// hides both again for empty grids and for statuses other than Pending or Forwarded.
    /// </summary>
    protected HtmlGenericControl dvRemarks;
    protected LinkButton btnForward;
    protected LinkButton btnApprove;
    protected LinkButton btnBack;
    #endregion

    #region " Private Property "
    /// <summary>
    /// Built on every request from the Session language name. LoadStrings, the row handler and all
    /// mail builders read localized text through rm with culture ci.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Working value reused for the start month number and then the end month number while the year
    /// bounds are built.
    /// </summary>
    private int vmonthValue;
    /// <summary>
    /// Bounds of the active year as month/day/year text. They fill From_Date and To_Date when no
    /// date filter is given.
    /// </summary>
    private string startDate;
    private string endDate;
    private string gstrDateFormat;
    private string NewStatus;
    /// <summary>
    /// The grid's status filter. Each handler overwrites it with the action status for every
    /// request, then reloads it from the query string before binding again.
    /// </summary>
    private string Status;
    private string StartMonth;
    private string EndMonth;
    private string StartYear;
    private string EndYear;
    /// <summary>
    /// Filter dates. Query-string values pass through DateConvertion, and empty values fall back to
    /// startDate and endDate.
    /// </summary>
    private string From_Date;
    private string To_Date;
    /// <summary>
    /// Formatted date and time range that SanctionViewDetails fills. SendMailToApplicant and
    /// SendMailToSanctionAuthority read these fields; the bulk handlers pass their own local values
    /// to SendMail instead.
    /// </summary>
    private string lblPermissionDate;
    private string lblPermissionFromTime;
    private string lblPermissionToTime;
    /// <summary>
    /// The request being processed. In the bulk handlers it changes with each loop step, and it
    /// also feeds the failure record in SendMailToApplicant.
    /// </summary>
    private int Permission_Id;
    private int Employee_Id;
    private string Remarks;
    private string EmployeeEamilId;
    private string strEmailIdSanctionAuthority;
    private string EmployeeName;
    private string Employee_Code_Id;
    private string strlevelName;
    private string gstrTimeFormat;
    private string source_Language;
    /// <summary>
    /// Selected request IDs parsed from hdnSelectRow at the start of each bulk handler.
    /// </summary>
    private string[] chkBoxIDs;
    /// <summary>
    /// Organisation level ID taken from the first parent-level row for each request; it selects the
    /// leave settings that supply ApprovalCC.
    /// </summary>
    private int gintCompanyId;
    /// <summary>
    /// Names of the applicant's reporting person and sanctioning authority. The handlers copy them
    /// to ViewState so that ControlCreation can label conversation entries with codes 1 and 2.
    /// </summary>
    private string reportingToEmployee;
    private string sanctioningEmployee;
    /// <summary>
    /// The handlers set this to null before each lookup, so after the lookup null means no
    /// reporting address was found for that request.
    /// </summary>
    private string strEmailIdReportingTo;
    //**For Checking User rights**//

    LeaveEventData objLeave = new LeaveEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    //**end**//
    private PermissionEventData_Angler objPermissionEventData = new PermissionEventData_Angler();
    private LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();

    private YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    private cls_Common objcls_Common = new cls_Common();
    private Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Result of the last grid query; bindpermissionsanctiondetails also stores it in ViewState for
    /// SortGrid.
    /// </summary>
    private DataTable dtPermissionSanctionView = new DataTable();
    private DataSet dsYearSetting = new DataSet();
    private DataTable dtSanctionView = new DataTable();
    /// <summary>
    /// Level filter. It comes from Session or is resolved through getNodes, and "0" becomes null
    /// unless the page was opened from the dashboard.
    /// </summary>
    private string LevelId = "";
    /// <summary>
    /// Search filters cached in Session. An empty value is stored when the query string has none.
    /// </summary>
    private string strSwipeCardNo = string.Empty;
    private string strEmployeeName = string.Empty;
    private string strEmployeeCodeId = string.Empty;
    /// <summary>
    /// Read from the Shift query parameter; only the dashboard link in btnBack_Click uses it.
    /// </summary>
    private string SelectedShift = string.Empty;
    /// <summary>
    /// Starts true. A missing sanctioning address or a failure inside a mail method sets it false,
    /// and that switches the final alert to the "Email not sent" text.
    /// </summary>
    private bool checkEmail = true;
    private string LastName = "";
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();
    private string NotSendedEmployeeCodeId = "";
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    /// <summary>
    /// Conversation HTML produced by ControlCreation through buildPage. SendMail puts it in place
    /// of the &lt;&lt;divMailThread&gt;&gt; placeholder.
    /// </summary>
    string strHtml = string.Empty;
    //LeaveConversation
    private CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    #endregion

    /// <summary>
    /// Runs on every request, including the postbacks that fire the click handlers, so the filter
    /// state and the grid binding below are ready before those handlers run.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        //**Language Translator**//

        this.source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The Session language name is used as the resource base name inside App_GlobalResources.
        // LoadStrings needs rm and ci set first.
        rm = new ResourceManager(this.source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        string isLevelFrommenu = "";
        // Checks view rights for menu 261 before anything else. Without rights, Response.Redirect
        // ends the request and nothing below runs.
        UserRights();
        //**end**//
        if (Convert.ToString(Session["LevelId"]) == string.Empty)
        {
            // On a first visit LevelId comes from the query string. A missing parameter throws
            // NullReferenceException, and a value outside the Int16 range throws
            // OverflowException. The value is resolved through getNodes against the user's
            // LevelRights, and both results are cached in Session so later postbacks skip the
            // query string.
            LevelId = Request.QueryString["LevelId"].ToString();
            isLevelFrommenu = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
            LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
            Session["Level"] = isLevelFrommenu;
            Session["LevelId"] = LevelId;
        }
        else
        {
            isLevelFrommenu = Convert.ToString(Session["Level"]);
            LevelId = Convert.ToString(Session["LevelId"]);
        }
        // Status is cached the same way. The query string is read only while the Session key is
        // empty, and clearAllSession empties it again.
        if (Convert.ToString(Session["PermissionSanctionStatus"]) == string.Empty)
        {
            Status = Convert.ToString(Request.QueryString["Status"]);
            Session["PermissionSanctionStatus"] = Status;
        }
        else
        {
            Status = Convert.ToString(Session["PermissionSanctionStatus"]);
        }
        //**For search panel valuses
        if (Convert.ToString(Session["strSwipeCardNo"]) == string.Empty)
        {
            // Each search filter follows the same rule of Session first, query string second. A
            // missing parameter is stored as an empty string, which makes the next request look at
            // the query string again.
            if (Request.QueryString["strSwipeCardNo"] != null)
            {
                strSwipeCardNo = Convert.ToString(Request.QueryString["strSwipeCardNo"]);
            }
            else
            {
                strSwipeCardNo = "";
            }

            Session["strSwipeCardNo"] = strSwipeCardNo;
        }
        else
        {
            strSwipeCardNo = Convert.ToString(Session["strSwipeCardNo"]);
        }

        if (Convert.ToString(Session["strEmployeeName"]) == string.Empty)
        {
            if (Request.QueryString["strEmployeeName"] != null)
            {
                strEmployeeName = Convert.ToString(Request.QueryString["strEmployeeName"]);
            }
            else
            {
                strEmployeeName = "";
            }

            Session["strEmployeeName"] = strEmployeeName;
        }
        else
        {
            strEmployeeName = Convert.ToString(Session["strEmployeeName"]);
        }

        if (Convert.ToString(Session["strEmployeeCodeId"]) == string.Empty)
        {
            if (Request.QueryString["strEmployeeCodeId"] != null)
            {
                strEmployeeCodeId = Convert.ToString(Request.QueryString["strEmployeeCodeId"]);
            }
            else
            {
                strEmployeeCodeId = "";
            }

            Session["strEmployeeCodeId"] = strEmployeeCodeId;
        }
        else
        {
            strEmployeeCodeId = Convert.ToString(Session["strEmployeeCodeId"]);
        }

        // MDateFormat must already be in Session; if it is absent, ToString throws
        // NullReferenceException.
        gstrDateFormat = this.Session["MDateFormat"].ToString();

        // Unlike the other filters, a date present in the query string is taken on every request
        // and copied into PermissionFrom_Date.
        if (Request.QueryString["From_Date"] != null)
        {
            From_Date = Convert.ToString(Request.QueryString["From_Date"]);
            Session["PermissionFrom_Date"] = From_Date;
        }
        else
        { From_Date = "";}

        if (Convert.ToString(Session["PermissionFrom_Date"]) != null)
        {

        }
        else
        {
            From_Date = Convert.ToString(Session["PermissionFrom_Date"]);
        }
        if (Request.QueryString["To_Date"] != null)
        {
            To_Date = Convert.ToString(Request.QueryString["To_Date"]);
            Session["PermissionTo_Date"] = To_Date;
        }
        else
        { To_Date = "";}

        if (Convert.ToString(Session["PermissionTo_Date"]) != null)
        {

        }
        else
        {
            To_Date = Convert.ToString(Session["PermissionTo_Date"]);
        }

        //**end
        if (Request.QueryString["isDashBoard"] != null && Convert.ToString(Request.QueryString["isDashBoard"]) == "Yes")
        {
            // Dashboard links force the dates from the query string. With isDashBoard=Yes, both
            // From_Date and To_Date must be present or ToString throws.
            From_Date = Request.QueryString["From_Date"].ToString();
            To_Date = Request.QueryString["To_Date"].ToString();
        }
        if (Request.QueryString["Shift"] != null)
        {
            SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
        }

        if (From_Date != "")
        {
            // Query-string dates are reformatted with the session date format before
            // bindpermissionsanctiondetails parses them with InvariantCulture.
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }

        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        //**YearSettings
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
        // When there is no active year row, nothing below runs: the grid is never bound and the
        // buttons keep whatever visibility the markup gives them.
        if (dsYearSetting.Tables[0].Rows.Count > 0)
        {
            StartMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartMonth"]);
            StartYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartYear"]);
            vmonthValue = MonthValue(StartMonth);
            // Example: StartMonth April gives vmonthValue 4, so startDate becomes 4/1/ followed by
            // StartYear. A month name MonthValue does not know gives 0, and the resulting text
            // fails to parse when the grid is bound.
            startDate = vmonthValue.ToString() + "/1/" + StartYear;
            EndMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndMonth"]);
            EndYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndYear"]);
            vmonthValue = MonthValue(EndMonth);
            // The day comes from DaysInMonth. EndMonth February in a leap EndYear gives 2/29/ plus
            // the year, and a month value of 0 makes DaysInMonth throw
            // ArgumentOutOfRangeException.
            endDate = vmonthValue.ToString() + "/" + DateTime.DaysInMonth(Convert.ToInt32(EndYear), vmonthValue).ToString() + "/" + EndYear;
            //**end
            if (Convert.ToString(Session["isDashBoard"]) != "Yes")
            {
                // Level 0 means no level filter and is passed to the query as null, except when
                // Session marks the visit as coming from the dashboard.
                if (LevelId == "0")
                { LevelId = null; }
            }
            // Both the placeholder text and All clear the status filter by passing null to the
            // query.
            if (Status == "-Select Status-")
            {
                Status = null;
            }
            else if (Status == "All")
            {
                Status = null;
            }
            // Missing dates default to the active year bounds, so the grid always queries a closed
            // range.
            if (From_Date == "")
            { From_Date = startDate; }
            if (To_Date == "")
            { To_Date = endDate; }
            if (!IsPostBack)
            {
                // Menu setup and clearing PermissionChecked happen only on the first load, not on
                // the postbacks caused by paging, sorting or the action buttons.
                this.objClassCommon.menu("PermissionTransaction", "261");
                Session["PermissionChecked"] = null;
            }
            if (Status == "Forwarded")
            {
                // A list already filtered to Forwarded cannot be forwarded again, whatever role
                // the user has.
                btnForward.Enabled = false;
            }
            // The grid is bound on every request, so the rows and the ViewState table exist before
            // paging, sorting or the click handlers run.
            bindpermissionsanctiondetails();

            if (!IsPostBack)
            {
                // Button visibility is decided only on the first load. Visible is kept in view
                // state, so the choice made here lasts through later postbacks.
                dvRemarks.Visible = false;
                divMandatory.Visible = false;
                btnForward.Visible = false;
                btnApprove.Visible = false;
                int intEmpId;
                // EmpAutoID must hold the logged-in employee's integer ID; a missing key throws
                // NullReferenceException.
                intEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
                DataSet dsSanction;
                DataSet dsReport;

                dsSanction = new DataSet();
                dsReport = new DataSet();

                // A positive first value from CheckSanctioningPerson marks the user as a
                // sanctioning authority, who gets Approve and the remarks box. Otherwise
                // CheckReportingPerson decides whether Forward is offered.
                dsSanction = objPermissionEventData.CheckSanctioningPerson(intEmpId);

                if (dsSanction != null && dsSanction.Tables.Count > 0)
                {
                    if (dsSanction.Tables[0].Rows.Count > 0)
                    {
                        if (dsSanction.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt16(dsSanction.Tables[0].Rows[0][0]) > 0)
                        {
                            btnApprove.Visible = true; 
                            dvRemarks.Visible = true;
                            divMandatory.Visible = true;
                        }
                        else
                        {
                            btnApprove.Visible = false;
                            dsReport = objPermissionEventData.CheckReportingPerson(intEmpId);
                            // Forward is offered only to a reporting person, and only when the
                            // Status in the query string is not Forwarded. A missing Status
                            // parameter throws here. Anyone who fails both checks also loses
                            // column 0.
                            if ((dsReport.Tables[0].Rows[0][0] != DBNull.Value && Convert.ToInt16(dsReport.Tables[0].Rows[0][0]) > 0) && Request.QueryString["Status"].ToString() != "Forwarded")
                            {
                                btnForward.Visible = true;
                                dvRemarks.Visible = true;
                                divMandatory.Visible = true;
                            }
                            else
                            { 
                                btnForward.Visible = false;
                                this.gdPermissionSanctionView.Columns[0].Visible = false;
                            }
                        }

                    }
                }
                // An empty grid overrides the role checks above and hides every action control.
                if (this.gdPermissionSanctionView.VisibleRowCount == 0)
                {
                    dvRemarks.Visible = false;
                    divMandatory.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    this.gdPermissionSanctionView.Columns[0].Visible = false;
                }
                if (Request.QueryString["Status"].ToString() == "All" || Request.QueryString["Status"].ToString() == "Approved" || Request.QueryString["Status"].ToString() == "Rejected" || Request.QueryString["Status"].ToString() == "Resend" || Request.QueryString["Status"].ToString() == "Reply")
                {
                        dvRemarks.Visible = false;
                        divMandatory.Visible = false;
                        btnForward.Visible = false;
                        btnApprove.Visible = false;
                        this.gdPermissionSanctionView.Columns[0].Visible = false;
                }

                // Actions remain only when the query-string Status is Pending or Forwarded. Any
                // other value hides them, whatever the role checks decided.
                if (Request.QueryString["Status"].ToString() != "Pending" && Request.QueryString["Status"].ToString() != "Forwarded")
                {
                    dvRemarks.Visible = false;
                    divMandatory.Visible = false;
                    btnForward.Visible = false;
                    btnApprove.Visible = false;
                    this.gdPermissionSanctionView.Columns[0].Visible = false;
                }
            }
        }
    }

    /// <summary>
    /// After a page change, the saved sort is applied again using the expression in ViewState and
    /// the order in Session. With no saved sort, the grid keeps the binding made in Page_Load.
    /// </summary>
    protected void gdPermissionSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["SortExpression"] != null)
            {
                string SortExpression = Convert.ToString(this.ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(this.Session["SortOrder"]);
                SortGrid(SortExpression, SortOrder);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }

    /// <summary>
    /// Each sort request flips the order kept in Session: empty becomes Asc, Asc becomes Desc, and
    /// anything else becomes Asc. Because the order is not tied to a column, sorting a new column
    /// after a Desc sort starts at Asc, and after an Asc sort starts at Desc.
    /// </summary>
    protected void gdPermissionSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["SortExpression"] = e.SortExpression;
        if (Convert.ToString(Session["SortOrder"]) == "")
        {
            Session["SortOrder"] = "Asc";
        }
        else
        {
            if (Convert.ToString(Session["SortOrder"]) == "Asc")
            {
                Session["SortOrder"] = "Desc";
            }
            else
            {
                Session["SortOrder"] = "Asc";
            }
        }

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }

    /// <summary>
    /// Formats each data row: the status label gets localized text, and the duration cell gets the
    /// from date and time followed by the to time.
    /// </summary>
    protected void gdPermissionSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            this.source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(this.source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            string Permission_AppliedDate = (string)e.GetValue("Permission_AppliedDate");
            string strPermissionFromTime = e.GetValue("Permission_FromTime").ToString();
            string strPermissionToTime = e.GetValue("Permission_ToTime").ToString();
            // Example: with MTimeFormat hh:mm tt, a to-time of 14:30 shows as 02:30 PM. The from
            // part gets both the date and the time, joined by a non-breaking space.
            string PermissionToTime = DateTime.Parse(strPermissionToTime).ToString(this.Session["MTimeFormat"].ToString());
            string strPermissionDateTime = DateTime.Parse(strPermissionFromTime).ToString(this.Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(strPermissionFromTime).ToString(this.Session["MTimeFormat"].ToString());
            // The row template must contain lblPermissionStatus or reading its Text throws.
            // Statuses other than the four listed keep their stored text.
            Label lblPermissionStatus = (Label)gdPermissionSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblPermissionStatus.Text == "Approved")
            {
                lblPermissionStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblPermissionStatus.Text == "Forwarded")
            {
                lblPermissionStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblPermissionStatus.Text == "Pending")
            {
                lblPermissionStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblPermissionStatus.Text == "Rejected")
            {
                lblPermissionStatus.Text = rm.GetString("btn_Reject", ci);
            }

             HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)gdPermissionSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
             // When the row has the checkbox template, the duration sits one cell further right,
             // so cell 4 is written instead of cell 3.
             if (chkSelect != null)
             {
                 e.Row.Cells[4].Text = strPermissionDateTime + " To " + PermissionToTime;
             }
             else
             { 
                 e.Row.Cells[3].Text = strPermissionDateTime + " To " + PermissionToTime;
             }

           
        }
    }

    /// <summary>
    /// Empties the cached filter keys so that the next Page_Load reads them from the query string
    /// again. Level, SortOrder and isDashBoard are not touched.
    /// </summary>
    public void clearAllSession()
    {
        Session["LevelId"] = string.Empty;
        Session["PermissionSanctionStatus"] = string.Empty;
        Session["strSwipeCardNo"] = string.Empty;
        Session["strEmployeeName"] = string.Empty;
        Session["strEmployeeCodeId"] = string.Empty;
        Session["PermissionFrom_Date"] = string.Empty;
        Session["PermissionTo_Date"] = string.Empty;
    }

    /// <summary>
    /// Column indexes 1 to 6 must match the column order in the grid markup. Every caption and
    /// button text comes from rm in culture ci.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderPermissionSanction.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        gdPermissionSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        gdPermissionSanctionView.Columns[2].Caption = rm.GetString("LevelDetails_LevelName", ci);
        gdPermissionSanctionView.Columns[3].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdPermissionSanctionView.Columns[4].Caption = rm.GetString("Report_Duration", ci);
        gdPermissionSanctionView.Columns[5].Caption = rm.GetString("email_Status", ci);
        gdPermissionSanctionView.Columns[6].Caption = rm.GetString("email_Reason", ci);
        btnForward.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Forward", ci);
        btnApprove.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Approve", ci);
    }

    /// <summary>
    /// Sorts the table that bindpermissionsanctiondetails saved in ViewState, without querying
    /// again. Example: column X with order Desc sets Sort to "X Desc". A column name missing from
    /// the table makes DataView throw.
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)ViewState["DataPermissionSanction"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        this.gdPermissionSanctionView.DataSource = dv;
        this.gdPermissionSanctionView.DataBind();
    }

    /// <summary>
    /// Matches English month names exactly, with case counted. Any other text, including
    /// abbreviations, returns 0.
    /// </summary>
    public int MonthValue(string monthName)
    {
        if (monthName == "January") return 1;
        if (monthName == "February") return 2;
        if (monthName == "March") return 3;
        if (monthName == "April") return 4;
        if (monthName == "May") return 5;
        if (monthName == "June") return 6;
        if (monthName == "July") return 7;
        if (monthName == "August") return 8;
        if (monthName == "September") return 9;
        if (monthName == "October") return 10;
        if (monthName == "November") return 11;
        if (monthName == "December") return 12;
        return 0;
    }

    /// <summary>
    /// Looks up view rights for menu 261 and the user's group. With no matching row, the user is
    /// sent to TransactionLandingPage.aspx and the request ends there.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(261, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        else
        {

        }
    }

    /// <summary>
    /// SuperAdmin users and users with HasSpecialRights get a query that is not tied to their own
    /// employee ID; everyone else gets requests scoped to EmpAutoId. Either way the table goes into
    /// ViewState for SortGrid and its row count into Session TotalPermissionID.
    /// </summary>
    public void bindpermissionsanctiondetails()
    {
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            // Dates are parsed with InvariantCulture, which reads the month/day/year text built
            // from the year settings. Here parentLevelId goes through Convert.ToInt16, so a value
            // above 32767 throws OverflowException.
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(LevelId, Status, Convert.ToDateTime(From_Date, CultureInfo.InvariantCulture), Convert.ToDateTime(To_Date, CultureInfo.InvariantCulture), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), (int)Convert.ToInt16(Session["parentLevelId"]));
            this.gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            Session["TotalPermissionID"] = dtPermissionSanctionView.Rows.Count;
            gdPermissionSanctionView.DataBind();
        }
        else
        {
          
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails((int)Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, Convert.ToDateTime(From_Date, CultureInfo.InvariantCulture), Convert.ToDateTime(To_Date, CultureInfo.InvariantCulture), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt32(Session["parentLevelId"]));
            this.gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            Session["TotalPermissionID"] = dtPermissionSanctionView.Rows.Count;
            gdPermissionSanctionView.DataBind();            
        }
    }

    /// <summary>
    /// Returns the gap between two date-time strings as hours and minutes, by cutting the seconds
    /// off the TimeSpan text. Example: 09:00 to 11:30 gives 02:30:00; the last colon is at index 5,
    /// so Remove leaves 02:30. A gap longer than a day keeps the day prefix, as in 1.02:30.
    /// gstrDateFormat must be set before the call because both strings pass through DateConvertion.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan duration = new TimeSpan();
        startTime = objClassCommon.DateConvertion(gstrDateFormat, startTime);
        EndTime = objClassCommon.DateConvertion(gstrDateFormat, EndTime);
        DateTime startingTime = DateTime.Parse(startTime);
        duration = DateTime.Parse(EndTime).Subtract(startingTime);
        string NoOfHours = duration.ToString();
        int digit = NoOfHours.LastIndexOf(':');
        string Hours = NoOfHours.Remove(digit);
        return Hours;
    }
    #region "LeaveApplicationConversation"

    /// <summary>
    /// Loads one request's conversation and turns it into strHtml through buildPage; SendMail later
    /// embeds that HTML. CommentsBy 0 shows the name passed in, 1 and 2 read the reporting and
    /// sanctioning names from ViewState, and 3 looks the name up by Emp_Id. The handlers must
    /// therefore store both names in ViewState before calling this.
    /// </summary>
    private void ControlCreation(int iPermissionID, string lbl_EmployeeName)
    {
        DataTable dtDt = new DataTable();
        dtDt.TableName = "dtReplyResend";
        DataColumn dcDateTimeConversation = new DataColumn("Date");
        DataColumn dcCommentsByConversation = new DataColumn("Comments By");
        DataColumn dcCommentsConversation = new DataColumn("Comments");
        dtDt.Columns.Add(dcDateTimeConversation);
        dtDt.Columns.Add(dcCommentsByConversation);
        dtDt.Columns.Add(dcCommentsConversation);
        DataRow drReplyResend;
        DataSet dsLeaveApplicationConversationInfo = new DataSet();
        dsLeaveApplicationConversationInfo = objPermissionEventData.GetPermissionConversation(iPermissionID);
        if (dsLeaveApplicationConversationInfo != null)
        {
            if (dsLeaveApplicationConversationInfo.Tables[0].Rows.Count > 0)
            {
                // The server Table is filled row by row alongside dtDt, but only dtDt is passed on
                // to build the mail HTML.
                Table tbl = new Table();
                tbl.BorderWidth = Unit.Pixel(1);
                tbl.CellPadding = 5;
                tbl.CellSpacing = 0;
                tbl.Width = Unit.Pixel(600);
                tbl.CssClass = "td";
                tbl.Attributes.Add("border", "1");
                //TableHeaderRow

                TableHeaderRow tHeaderRow = new TableHeaderRow();
                TableHeaderCell cellHeaderConversation1 = new TableHeaderCell();
                cellHeaderConversation1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
                cellHeaderConversation1.HorizontalAlign = HorizontalAlign.Left;
                tHeaderRow.Cells.Add(cellHeaderConversation1);
                TableHeaderCell cellHeaderConversation2 = new TableHeaderCell();
                cellHeaderConversation2.Text = rm.GetString("leaveConversationHeading1", ci);
                cellHeaderConversation2.HorizontalAlign = HorizontalAlign.Left;
                tHeaderRow.Cells.Add(cellHeaderConversation2);
                TableHeaderCell cellHeaderConversation3 = new TableHeaderCell();
                cellHeaderConversation3.Text = rm.GetString("leaveConversationHeading2", ci);
                cellHeaderConversation3.HorizontalAlign = HorizontalAlign.Left;
                tHeaderRow.Cells.Add(cellHeaderConversation3);
                tbl.Rows.Add(tHeaderRow);
                if (dsLeaveApplicationConversationInfo.Tables[0].Rows.Count > 0)
                {
                    int count = 0;
                    foreach (DataRow dr in dsLeaveApplicationConversationInfo.Tables[0].Rows)
                    {
                        drReplyResend = dtDt.NewRow();
                        TableRow row = new TableRow();
                        TableCell cellConversation1 = new TableCell();
                        Label lblConversation1 = new Label();
                        cellConversation1.BorderWidth = Unit.Pixel(1);
                        cellConversation1.Width = Unit.Pixel(120);
                        // Each control ID carries the row counter so that the generated labels get
                        // distinct IDs.
                        lblConversation1.ID = "lblLeaveConversationRepliedOn" + count.ToString();
                        lblConversation1.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(this.Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(this.Session["MTimeFormat"].ToString());
                        drReplyResend["Date"] = Convert.ToDateTime(dr["TimeStamp"]).ToString(this.Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(this.Session["MTimeFormat"].ToString());
                        cellConversation1.Controls.Add(lblConversation1);
                        row.Cells.Add(cellConversation1);
                        TableCell cellConversation2 = new TableCell();
                        Label lblConversation2 = new Label();
                        cellConversation2.Width = Unit.Pixel(120);
                        lblConversation2.ID = "lblLeaveConversationCommentsBy" + count.ToString();

                        //    The Comments By shows the Employee name. 
                        if (dr["CommentsBy"].ToString() == "0")
                        {
                            lblConversation2.Text = lbl_EmployeeName;
                            drReplyResend["Comments By"] = lbl_EmployeeName;
                        }
                        else if (dr["CommentsBy"].ToString() == "1")
                        {
                            lblConversation2.Text = (string)ViewState["reportingToEmployee"]; 
                            // ToString throws NullReferenceException if the name was never stored,
                            // which is the case when the authority row had no Reporting_To value.
                            drReplyResend["Comments By"] = ViewState["reportingToEmployee"].ToString();
                        }
                        else if (dr["CommentsBy"].ToString() == "2")
                        {
                            lblConversation2.Text = (string)ViewState["sanctioningEmployee"]; 
                            drReplyResend["Comments By"] = ViewState["sanctioningEmployee"].ToString();
                        }
                        else if (dr["CommentsBy"].ToString() == "3")
                        {
                            // Any CommentsBy value other than 0 to 3 leaves both the label and the
                            // Comments By cell empty.
                            lblConversation2.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drReplyResend["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        cellConversation2.Controls.Add(lblConversation2);
                        row.Cells.Add(cellConversation2);
                        TableCell cellConversation3 = new TableCell();
                        Label lblConversation3 = new Label();
                        lblConversation3.ID = "lblLeaveConversationComments" + count.ToString();
                        lblConversation3.Text = dr["Comments"].ToString();
                        drReplyResend["Comments"] = dr["Comments"].ToString();
                        cellConversation3.Controls.Add(lblConversation3);
                        row.Cells.Add(cellConversation3);
                        tbl.Rows.Add(row);
                        count++;
                        dtDt.Rows.Add(drReplyResend);
                    }
                }
            }
        }
        // buildPage runs only when there are rows; otherwise strHtml keeps its current value.
        if (dsLeaveApplicationConversationInfo.Tables[0].Rows.Count > 0)
        {
            strHtml = buildPage("Test", dtDt);
        }
    }
    /// <summary>
    /// Writes a standalone HTML page with one header cell per column name and one table row per
    /// data row. The column at index 2, which is Comments in the conversation table, gets 60% of
    /// the width.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        StringBuilder strMyHtmlPage = new StringBuilder();
        strMyHtmlPage.Append("<html>");
        strMyHtmlPage.Append("<head>");
        strMyHtmlPage.Append("<title>");
        strMyHtmlPage.Append(strPageTitle);
        strMyHtmlPage.Append("</title>");
        strMyHtmlPage.Append("<style type='text/css'>");
        strMyHtmlPage.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        strMyHtmlPage.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        strMyHtmlPage.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        strMyHtmlPage.Append("</style>");
        strMyHtmlPage.Append("</head>");
        strMyHtmlPage.Append("<body>");
        strMyHtmlPage.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");

        strMyHtmlPage.Append("  <tr bgcolor='#003466'>");
        foreach (DataColumn myColumn in myDT.Columns)
        {
            strMyHtmlPage.Append("<td><span class='Header'>" + myColumn.ColumnName.ToString() + "</span></td>");
        }
        strMyHtmlPage.Append("  </tr>");
        int j = 0;
        int rowCount = 0;
        foreach (DataRow myRow in myDT.Rows)
        {
            j = 0;
            if ((rowCount % 2) == 0)
            {
                strMyHtmlPage.Append("  <tr>");
            }
            else
            {
                strMyHtmlPage.Append("  <tr>");
            }

            foreach (DataColumn myColumn in myDT.Columns)
            {
                if (j == 2)
                {
                    strMyHtmlPage.Append("<td width='60%'><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                }
                else
                {
                    strMyHtmlPage.Append("<td><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
                }
                j++;
            }
            strMyHtmlPage.Append("  </tr>");
            rowCount++;
        }
        strMyHtmlPage.Append("</table>");

        strMyHtmlPage.Append("</body>");
        strMyHtmlPage.Append("</html>");
        return strMyHtmlPage.ToString();
    }
    /// <summary>
    /// Splits on semicolons with no trimming. Example: "a;b" gives two entries, while ";a" or "a;"
    /// gives an empty entry that MailAddress rejects.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strCCTo = CCTo;
        string[] sCCTo;
        sCCTo = strCCTo.Split(';');
        return sCCTo;
    }
    #endregion
    /// <summary>
    /// Builds and sends the notice for one forwarded or approved request. The From and To addresses
    /// depend on whether the login ID matches the reporting or the sanctioning authority, strTo
    /// collects extra copies, and approvals add the CC group. Repeated addresses are then removed.
    /// Any exception, including a malformed address, is caught and only clears checkEmail.
    /// </summary>
    private void SendMail(int FirstLevelAuthorityId, int SecondLevelAuthorityId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string ApplicantEmailId, string Status, string EmployeeCodeId, string EmployeeName, string Remarks, string TotalHours, string levelName, string ApprovalCC, string lbl_EmployeeName,string lblPermissionDate,string lblPermissionFromTime,string lblPermissionToTime,string lblReason)
    {
        try
        {
            MailMessage ObjMail = new MailMessage();
            SmtpClient ObjSmtp = new SmtpClient();
            ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            ContentType mimeType2 = new System.Net.Mime.ContentType("text/html");
            AlternateView regularBody = null;
            AlternateView htmlBody = null;
            //**Mail to Applicant
            
            string strApplicantMsg;
            DataTable dtMailScript = new DataTable();
            // One script serves every status. The Forwarded case fills its approval link further
            // down, and every other status has the link markup removed.
            string strScriptFor = "Forwarded Permission Application Sanction";
            dtMailScript = objLeaveApplicationEventData.GetEmailScripts(strScriptFor);
            // Rows[0] must exist for this script name; otherwise the exception lands in the catch
            // and no mail is sent.
            strApplicantMsg = dtMailScript.Rows[0]["ScriptText"].ToString();
            //**end
            int LoginId = 0;
            string strTo = string.Empty;
            LoginId = Convert.ToInt32(Session["EmpAutoId"]);
          
            //if login id is sanctioning authority
            if (LoginId == SecondLevelAuthorityId)
            {
                // Sanctioning authority logged in: for these four statuses the mail goes from them
                // to the applicant, with the reporting person's address copied. Any other status
                // leaves From and To unset.
                if (Status == "Pending")
                { 
                    ObjMail.From = new MailAddress(strEmailIdSanctionAuthority);
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                    strTo = strEmailIdReportingTo;
                }
                else if (Status == "Rejected")
                { 
                     ObjMail.From = new MailAddress(strEmailIdSanctionAuthority);
                     ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                     strTo = strEmailIdReportingTo;
                }
                else if (Status == "Approved")
                { 
                     ObjMail.From = new MailAddress(strEmailIdSanctionAuthority);
                     ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                     strTo = strEmailIdReportingTo;
                }
                else if (Status == "Resend")
                { 
                    ObjMail.From = new MailAddress(strEmailIdSanctionAuthority);
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                    strTo = strEmailIdReportingTo;
                }
                else
                {
                }
            }
            //if login id is reporting person 
            else if (LoginId == FirstLevelAuthorityId)
            {
                // Reporting person logged in: Forwarded goes to the sanctioning authority with the
                // applicant copied. The other listed statuses go to the applicant only, with no
                // extra copies.
                if (Status == "Forwarded")
                {
                    ObjMail.From = new MailAddress(strEmailIdReportingTo);
                    ObjMail.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    strTo = ApplicantEmailId;
                }
                else if (Status == "Resend")
                {
                    ObjMail.From = new MailAddress(strEmailIdReportingTo);
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                }
                else if (Status == "Rejected")
                {
                    ObjMail.From = new MailAddress(strEmailIdReportingTo);
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                }
                else if (Status == "Approved")
                {
                    ObjMail.From = new MailAddress(strEmailIdReportingTo);
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                }
            }
            else
            {
                // Any other login, such as an administrator acting for others, is not the sender
                // named by an authority role. That mail is sent from the login address or from the
                // FromId app setting, with copies built from the authority addresses.
                if (Status == "Pending" || Status == "Rejected")
                {
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                    strTo = strEmailIdReportingTo;
                }
                else if (Status == "Forwarded")
                {
                    ObjMail.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    // Example: reporting address r and applicant address a give "r;a". If the
                    // reporting address is null, the text starts with a semicolon, SplitCCTo
                    // yields an empty first entry, and MailAddress throws.
                    strTo = strEmailIdReportingTo + ";" + ApplicantEmailId;
                }
                else if (Status == "Approved")
                {
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                    strTo = strEmailIdSanctionAuthority + ";" + strEmailIdReportingTo;
                }
                else if (Status == "Resend")
                {
                    ObjMail.To.Add(new MailAddress(ApplicantEmailId));
                    strTo = strEmailIdSanctionAuthority + ";" + strEmailIdReportingTo;
                }
                else
                {
                }
                if (this.Session["loginEmailId"] != null && this.Session["loginEmailId"].ToString() != string.Empty)
                {
                    ObjMail.From = new MailAddress(this.Session["loginEmailId"].ToString());
                }
                else
                {
                    ObjMail.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                }
            }




            // Sending Mail to hrs of that particular branch if he/she approve the permission application
            if (Status == "Approved")
            {
                // Approvals copy the CC group for the request's level and designation. These are
                // read from the row the handler stored in ViewState under dtSanctionView, and rows
                // with a blank EmailId are skipped.
                DataSet dsEmailId = new DataSet();
                DataTable dt = new DataTable();
                dt = (DataTable)ViewState["dtSanctionView"];
                dsEmailId = objCCGroup.GetCCEmailIds((int)Convert.ToInt16(dt.Rows[0]["LevelId"].ToString()), (int)Convert.ToInt16(dt.Rows[0]["DesignationId"].ToString()), "O");
                if (dsEmailId != null)
                {
                    if (dsEmailId.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmailId.Tables[0].Rows)
                        {
                            MailAddressCollection CC = ObjMail.CC;
                            if (dr["EmailId"].ToString() != string.Empty)
                            {
                                MailAddress CCAdd = new MailAddress(dr["EmailId"].ToString());
                                CC.Add(CCAdd);
                            }
                        }
                    }
                }
            }

            // For Reporting Person email copy sending
            if (strTo != string.Empty)
            {
                // Every semicolon-separated entry becomes a CC address. An empty or malformed
                // entry throws and sends control to the catch.
                string[] CCId = SplitCCTo(strTo);
                MailAddressCollection CC = ObjMail.CC;
                for (int i = 0; i < CCId.Length; i++)
                {
                    MailAddress CCAdd = new MailAddress(CCId[i]);
                    CC.Add(CCAdd);
                }
            }
            //For approval  Login employee - CC Mail id
            string  strApprovalCC;
            // Addresses typed into txtApprovalCC are added the same way and follow the same rule
            // about empty entries.
            strApprovalCC = txtApprovalCC.Text;
            if (strApprovalCC != string.Empty)
            {
                string[] CCId = SplitCCTo(strApprovalCC);
                MailAddressCollection CC = ObjMail.CC;
                for (int i = 0; i < CCId.Length; i++)
                {
                    MailAddress CCAdd = new MailAddress(CCId[i]);
                    CC.Add(CCAdd);
                }
            }
            // Rebuilds To and CC without repeats, and drops any CC address already present in To.
            // Hashtable.ContainsValue relies on MailAddress equality, and addresses are added back
            // through ToString, so a display name is kept in the text.
            Hashtable htTo = new Hashtable();
            Hashtable htCC = new Hashtable();
            int intTo = 0;
            int intCC = 0;
            foreach (MailAddress mai in ObjMail.To)
            {
                if (!htTo.ContainsValue(mai))
                {
                    htTo.Add(intTo++, mai);
                }
            }
            foreach (MailAddress mai in ObjMail.CC)
            {
                if (!htCC.ContainsValue(mai))
                {
                    if (!htTo.ContainsValue(mai)) //to remove the address in CC if that also present in To
                    {
                        htCC.Add(intCC++, mai);
                    }
                }
            }

            // Hashtable enumeration does not follow insertion order, so recipients may be added
            // back in a different order from the one they were collected in.
            ObjMail.To.Clear();
            ObjMail.CC.Clear();
            foreach (DictionaryEntry de in htTo)
            {
                ObjMail.To.Add(de.Value.ToString());
            }
            foreach (DictionaryEntry de in htCC)
            {
                ObjMail.CC.Add(de.Value.ToString());
            }
            // The subject joins the level name, the employee name and code, the word Permission
            // and the status, separated by vertical bars.
            ObjMail.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName + " - " + EmployeeCodeId + " | Permission"
                + "  | " + Status;
            // Each <<...>> placeholder in the script is replaced with a localized label or a
            // request value. A placeholder the template lacks is simply not found. The Department
            // label is fixed English text rather than a resource string.
            ObjMail.Body = strApplicantMsg.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<EmployeeName>>", lbl_EmployeeName);
            ObjMail.Body = ObjMail.Body.Replace("<<lblDepartment>>", "Department");
            ObjMail.Body = ObjMail.Body.Replace("<<Department>>", levelName);
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            ObjMail.Body = ObjMail.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<ToTime>>", lblPermissionToTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Status>>", Status);

            ObjMail.Body = ObjMail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Reason>>", lblReason);
            // The conversation HTML from ControlCreation replaces <<divMailThread>>. This is why
            // ControlCreation must run before this method.
            ObjMail.Body = ObjMail.Body.Replace("<<divMailThread>>", strHtml);

            string tomail, shortname;
            // HostServerURL must be present in appSettings, or ToString throws. Its value is the
            // prefix of the approval link.
            tomail = ConfigurationManager.AppSettings["HostServerURL"].ToString();
            if (Status == "Forwarded")
            {

                string strLevelId = "1";
                // The link opens the modify page for this request using the Permission_Id the
                // handler stored in ViewState, with LevelId fixed to 1, Status set to All and
                // empty search values.
                ObjMail.Body = ObjMail.Body.Replace("<<LinkData>>", tomail + "Transactions/TA_UI_Transactions_PermissionSanctionModify_Angler.aspx?Permission_Id="+ Convert.ToInt32(ViewState["Permission_Id"]) +"&LevelId=" + strLevelId + "&ApprovalType=Permission&Status=All&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");

            }
            else
            {
                // While approved or pending this link is not valid so we remove it
                shortname = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                // The removal matches this exact markup. A template with different spacing or
                // attributes keeps its link text, with <<LinkData>> left unreplaced.
                ObjMail.Body = ObjMail.Body.Replace(shortname, string.Empty);
            }
              objClassCommon.SendMail(ObjMail);
        }
        catch
        {
            // A failure only clears checkEmail, which changes the alert text. The status and
            // conversation updates made earlier by the handler stay in place.
            checkEmail = false;
        }
    }

    /// <summary>
    /// Sends a status notice whose recipients depend on the status and on which authority's address
    /// matches the login address. Date and time text comes from the fields that SanctionViewDetails
    /// fills. If sending fails, the message is stored through
    /// InsertLeaveApplicationDetailsInEmailTrigger with the PermissionSanction tag, and checkEmail
    /// is cleared.
    /// </summary>
    private void SendMailToApplicant(string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName, string employeename)
    {
        MailMessage ObjMail = new MailMessage();
        SmtpClient ObjSmtp = new SmtpClient();
        ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        ContentType mimeType2 = new System.Net.Mime.ContentType("text/html");
        AlternateView regularBody = null;
        AlternateView htmlBody = null;
        //**Mail to Applicant
        string strMsg;
        DataTable dtMailScript = new DataTable();
        //**end
        string strFrom = string.Empty;
        string strScriptFor;

        try
        {
            strScriptFor = "Permission Application Sanction By Reporting to Person";
            dtMailScript = objLeaveApplicationEventData.GetEmailScripts(strScriptFor);
            strMsg = dtMailScript.Rows[0]["ScriptText"].ToString();
            //**email from and to
            if (this.Session["loginEmailId"] != null && Convert.ToString(this.Session["loginEmailId"]) != string.Empty)
            {
                ObjMail.From = new MailAddress(this.Session["loginEmailId"].ToString());
                strFrom = Convert.ToString(this.Session["loginEmailId"]);
            }
            else
            {
                ObjMail.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                strFrom = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }
            // Forwarded mails go to the sanctioning authority with the applicant copied, and each
            // address is added only when it is non-empty.
            if (Status == "Forwarded" )
            {
                if (strEmailIdSanctionAuthority != string.Empty)
                {
                    ObjMail.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                }
                if (EmployeeEamilId != string.Empty)
                {
                    ObjMail.CC.Add(new MailAddress(EmployeeEamilId));
                }   

            }
            if (this.Session["loginEmailId"] != null && this.Session["loginEmailId"].ToString() != string.Empty)
            {
               // When the two authority addresses differ, a sanctioning login mails the applicant
               // and copies the reporting person, and a reporting login mails the applicant only;
               // a login matching neither adds no recipient. When the addresses are equal, or when
               // there is no login address, the applicant alone receives any status other than
               // Forwarded.
               if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
               {
                    if (Status != "Forwarded")
                    {
                        if (this.Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                ObjMail.To.Add(new MailAddress(EmployeeEamilId));
                            }
                             if (strEmailIdReportingTo != string.Empty)
                            {
                                ObjMail.CC.Add(new MailAddress(strEmailIdReportingTo));
                            }
                        }
                        if (this.Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                ObjMail.To.Add(new MailAddress(EmployeeEamilId));
                            }
                        }
                    }
            }
                else
                {
                    if (Status != "Forwarded")
                    {
                        if (EmployeeEamilId != string.Empty)
                        {
                            ObjMail.To.Add(new MailAddress(EmployeeEamilId));
                        }                        
                    }                    
                }
            }
            else
            {
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                    {
                        ObjMail.To.Add(new MailAddress(EmployeeEamilId));
                    }
                }
            }            
            // Status is localized only after routing, so the comparisons above still see the
            // English values. Statuses without a mapping stay as they are.
            if (Status == "Approved")
            {
                Status = rm.GetString("btn_Approved", ci);
            }
            else if (Status == "Forwarded")
            {
                Status = rm.GetString("btn_Forwarded", ci);
            }
            else if (Status == "Pending")
            {
                Status = rm.GetString("btn_Pending", ci);
            }
            else if (Status == "Rejected")
            {
                Status = rm.GetString("btn_Reject", ci);
            }
            // The subject uses the lblPermissionDate field, so SanctionViewDetails must have run
            // for this request.
            ObjMail.Subject = rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Status;
            ObjMail.Body = strMsg.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<EmployeeName>>", employeename);
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            ObjMail.Body = ObjMail.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<ToTime>>", lblPermissionToTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Status>>", Status);
            ObjMail.Body = ObjMail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            // Both <<Reason>> and <<Remarks>> receive the Remarks argument.
            ObjMail.Body = ObjMail.Body.Replace("<<Reason>>", Remarks);
            ObjMail.Body = ObjMail.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Remarks>>", Remarks);
            objClassCommon.SendMail(ObjMail);
        }
        catch
        {
            // The stored record gets the same subject pattern and whatever body was built before
            // the failure, plus the applicant and reporting addresses.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(Permission_Id, strFrom, EmployeeEamilId, strEmailIdReportingTo, rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Status, ObjMail.Body.ToString(), "","PermissionSanction");
            checkEmail = false;
        }

    }

    /// <summary>
    /// Sends the forwarded-request script to a single address, with date and time text taken from
    /// the SanctionViewDetails fields. It fills fewer placeholders than SendMail and adds no mail
    /// thread, link or copies. A failure only clears checkEmail.
    /// </summary>
    private void SendMailToSanctionAuthority(string EmailIdSanctionAuthority, string Status, string EmployeeCodeId, string EmployeeName, string Remarks, string TotalHours, string levelName)
    {
        try
        {
            MailMessage ObjMail = new MailMessage();
            SmtpClient ObjSmtp = new SmtpClient();
            ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            ContentType mimeType2 = new System.Net.Mime.ContentType("text/html");
            AlternateView regularBody = null;
            AlternateView htmlBody = null;
            //**Mail to Applicant
            string strMsg;
            DataTable dtMailScript = new DataTable();
            string strScriptFor = "Forwarded Permission Application Sanction";
            dtMailScript = objLeaveApplicationEventData.GetEmailScripts(strScriptFor);
            strMsg = dtMailScript.Rows[0]["ScriptText"].ToString();
            if (this.Session["loginEmailId"] != null && this.Session["loginEmailId"].ToString() != string.Empty)
            {
                ObjMail.From = new MailAddress(this.Session["loginEmailId"].ToString());
            }
            else
            {
                ObjMail.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }
            ObjMail.To.Add(new MailAddress(EmailIdSanctionAuthority));
            // The subject joins the level name, the employee code, the permission date field and
            // the status.
            ObjMail.Subject = levelName + " |  - " + EmployeeCodeId + " | " + lblPermissionDate + " | Permission "   + Status;
            ObjMail.Body = strMsg.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            ObjMail.Body = ObjMail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            ObjMail.Body = ObjMail.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            ObjMail.Body = ObjMail.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<ToTime>>", lblPermissionToTime);
            ObjMail.Body = ObjMail.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Status>>", Status);


            ObjMail.Body = ObjMail.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            ObjMail.Body = ObjMail.Body.Replace("<<Remarks>>", Remarks);
            objClassCommon.SendMail(ObjMail);
        }
        catch
        {
            checkEmail = false;
        }
    }

    /// <summary>
    /// Loads one request into the fields used by the single-recipient mail methods. An ID with no
    /// row makes the Rows[0] access throw.
    /// </summary>
    private void SanctionViewDetails(int PermissionID)
    {
        Permission_Id = Convert.ToInt32(PermissionID);
        dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
        if (dtSanctionView.Rows[0]["Employee_LastName"] != DBNull.Value)
        {
            LastName = dtSanctionView.Rows[0]["Employee_LastName"].ToString();
        }
        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
        lblPermissionDate = Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(this.Session["MDateFormat"].ToString());
        // Splits the stored time text on spaces and expects date, time and designator parts. For
        // text ending in 10:30:00 AM, parts 1 and 2 give 10:30:00 AM, which is then reformatted
        // with MTimeFormat. Text without an AM/PM part has fewer than three parts, and the
        // indexing throws IndexOutOfRangeException.
        string[] Permission_FromTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
        string startTime = Permission_FromTime[1].ToString() + " " + Permission_FromTime[2].ToString();
        lblPermissionFromTime = Convert.ToDateTime(Permission_FromTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(startTime).ToString(this.Session["MTimeFormat"].ToString());
        string[] Permission_ToTime = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
        string ToTime = Permission_ToTime[1].ToString() + " " + Permission_ToTime[2].ToString();
        lblPermissionToTime = Convert.ToDateTime(Permission_ToTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(ToTime).ToString(this.Session["MTimeFormat"].ToString());

    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sets the sending control's text to the localized no-records message. The sender must be a
    /// Label, or the cast throws InvalidCastException.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lbl = (Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    /// <summary>
    /// Clears the cached filters before leaving, so the next visit to this page reads fresh values
    /// from the query string.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        clearAllSession();
        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            Response.Redirect("TA_UI_Transactions_PermissionSanction_Angler.aspx");
        }
        else
        {
            // The dashboard link carries LevelId, From_Date and Shift. From_Date here is the
            // converted or defaulted value from Page_Load, not the raw query text.
            this.Response.Redirect("../DashBoard.aspx?LevelId=" + LevelId + "&From_Date=" + From_Date + "&Shift=" + SelectedShift, true);
        }
    }

    /// <summary>
    /// Forwards every ticked request to its sanctioning authority. Remarks must be non-empty and,
    /// after trimming and doubling single quotes, at most 1000 characters, so it's counts as 5
    /// characters rather than 4. Each ID gets its own status update, conversation entry,
    /// processed-data flag update and mail.
    /// </summary>
    protected void btnForward_Click(object sender, EventArgs e)
    {
        string shortname = "";

        cls_Common objcls = new cls_Common();
        DataSet ds = new DataSet();
        DataSet dsEmailId = new DataSet();
        
        LeaveSettingsEventData_Angler objLeaveStngEvtData = new LeaveSettingsEventData_Angler();
        DataTable dtSelectEmployee = new DataTable();
        
        string RejectRemarks_trim;

        if (txtRemarks.Text == string.Empty)
        {
        this.Message("Remarks is required");
        }
        else
        {

            RejectRemarks_trim = (txtRemarks.Text.Trim()).Replace("'", "''");

            if (RejectRemarks_trim.Length > 1000)
            {
                this.Message("Maximum character for Reason is 1000");
            }

            else
            {

                //For Check box
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                // A failure thrown for one ID stops the loop. Requests already processed keep
                // their updates, and the grid is not bound again.
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Permission_Id = Convert.ToInt32(chkBoxIDs[i]);
                    dtSelectEmployee = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                    // SendMail reads this back to build the approval link for the current request.
                    this.ViewState["Permission_Id"] = Permission_Id;
                    
                    dtSelectEmployee = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                    // SendMail reads this row for the CC group lookup when the status is Approved.
                    this.ViewState["dtSanctionView"] = dtSelectEmployee;
                    // An ID that returns no row is skipped without any message.
                    if (dtSelectEmployee.Rows.Count > 0)
                    {
                        // A DBNull column does not overwrite its field, so the field keeps
                        // whatever an earlier loop step set.
                        if (dtSelectEmployee.Rows[0]["EmailId"] != DBNull.Value)
                        {
                            EmployeeEamilId = dtSelectEmployee.Rows[0]["EmailId"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_Id"] != DBNull.Value)
                        {
                            Employee_Id = Convert.ToInt32(dtSelectEmployee.Rows[0]["Employee_Id"]);
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_Code_Id"] != DBNull.Value)
                        {
                            Employee_Code_Id = dtSelectEmployee.Rows[0]["Employee_Code_Id"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_FirstName"] != DBNull.Value)
                        {
                            EmployeeName = dtSelectEmployee.Rows[0]["Employee_FirstName"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_lastname"] != DBNull.Value)
                        {
                            EmployeeName = EmployeeName + " " + dtSelectEmployee.Rows[0]["Employee_lastname"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["name"] != DBNull.Value)
                        {
                            strlevelName = dtSelectEmployee.Rows[0]["name"].ToString();
                        }

                        //For sending mail
                        string startdate = string.Empty, endDate = string.Empty;
                        if (dtSelectEmployee.Rows[0]["Permission_Reason"] != DBNull.Value)
                        {
                            // shortname carries Permission_Reason into SendMail's lblReason
                            // argument.
                            shortname = dtSelectEmployee.Rows[0]["Permission_Reason"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Permission_Hours"] != DBNull.Value)
                        {
                            // SendMail shows AppliedHours as the number of hours applied. If
                            // Permission_Hours is DBNull and no earlier value exists in ViewState,
                            // the ToString call at the SendMail call throws.
                            ViewState["AppliedHours"] = dtSelectEmployee.Rows[0]["Permission_Hours"].ToString();
                        }
                        //ends

                        gstrDateFormat = this.Session["MDateFormat"].ToString();
                        gstrTimeFormat = this.Session["MTimeFormat"].ToString();
                        // Uses the same three-part split as SanctionViewDetails, with the same
                        // requirement that the text contains date, time and designator parts.
                        string[] Permission_FromTime = dtSelectEmployee.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
                        string startTime = Permission_FromTime[1].ToString() + " " + Permission_FromTime[2].ToString();
                        startdate = Convert.ToDateTime(Permission_FromTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(startTime).ToString(this.Session["MTimeFormat"].ToString());
                        string[] Permission_ToTime = dtSelectEmployee.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
                        string EndTime = Permission_ToTime[1].ToString() + " " + Permission_ToTime[2].ToString();
                        endDate = Convert.ToDateTime(Permission_ToTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(EndTime).ToString(this.Session["MTimeFormat"].ToString());
                        string lblPermissionDatea = Convert.ToDateTime(dtSelectEmployee.Rows[0]["Permission_Date"]).ToString(this.Session["MDateFormat"].ToString());
                        // code to see the CC Group
                        DataSet dsGetApprovalMailids = new DataSet();
                        DataTable dtGetApprovalMailids = new DataTable();
                        string strApprovalCC = string.Empty;

                        //fetching the branch name(level id) of that Individual 
                        DataSet dsOrgParentLevels = new DataSet();
                        org_levelsEventData mobjOrg_Levels = new org_levelsEventData();
                        // GetOrgParentLevels_FromID is called with the request's level first, and
                        // GetOrgParentLevels then returns the parent levels. The LevelID of the
                        // first row becomes gintCompanyId.
                        mobjOrg_Levels.GetOrgParentLevels_FromID(Convert.ToInt32(dtSelectEmployee.Rows[0]["LevelId"]));
                        dsOrgParentLevels = mobjOrg_Levels.GetOrgParentLevels();
                        gintCompanyId = Convert.ToInt32(dsOrgParentLevels.Tables[0].Rows[0]["LevelID"].ToString());

                        DataSet ds_DeptMailIds = new DataSet();
                        ds_DeptMailIds = objLeaveStngEvtData.GetDepartmentMailIds(Convert.ToInt32(dtSelectEmployee.Rows[0]["LevelId"]));

                        // GetDepartmentMailIds must return at least one row, or the Rows[0] access
                        // throws.
                        this.ViewState["vsStrApprovalToDept"] = ds_DeptMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
                        this.ViewState["vsStrApprovalCCDept"] = ds_DeptMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();
                        // ApprovalCC from the leave settings is kept only when it is non-empty.
                        dsGetApprovalMailids = objLeaveStngEvtData.GetLeaveSettingsByComId(gintCompanyId);
                        if (dsGetApprovalMailids.Tables.Count > 0)
                        {
                            dtGetApprovalMailids = dsGetApprovalMailids.Tables[0];
                        }
                        if (dtGetApprovalMailids.Rows.Count > 0)
                        {
                            if (dtGetApprovalMailids.Rows[0]["ApprovalCC"] != DBNull.Value && dtGetApprovalMailids.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                            {
                                strApprovalCC = dtGetApprovalMailids.Rows[0]["ApprovalCC"].ToString();
                            }
                        }
                        gstrDateFormat = this.Session["MDateFormat"].ToString();
                        gstrTimeFormat = this.Session["MTimeFormat"].ToString();
                        string TotalHours = string.Empty;
                        // startdate and endDate are already in MDateFormat.
                        // CalculateNumberOfHoursApplied converts them again with gstrDateFormat,
                        // which is set just above.
                        TotalHours = CalculateNumberOfHoursApplied(startdate, endDate);
                        //** end

                        Status = "Forwarded";
                        Remarks = (txtRemarks.Text.Trim()).Replace("'", "''");
                        int LoginId;
                        LoginId = Convert.ToInt32(this.Session["EmpAutoId"]);
                        int reportingToId = 0;
                        int CommentsBy = 0;
                        int sanctioningId = 0;
                        int level = 0;
                        DataTable dtApprovalsAuthority = new DataTable();
                        // GetApprovalAuthorityIds returns the applicant's reporting person and
                        // sanctioning authority with their IDs and names. The names go to
                        // ViewState for ControlCreation.
                        dtApprovalsAuthority = objLeaveApplicationEventData.GetApprovalAuthorityIds(Employee_Id);
                        if (dtApprovalsAuthority.Rows.Count > 0)
                        {
                            if (dtApprovalsAuthority.Rows[0]["Reporting_To"] != DBNull.Value && dtApprovalsAuthority.Rows[0]["Reporting_To"].ToString() != string.Empty)
                            {
                                reportingToId = int.Parse(dtApprovalsAuthority.Rows[0]["Reporting_To"].ToString());
                                reportingToEmployee = dtApprovalsAuthority.Rows[0]["ReportingToEmployee"].ToString();
                                this.ViewState["reportingToEmployee"] = reportingToEmployee;
                            }
                            if (dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"] != DBNull.Value && dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                            {
                                sanctioningId = int.Parse(dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"].ToString());
                                sanctioningEmployee = dtApprovalsAuthority.Rows[0]["SanctioningEmployee"].ToString();
                                this.ViewState["sanctioningEmployee"] = sanctioningEmployee;
                            }
                        }

                        // Example: reporting 10, sanctioning 20 and login 20 give level 2, while
                        // login 30 leaves level 0. With both IDs equal to 15, login 15 gives 2 and
                        // any other login gives 3.
                        if (reportingToId != sanctioningId)
                        {
                            if (LoginId == reportingToId)//need to check whether reporting to id and login id are same if same level will be 1
                            {
                                level = 1;
                            }
                            else if (LoginId == sanctioningId)//If not same then check Login id is same as sanctioing id if true level will be 2
                            {
                                level = 2;
                            }
                        }
                        else
                        {
                            if (reportingToId == sanctioningId) // if reporting to and sanctioing id are same then
                            {
                                if (LoginId == sanctioningId)//if login id is same as sanctioning id then level will be 2 else 3
                                {
                                    level = 2;
                                }
                                else//If login id is not same then level will be 3
                                {
                                    level = 3;
                                }
                            }
                            else
                            {
                                level = 3;
                            }
                        }
                        // level is stored in ViewState under vsCommentsBy. The conversation update
                        // below passes a fixed 1 as its third argument.
                        this.ViewState["vsCommentsBy"] = level;
                        try
                        {
                            if (Status != "")
                            {
                                // The conversation entry and the sanction status are written
                                // before any mail work, so a later mail failure leaves both in
                                // place.
                                objPermissionEventData.UpdatePermissionApplicationConversation(Permission_Id, Status, 1, Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                                objPermissionEventData.UpdatePermissionSanction(Permission_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]));                                            
                                cls_Common objCls = new cls_Common();
                                //Below method updates the status for the record like leave approved
                                //So for this method is called by disabling the Data trigger allowed flag. By passing 0 we are disabling the flag.
                                objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, lblPermissionDatea, lblPermissionDatea, 0);

                                #region "Mail to Sanction Authority"

                                // checkEmail starts true for each request. A missing or blank
                                // sanctioning address sets it false, which skips the mail and
                                // picks the "Email not sent" alert.
                                checkEmail = true;
                                ds = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    if (ds.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                    {
                                        if (ds.Tables[0].Rows[0]["EmailId"].ToString() != "")
                                        {
                                            // The IDs returned by the mail lookups replace those
                                            // from GetApprovalAuthorityIds and decide how SendMail
                                            // routes the message.
                                            sanctioningId = int.Parse(ds.Tables[0].Rows[0]["Employee_Id"].ToString());
                                            strEmailIdSanctionAuthority = ds.Tables[0].Rows[0]["EmailId"].ToString();
                                        }
                                        else
                                        {
                                            checkEmail = false;
                                        }
                                    }
                                    else
                                    {
                                        checkEmail = false;
                                    }
                                }
                                else
                                {
                                    checkEmail = false;
                                }
                                #endregion
                                #region "Mail id of reporting to"
                                // Reset so that a request without a reporting address reaches
                                // SendMail with null rather than with an earlier request's
                                // address.
                                strEmailIdReportingTo = null;
                                dsEmailId = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                                if (dsEmailId.Tables[0].Rows.Count > 0)
                                {
                                    if (dsEmailId.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                    {
                                        if (dsEmailId.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                                        {
                                            reportingToId = int.Parse(dsEmailId.Tables[0].Rows[0]["Employee_Id"].ToString());
                                            strEmailIdReportingTo = dsEmailId.Tables[0].Rows[0]["EmailId"].ToString();
                                        }
                                    }
                                }

                                #endregion

                                if (strEmailIdSanctionAuthority == string.Empty && strEmailIdReportingTo == string.Empty)
                                {
                                    checkEmail = false;
                                }
                                if (strEmailIdSanctionAuthority == null && strEmailIdReportingTo == null)
                                {
                                    checkEmail = false;
                                }
                                
                                if (checkEmail != false)
                                {
                                    // ControlCreation must run before SendMail so that strHtml
                                    // holds this request's conversation.
                                    ControlCreation(Permission_Id, EmployeeName);
                                  // SendMail compares the login ID with reportingToId and
                                  // sanctioningId. A login matching neither sends from the login
                                  // address or from the FromId setting.
                                  SendMail(reportingToId, sanctioningId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, Status, Employee_Code_Id, EmployeeName, txtRemarks.Text.Trim().Replace("'", "''"), ViewState["AppliedHours"].ToString(), strlevelName, strApprovalCC, EmployeeName, lblPermissionDatea, startdate, endDate, shortname);
                                }

                                if (checkEmail != false)
                                {
                                    string script = "";
                                    script += "<script language='javascript'>";
                                    script += "alert('Permission Application saved');";
                                    script += "RedirectionFunction();";
                                    script += "</script>";
                                    // RegisterStartupScript ignores a key that is already
                                    // registered in the request. With several requests selected,
                                    // each alert text therefore appears once, from the first
                                    // request that took that branch.
                                    Page.RegisterStartupScript("AlertPsaved36774", script);
                                }
                                else
                                {
                                    string script = "";
                                    script += "<script language='javascript'>";
                                    script += "alert('Permission Application saved,Email not sent');";
                                    script += "RedirectionFunction();";
                                    script += "</script>";
                                    Page.RegisterStartupScript("AlertPAdd3674", script);
                                }
                            }
                            else
                            {
                                base.Message("Please change the status");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }

                // Status was overwritten with the action status. Reloading it from the query
                // string makes the rebind use the page's filter again, so processed rows can drop
                // out of the list.
                Status = base.Request.QueryString["Status"];
                bindpermissionsanctiondetails();
            }
        }
    }
    /// <summary>
    /// Uses the same validation, per-request lookups and mail flow as btnForward_Click. The new
    /// status follows the request's current status instead of being fixed.
    /// </summary>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        string shortname = "";

        cls_Common objcls = new cls_Common();
        DataSet ds = new DataSet();
        DataSet dsEmailId = new DataSet();
        LeaveSettingsEventData_Angler objLeaveStngEvtData = new LeaveSettingsEventData_Angler();
        DataTable dtSelectEmployee = new DataTable();

        string RejectRemarks_trim;

        if (txtRemarks.Text == string.Empty)
        {
            this.Message("Remarks is required");
        }
        else
        {

            RejectRemarks_trim = (txtRemarks.Text.Trim()).Replace("'", "''");

            if (RejectRemarks_trim.Length > 1000)
            {
                this.Message("Maximum character for Reason is 1000");
            }

            else
            {

                //For Check box
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Permission_Id = Convert.ToInt32(chkBoxIDs[i]);
                    dtSelectEmployee = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                    this.ViewState["Permission_Id"] = Permission_Id;

                    dtSelectEmployee = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                    this.ViewState["dtSanctionView"] = dtSelectEmployee;
                    if (dtSelectEmployee.Rows.Count > 0)
                    {
                        if (dtSelectEmployee.Rows[0]["EmailId"] != DBNull.Value)
                        {
                            EmployeeEamilId = dtSelectEmployee.Rows[0]["EmailId"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_Id"] != DBNull.Value)
                        {
                            Employee_Id = Convert.ToInt32(dtSelectEmployee.Rows[0]["Employee_Id"]);
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_Code_Id"] != DBNull.Value)
                        {
                            Employee_Code_Id = dtSelectEmployee.Rows[0]["Employee_Code_Id"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_FirstName"] != DBNull.Value)
                        {
                            EmployeeName = dtSelectEmployee.Rows[0]["Employee_FirstName"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Employee_lastname"] != DBNull.Value)
                        {
                            EmployeeName = EmployeeName + " " + dtSelectEmployee.Rows[0]["Employee_lastname"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["name"] != DBNull.Value)
                        {
                            strlevelName = dtSelectEmployee.Rows[0]["name"].ToString();
                        }

                        //For sending mail
                        string startdate = string.Empty, endDate = string.Empty;
                        if (dtSelectEmployee.Rows[0]["Permission_Reason"] != DBNull.Value)
                        {
                            shortname = dtSelectEmployee.Rows[0]["Permission_Reason"].ToString();
                        }
                        if (dtSelectEmployee.Rows[0]["Permission_Hours"] != DBNull.Value)
                        {
                            ViewState["AppliedHours"] = dtSelectEmployee.Rows[0]["Permission_Hours"].ToString();
                        }
                        //ends

                        gstrDateFormat = this.Session["MDateFormat"].ToString();
                        gstrTimeFormat = this.Session["MTimeFormat"].ToString();
                        string[] Permission_FromTime = dtSelectEmployee.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
                        string startTime = Permission_FromTime[1].ToString() + " " + Permission_FromTime[2].ToString();
                        startdate = Convert.ToDateTime(Permission_FromTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(startTime).ToString(this.Session["MTimeFormat"].ToString());
                        string[] Permission_ToTime = dtSelectEmployee.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
                        string EndTime = Permission_ToTime[1].ToString() + " " + Permission_ToTime[2].ToString();
                        endDate = Convert.ToDateTime(Permission_ToTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(EndTime).ToString(this.Session["MTimeFormat"].ToString());
                        string lblPermissionDatea = Convert.ToDateTime(dtSelectEmployee.Rows[0]["Permission_Date"]).ToString(this.Session["MDateFormat"].ToString());

                        // code to see the CC Group
                        DataSet dsGetApprovalMailids = new DataSet();
                        DataTable dtGetApprovalMailids = new DataTable();
                        string strApprovalCC = string.Empty;

                        //fetching the branch name(level id) of that Individual 
                        DataSet dsOrgParentLevels = new DataSet();
                        org_levelsEventData mobjOrg_Levels = new org_levelsEventData();
                        mobjOrg_Levels.GetOrgParentLevels_FromID(Convert.ToInt32(dtSelectEmployee.Rows[0]["LevelId"]));
                        dsOrgParentLevels = mobjOrg_Levels.GetOrgParentLevels();
                        gintCompanyId = Convert.ToInt32(dsOrgParentLevels.Tables[0].Rows[0]["LevelID"].ToString());

                        DataSet ds_DeptMailIds = new DataSet();
                        ds_DeptMailIds = objLeaveStngEvtData.GetDepartmentMailIds(Convert.ToInt32(dtSelectEmployee.Rows[0]["LevelId"]));

                        this.ViewState["vsStrApprovalToDept"] = ds_DeptMailIds.Tables[0].Rows[0]["ToMailIds"].ToString();
                        this.ViewState["vsStrApprovalCCDept"] = ds_DeptMailIds.Tables[0].Rows[0]["CCMailIds"].ToString();
                        dsGetApprovalMailids = objLeaveStngEvtData.GetLeaveSettingsByComId(gintCompanyId);
                        if (dsGetApprovalMailids.Tables.Count > 0)
                        {
                            dtGetApprovalMailids = dsGetApprovalMailids.Tables[0];
                        }
                        if (dtGetApprovalMailids.Rows.Count > 0)
                        {
                            if (dtGetApprovalMailids.Rows[0]["ApprovalCC"] != DBNull.Value && dtGetApprovalMailids.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                            {
                                strApprovalCC = dtGetApprovalMailids.Rows[0]["ApprovalCC"].ToString();
                            }
                        }
                        gstrDateFormat = this.Session["MDateFormat"].ToString();
                        gstrTimeFormat = this.Session["MTimeFormat"].ToString();
                        string TotalHours = string.Empty;
                        TotalHours = CalculateNumberOfHoursApplied(startdate, endDate);
                        //** end

                        Status = "Approved";
                        Remarks = (txtRemarks.Text.Trim()).Replace("'", "''");
                        int LoginId;
                        LoginId = Convert.ToInt32(this.Session["EmpAutoId"]);
                        int reportingToId = 0;
                        int CommentsBy = 0;
                        int sanctioningId = 0;
                        int level = 0;
                        DataTable dtApprovalsAuthority = new DataTable();
                        dtApprovalsAuthority = objLeaveApplicationEventData.GetApprovalAuthorityIds(Employee_Id);
                        if (dtApprovalsAuthority.Rows.Count > 0)
                        {
                            if (dtApprovalsAuthority.Rows[0]["Reporting_To"] != DBNull.Value && dtApprovalsAuthority.Rows[0]["Reporting_To"].ToString() != string.Empty)
                            {
                                reportingToId = int.Parse(dtApprovalsAuthority.Rows[0]["Reporting_To"].ToString());
                                reportingToEmployee = dtApprovalsAuthority.Rows[0]["ReportingToEmployee"].ToString();
                                this.ViewState["reportingToEmployee"] = reportingToEmployee;
                            }
                            if (dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"] != DBNull.Value && dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                            {
                                sanctioningId = int.Parse(dtApprovalsAuthority.Rows[0]["Leave_Sanc_Authority"].ToString());
                                sanctioningEmployee = dtApprovalsAuthority.Rows[0]["SanctioningEmployee"].ToString();
                                this.ViewState["sanctioningEmployee"] = sanctioningEmployee;
                            }
                        }

                        if (reportingToId != sanctioningId)
                        {
                            if (LoginId == reportingToId)//need to check whether reporting to id and login id are same if same level will be 1
                            {
                                level = 1;
                            }
                            else if (LoginId == sanctioningId)//If not same then check Login id is same as sanctioing id if true level will be 2
                            {
                                level = 2;
                            }
                        }
                        else
                        {
                            if (reportingToId == sanctioningId) // if reporting to and sanctioing id are same then
                            {
                                if (LoginId == sanctioningId)//if login id is same as sanctioning id then level will be 2 else 3
                                {
                                    level = 2;
                                }
                                else//If login id is not same then level will be 3
                                {
                                    level = 3;
                                }
                            }
                            else
                            {
                                level = 3;
                            }
                        }
                        this.ViewState["vsCommentsBy"] = level;
                        try
                        {
                            if (Status != "")
                            {
                                // Example: a Pending request is written as Forwarded with sanction
                                // step 1, and a Forwarded request as Approved with step 2. Any
                                // other stored status is written as Approved with step 0.
                                string Status1 = Convert.ToString(dtSelectEmployee.Rows[0]["Permission_Status"]);
                                int sanctionStatus = 0;
                                if (Status1 == "Pending")
                                {
                                    Status = "Forwarded";
                                    sanctionStatus = 1;
                                }
                                else if (Status1 == "Forwarded")
                                {
                                    Status = "Approved";
                                    sanctionStatus = 2;
                                }
                                objPermissionEventData.UpdatePermissionApplicationConversation(Permission_Id, Status, sanctionStatus, Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                                objPermissionEventData.UpdatePermissionSanction(Permission_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]));                                        
                                    cls_Common objCls = new cls_Common();

                                    // Here the permission date passes through DateConvertion
                                    // before the processed-data flag update, so SendMail also
                                    // receives the date in converted form.
                                    lblPermissionDatea = objcls.DateConvertion(gstrDateFormat, lblPermissionDatea);
                                    //Below method updates the status for the record like leave approved
                                    //So for this method is called by disabling the Data trigger allowed flag. By passing 0 we are disabling the flag.
                                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, lblPermissionDatea, lblPermissionDatea, 0);

                                    #region "Mail to Sanction Authority"

                                    // checkEmail starts true for each request, and a missing or
                                    // blank sanctioning address sets it false, as in
                                    // btnForward_Click.
                                    checkEmail = true;
                                    ds = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                        {
                                            if (ds.Tables[0].Rows[0]["EmailId"].ToString() != "")
                                            {
                                                sanctioningId = int.Parse(ds.Tables[0].Rows[0]["Employee_Id"].ToString());
                                                strEmailIdSanctionAuthority = ds.Tables[0].Rows[0]["EmailId"].ToString();
                                            }
                                            else
                                            {
                                                checkEmail = false;
                                            }
                                        }
                                        else
                                        {
                                            checkEmail = false;
                                        }
                                    }
                                    else
                                    {
                                        checkEmail = false;
                                    }
                                    #endregion
                                    #region "Mail id of reporting to"
                                    // Reset so that a request without a reporting address reaches
                                    // SendMail with null rather than an earlier request's address.
                                    strEmailIdReportingTo = null;
                                    dsEmailId = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                                    if (dsEmailId.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsEmailId.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                        {
                                            if (dsEmailId.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                                            {
                                                reportingToId = int.Parse(dsEmailId.Tables[0].Rows[0]["Employee_Id"].ToString());
                                                strEmailIdReportingTo = dsEmailId.Tables[0].Rows[0]["EmailId"].ToString();
                                            }
                                        }
                                    }

                                    #endregion

                                    if (strEmailIdSanctionAuthority == string.Empty && strEmailIdReportingTo == string.Empty)
                                    {
                                        checkEmail = false;
                                    }
                                    if (strEmailIdSanctionAuthority == null && strEmailIdReportingTo == null)
                                    {
                                        checkEmail = false;
                                    }
                                    if (checkEmail != false)
                                    {
                                        // The names in ViewState that ControlCreation reads were
                                        // stored earlier in this same loop step.
                                        ControlCreation(Permission_Id, EmployeeName);
                                        // When Status is Approved, SendMail also copies the CC
                                        // group found through the dtSanctionView row stored above.
                                        SendMail(reportingToId, sanctioningId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, Status, Employee_Code_Id, EmployeeName, txtRemarks.Text.Trim().Replace("'", "''"), ViewState["AppliedHours"].ToString(), strlevelName, strApprovalCC, EmployeeName, lblPermissionDatea, startdate, endDate, shortname);
                                    }

                                    if (checkEmail != false)
                                    {
                                        string script = "";
                                        script += "<script language='javascript'>";
                                        script += "alert('Permission Application saved');";
                                        script += "RedirectionFunction();";
                                        script += "</script>";
                                        // Each alert key is registered at most once per request,
                                        // so with several selections the text comes from the first
                                        // request that reached each branch.
                                        Page.RegisterStartupScript("AlertPsaved36774", script);
                                    }
                                    else
                                    {
                                        string script = "";
                                        script += "<script language='javascript'>";
                                        script += "alert('Permission Application saved,Email not sent');";
                                        script += "RedirectionFunction();";
                                        script += "</script>";
                                        Page.RegisterStartupScript("AlertPAdd3674", script);
                                    }
                             }
                            else
                            {
                                base.Message("Please change the status");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }

                // Status goes back to the query-string filter before the grid is bound again, so
                // the list reflects the new statuses under the original filter.
                Status = base.Request.QueryString["Status"];
                bindpermissionsanctiondetails();

            }

        }
    }
}
