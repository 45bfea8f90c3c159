/*
 * Shows the current user the leave applications they may act on, in a DevExpress grid, and applies
 * a sanction decision to many selected applications at once. Page_Load takes the filter values
 * (level, status, swipe card number, employee name, employee code, date range) from Session, or
 * from the query string when Session holds none, and stores them back in Session. It defaults the
 * date range to the active year and then binds the grid through bindLeaveSanctionDetails, which
 * also caches the table in ViewState for sorting and paging. btnSave_Click reads the selected
 * application ids from a hidden field. For each id it works out the new status from the user's
 * role, updates leave balances and the application, sends email and SMS, and finally rebinds the
 * grid. Instance fields such as Status, checkEmail and the email address strings carry values
 * between the steps of the save loop, and btnBack_Click empties the Session filter keys.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;

using System.Resources;
using System.Reflection;
using System.Text;
using System.Globalization;
using System.Data.SqlTypes;
using System.Net.Mail;
using System.Net.Mime;
using System.Data.SqlClient;
using DevExpress.Web;


/// <summary>
/// Code-behind for the bulk leave sanction page; it inherits Base.BasePage, whose Page_Load runs
/// first in this page's own Page_Load override.
/// </summary>
public class Transactions_TA_UI_Transactions_LeaveSanctionViewForBulkApproval : Base.BasePage
{

    #region Controls

    protected Label lbl_Header;
    protected SiteMapPath site;
    protected ASPxGridView gdLeaveSanctionView;
    protected LinkButton btnSave;
    protected LinkButton btnBack;
    protected HiddenField hdnLeaveApplicationId;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;

    #endregion

    #region Object Creation

    /// <summary>
    /// Data-access and helper objects, created once per request because ASP.NET builds a new page
    /// instance for every request.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();

    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Holds the table most recently loaded by bindLeaveSanctionDetails; the same table is cached
    /// in ViewState under DataLeaveSanction.
    /// </summary>
    DataTable dtLeaveTransactionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    string strSwipeCardNo = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;

    PermissionEventData objPermissionEventData = new PermissionEventData();
    /// <summary>
    /// Holds the application row loaded for the current id in the save loop; the mail, balance and
    /// SMS steps all read Rows[0] of it.
    /// </summary>
    DataTable dtSanctionView = new DataTable();

    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();

    /// <summary>
    /// Starts true and is set to false only in the catch of SendMailToApplicant, so after one mail
    /// fails it stays false for every later application in the same request.
    /// </summary>
    bool checkEmail = true;
    /// <summary>
    /// Overwritten by each SendSMSNotifications call, so it reflects only the most recent SMS send.
    /// </summary>
    bool blnCheckSMS = true;
    /// <summary>
    /// Comma-joined employee codes for which the email or SMS step reported a failure; it is shown
    /// in one alert after the save loop.
    /// </summary>
    string NotSendedEmployeeCodeId = "";
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    string Employee_Code_Id = string.Empty;

    #endregion

    #region Variable

    string source_Language;
    ResourceManager rm;
    CultureInfo ci;
    int vmonthValue;
    string startDate;
    bool checkRecordExists;
    string endDate;
    string gstrDateFormat;
    /// <summary>
    /// Level filter as a string; Page_Load turns "0" into null before binding.
    /// </summary>
    string LevelId;
    /// <summary>
    /// Used as the status filter while loading and then reused inside the save loop as the new
    /// status of the application being processed.
    /// </summary>
    string Status;
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    int intCount;
    int LeaveApplication_Id;
    int Employee_Id;
    int LeaveTypeId;
    string Remarks;
    string strEmailIdSanctionAuthority;
    string strEmailIdReportingTo;
    string EmployeeName;
    string EmployeeEamilId;
    string strLeaveApplicationDate;
    string strNoOfDays;
    string Leave_FromDate;
    string Leave_ToDate;
    double NumberOfDays;

    #endregion 

    #region Global
    /// <summary>
    /// Typed shortcut to the request's profile object.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

    /// <summary>
    /// Typed shortcut to the running global application instance.
    /// </summary>
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    #endregion


    #region PageLoadEvents

    /// <summary>
    /// Runs on every request, postbacks included, so the grid is re-queried and rebound before any
    /// button or grid event handler runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        gdLeaveSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The active language name from Session is used as the resource base name inside the
        // App_GlobalResources assembly; LoadStrings and every later rm.GetString call depend on rm
        // and ci being set here.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Checks view rights before the filters are read; a redirect from UserRights ends the
        // response, so nothing below runs for a user without rights.
        UserRights();


        // Session takes priority over the query string: once a value is stored here, later query
        // strings are ignored until clearAllSession resets it. clearAllSession stores string.Empty
        // itself, so the reference comparison matches the value it left.
        if (Session["levelId"] == (object)string.Empty || Session["levelId"] == null)
        {

            if (Request.QueryString["LevelId"] != null)
            {
                LevelId = Convert.ToString(Request.QueryString["LevelId"]);
                // The numeric level id from the query string is passed with the session
                // LevelRights to rptcommon.getNodes, and that result becomes the level filter.
                LevelId = rptcommon.getNodes((Int16)(Convert.ToInt16(LevelId)), Convert.ToString(Session["LevelRights"]));
            }
            else
            {
                LevelId = "";

            }
            // Stored even when empty, so the next request takes the same branch unless the value
            // is string.Empty.
            Session["levelId"] = (object)LevelId;
        }
        else
        {
            LevelId = Convert.ToString(Session["levelId"]);
        }

        // Same Session-then-query-string rule as the level id, applied to the status filter.
        if (Session["LeaveSanctionStatus"] == (object)string.Empty || Session["LeaveSanctionStatus"] == null)
        {

            if (Request.QueryString["Status"] != null)
            {
                Status = Convert.ToString(Request.QueryString["Status"]);
            }
            else
            {
                Status = "";

            }
            Session["LeaveSanctionStatus"] = (object)Status;
        }
        else
        {
            Status = Convert.ToString(Session["LeaveSanctionStatus"]);
        }

        // Same rule for the swipe card number filter; a missing query value becomes an empty
        // string, which means no filter.
        if (Session["strSwipeCardNo"] == (object)string.Empty || Session["strSwipeCardNo"] == null)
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


        // Same rule for the employee name filter.
        if (Session["strEmployeeName"] == (object)string.Empty || Session["strEmployeeName"] == null)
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


        // Same rule for the employee code filter.
        if (Session["strEmployeeCodeId"] == (object)string.Empty || Session["strEmployeeCodeId"] == null)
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

        // User's display date format, used both to parse filter dates and to format dates shown in
        // the grid and in mail.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);


        // The date filters use the same rule, but clearAllSession sets these two keys to null
        // rather than to string.Empty.
        if (Session["LeaveFrom_Date"] == null || Session["LeaveFrom_Date"] == string.Empty)
        {

            if (Request.QueryString["From_Date"] != null)
            {
                From_Date = Convert.ToString(Request.QueryString["From_Date"]);
            }
            else
            {
                From_Date = "";

            }
            Session["LeaveFrom_Date"] = (object)From_Date;
        }
        else
        {
            From_Date = Convert.ToString(Session["LeaveFrom_Date"]);


        }


        if (Session["LeaveTo_Date"] == null || Session["LeaveTo_Date"] == string.Empty)
        {

            if (Request.QueryString["To_Date"] != null)
            {
                To_Date = Convert.ToString(Request.QueryString["To_Date"]);

            }
            else
            {
                To_Date = "";

            }
            Session["LeaveTo_Date"] = (object)To_Date;
        }
        else
        {
            To_Date = Convert.ToString(Session["LeaveTo_Date"]);
        }



        // Only user-entered dates are converted from the display format; empty values are replaced
        // below by startDate and endDate, which are already built in month/day/year order.
        if (From_Date != "")
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }

        if (To_Date != "")
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }


        // The first row of the active year settings supplies the default date range; with no row,
        // nothing below runs and the grid is not bound on this request.
        dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();

        if (dsYearSetting.Tables[0].Rows.Count > 0)
        {
            StartMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartMonth"]);
            StartYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["StartYear"]);
            vmonthValue = MonthValue(StartMonth);
            // Builds the first day of the start month in month/day/year order, for example March
            // becomes "3/1/" followed by StartYear.
            startDate = Convert.ToString(vmonthValue) + "/1/" + StartYear;
            EndMonth = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndMonth"]);
            EndYear = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["EndYear"]);
            vmonthValue = MonthValue(EndMonth);
            int endYearValue;
            // Last day of the end month, for example 29 for February in a leap year and 28
            // otherwise; when the month name is not recognised (MonthValue returns 0) or the year
            // is not a valid number, it falls back to 31, giving "0/31/" followed by EndYear.
            int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
            endDate = Convert.ToString(vmonthValue) + "/" + endDay.ToString() + "/" + EndYear;
            // A level of "0" means all levels. As null it is still passed to Convert.ToInt16 in
            // bindLeaveSanctionDetails, which returns 0 for a null string.
            if (LevelId == "0")
            {
                LevelId = null;
            }
            // The placeholder text from the status dropdown means no status. Storing null in
            // Session makes bindLeaveSanctionDetails pass an empty string, and it makes the next
            // request read the query string again.
            if (Status == "-Select Status-")
            {
                Status = null;
                Session["LeaveSanctionStatus"] = Status;
            }
            else if (Status == "All")
            {
                Status = "All";
            }

            // Missing filter dates default to the whole active year.
            if (From_Date == "")
            {
                From_Date = startDate;
            }
            if (To_Date == "")
            {
                To_Date = endDate;
            }
            bindLeaveSanctionDetails();

            // The checked-rows cache is reset only on first load, so selections survive postbacks.
            if (!IsPostBack)
            {
                Session["LeaveChecked"] = null;

            }

        }
    }

    #endregion

    #region Functions For Sorting

    /// <summary>
    /// Rebinds from the table cached by bindLeaveSanctionDetails without querying the database
    /// again; the sort string is column name plus "Asc" or "Desc", for example a column followed by
    /// " Desc" for descending.
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
   {
       
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)ViewState["DataLeaveSanction"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionView.DataSource = dv;
        gdLeaveSanctionView.DataBind(); 

   }
    /// <summary>
    /// Handler for a label that shows the grid's empty text; it sets the localized no-records
    /// message.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label dsr = (Label)sender;
        dsr.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    #endregion Functions For Sorting

    #region LoadStrings
    /// <summary>
    /// Column indexes 1 to 6 must match the grid's column order in the markup; column 0 keeps its
    /// markup caption.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        // The two non-breaking spaces separate the link button text from its icon or edge.
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionView.Columns[4].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionView.Columns[5].Caption = rm.GetString("Type_Of_Leave", ci);
        gdLeaveSanctionView.Columns[6].Caption = rm.GetString("email_Status", ci);

        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
    }

    #endregion

    #region Month asigning

    /// <summary>
    /// Exact, case-sensitive English month names map to 1 to 12; any other text returns 0, which
    /// Page_Load handles when it computes the last day of the month.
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
    #endregion

    #region Authenticate User

    private void UserRights()
    {
        // Asks for view rights (viewPrv) on function 24 for the user's group; an empty first table
        // means no rights.
        ds_Checkuser = objCheckUser.checkRights(24, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect with one argument ends the response, so the rest of the page
            // lifecycle does not run.
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion

    #region Leave Application Employee Details

    /// <summary>
    /// Loads the applications that match the current filters and binds them to the grid. It also
    /// caches the table in ViewState for SortGrid and puts the row count in Session. Both branches
    /// pass LevelId as a string and as an Int16, with two trailing zeros.
    /// </summary>
    public void bindLeaveSanctionDetails()
    {
        // SuperAdmin users and users with special rights use a separate query, which receives the
        // filter dates as strings instead of DateTime values.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), LevelId,
                        Convert.ToString(Session["LeaveSanctionStatus"]), From_Date, To_Date, strSwipeCardNo, strEmployeeName, strEmployeeCodeId,
                        Convert.ToString(Session["UserGroupName"]), (Int16)(Convert.ToInt16(LevelId)), 0, 0);
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            // Caching the bound table lets sorting and paging rebind without another database
            // call.
            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;
            Session["TotalLeaveApplication_Id"] = dtLeaveTransactionView.Rows.Count;
            gdLeaveSanctionView.DataBind();
            if (dtLeaveTransactionView.Rows.Count == 0)
            {
                checkRecordExists = false;

            }
        }
        else
        {
            // Invariant parsing needs From_Date and To_Date in month/day/year order, which is the
            // order of startDate and endDate. A string in another order either throws or is read
            // with day and month swapped.
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId,
                                     Convert.ToString(Session["LeaveSanctionStatus"]), Convert.ToDateTime(From_Date, CultureInfo.InvariantCulture), Convert.ToDateTime(To_Date, CultureInfo.InvariantCulture),
                                     strSwipeCardNo, strEmployeeName, strEmployeeCodeId, Convert.ToString(Session["UserGroupName"]),
                                     (Int16)(Convert.ToInt16(LevelId)), 0, 0);
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            ViewState["DataLeaveSanction"] = dtLeaveTransactionView;
            Session["TotalLeaveApplication_Id"] = dtLeaveTransactionView.Rows.Count;
            gdLeaveSanctionView.DataBind();

            if (dtLeaveTransactionView.Rows.Count == 0)
            {
                checkRecordExists = false;
            }
        }

    }


    /// <summary>
    /// Empties the filter keys so the next Page_Load reads them from the query string again. The
    /// first five get string.Empty, which matches Page_Load's reference comparison; the two date
    /// keys get null.
    /// </summary>
    public void clearAllSession()
    {
        Session["levelId"] = string.Empty;
        Session["LeaveSanctionStatus"] = string.Empty;
        Session["strSwipeCardNo"] = string.Empty;
        Session["strEmployeeName"] = string.Empty;
        Session["strEmployeeCodeId"] = string.Empty;
        Session["LeaveFrom_Date"] = null;
        Session["LeaveTo_Date"] = null;
    }

    /// <summary>
    /// Copies the applicant's code, the status when loaded and the borrow flag from a
    /// dtSanctionView that is already filled; it needs at least one row.
    /// </summary>
    private void SanctionViewDetails()
    {
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);

        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);

    }

    /// <summary>
    /// Loads one application and stores the values that the save loop and SendMailToApplicant read
    /// later from ViewState: the employee code, the status when loaded, the borrow flag and the
    /// leave type. An id with no row throws on Rows[0].
    /// </summary>
    private void SanctionViewDetails(Int32 LeaveApplication_Id)
    {

        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);
        ViewState["LeaveType"] = Convert.ToString(dtSanctionView.Rows[0]["LeaveType"]);


    }
    #endregion
    #region Mail Code

    /// <summary>
    /// Builds the sanction mail from a stored template, fills in the placeholders with localized
    /// labels and application values, and sends it. Any exception on the way, including a missing
    /// template or a blank address, sets checkEmail to false and queues the mail in the email
    /// trigger table instead.
    /// </summary>
    private void SendMailToApplicant(Int32 LevelID, Int32 LeaveApplication_Id, String EmployeeEamilId, String strEmailIdReportingTo,
                         String strEmailIdSanctionAuthority, string EmployeeName, string Status, string Remarks, string LeaveApplicationDate,
                         string NoOfDays, string strLeaveType,
                         string FromDate, string Todate, string FromSession, string ToSession)
    {
        MailMessage mMailMessage = new MailMessage();
        SmtpClient mSmtpClient = new SmtpClient();
        ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
        AlternateView alternate = null;
        AlternateView alternate1 = null;
        String strContents;
        DataTable dtContent = new DataTable();
        string strFromId = string.Empty;

        try
        {
            // Exact matches are checked before substring matches, so for example "Comp Off" gets
            // its own caption, while a type containing "LOP" has only that part replaced and is
            // never tested for "Leave".
            if (strLeaveType == "Restricted Holiday")
            {
                strLeaveType = rm.GetString("Holiday_RestrictedHoliday", ci);
            }
            else if (strLeaveType == "Comp Off")
            {
                strLeaveType = rm.GetString("Caption_CompOff", ci);
            }
            else if (strLeaveType.Contains("LOP"))
            {
                strLeaveType = strLeaveType.Replace("LOP", rm.GetString("lbl_LOP", ci));
            }
            else if (strLeaveType == "ESI")
            {
                strLeaveType = rm.GetString("Caption_ESI", ci);
            }
            else if (strLeaveType.Contains("Leave"))
            {
                strLeaveType = strLeaveType.Replace("Leave", rm.GetString("LeaveApplication_Leave", ci));
            }
            // The template is looked up by this fixed subject text; when no row is returned,
            // Rows[0] throws and the catch records the mail as not sent.
            String strSubject = "Leave Application Sanction By Reporting to Person";

            dtContent = objLeaveApplicationEventData.GetEmailScripts(strSubject);
            strContents = Convert.ToString(dtContent.Rows[0]["ScriptText"]);


            string strEmployeeId = Convert.ToString(ViewState["Employee_code_Id"]);

            // The sender is the logged-in user's address when Session has one, otherwise the
            // FromId application setting.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                mMailMessage.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                strFromId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                mMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                strFromId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }


            // With a logged-in sender and a Forwarded status, the sanction authority is the main
            // recipient and the applicant is copied. For every other status the applicant is the
            // main recipient and the reporting-to person is copied. Each To is added only when
            // EmployeeEamilId is not empty, and each CC only when strEmailIdReportingTo is not
            // empty.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {



                if (Status == "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                    {
                        mMailMessage.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    }
                    if (strEmailIdReportingTo != string.Empty)
                    {
                        mMailMessage.CC.Add(new MailAddress(EmployeeEamilId));
                    }
                }
                else
                {
                    if (EmployeeEamilId != string.Empty)
                    {
                        mMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                    }
                    if (strEmailIdReportingTo != string.Empty)
                    {
                        mMailMessage.CC.Add(new MailAddress(strEmailIdReportingTo));
                    }


                }

            }
            else
            {

                // Without a login address, only the applicant receives the mail.
                if (EmployeeEamilId != string.Empty)
                {
                    mMailMessage.To.Add(new MailAddress(EmployeeEamilId));
                }

            }


            // Subject reads: localized prefix, application date, employee code, name and status,
            // separated by " - " and " | ".
            mMailMessage.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + LeaveApplicationDate + " | " + strEmployeeId +
                                    " - " + EmployeeName + " | " + Status;
            // Each <<token>> in the template is replaced once per call in the order shown; a token
            // the template lacks is simply left out of the result.
            mMailMessage.Body = strContents.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<EmployeeId>>", strEmployeeId);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<ApplicationDate>>", LeaveApplicationDate);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<FromDate>>", FromDate);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<ToDate>>", Todate);

            mMailMessage.Body = mMailMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));

            mMailMessage.Body = mMailMessage.Body.Replace("<<FromSession>>", FromSession);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<ToSession>>", ToSession);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));


            mMailMessage.Body = mMailMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<Status>>", Status);
            // This label is a fixed English word and is not taken from the resources.
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblReason>>", "Reason");
            mMailMessage.Body = mMailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            mMailMessage.Body = mMailMessage.Body.Replace("<<Remarks>>",Remarks);
            // A forwarded application needs the next approver to act, so the link points to
            // HostServerURL with the id, level, status and ApprovalType=Leave, for example
            // "?LeaveApplication_Id=15&LevelId=2&Status=Forwarded&ApprovalType=Leave".
            if (Status == "Forwarded")
            {

                mMailMessage.Body = mMailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?LeaveApplication_Id=" +
                                                           Convert.ToString(LeaveApplication_Id) + "&LevelId=" + LevelID + "&Status=" + Status + "&ApprovalType=Leave");
            }
            else
            {


                // For final statuses the approval anchor is removed by exact text match, so the
                // template must contain this markup character for character or the link stays in
                // the mail.
                string link = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                mMailMessage.Body = mMailMessage.Body.Replace(link, string.Empty);
            }
            objcls_Common.SendMail(mMailMessage);

        }
        catch
        {
            // The failed mail is logged with its body and a subject built from the leave dates. If
            // FromDate or Todate cannot be converted to a date, that exception leaves this catch
            // and reaches the caller.
            checkEmail = false;
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(LeaveApplication_Id, strFromId, EmployeeEamilId, strEmailIdReportingTo,
                rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + Convert.ToDateTime(FromDate).ToShortDateString() + " - " +
                Convert.ToDateTime(Todate).ToShortDateString() + " | " + Status, Convert.ToString(mMailMessage.Body), string.Empty, "LeaveSanction");

        }
    }

    #endregion

    #region CommaStringToArray

    /// <summary>
    /// Splits on commas and copies the parts into a new array of the same length; "12,15" gives
    /// "12" and "15". Empty parts are kept, so a trailing comma gives a final "" that the caller's
    /// Convert.ToInt32 rejects.
    /// </summary>
    private string[] commaStringToArray(string strComma)
    {
        string strLocsEdit = strComma;
        string[] strLocsEditArr;
        int ctr = 0;
        strLocsEditArr = strLocsEdit.Split(',');
        string[] tmpArray = new string[strLocsEditArr.Length];

        for (ctr = 0; ctr < strLocsEditArr.Length; ctr++)

            tmpArray[ctr] = Convert.ToString(strLocsEditArr[ctr]);


        return tmpArray;
    }
    #endregion

    #region Save

    /// <summary>
    /// Handles bulk sanctioning. The ids of the checked rows arrive comma-separated in
    /// hdnSelectRow, and each one passes through status selection, balance update, status save,
    /// mail and SMS before the grid is rebound.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            String[] Arr = commaStringToArray(hdnSelectRow.Value);
            DataTable dt = (DataTable)Session["LeaveChecked"];
            for (int i = 0; i < Arr.Length; i++)
            {
                // Each iteration overwrites the shared instance fields (EmployeeName, Status,
                // dates, email addresses), so a step must not rely on values left over from the
                // previous application.
                LeaveApplication_Id = Convert.ToInt32(Arr[i]);
                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                // Fills the ViewState values (employee code, status when loaded, borrow flag,
                // leave type) that later steps of this iteration read.
                SanctionViewDetails(LeaveApplication_Id);
                EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                Employee_Code_Id = Convert.ToString(dtSanctionView.Rows[0]["Employee_Code_Id"]);
                EmployeeEamilId = Convert.ToString(dtSanctionView.Rows[0]["EmailId"]);
                // The stored application date is parsed and re-shown in the user's date format for
                // the mail.
                strLeaveApplicationDate = System.DateTime.Parse(Convert.ToString(dtSanctionView.Rows[0]["Leave_ApplicationDate"])).ToString(Convert.ToString(Session["MDateFormat"]));
                strNoOfDays = Convert.ToString(dtSanctionView.Rows[0]["NumberOfDays"]);
                Leave_FromDate = Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]);
                Leave_ToDate = Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]);
                ViewState["LevelName"] = Convert.ToString(dtSanctionView.Rows[0]["LevelName"]);
                // Starts from the stored status; the role checks below replace it with the new
                // status to save.
                Status = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
                string strType = Convert.ToString(dtSanctionView.Rows[0]["Type"]);
                // Read through Convert.ToInt16, so a year settings id above 32767 throws
                // OverflowException.
                int YearSettings_Id = Convert.ToInt16(dtSanctionView.Rows[0]["YearSettings_Id"]);
                ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);
                // For ordinary users the new status depends on the user's role on this
                // application. Being both reporting-to and sanction authority, or only the
                // sanction authority, gives Approved; being only the reporting-to person gives
                // Forwarded. With neither role, or no authority row, the stored status is saved
                // again unchanged.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["HasSpecialRights"]) != "True")
                {

                    if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                    {

                        if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) &&
                                Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                            {
                                Status = "Approved";
                            }
                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                            {
                                Status = "Forwarded";
                            }
                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                            {
                                Status = "Approved";
                            }
                        }

                    }
                }
                else
                {
                    // For SuperAdmin or special-rights users the status moves one step: Forwarded
                    // becomes Approved and Pending becomes Forwarded. The Forwarded check runs
                    // first, so a Pending application only reaches Forwarded in one save, and
                    // Approved or Rejected stay as they are.
                    if (Status == "Forwarded")
                    {
                        if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                        {

                        }
                        Status = "Approved";
                    }
                    if (Status == "Pending")
                    {
                        Status = "Forwarded";
                    }
                }
                NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
                LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
                // Every path below that clears this flag continues to the next id at once, so when
                // the status update is reached it is still true.
                bool blnStatusFlag = true;
                int intCount = 0;
                try
                {

                    // Leave balances change only for applications whose Type is "Leave".
                    if (strType == "Leave")
                    {


                        // A normal (non-borrowed) leave is deducted from the year balance with
                        // code "A" whenever the new status is Approved.
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "False")
                        {
                            if (Status == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), YearSettings_Id);
                            }
                        }


                        // Borrowed leave is deducted only when the status actually changes to
                        // Approved, and only if the employee has no current-year leave application
                        // in the same range and no quota left for the leave type.
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "True")
                        {
                            DataSet ds = new DataSet();
                            Double TotalCLRemaining = 0.0;
                            if (Convert.ToString(ViewState["StatusOnLoad"]) != Status)
                            {
                                if (Status == "Approved")
                                {
                                    // An existing application for the same range blocks the
                                    // borrow. The loop continues to the next id, so this
                                    // application is not updated, mailed or texted.
                                    intCount = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                    if (intCount > 0)
                                    {
                                        blnStatusFlag = false;
                                        Message(rm.GetString("Msg_Alreadycurrentyearleaveapplicationsareavailabletoapprovereject", ci));
                                        continue;
                                    }

                                    ds = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                    ds.Tables[0].TableName = "Details";
                                    if (ds.Tables.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            // Remaining quota from the first row of the Details
                                            // table; with no row it stays 0, and the borrow is
                                            // allowed.
                                            TotalCLRemaining = Convert.ToDouble(ds.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                        }
                                    }


                                    // Any remaining current-year quota means the leave must come
                                    // from that quota rather than be borrowed, so this id is
                                    // skipped.
                                    if (TotalCLRemaining > 0)
                                    {
                                        blnStatusFlag = false;
                                        Message(rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci));
                                        continue;
                                    }



                                    // Code "AB" records the deduction as borrowed.
                                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), YearSettings_Id);
                                }
                            }
                        }
                    }

                    if (blnStatusFlag == true)
                    {
                        // Saves the new status with the fixed remark "Ok", the same remark that
                        // goes into the mail.
                        objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                    }
                    // Resets the processed-data flag to 0 for the employee over the leave range.
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);

                    // Both addresses are cleared for each application so that an employee with no
                    // address on file does not get the previous employee's address.
                    strEmailIdSanctionAuthority = string.Empty;
                    strEmailIdReportingTo = string.Empty;
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);

                    // The address is used only when a row exists and its EmailId is neither DBNull
                    // nor empty.
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                    {
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                            {
                                strEmailIdSanctionAuthority = Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                            }
                        }
                    }
                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                    {
                        if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                        {
                            if (Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                            {
                                strEmailIdReportingTo = Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);
                            }
                        }
                    }

                    // Session keys are case-insensitive, so Session["LevelId"] reads the level
                    // Page_Load stored under "levelId".
                    SendMailToApplicant(Convert.ToInt32(Session["LevelId"]), LeaveApplication_Id, EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeName,
                              Status, "Ok", strLeaveApplicationDate, strNoOfDays, Convert.ToString(ViewState["LeaveType"]),
                              Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]),
                              Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionFrom"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionTo"]));


                    #region Message

                    // SMS step: it runs only when the template for the status event is enabled and
                    // gateway details exist. Receivers come from GetReceiversDetails, where table
                    // 0 holds the message text and table 1 the receivers.
                    try
                    {


                        DataSet dsGatewayDetails = new DataSet();
                        DataSet dsTemplatestatus = new DataSet();

                        string strDestKeyValue = "";
                        string strMsgKeyValue = "";
                        string strwebServiceUrl = "";
                        string strEventName = "";
                        string strMobileNO = "";
                        string strEmpID = "";
                        Boolean isEmp = false;
                        Boolean isMsgSend = false;

                        // A status outside these four leaves the event name empty, and that empty
                        // name is passed to the template lookup.
                        if (Status == "Pending")
                            strEventName = "Leave Application - Apply";
                        else if (Status == "Forwarded")
                            strEventName = "Leave Application - Forward";
                        else if (Status == "Approved")
                            strEventName = "Leave Application - Approved";
                        else if (Status == "Rejected")
                            strEventName = "Leave Application - Rejected";

                        dsTemplatestatus = objsms.GetTemplateStauts(strEventName);
                        if (dsTemplatestatus.Tables.Count > 0)
                        {
                            if (dsTemplatestatus.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToBoolean(dsTemplatestatus.Tables[0].Rows[0]["Status"]))
                                {
                                    dsGatewayDetails = objsms.SelectGatewayDetails();
                                    if (dsGatewayDetails.Tables.Count > 0)
                                    {
                                        if (dsGatewayDetails.Tables[0].Rows.Count > 0)
                                        {
                                            strwebServiceUrl = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["ServiceUrl"]);
                                            strDestKeyValue = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["DestinationKey"]);
                                            strMsgKeyValue = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["MessageKey"]);
                                            // ToEmployee on the template means the applicant
                                            // should also get the SMS.
                                            isEmp = Convert.ToBoolean(dsTemplatestatus.Tables[0].Rows[0]["ToEmployee"]);
                                            if (dtSanctionView.Rows.Count > 0)
                                            {
                                                if (dtSanctionView.Rows.Count > 0)
                                                {
                                                    strMobileNO = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                    strEmpID = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_id"]);
                                                }
                                            }


                                            DataSet dsResult = new DataSet();

                                            dsResult = objsms.GetReceiversDetails(strEventName, strEmpID, EmployeeName,
                                                    Leave_FromDate + " To " + Leave_ToDate, strType, Convert.ToString(strNoOfDays));
                                            if (dsResult.Tables.Count > 0)
                                            {
                                                if (dsResult.Tables[1].Rows.Count > 0)
                                                {

                                                    // Each receiver with a mobile number is texted, and
                                                    // one without is logged. isMsgSend records that the
                                                    // applicant was already among the receivers
                                                    // (SwipeCardNo equal to the employee code), so the
                                                    // applicant is not texted twice below.
                                                    foreach (DataRow dr in dsResult.Tables[1].Rows)
                                                    {
                                                        if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(strwebServiceUrl, strDestKeyValue, strMsgKeyValue,
                                                                    Convert.ToString(dr["Receivers"]), Convert.ToString(dsResult.Tables[0].Rows[0]["Message"])
                                                                    , Convert.ToString(dr["Mobile_Number"]), strEmpID, strEventName, Convert.ToString(dr["SwipeCardNo"]));

                                                            if (isEmp)
                                                            {
                                                                if (Convert.ToString(dr["SwipeCardNo"]) == strEmpID)
                                                                {
                                                                    isMsgSend = true;
                                                                }

                                                            }

                                                        }
                                                        else
                                                        {
                                                            objsms.InsertLogDetails(strEventName, Convert.ToString(dr["SwipeCardNo"]), strEmpID,
                                                                    false, Convert.ToString(dsResult.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // No receiver rows: the attempt is logged with the
                                                    // message text and no SMS is sent.
                                                    objsms.InsertLogDetails(strEventName, "", strEmpID, false, Convert.ToString(dsResult.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");

                                                }
                                                // When the applicant should be texted and was not
                                                // among the receivers, the applicant's own mobile
                                                // number is used, or the attempt is logged when
                                                // there is none.
                                                if (isEmp)
                                                {


                                                    if (strMobileNO != string.Empty && isMsgSend == false)
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(strwebServiceUrl, strDestKeyValue, strMsgKeyValue,
                                                                        "", Convert.ToString(dsResult.Tables[0].Rows[0]["Message"])
                                                                        , Convert.ToString(strMobileNO), strEmpID, strEventName, Convert.ToString(strEmpID));
                                                    }
                                                    else if (strMobileNO == string.Empty && isMsgSend == false)
                                                    {
                                                        objsms.InsertLogDetails(strEventName, Convert.ToString(strEmpID), strEmpID,
                                                               false, Convert.ToString(dsResult.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }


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
                        throw ex;
                    }
                    #endregion

                    // RegisterStartupScript ignores a second script with the same key, so with
                    // several successful applications the success alert and redirect to the list
                    // page are registered only once.
                    if (checkEmail == true && blnCheckSMS == true)
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSaved", ci) + "');";
                        strScript += "location.replace('TA_UI_Transactions_LeaveSanction.aspx');";
                        strScript += "</script>";

                        Page.RegisterStartupScript("AlertPAdd9975466", strScript);
                    }
                    else
                    {
                        // Adds each employee code only once; for example codes A then B then A
                        // give "A,B".
                        if (NotSendedEmployeeCodeId == "")
                        {
                            NotSendedEmployeeCodeId = Convert.ToString(Employee_Code_Id);
                        }
                        else
                        {
                            string[] words = NotSendedEmployeeCodeId.Split(',');
                            if (words.Length > 0)
                            {
                                int n = Array.IndexOf(words, Employee_Code_Id);
                                if (n <= -1)
                                {
                                    NotSendedEmployeeCodeId = NotSendedEmployeeCodeId + ',' + Convert.ToString(Employee_Code_Id);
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

            // One alert after the loop lists every employee code whose mail or SMS step reported
            // failure.
            if (NotSendedEmployeeCodeId != "")
            {
                string strScript = string.Empty;
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent_Bulk", ci)+ NotSendedEmployeeCodeId + "');";
                strScript += "</script>";

                Page.RegisterStartupScript("AlertPAdd3674", strScript);
            }

            // Both branches rebind so the grid shows the new statuses, and both clear the
            // checked-rows cache; they differ only in the order of these two steps.
            if (Arr.Length == gdLeaveSanctionView.VisibleRowCount)
            {


                Session["LeaveChecked"] = null;
                bindLeaveSanctionDetails();
            }
            else
            {
                bindLeaveSanctionDetails();
               
                Session["LeaveChecked"] = null;
            }

            
        }
        else
        {
            // Nothing was selected, so no application is touched and only a prompt is shown.
            string strScript = string.Empty;
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
            strScript += "</script>";

            Page.RegisterStartupScript("AlertPAdd996266", strScript);
        }
        
    }


    #endregion

    #region Back

    /// <summary>
    /// Clears the filter keys so the next visit to this page reads its filters from the query
    /// string. Users who came from the dashboard go back there, and everyone else goes to the leave
    /// sanction list.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        clearAllSession();
        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            Response.Redirect("TA_UI_Transactions_LeaveSanction.aspx");
        }
        else
        {
            Response.Redirect("../DashBoard.aspx");
        }
    }

    #endregion

    #region Row Data Bound Events
    /// <summary>
    /// Paging reapplies a chosen sort with the stored order, without toggling it; with no sort
    /// chosen, the grid keeps the binding Page_Load made.
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                string SortColumn = Convert.ToString(ViewState["SortExpression"]);

                string SortOrder = Convert.ToString(Session["SortOrderLeaveSanction"]);
                SortGrid(SortColumn, SortOrder);
            }
           
        }
        catch (Exception ex)
        {
            throw (ex);
        }
    }

    /// <summary>
    /// Reformats the date and duration labels of a data row into the session date format and
    /// replaces the raw status with its localized caption.
    /// </summary>
    protected void gdLeaveSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label txtDate = (Label)e.Row.Cells[1].FindControl("Label1");
            string strDate = Convert.ToDateTime(txtDate.Text).ToString(Convert.ToString(Session["MDateFormat"]));
            txtDate.Text = strDate;


            Label txtDuration = (Label)e.Row.Cells[1].FindControl("Label3");
            // Split with a character array splits on each space and each hyphen, so "from - to"
            // gives four parts: from, two empty strings, then to at index 3. This holds only while
            // the dates themselves contain no spaces or hyphens.
            string[] dtDuration = txtDuration.Text.Split(" - ".ToCharArray());
            string strFromDate = Convert.ToDateTime(dtDuration[0]).ToString(Convert.ToString(Session["MDateFormat"]));
            string strToDate = Convert.ToDateTime(dtDuration[3]).ToString(Convert.ToString(Session["MDateFormat"]));
            txtDuration.Text = strFromDate + " - " + strToDate;
            Label lblStatus = (Label)e.Row.Cells[1].FindControl("Label2");
            if (lblStatus.Text == "Approved")

            {
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblStatus.Text == "Forwarded")

            {
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblStatus.Text == "Pending")
            {

                lblStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblStatus.Text == "Rejected")
            {
                lblStatus.Text = rm.GetString("btn_Reject", ci);
            }
        }

    }
    #endregion

    #region Grid Sorting Events

    /// <summary>
    /// Sort order is kept in Session and toggles on every sort click: empty becomes Asc, Asc
    /// becomes Desc, and anything else becomes Asc. It is shared across columns, so clicking a new
    /// column continues the toggle instead of starting at Asc.
    /// </summary>
    protected void gdLeaveSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        

        ViewState["SortExpression"] = e.SortExpression;
        if (Convert.ToString(Session["SortOrderLeaveSanction"]) == string.Empty)
        {
            Session["SortOrderLeaveSanction"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrderLeaveSanction"]) == "Asc")
        {
            Session["SortOrderLeaveSanction"] = "Desc";
        }
        else
        {
            Session["SortOrderLeaveSanction"] = "Asc";
        }

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderLeaveSanction"]));
    }
    #endregion

    /// <summary>
    /// DevExpress row hook that rewrites the date cell (index 3) and duration cell (index 4) of
    /// each data row in the session format and localizes the status label. The cell indexes must
    /// match the grid's column order.
    /// </summary>
    protected void gdLeaveSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            // The resource manager and culture are built again from Session here rather than taken
            // from the fields Page_Load set.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label txtDate = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            string strDate = Convert.ToDateTime(txtDate.Text).ToString(Convert.ToString(Session["MDateFormat"]));
            e.Row.Cells[3].Text = strDate;


            string strDuration = Convert.ToString(e.GetValue("Duration"));
            // Same four-part split as in RowDataBound: index 0 is the from date and index 3 the to
            // date.
            string[] dtDuration = strDuration.Split(" - ".ToCharArray());
            string strFromDate = Convert.ToDateTime(dtDuration[0]).ToString(Convert.ToString(Session["MDateFormat"]));
            string strToDate = Convert.ToDateTime(dtDuration[3]).ToString(Convert.ToString(Session["MDateFormat"]));
            strDuration = strFromDate + " - " + strToDate;
            e.Row.Cells[4].Text = strDuration;
            Label lblStatus = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label2");
            if (lblStatus.Text == "Approved")

            {
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblStatus.Text == "Forwarded")

            {
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblStatus.Text == "Pending")
            {

                lblStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblStatus.Text == "Rejected")
            {
                lblStatus.Text = rm.GetString("btn_Reject", ci);
            }
        }
    }
}
