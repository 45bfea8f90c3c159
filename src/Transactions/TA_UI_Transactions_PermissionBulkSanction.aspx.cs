/*
 * Shows a grid of permission applications (requests with a from and to time) that wait for
 * sanction, and lets the user approve or forward several selected ones in one save. Page_Load
 * takes the filters (level, status, employee fields, date range) from session first and from the
 * query string second, keeps them in session so postbacks reuse them, then fills the grid through
 * bindpermissionsanctiondetails, which also caches the table in ViewState for sorting and paging.
 * btnSave_Click reads the selected ids from a hidden field and works out each application's next
 * status from the user's role. It then updates the application, emails the applicant and sends SMS
 * notices. Many page fields are overwritten for each application in that loop and then read by the
 * mail builders, so the order of those assignments before SendMailToApplicant matters.
 */
#region NameSpace

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer;
using System.Data;
using System.Web;
using DevExpress.Web;
using System.Configuration;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Net.Mail;
using System.Net.Mime;

#endregion

public partial class Transactions_TA_UI_Transactions_PermissionBulkSanction : Base.BasePage
{
    #region DECLARATION

    /// <summary>
    /// SMS service used only in btnSave_Click to look up a template and the gateway settings, fetch
    /// receivers, send messages and log receivers who could not be reached.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    /// <summary>
    /// Receives the result of each SMS send call; every send overwrites it.
    /// </summary>
    bool blnCheckSMS = true;
    /// <summary>
    /// Rights checker used by UserRights; its result lands in ds_Checkuser, whose first table must
    /// have a row or the page redirects.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Used only to split the hidden field's comma-separated selection into the chkBoxIDs array.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    private PermissionEventData objPermissionEventData = new PermissionEventData();
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    private YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    private cls_Common objcls_Common = new cls_Common();
    private Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Table from the latest bind; the same object is stored in ViewState["DataPermissionSanction"]
    /// for SortGrid.
    /// </summary>
    private DataTable dtPermissionSanctionView = new DataTable();
    private DataSet dsYearSetting = new DataSet();
    /// <summary>
    /// Holds the single application row fetched for the current id in btnSave_Click; the SMS block
    /// reads its mobile number and first name later in the same iteration.
    /// </summary>
    private DataTable dtSanctionView = new DataTable();
    /// <summary>
    /// Level filter taken from session or query string; Page_Load turns "0" into null outside the
    /// dashboard before it reaches the data call.
    /// </summary>
    private string LevelId = "";
    private string strSwipeCardNo = string.Empty;
    private string strEmployeeName = string.Empty;
    private string strEmployeeCodeId = string.Empty;
    private string SelectedShift = string.Empty;

    /// <summary>
    /// Built again on each request from the session language, because LoadStrings and every
    /// localized alert or email text read it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Reused for both the start and the end month of the active year, so its value after Page_Load
    /// is the end month.
    /// </summary>
    int vmonthValue;
    /// <summary>
    /// Start and end of the active year as "month/day/year" strings, used as default bounds when no
    /// From_Date or To_Date is given.
    /// </summary>
    string startDate;
    string endDate;

    string gstrDateFormat;
    /// <summary>
    /// Status chosen for the application being processed; it starts as the stored status and the
    /// role rules in btnSave_Click may replace it.
    /// </summary>
    string NewStatus;
    /// <summary>
    /// Status filter for the grid; "-Select Status-" and "All" both become null, so the data call
    /// receives no status value.
    /// </summary>
    string Status;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    string From_Date;
    string To_Date;
    /// <summary>
    /// Formatted date and from/to times of the current application; the mail builders read these
    /// fields directly, not through parameters.
    /// </summary>
    string lblPermissionDate;
    string lblPermissionFromTime;
    string lblPermissionToTime;
    /// <summary>
    /// Id of the application being processed; SendMailToApplicant reads it for the approval link
    /// and for the email trigger record.
    /// </summary>
    int Permission_Id;
    int Employee_Id;
    string Remarks;
    string EmployeeEamilId;
    string strEmailIdSanctionAuthority;
    string EmployeeName;
    string Employee_Code_Id;
    string strlevelName;
    string gstrTimeFormat;
    /// <summary>
    /// Set to false by the catch block of either mail method; nothing in the page sets it back to
    /// true, so after one failed mail every later application in the same save counts as not sent.
    /// </summary>
    private bool checkEmail = true;
    /// <summary>
    /// Filled only by SanctionViewDetails, and only when Employee_LastName is not DBNull.
    /// </summary>
    string LastName = "";
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    private DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// Comma-separated employee codes whose mail failed during one save, with duplicates left out;
    /// shown in one alert after the loop.
    /// </summary>
    string NotSendedEmployeeCodeId = "";
    /// <summary>
    /// Holds the Reporting_To and Leave_Sanc_Authority ids for the current application;
    /// btnSave_Click compares them with the logged-in employee.
    /// </summary>
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    string source_Language = "";
    #endregion

    #region BASEPAGE EVENTS
    /// <summary>
    /// Order matters: base setup, then grid style and localized strings, then the rights check
    /// (which may end the request), then the filters, and finally the year range and binding. The
    /// grid is rebound on every request, postbacks included, so it already holds fresh data when
    /// button and grid handlers run.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Runs the base page's own load logic before any session values are read here.
        base.Page_Load(sender, e);
        gdPermissionSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Resource base name is the active language kept in session, loaded from the
        // App_GlobalResources assembly; LoadStrings on the next lines needs rm, so this must come
        // first.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        string levelname="";
     
        // Runs before the filters are read; when the user lacks view rights, Response.Redirect
        // ends the request here.
        UserRights();

        if (!IsPostBack)
        {
            // Builds the menu only on the first request, with the same value 25 that UserRights
            // passes to the rights check.
            objcls_Common.menu("PermissionTransaction", "25");
        }

        // Session takes priority over the query string. After the first visit, new query values
        // are ignored until clearAllSession empties these keys.
        if (Convert.ToString(Session["LevelId"]) == string.Empty)
        {
            // When session holds no level, the LevelId query parameter must be present, because
            // ToString on a missing value throws.
            LevelId = Request.QueryString["LevelId"].ToString();
            // The level name and LevelId both come from getNodes called with the same arguments;
            // both are kept in session for later requests.
            levelname = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
            LevelId = rptcommon.getNodes(Convert.ToInt16(LevelId), Convert.ToString(Session["LevelRights"]));
            Session["Level"] = levelname;
            Session["LevelId"] = LevelId;
        }
        else
        {
            levelname = Convert.ToString(Session["Level"]);
            LevelId = Convert.ToString(Session["LevelId"]);
        }
        // Convert.ToString turns a missing query value into an empty string, so an empty status is
        // stored and the next request reads the query string again.
        if (Convert.ToString(Session["PermissionSanctionStatus"]) == string.Empty)
        {
            Status = Convert.ToString(Request.QueryString["Status"]);
            Session["PermissionSanctionStatus"] = Status;
        }
        else
        {
            Status = Convert.ToString(Session["PermissionSanctionStatus"]);
        }

        // A missing query value is stored as an empty string, which sends the next request back to
        // the query string; the employee name and code filters below follow the same rule.
        if (Convert.ToString(Session["strSwipeCardNo"]) == string.Empty)
        {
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

        // MDateFormat must be in session, since ToString on a missing value throws; it converts
        // the filter dates and formats grid cells.
        gstrDateFormat = Session["MDateFormat"].ToString();
        // A date read from the query string is kept in session in its original display format and
        // converted only after this block, so each request converts it again from the stored text.
        if (Convert.ToString(Session["PermissionFrom_Date"]) == null || Convert.ToString(Session["PermissionFrom_Date"]) == "")
        {
            if (Request.QueryString["From_Date"] != null)
            {
                From_Date = Convert.ToString(Request.QueryString["From_Date"]);
            }
            else
            {
                From_Date = "";
            }
            Session["PermissionFrom_Date"] = From_Date;
        }
        else
        {
            From_Date = Convert.ToString(Session["PermissionFrom_Date"]);
        }
        if (Convert.ToString(Session["PermissionTo_Date"]) == null || Convert.ToString(Session["PermissionTo_Date"]) == "")
        {
            if (Request.QueryString["To_Date"] != null)
            {
                To_Date = Convert.ToString(Request.QueryString["To_Date"]);
            }
            else
            {
                To_Date = "";
            }

            Session["PermissionTo_Date"] = To_Date;
        }
        else
        {
            To_Date = Convert.ToString(Session["PermissionTo_Date"]);
        }



        // Shift comes only from the query string on each request and is never stored in session;
        // btnBack_Click passes it back to the dashboard.
        if (Request.QueryString["Shift"] != null)
        {
            SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
        }


        // Converts the user-formatted date into the format the data layer receives; an empty value
        // is skipped so the year default below can apply.
        if (From_Date != "")
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }

        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        // Everything below, including the bind, runs only when an active year settings row exists;
        // without one the grid is never bound on this request.
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
        if (dsYearSetting.Tables[0].Rows.Count > 0)
        {
            StartMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartMonth"]);
            StartYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartYear"]);
            // MonthValue gives 0 for an unknown month name, which yields a start date like
            // "0/1/Y". For "April" with year Y the result is "4/1/Y".
            vmonthValue = MonthValue(StartMonth);
            startDate = vmonthValue + "/1/" + StartYear;

            EndMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndMonth"]);
            EndYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndYear"]);
            vmonthValue = MonthValue(EndMonth);
            int endYearValue;
            // Last day of the end month. DaysInMonth is used only when the month is 1–12 and the
            // year parses into 1–9999; otherwise 31 is used. Example: "February" in a leap year
            // gives 29, "June" gives 30, and an unknown name gives month 0 and day 31.
            int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
            endDate = vmonthValue + "/" + endDay.ToString() + "/" + EndYear;

            // A level of "0" means no level filter only outside the dashboard; from the dashboard
            // the "0" is passed through unchanged.
            if (Convert.ToString(Session["isDashBoard"]) != "Yes")
            {
                if (LevelId == "0")
                {
                    LevelId = null;
                }
            }
            if (Status == "-Select Status-")
            {
                Status = null;
            }
            else
            {
                if (Status == "All")
                {
                    Status = null;
                }
            }

            // Missing bounds fall back to the active year, so an unfiltered visit lists the whole
            // year.
            if (From_Date == "")
            {
                From_Date = startDate;
            }
            if (To_Date == "")
            {
                To_Date = endDate;
            }
            // The stored checked-row table is cleared only on the first load, so it survives
            // postbacks on this page.
            if (!IsPostBack)
            {
                Session["PermissionChecked"] = null;
            }

            bindpermissionsanctiondetails();
        }

    }
    #endregion

    #region BUTTON EVENTS
    /// <summary>
    /// Re-sorts the cached ViewState table on a page change, so paging keeps the chosen column and
    /// direction. With no saved sort expression, the grid keeps the source bound in Page_Load.
    /// </summary>
    protected void gdPermissionSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["SortExpression"] != null)
            {
                string SortColumn = Convert.ToString(ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(Session["SortOrder"]);

                SortGrid(SortColumn, SortOrder);
            }
        }
        catch (Exception ex)
        {
            // Rethrows to the page's error handling; no recovery happens here.
            throw ex;
        }
    }

    /// <summary>
    /// The session order flips on every sort click, whatever the column: the first click gives Asc,
    /// then Desc, then Asc. The column is kept in ViewState so the paging handler can reuse it.
    /// </summary>
    protected void gdPermissionSanctionView_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        if (Convert.ToString(Session["SortOrder"]) == String.Empty)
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
        // Sorts with the direction just written to session, so the first click on any column sorts
        // ascending.
        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }
    #endregion

    #region GRIDVIEW EVENTS

    /// <summary>
    /// Only data rows are reformatted; header, footer and empty rows pass through untouched.
    /// </summary>
    protected void gdPermissionSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {

            // Rebuilds the resource manager from the session language for each data row before the
            // status text is translated.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            string From_Date = (string)e.GetValue("Permission_AppliedDate");
            // Both values are parsed with DateTime.Parse under the current culture. The from value
            // gives the date and time, the to value gives only the time; e.g. with MTimeFormat
            // "HH:mm" a to time of 2:30 PM shows as 14:30.
            string fromDate = (e.GetValue("Permission_FromTime")).ToString();
            string toDate = (e.GetValue("Permission_ToTime")).ToString();

            string strTotime = DateTime.Parse(toDate).ToString(Session["MTimeFormat"].ToString());
            string strFromDate = DateTime.Parse(fromDate).ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(fromDate).ToString(Session["MTimeFormat"].ToString());
           
            // Cell 4 is the Duration column captioned in LoadStrings; if the grid columns are
            // reordered, both places must change together.
            e.Row.Cells[4].Text = strFromDate + " To " + strTotime;

            // The status label comes from a cell template; only the four English status values are
            // translated, and any other text is shown as stored.
            Label lblPermissionStatus = (Label)gdPermissionSanctionView.FindRowCellTemplateControl(((ASPxGridViewRowEventArgs)e).VisibleIndex, null, "lblPermissionStatus");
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
        }
    }
    #endregion

    #region METHODS

    /// <summary>
    /// Empties the seven filter values Page_Load caches, so the next visit reads them from the
    /// query string again. isDashBoard, SortOrder and PermissionChecked are left untouched.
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
    /// Column indices 1 to 5 must match the grid's column order in the markup; column 0 receives no
    /// caption here.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderPermissionSanction.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        gdPermissionSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdPermissionSanctionView.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdPermissionSanctionView.Columns[3].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdPermissionSanctionView.Columns[4].Caption = rm.GetString("Report_Duration", ci);
        gdPermissionSanctionView.Columns[5].Caption = rm.GetString("email_Status", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
    }
    /// <summary>
    /// Needs the table stored in ViewState by the last bind. The DataView sort string is the column
    /// plus direction, e.g. "Employee_Code_Id Desc", and the column must exist in that table or
    /// setting Sort throws.
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dtResult = new DataTable();
        DataView dv = new DataView();
        dtResult = (DataTable)ViewState["DataPermissionSanction"];
        dv.Table = dtResult;
        dv.Sort = SortColumn + " " + SortOrder;

        gdPermissionSanctionView.DataSource = dv;
        gdPermissionSanctionView.DataBind();
    }

    /// <summary>
    /// Compares exact, case-sensitive English month names; anything else returns 0. Page_Load
    /// relies on 0 falling outside 1–12 to pick the 31-day fallback.
    /// </summary>
    public int MonthValue(string monthName)
    {
        if (monthName == "January")
            return 1;
        else if (monthName == "February")
            return 2;
        else if (monthName == "March")
            return 3;
        else if (monthName == "April")
            return 4;
        else if (monthName == "May")
            return 5;
        else if (monthName == "June")
            return 6;
        else if (monthName == "July")
            return 7;
        else if (monthName == "August")
            return 8;
        else if (monthName == "September")
            return 9;
        else if (monthName == "October")
            return 10;
        else if (monthName == "November")
            return 11;
        else if (monthName == "December")
            return 12;
        else
            return 0;
    }
    /// <summary>
    /// Provide rights to the users
    /// </summary>
    private void UserRights()
    {
        // Asks for the view right on id 25 for the session's user group; an empty first table
        // means no right, and the user is sent to the transaction landing page.
        ds_Checkuser = objCheckUser.checkRights(25, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Super admins and users with special rights get the wider query; everyone else gets the
    /// scoped one. ASP.NET session keys ignore case, so "EmpAutoID" and "EmpAutoId" read the same
    /// value. Both branches store the table in ViewState for SortGrid and the row count in session.
    /// </summary>
    public void bindpermissionsanctiondetails()
    {
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId, Status, From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), (Int16)Convert.ToInt16(Session["parentLevelId"]), 0, 0);
            gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            // SortGrid and the paging handler read this copy, so it must be set wherever the
            // grid's source changes.
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            Session["TotalPermissionID"] = dtPermissionSanctionView.Rows.Count;
            gdPermissionSanctionView.DataBind();
        }
        else
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, Convert.ToString(From_Date), Convert.ToString(To_Date), strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt32(Session["parentLevelId"]), 0, 0);
            gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
            ViewState["DataPermissionSanction"] = dtPermissionSanctionView;
            Session["TotalPermissionID"] = dtPermissionSanctionView.Rows.Count;
            gdPermissionSanctionView.DataBind();
        }
    }
    /// <summary>
    /// Subtracts the parsed start from the parsed end and cuts the TimeSpan text at its last colon
    /// to drop the seconds. Example: 09:30 to 11:45 gives "02:15:00", which becomes "02:15". A span
    /// over a day keeps the day prefix, as in "1.02:15", and an end before the start gives
    /// "-02:15". Inputs that DateTime.Parse cannot read throw.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan diff2;
        diff2 = new TimeSpan();
        DateTime parsedTime = DateTime.Parse(startTime);
        diff2 = DateTime.Parse(EndTime).Subtract(parsedTime);
        string strDiff = diff2.ToString();
        int index = strDiff.LastIndexOf(':');
        string toHoursPermit = strDiff.Remove(index);
        return toHoursPermit;
    }
    /// <summary>
    /// Builds the applicant email from a stored template and sends it. Recipients depend on the
    /// status and on who is logged in. Besides its parameters it reads the page fields
    /// lblPermissionDate, lblPermissionFromTime, lblPermissionToTime, Employee_Code_Id,
    /// EmployeeName and Permission_Id, so btnSave_Click must set them first. Any exception is
    /// caught, logged to the email trigger table and turns checkEmail off.
    /// </summary>
    private void SendMailToApplicant(string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName, string employeename)
    {
        MailMessage objMailMessage = new MailMessage();
        SmtpClient objSmtpClient = new SmtpClient();
        ContentType objContentType = new ContentType("text/plain");
        ContentType objContentTypeHTML = new ContentType("text/html");
        AlternateView objAlternateView = null;
        AlternateView objAlternateView1 = null;
        string strEvntName;
        DataTable dt = new DataTable();
        string emailidfrom = string.Empty;
        try
        {
            string mailSubject = "Permission Application Sanction By Reporting to Person";
            // The template row is looked up by this fixed subject text; if no row comes back,
            // Rows[0] throws and the catch records the mail as not sent.
            dt = objLeaveApplicationEventData.GetEmailScripts(mailSubject);
            strEvntName = dt.Rows[0]["ScriptText"].ToString();
            // Sender information
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                // The sender is the logged-in user's address when session has one; otherwise it is
                // the FromId app setting.
                objMailMessage.From = new MailAddress(Session["loginEmailId"].ToString());
                emailidfrom = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                objMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                emailidfrom = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // Recipint address
            if (Status == "Forwarded")
            {
                // A forwarded application goes to the sanction authority, with the applicant on
                // copy.
                if (strEmailIdSanctionAuthority != String.Empty)
                {
                    objMailMessage.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                }
                if (EmployeeEamilId != String.Empty)
                {
                    objMailMessage.CC.Add(new MailAddress(EmployeeEamilId));
                }
            }
            // For any other status the applicant is the main recipient. When reporting-to and
            // sanction authority differ and the login is the authority, the reporting-to person is
            // copied; when the login is the reporting-to person, only the applicant gets it; when
            // the login is neither, no recipient is added. If no login email exists, the applicant
            // alone is addressed.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                {
                    if (Status != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != String.Empty)
                            {
                                objMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                            }
                            if (strEmailIdReportingTo != String.Empty)
                            {
                                objMailMessage.CC.Add(new MailAddress(strEmailIdReportingTo));
                            }
                        }
                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (EmployeeEamilId != String.Empty)
                            {
                                objMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                            }
                        }
                    }
                }
                else
                {
                    if (Status != "Forwarded")
                    {
                        if (EmployeeEamilId != String.Empty)
                        {
                            objMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                        }
                    }
                }
            }
            else
            {
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != String.Empty)
                    {
                        objMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                    }
                }
            }

            // Keeps the untranslated status, because the link decision below compares against the
            // English values after Status has been localized.
            string strStatusValue = Status;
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

            // Subject and body read the page fields Employee_Code_Id and EmployeeName alongside
            // the parameters, so both must hold the current application's values.
            objMailMessage.Subject = rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + levelName + " - " + Status;
            // Placeholders are replaced one after another on the growing body; a placeholder the
            // template lacks is simply left alone, and <<Remarks>> always becomes "Ok" while
            // <<Reason>> takes the Remarks argument.
            objMailMessage.Body = strEvntName.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<EmployeeName>>", employeename);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<ToTime>>", lblPermissionToTime);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<Status>>", Status);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<Reason>>", Remarks);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<Remarks>>", "Ok");

            // Only Forwarded and Pending mails keep an approval link. Its query carries the
            // permission id, the session level, the raw status and ApprovalType=Permission.
            if (((strStatusValue == "Forwarded") || (strStatusValue == "Pending")))
            {
                objMailMessage.Body = objMailMessage.Body.Replace("<<LinkData>>",
                 System.Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + System.Convert.ToString(Permission_Id) + "&LevelId=" + Session["LevelId"] + "&Status=" + strStatusValue + "&ApprovalType=Permission");
            }
            else
            {
                // For other statuses this exact anchor fragment is removed; if the template's
                // anchor text differs in any character, the <<LinkData>> placeholder stays in the
                // body.
                string accesURL = "<a href=<<LinkData>>><font face=\"Arial\" size=\"2\">Click here for approval</font>";
                objMailMessage.Body = objMailMessage.Body.Replace(accesURL, string.Empty);
            }

            objClassCommon.SendMail(objMailMessage);

        }
        catch
        {
            // The failure is recorded with the sender, applicant, reporting-to address, a
            // subject-style line and whatever body was built so far. The status text there may be
            // raw or localized, depending on where the failure happened.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(Permission_Id, emailidfrom, EmployeeEamilId, strEmailIdReportingTo, rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Status, objMailMessage.Body.ToString(), "", "PermissionSanction");
            checkEmail = false;
        }
    }


    /// <summary>
    /// Builds the "Forwarded Permission Application Sanction" template mail for one address, using
    /// the same field-driven placeholders as the applicant mail but with the raw status. An empty
    /// address makes the MailAddress constructor throw. Any failure only sets checkEmail to false;
    /// unlike the applicant mail, nothing is logged.
    /// </summary>
    private void SendMailToSanctionAuthority(string EmailIdSanctionAuthority, string Status, string EmployeeCodeId, string EmployeeName, string Remarks, string TotalHours, string levelName)
    {
        try
        {
            MailMessage objMailMessage = new MailMessage();
            SmtpClient objSmtpClient = new SmtpClient();
            ContentType objContentType = new ContentType("text/plain");
            ContentType objContentTypeHTML = new ContentType("text/html");
            AlternateView objAlternateView = null;
            AlternateView objAlternateView1 = null;
            string strEvntName;
            DataTable dt = new DataTable();
            string mailSubject = "Forwarded Permission Application Sanction";
            dt = objLeaveApplicationEventData.GetEmailScripts(mailSubject);
            strEvntName = dt.Rows[0]["ScriptText"].ToString();

            // Sender information
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                objMailMessage.From = new MailAddress(Session["loginEmailId"].ToString());
            }
            else
            {
                objMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // Recipint address
            objMailMessage.To.Add(new MailAddress(EmailIdSanctionAuthority));


            // The subject puts the level name, employee code, permission date and untranslated
            // status together, separated by pipes.
            objMailMessage.Subject = levelName + " |  - " + EmployeeCodeId + " | " + lblPermissionDate + " | Permission " + Status;

            objMailMessage.Body = strEvntName.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));

            objMailMessage.Body = objMailMessage.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<ToTime>>", lblPermissionToTime);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));

            objMailMessage.Body = objMailMessage.Body.Replace("<<Status>>", Status);
            objMailMessage.Body = objMailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            objMailMessage.Body = objMailMessage.Body.Replace("<<Remarks>>", Remarks);
            objClassCommon.SendMail(objMailMessage);

        }
        catch
        {
            checkEmail = false;
        }
    }

    /// <summary>
    /// Loads one application into the page fields used by the mail builders and expects at least
    /// one row. The from and to values are split on spaces: part 0 is taken as the date, and parts
    /// 1 and 2 are joined and parsed again as the time.
    /// </summary>
    private void SanctionViewDetails(int PermissionID)
    {
        Permission_Id = Convert.ToInt32(PermissionID);
        dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);

        if (dtSanctionView.Rows[0]["Employee_LastName"] != System.DBNull.Value)
        {
            LastName = dtSanctionView.Rows[0]["Employee_LastName"].ToString();
        }

        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
        lblPermissionDate = Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(this.Session["MDateFormat"].ToString());
        string[] startDateTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
        string strStartDate1 = startDateTime[1].ToString() + " " + startDateTime[2].ToString();
        lblPermissionFromTime = Convert.ToDateTime(startDateTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strStartDate1).ToString(this.Session["MTimeFormat"].ToString());
        string[] startDateTime1 = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
        string strStartDate2 = startDateTime1[1].ToString() + " " + startDateTime1[2].ToString();
        lblPermissionToTime = Convert.ToDateTime(startDateTime1[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strStartDate2).ToString(this.Session["MTimeFormat"].ToString());
    }

    /// <summary>
    /// Processes every selected application in turn: fetch the row, compute hours, decide the new
    /// status, update it, flag the day for reprocessing, email the applicant and send SMS notices.
    /// An exception that escapes ends the loop; applications handled before it stay updated.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // hdnSelectRow holds the comma-separated ids of the checked rows; an empty value skips
        // straight to the "select an application" alert.
        if (hdnSelectRow.Value != string.Empty)
        {
            DataTable dtPermissionChecked = (DataTable)Session["PermissionChecked"];

            // Each element must be numeric, because Convert.ToInt32 throws on anything else and
            // stops the whole save.
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int index = 0; index < chkBoxIDs.Length; index++)
            {
                Permission_Id = Convert.ToInt32(chkBoxIDs[index]);

                dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                // An id with no matching row is skipped without any message.
                if (dtSanctionView.Rows.Count > 0)
                {
                    // Each field is assigned only when the column is not DBNull, so a null column
                    // leaves the value from the previous application in place.
                    if (dtSanctionView.Rows[0]["EmailId"] != System.DBNull.Value)
                    {
                        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
                    }
                    if (dtSanctionView.Rows[0]["Employee_Id"] != System.DBNull.Value)
                    {
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                    }

                    if (dtSanctionView.Rows[0]["Employee_Code_Id"] != System.DBNull.Value)
                    {
                        Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                    }

                    if (dtSanctionView.Rows[0]["Employee_FirstName"] != System.DBNull.Value)
                    {
                        EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
                    }

                    if (dtSanctionView.Rows[0]["name"] != System.DBNull.Value)
                    {
                        strlevelName = dtSanctionView.Rows[0]["name"].ToString();
                    }
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    gstrTimeFormat = Session["MTimeFormat"].ToString();
                    string strStartDate = string.Empty;
                    string strEndDate = string.Empty;

                    // Splits the stored from and to values on spaces, joins parts 0 and 1 and
                    // parses them again, then shows the date in MDateFormat and the time in
                    // MTimeFormat.
                    string[] startDateTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
                    string strStartDate1 = startDateTime[0].ToString() + " " + startDateTime[1].ToString();
                    lblPermissionFromTime = Convert.ToDateTime(startDateTime[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strStartDate1).ToString(this.Session["MTimeFormat"].ToString());
                    string[] startDateTime1 = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
                    string strStartDate2 = startDateTime1[0].ToString() + " " + startDateTime1[1].ToString();
                    lblPermissionToTime = Convert.ToDateTime(startDateTime1[0]).ToString(this.Session["MDateFormat"].ToString()) + " " + DateTime.Parse(strStartDate2).ToString(this.Session["MTimeFormat"].ToString());

                    lblPermissionDate = Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(this.Session["MDateFormat"].ToString());
                    NewStatus = dtSanctionView.Rows[0]["Permission_Status"].ToString();

                    // Turns the display strings back into the form CalculateNumberOfHoursApplied
                    // parses, using the combined date and time format with mode "B".
                    strStartDate = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionFromTime, "B");
                    strEndDate = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionToTime, "B");

                    string strTotalHours = string.Empty;
                    strTotalHours = CalculateNumberOfHoursApplied(strStartDate, strEndDate);

                    ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(Permission_Id);
                    // Regular users: if the logged-in employee is both reporting-to and sanction
                    // authority, or only the authority, the result is Approved; if only
                    // reporting-to, Forwarded; if neither, the stored status stays. Example: a
                    // Pending request saved by a reporting-to manager who is not the authority
                    // becomes Forwarded, and the authority's later save makes it Approved.
                    if (!(Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True"))
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                        {
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                            {
                                if ((Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])) &&
                                    (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"])))
                                {
                                    NewStatus = "Approved";
                                }
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                {
                                    NewStatus = "Forwarded";
                                }
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                {
                                    NewStatus = "Approved";
                                }
                            }
                        }
                    }
                    else
                    {
                        // The Forwarded check comes before the Pending check, so a Pending
                        // application moves only one step to Forwarded in a single save; in the
                        // other order it would end up Approved. Other statuses are left unchanged.
                        if (NewStatus == "Forwarded")
                        {
                            NewStatus = "Approved";
                        }
                        if (NewStatus == "Pending")
                        {
                            NewStatus = "Forwarded";
                        }
                    }

                    // Bulk sanction always stores an empty remark; the same value goes into the
                    // mail's reason placeholder.
                    Remarks = "";
                    try
                    {
                        // Saves the new status with the acting employee's id, then flags the
                        // permission day for reprocessing, with that date converted back from
                        // display format as both range bounds.
                        objPermissionEventData.UpdatePermissionSanction(Permission_Id, NewStatus, Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                        cls_Common objClassCommon = new cls_Common();
                        string PmnDate = objClassCommon.DateConvertion(gstrDateFormat, lblPermissionDate);
                        objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, PmnDate, PmnDate, 0);

                        // Reset for each application so an earlier application's authority address
                        // is never reused; it stays empty when the row is missing, null or blank.
                        strEmailIdSanctionAuthority = string.Empty;
                        ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                        {
                            if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                            {
                                if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != "")
                                {
                                    strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                                }

                            }
                        }
                        // Same lookup for the reporting-to address, which ends up empty when no
                        // usable value exists.
                        dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                        string strEmailIdReportingTo = string.Empty;
                        if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                        {
                            if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                            {
                                if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                                {
                                    strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                                }
                            }
                        }


                        // A failure inside this call does not throw here; it only turns checkEmail
                        // off, which the code after the SMS block reads.
                        SendMailToApplicant(EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, NewStatus, Remarks, Employee_Code_Id, strTotalHours, strlevelName, EmployeeName);



                        try
                        {
                            DataSet dsgateway = new DataSet();
                            DataSet dssmstemplate = new DataSet();
                            bool tomobilenumber = false;
                            string destinationkey = string.Empty;
                            string messagekey = string.Empty;
                            string serviceurl = string.Empty;
                            string mobilenumber = string.Empty;

                            string templatename = string.Empty;
                            bool isemp = false;

                            // The SMS template name follows the new status; any other status
                            // leaves the name empty, so the template lookup below uses an empty
                            // name.
                            if (NewStatus == "Pending")
                                templatename = "Permission Application - Apply";
                            else if (NewStatus == "Forwarded")
                                templatename = "Permission Application - Forward";
                            else if (NewStatus == "Approved")
                                templatename = "Permission Application - Approved";
                            else if (NewStatus == "Rejected")
                                templatename = "Permission Application - Rejected";



                            // SMS goes out only when the template exists with Status true and a
                            // gateway row is configured; otherwise this block does nothing.
                            dssmstemplate = objsms.GetTemplateStauts(templatename);
                            if (dssmstemplate.Tables.Count > 0)
                            {
                                if (dssmstemplate.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dssmstemplate.Tables[0].Rows[0]["Status"]))
                                {
                                    dsgateway = objsms.SelectGatewayDetails();
                                    if (dsgateway.Tables.Count > 0)
                                    {
                                        if (dsgateway.Tables[0].Rows.Count > 0)
                                        {
                                            serviceurl = Convert.ToString(dsgateway.Tables[0].Rows[0]["ServiceUrl"]);
                                            destinationkey = Convert.ToString(dsgateway.Tables[0].Rows[0]["DestinationKey"]);
                                            messagekey = Convert.ToString(dsgateway.Tables[0].Rows[0]["MessageKey"]);
                                            // ToEmployee decides whether the applicant also gets a
                                            // message directly on their own mobile number.
                                            tomobilenumber = Convert.ToBoolean(dssmstemplate.Tables[0].Rows[0]["ToEmployee"]);

                                            if (dtSanctionView.Rows.Count > 0)
                                            {
                                                if (dtSanctionView.Rows.Count > 0)
                                                {
                                                    // EmployeeName is replaced by the application's
                                                    // first name, possibly empty, before it goes into
                                                    // the receiver lookup.
                                                    mobilenumber = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                    EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                                }
                                            }


                                            DataSet dssave = new DataSet();



                                            // The result is read as two tables: table 0 row 0
                                            // holds the message text and table 1 the receivers, so
                                            // the code needs both once any table is returned.
                                            dssave = objsms.GetReceiversDetails(templatename, Employee_Code_Id, EmployeeName, strStartDate + " To " + strEndDate, string.Empty, Convert.ToString(strTotalHours));

                                            if (dssave.Tables.Count > 0)
                                            {

                                                if (dssave.Tables[1].Rows.Count > 0)
                                                {
                                                    // Receivers with a mobile number are messaged; those
                                                    // without are logged as unreachable. When ToEmployee
                                                    // is on and a receiver's SwipeCardNo equals the
                                                    // applicant's code, isemp is set so the applicant is
                                                    // not messaged twice below.
                                                    foreach (DataRow dataRow in dssave.Tables[1].Rows)
                                                    {
                                                        if (Convert.ToString(dataRow["Mobile_Number"]) != "")
                                                        {

                                                            blnCheckSMS = objsms.SendSMSNotifications(serviceurl, destinationkey, messagekey, Convert.ToString(dataRow["Receivers"]), Convert.ToString(dssave.Tables[0].Rows[0]["Message"]), Convert.ToString(dataRow["Mobile_Number"]), Employee_Code_Id, templatename, Convert.ToString(dataRow["SwipeCardNo"]));

                                                            if (tomobilenumber)
                                                            {
                                                                if (Convert.ToString(dataRow["SwipeCardNo"]) == Employee_Code_Id)
                                                                {
                                                                    isemp = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            objsms.InsertLogDetails(templatename, Convert.ToString(dataRow["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dssave.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // No receiver rows: only a log entry is written for
                                                    // this template.
                                                    objsms.InsertLogDetails(templatename, string.Empty, Employee_Code_Id, false, Convert.ToString(dssave.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                }

                                                // The direct applicant message is sent only when no
                                                // receiver already was the applicant; a blank mobile
                                                // number is logged in its place.
                                                if (tomobilenumber)
                                                {
                                                    if (mobilenumber != string.Empty && !isemp)
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(serviceurl, destinationkey, messagekey, string.Empty, Convert.ToString(dssave.Tables[0].Rows[0]["Message"]), Convert.ToString(mobilenumber), Employee_Code_Id, templatename, Convert.ToString(Employee_Code_Id));
                                                    }
                                                    else if (mobilenumber == string.Empty && !isemp)
                                                    {
                                                        objsms.InsertLogDetails(templatename, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dssave.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }



                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Rethrowing here leaves the outer try as well, so any SMS error stops
                            // the remaining applications.
                            throw ex;
                        }


                        // Registers an alert that redirects to the sanction list. Every later
                        // success uses the same script key, which registers only once, so the
                        // first registration is the one that counts.
                        if (checkEmail)
                        {
                            hdnSelectRow.Value = "";
                            string stralert = string.Empty;
                            stralert += "<script language='javascript'>";
                            stralert += "alert('" + rm.GetString("Alert_PermissionApplicationsaved", ci) + "');";
                            stralert += "location.replace('TA_UI_Transactions_PermissionSanction.aspx');";
                            stralert += "</script>";
                            Page.RegisterStartupScript("AlertPsaved36774", stralert);
                        }
                        else
                        {
                            // Adds the code only if it is not listed yet. Example: failures for
                            // E1, E2, then E1 again give "E1,E2".
                            if (NotSendedEmployeeCodeId == "")
                            {
                                NotSendedEmployeeCodeId = Employee_Code_Id;
                            }
                            else
                            {
                                string[] empcodes = NotSendedEmployeeCodeId.Split(',');
                                if (empcodes.Length > 0)
                                {
                                    int count = Array.IndexOf(empcodes, Employee_Code_Id);
                                    if (count <= -1)
                                    {
                                        NotSendedEmployeeCodeId = NotSendedEmployeeCodeId + "," + Employee_Code_Id;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            // The failure alert lists the collected codes under a key different from the success
            // alert's, so both scripts can be registered when some mails went out before one
            // failed.
            if (!string.IsNullOrEmpty(NotSendedEmployeeCodeId))
            {
                hdnSelectRow.Value = "";
                string stralert = string.Empty;
                stralert += "<script language='javascript'>";
                stralert += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                stralert += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", stralert);
            }
            // Rebinds after the loop so the grid shows the updated statuses.
            bindpermissionsanctiondetails();
        }
        else
        {
            // Shown when nothing was selected; it shares the failure alert's key, but the two
            // never occur in the same request.
            string stralert = string.Empty;
            stralert += "<script language='javascript'>";
            stralert += "alert('" + rm.GetString("Alert_SelectAnyOneApplication", ci) + "');";
            stralert += "</script>";
            Page.RegisterStartupScript("AlertPAdd3674", stralert);
        }
    }

    /// <summary>
    /// Fills the grid's empty-data label with the localized no-records text; sender must be a Label
    /// or the cast throws.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label l = (Label)sender;
        l.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    /// <summary>
    /// Clears the cached filters before leaving, so the next visit starts from its query string. A
    /// non-dashboard visit returns to the sanction list; a dashboard visit goes back to the
    /// dashboard with its LevelId, converted From_Date and Shift.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        clearAllSession();

        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            Response.Redirect("TA_UI_Transactions_PermissionSanction.aspx");

        }
        else
        {
            string From_Date = "";
            if (Request.QueryString["From_Date"] != null)
            {
                // gstrDateFormat was set in Page_Load, which runs before this click handler, so
                // the conversion has its format available.
                From_Date = objcls_Common.DateConvertion(gstrDateFormat, Request.QueryString["From_Date"]);
            }
            Response.Redirect("../DashBoard.aspx?LevelId=" + Request.QueryString["LevelId"] + "&From_Date=" + From_Date + "&Shift=" + SelectedShift + "");
        }
    }
    #endregion

    #region VARIABLE DECLARATION
    /// <summary>
    /// Filled in btnSave_Click from the hidden field's comma-separated selection; each element is
    /// parsed as a permission id.
    /// </summary>
    string[] chkBoxIDs;
    #endregion
}
