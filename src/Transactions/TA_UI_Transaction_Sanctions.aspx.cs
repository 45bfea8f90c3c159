/*
 * Runs an approvals screen where a user lists leave, permission, on-duty and late-entry exemption
 * requests and advances or rejects the checked ones. btn_View_Click saves the filter in Session,
 * checks the company's approval setting and calls one bind method. That method binds a grid, shows
 * one panel through LoadDiv and records in Session["SanctionType"] which grid later postbacks
 * rebind. Save handlers read comma-separated IDs from hdnSelectRow, work out each record's next
 * status from the user's role, update it, reset its processed-data flag, send mail and optional
 * SMS, then alert and reload. Page fields carry each record's values into the mail helpers, so
 * each loop fills them before calling a helper.
 */
#region Reference
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Collections.Generic;
using DevExpress.Web;
#endregion

public partial class Transactions_TA_UI_Transaction_Sanctions : Base.BasePage
{
    /// <summary>
    /// Queried by UserRights for the view right on page 248; an empty result sends the user away
    /// before anything is bound.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Data access for leave applications, also used for the e-mail templates, employee details,
    /// reporting lines and the processed-data flag of all four request kinds.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Data access for on-duty entries, used by BindOndutySanctionDetails,
    /// UpdatedManualTimeEntryStatus and the on-duty save handler.
    /// </summary>
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    /// <summary>
    /// Data access for late-entry exemption requests: the list query, the fetch of one request by
    /// ID and the status update.
    /// </summary>
    GetReports objgetReports = new GetReports();
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Shared helper for date conversion, licence checks, menu set-up and mail sending;
    /// btnSaveOndutySanction_Click declares a local instance of the same type that hides this one
    /// inside that handler.
    /// </summary>
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// SMS access: template switches, gateway settings, receiver lists, sending and the log of
    /// failed sends.
    /// </summary>
    SMSNotification objsms = new SMSNotification();

    /// <summary>
    /// Rebuilt from Session["Session_ActiveLanguage"] on every request, because a new page instance
    /// serves each postback and this field starts empty; every localized string on the page comes
    /// through it.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture passed to nearly every resource lookup; it is taken from the current thread, so it
    /// follows whatever culture the request runs under.
    /// </summary>
    private CultureInfo ci;
    /// <summary>
    /// Scratch value shared by CurrentMonthStartDate and NextMonthEndDate; each call overwrites it
    /// from DateTime.Now, so neither result depends on the other call.
    /// </summary>
    private DateTime CurrentDate;

    /// <summary>
    /// Result of the last permission query; BindPermissionSanction binds it to the read-only or the
    /// bulk permission grid depending on the chosen status.
    /// </summary>
    DataTable dtPermissionSanctionView = new DataTable();
    EmployeeEventData objEmployee = new EmployeeEventData();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    PermissionEventData objPermissionEventData = new PermissionEventData();
   
    /// <summary>
    /// Result of the last non-bulk leave query, bound to gdLeaveSanctionView when it has rows.
    /// </summary>
    DataTable dtLeaveTransactionView = new DataTable();
    /// <summary>
    /// One-row detail table of the record a save handler is currently processing;
    /// SanctionViewDetails, the SMS blocks and SendMailOnduty read its first row.
    /// </summary>
    DataTable dtSanctionView = new DataTable();
    /// <summary>
    /// Result of the last bulk leave query, bound to gdLeaveSanctionViewBulk when the filter is
    /// Forwarded or Pending.
    /// </summary>
    DataTable dtLeaveTransactionViewBulk = new DataTable();
    /// <summary>
    /// Result of the last on-duty query, bound to the read-only or bulk on-duty grid.
    /// </summary>
    private DataTable dtManualEntrySanctionView = new DataTable();
    DataTable dtLateEntry = new DataTable();
    DataSet dsEmployeeGroup = new DataSet();
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();

    DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// ID of the on-duty entry the save loop is handling; UpdatedManualTimeEntryStatus and
    /// SendMailOnduty read it instead of taking it as a parameter, so the loop sets it before
    /// calling them.
    /// </summary>
    private long gintManualTimeEntryId;
    private long gintUserId;
    /// <summary>
    /// IDs split from hdnSelectRow by the save handlers; each element is later parsed with
    /// Convert.ToInt32.
    /// </summary>
    private string[] chkBoxIDs;
    /// <summary>
    /// Date pattern from Session["MDateFormat"]; most methods that convert dates reload it before
    /// use.
    /// </summary>
    private string gstrDateFormat;

    private string strFromDateTime;
    private string strToDateTime;
    private string levelName;
    private string startDate;
    private string strOnDutyApplicationDate;
    private string Fromdatettime;
    private string Todatettime;
    string strEmpFirstName;
    string strEmpLastName;
    string strEmployeeEmailId;
    private string strEmailIdSanctioningAuthority;
    private string endDate;
    string LevelId;
    string Status;
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    private string strlevelName;
    private string gstrTimeFormat;

    /// <summary>
    /// Next status of the permission being saved; it starts as the stored status and is then
    /// changed by the role rules in btnSavePermission_Click.
    /// </summary>
    private string NewStatus;
    /// <summary>
    /// Employee code of the current leave or permission record; SendMailToApplicantPermission also
    /// reads this field for its subject line.
    /// </summary>
    string Employee_Code_Id;
    private string TimeFormatMail = string.Empty;
    string LastName;
    /// <summary>
    /// Permission date in the session date format; btnSavePermission_Click sets it before
    /// SendMailToApplicantPermission uses it in the subject, the body and the failure record.
    /// </summary>
    private string lblPermissionDate;
    /// <summary>
    /// Start and end of the permission already formatted with the session date and time formats;
    /// used in the mail body and as the period in the SMS text.
    /// </summary>
    private string lblPermissionFromTime;
    private string lblPermissionToTime;
    string strSwipeCardNo;
    string strEmployeeName;
    string strEmployeeCodeId;
    string Remarks;
    private string strEmailIdSanctionAuthority;
    string EmpCategory;
    string EmpType;
    private string strEmailIdReportingTo;
    string EmployeeName;
    string EmployeeEamilId;
    string source_Language = string.Empty;
    /// <summary>
    /// Comma-joined employee codes whose notification failed during a save; a code is appended only
    /// when it is not already in the list, and the closing alert prints the whole list.
    /// </summary>
    private string NotSendedEmployeeCodeId = "";
    private string strLeaveApplicationDate;
    private string strNoOfDays;
    private string Leave_FromDate;
    private string Leave_ToDate;
    private string strReason;
    /// <summary>
    /// month, year, date and TotalDays are working values of NextMonthEndDate only.
    /// </summary>
    int month;
    int year;
    int date;
    int TotalDays;
    /// <summary>
    /// Company level resolved from Session["parentLevelId"] in btn_View_Click and passed to
    /// GetApprovalStatus.
    /// </summary>
    int intCompanyId;
    int intCount;
    /// <summary>
    /// ID of the permission being saved; SendMailToApplicantPermission puts it in the approval link
    /// and in the e-mail trigger row written when sending fails.
    /// </summary>
    int Permission_Id;
    int vmonthValue;
    /// <summary>
    /// Number of on-duty entries or exemption requests written in the current postback; a fresh
    /// page instance starts it at zero, and the closing alerts appear only when it is above zero.
    /// </summary>
    int InsertCount = 0;
    int LeaveApplication_Id;
    int LeaveTypeId = 0;
    private int Employee_Id;
    private double NumberOfDays;
    bool checkRecordExists = false;
    bool statusProcess = false;
    bool Isprocessedrecord = false;
    bool CheckGrid = false;
    /// <summary>
    /// Set false by SendMailOnduty on any failure; nothing in the request sets it back to true.
    /// </summary>
    private bool blnCheckEmail = true;
    /// <summary>
    /// Overwritten by every SMS send, so after a loop it holds the result of the last attempt only.
    /// </summary>
    private bool blnCheckSMS = true;
    /// <summary>
    /// Set false by SendMailToApplicant and SendMailToApplicantPermission on any failure and never
    /// set back to true, so once one mail in a batch fails, every later check in that postback sees
    /// false.
    /// </summary>
    private bool checkEmail = true;
    bool isClear = false;

    #region PageLoad
    /// <summary>
    /// function to load page
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Runs the base page's load first, before any session value used below is read.
        base.Page_Load(sender, e);

        // First visit only: page registration, menu highlighting and the client date format in
        // Hidden1 are set once and kept across postbacks by view state.
        if (Page.IsPostBack == false)
        {
            CheckPages(0);
            objClassCommon.menu("Approvals", "248");
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        }

        // Resources and captions are reloaded on every request, postbacks included, because rm and
        // ci are fields of a new page instance; LoadStrings needs both to be set.
        String lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(lang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        {
            // Every grid takes its stylesheet path from Session["GridCSS"] on each request.
            gdLeaveSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            gdLeaveSanctionViewBulk.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            gdPermissionSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            gdPermissionSanctionViewBulk.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            gdOndutySanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            gdOndutySanctionViewBulk.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            grdLateEntry.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        }
        // Cached for date formatting later in this request.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

        string strMessage = "";

        #region Script to arrange the message in proper format


        // Builds one startup script that hands localized alert texts to the client functions
        // MaxLengthh, SetAlertMessages, SetAlertCheckDate and SetAlertMessages_DeleteRestore, each
        // text wrapped in single quotes.
        strMessage = "";
        strMessage += "<script language='javascript'>";

        strMessage += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

        strMessage += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_SelectStatus", ci) + "');";

        // The arguments are positional, so their order must match the parameter order of
        // SetAlertCheckDate in the client script; two texts are passed twice.
        strMessage += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "'," +
       "'" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidyearentry", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidmonthentry", ci) + "'," +
       "'" + rm.GetString("Alert_Invaliddateentry", ci) + "'," +
       "'" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "'," +
       "'" + rm.GetString("Alert_Entertime", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidtimeformat1", ci) + "'," +
       "'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'," +
       "'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "'," +
       "'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "'," +
       "'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'," +
       "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        // These lookups omit ci, so they resolve against the current UI culture instead of the
        // thread culture used above.
        strMessage += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "'," +
       "'" + rm.GetString("Alert_SelectItemsToDelete") + "'," +
       "'" + rm.GetString("Alert_ConfirmDeletePermanent") + "'," +
       "'" + rm.GetString("Alert_Areyousuretorestore") + "'," +
       "'" + rm.GetString("Alert_SelectItemsToRestore") + "'," +
        "'" + rm.GetString("Alert_SelectItemToForwarded") + "'," +
         "'" + rm.GetString("Alert_SelectItemToApproved") + "');";

        strMessage += "</script>";
        // Registered under a fixed key; a second registration with the same key during this
        // request would be ignored.
        Page.RegisterStartupScript("SetAlertMessages", strMessage);
        #endregion

        #region Authentication

        // Runs on every request; a user without the view right is redirected before any grid is
        // bound.
        UserRights();
        #endregion
        #region Events on Non PostBack

        if (!IsPostBack)
        {
            // Default range runs from day 1 of the previous month to the last day of the next
            // month, formatted with Session["MDateFormat"]; on day 15 of any month, for example,
            // the start is day 1 of the month before and the end is the final day of the month
            // after.
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(NextMonthEndDate()).ToString(Session["MDateFormat"].ToString());
            // Must run before GetFilter, which sets SelectedValue on these two lists and therefore
            // needs their items bound.
            BindingEmployeeCategoryandType();
            // Cleared so the postback branch below rebinds nothing until the user presses View.
            Session["SanctionType"] = null;
            // The save handlers set "1" to "4" just before their reload script, so the page
            // reopens on the same request type with the previous filter restored.
            if ((Session["SanctionSelected"] != null) && (Session["SanctionSelected"] != ""))
            {
                switch (Convert.ToString(Session["SanctionSelected"]))
                {
                    case "1": rbLeaveApplication.Checked = true;
                        break;
                    case "2": rbPermission.Checked = true;
                        break;
                    case "3": rbOnduty.Checked = true;
                        break;
                    case "4": rdbLateEntry.Checked = true;
                        break;
                }
                // Restores the filter controls from the Session values btn_View_Click stored.
                GetFilter();
                // Emptied so only the reload that directly follows a save restores the filter.
                Session["SanctionSelected"] = "";
                // The reload after a save carries Type in the query string, so panels are not
                // forcibly hidden then; without Type every panel is hidden.
                if (Request.QueryString["Type"] == null)
                    LoadDiv("clear");
            }
            else LoadDiv("clear");
        }

        #endregion
        #region Events on PostBack

        // Every postback rebinds the grid named in Session["SanctionType"], so paging, sorting,
        // row events and the save handlers find their data; "Load" keeps the bind methods from
        // showing the no-record alert.
        if (IsPostBack)
        {
            if (Session["SanctionType"] != null)
            {
                string sanctionType = Convert.ToString(Session["SanctionType"]);
                switch (sanctionType)
                {
                    case "Leave":
                        bindLeaveSanctionDetails("Load");
                        LoadDiv("LeaveSanction");

                        break;
                    case "LeaveBulk":
                        bindLeaveSanctionDetailsForBulkApproval("Load");
                        LoadDiv("LeaveSanctionBulk");
                        break;
                    // Both permission keys call the same bind, which picks its grid from
                    // Session["Status"]; the LoadDiv call right after it decides which panel is
                    // shown.
                    case "Permission":

                        BindPermissionSanction("Load");
                        LoadDiv("PermissionSanction");

                        break;
                    case "PermissionBulk":

                        BindPermissionSanction("Load");
                        LoadDiv("PermissionSanctionBulk");
                        break;
                    case "Onduty":

                        BindOndutySanctionDetails("Load");
                        LoadDiv("OndutySanction");
                        break;
                    case "OndutyBulk":

                        BindOndutySanctionDetails("Load");
                        LoadDiv("OndutySanctionBulk");
                        break;
                    // Key set by BindExemptionRequest_LateEntry when its query returned rows.
                    case "LateEntry":
                        BindExemptionRequest_LateEntry("Load");
                        LoadDiv("LateEntry");
                        break;
                }

            }
        }


        #endregion
    }
    #endregion
    #region bindLeaveSanctionDetails
    /// <summary>
    /// Reloads leave applications for the read-only grid from the filter btn_View_Click put in
    /// Session. isLoad "Unload" marks a direct request from the user and shows an alert on an empty
    /// result; "Load" is the silent rebind from Page_Load.
    /// </summary>
    public void bindLeaveSanctionDetails(string isLoad)
    {
        string strMessage = string.Empty;
        string strReason = string.Empty;
        
        // SuperAdmin users and users with special rights get a query that takes the dates as
        // strings; everyone else gets one taking DateTime, so the stored dates must be parseable
        // by Convert.ToDateTime on that path. The Int16 conversions throw for a non-numeric
        // category or type.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        else
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToDateTime(Session["SanFromDate"]), Convert.ToDateTime(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));

        // The grid is bound only when there is at least one row; an empty result hides every panel
        // through LoadDiv("clear").
        if (dtLeaveTransactionView.Rows.Count > 0)
        {
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            gdLeaveSanctionView.DataBind();

            LoadDiv("LeaveSanction");
        }
        else
        {
            if (isLoad == "Unload")
                Message(rm.GetString("Alert_Thereisnorecord", ci));

            LoadDiv("clear");
        }
    }
    #endregion
    #region bindLeaveSanctionDetailsForBulkApproval
    /// <summary>
    /// Same as bindLeaveSanctionDetails but for the bulk grid used with the Forwarded and Pending
    /// filters; the level argument is Session["LevelId"], which btn_View_Click copies from
    /// Session["parentLevelId"], so both binds see the same level after a View.
    /// </summary>
    public void bindLeaveSanctionDetailsForBulkApproval(string isLoad)
    {
        string strMessage = string.Empty;
        string strReason = string.Empty;
       
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            dtLeaveTransactionViewBulk = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["LevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        else
            dtLeaveTransactionViewBulk = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToDateTime(Session["SanFromDate"]), Convert.ToDateTime(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["LevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));

        // With rows, binds the bulk grid and shows its panel; without, alerts only for "Unload"
        // and hides all panels.
        if (dtLeaveTransactionViewBulk.Rows.Count > 0)
        {
            gdLeaveSanctionViewBulk.DataSource = dtLeaveTransactionViewBulk;
            gdLeaveSanctionViewBulk.DataBind();

            LoadDiv("LeaveSanctionBulk");
        }
        else
        {
            if (isLoad == "Unload")
                Message(rm.GetString("Alert_Thereisnorecord", ci));

            LoadDiv("clear");
        }
    }
    #endregion
    #region commaStringToArray
    /// <summary>
    /// Splits on commas and copies the parts into a new array; empty segments are kept, so "12,,7"
    /// gives three elements with an empty middle one, and a trailing comma gives an empty last
    /// element.
    /// </summary>
    private string[] commaStringToArray(string strComma)
    {
        var chkBoxIDs = strComma.Split(",".ToCharArray());
        var newArray = new string[chkBoxIDs.Length];
        for (int i = 0; i < chkBoxIDs.Length; ++i)
        {
            newArray[i] = Convert.ToString(chkBoxIDs[i]);
        }
        return newArray;
    }
    #endregion
    #region SanctionViewDetails
    /// <summary>
    /// Copies employee code, status and borrow flag from the first row of the already loaded
    /// dtSanctionView into ViewState; an empty table throws.
    /// </summary>
    private void SanctionViewDetails()
    {
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);
    }
    #endregion
    #region SanctionViewDetails
    /// <summary>
    /// Loads the leave application by ID into dtSanctionView and stores employee code, status as
    /// loaded, borrow flag and leave type in ViewState; the save loop compares StatusOnLoad with
    /// the new status and reads StatusBorrow as the text "True" or "False".
    /// </summary>
    private void SanctionViewDetails(int LeaveApplication_Id)
    {
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);
        ViewState["LeaveType"] = Convert.ToString(dtSanctionView.Rows[0]["LeaveType"]);
    }
    #endregion
    #region SendMail
    /// <summary>
    /// Function to Send the Email to the Employee
    /// </summary>
    private void SendMailToApplicant(int LevelID, int LeaveApplication_Id, string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string EmployeeName, string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string FromDate, string Todate, string FromSession, string ToSession, string Reason)
    {
        // Builds and sends the leave decision mail over SMTP directly; any exception sets
        // checkEmail false, and the mail is neither retried nor recorded. The employee code in
        // subject and body comes from ViewState, which the caller fills through
        // SanctionViewDetails beforehand.
        MailMessage msg = new MailMessage();
        SmtpClient Client = new SmtpClient();
        System.Net.Mime.ContentType contentType = new System.Net.Mime.ContentType("text/plain");

        System.Net.Mime.ContentType HTMLType = new System.Net.Mime.ContentType("text/html");

        AlternateView textView = null;
        AlternateView HTMLView = null;
        String strmailbody;
        DataTable tblEmailScript = new DataTable();
        string strEmailId = string.Empty;
        System.Net.NetworkCredential basicAuthenticationInfo;
        System.Net.CredentialCache credentialCache;
        try
        {
            // Leave type names are localized before use: the restricted holiday, compensatory-off
            // and ESI names are replaced whole on an exact match, while a name containing "LOP" or
            // "Leave" has only that word replaced. The first matching test wins, so a name holding
            // both words gets only "LOP" replaced; "Casual Leave" becomes "Casual " plus the
            // localized word.
            if(strLeaveType =="Restricted Holiday")
                strLeaveType = rm.GetString("Holiday_RestrictedHoliday", ci);
            else if (strLeaveType == "Comp Off")
                strLeaveType = rm.GetString("Caption_CompOff", ci);
            else if (strLeaveType.Contains("LOP"))
                strLeaveType=strLeaveType.Replace("LOP",rm.GetString("lbl_LOP",ci));
            else if (strLeaveType == "ESI")
                strLeaveType = rm.GetString("Caption_ESI",ci);
            else if (strLeaveType.Contains("Leave"))
                strLeaveType = strLeaveType.Replace("Leave",rm.GetString("LeaveApplication_Leave",ci));
            
        
            // The template is fetched by a fixed name; a missing template makes Rows[0] throw,
            // which the outer catch turns into checkEmail false.
            string strType = "Leave Application Sanction By Reporting to Person";
            tblEmailScript = objLeaveApplicationEventData.GetEmailScripts(strType);
            strmailbody = Convert.ToString(tblEmailScript.Rows[0]["ScriptText"]);
            string Employee_Code_Id = Convert.ToString(ViewState["Employee_code_Id"]);
            //From Address

            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                msg.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                strEmailId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                msg.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                strEmailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            // With a sender address in Session, a Forwarded application goes to the sanction
            // authority with the applicant copied; any other status goes to the applicant with the
            // reporting-to person copied. Empty addresses are skipped.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                if (Status == "Forwarded")
                {

                    if (strEmailIdSanctionAuthority != string.Empty)
                        msg.To.Add(new MailAddress(strEmailIdSanctionAuthority));

                    if (EmployeeEamilId != string.Empty)
                        msg.CC.Add(new MailAddress(EmployeeEamilId));
                }
                else
                {
                    if (EmployeeEamilId != string.Empty)
                        msg.To.Add(new MailAddress(EmployeeEamilId));


                    if (strEmailIdReportingTo != string.Empty)
                        msg.CC.Add(new MailAddress(strEmailIdReportingTo));
                }
            }
            else
            {

                // Without a sender address only a non-Forwarded mail gets a recipient; a Forwarded
                // mail then has none, Send throws, and checkEmail becomes false.
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                        msg.To.Add(new MailAddress(EmployeeEamilId));
                }

            }

            // Subject is the localized title, the from date, the employee code and name, and the
            // untranslated status.
            msg.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + FromDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + Status;


            // Each placeholder is replaced in turn; a placeholder missing from the template is
            // simply not found, and a null resource value removes its placeholder from the text.
            msg.Body = strmailbody.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            msg.Body = msg.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            msg.Body = msg.Body.Replace("<<EmployeeId>>", Employee_Code_Id);
            msg.Body = msg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            msg.Body = msg.Body.Replace("<<EmployeeName>>", EmployeeName);
            msg.Body = msg.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            msg.Body = msg.Body.Replace("<<ApplicationDate>>", LeaveApplicationDate);
            msg.Body = msg.Body.Replace("<<lblLeaveType>>",rm.GetString("lbl_leavetype",ci));
            msg.Body = msg.Body.Replace("<<LeaveType>>", strLeaveType);
            msg.Body = msg.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            msg.Body = msg.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            msg.Body = msg.Body.Replace("<<FromDate>>", FromDate);
            msg.Body = msg.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            msg.Body = msg.Body.Replace("<<ToDate>>", Todate);
            msg.Body = msg.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            msg.Body = msg.Body.Replace("<<FromSession>>", FromSession);
            msg.Body = msg.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            msg.Body = msg.Body.Replace("<<ToSession>>", ToSession);
            msg.Body = msg.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            msg.Body = msg.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            msg.Body = msg.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            msg.Body = msg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            msg.Body = msg.Body.Replace("<<Status>>", Status);
            msg.Body = msg.Body.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            msg.Body = msg.Body.Replace("<<reason>>", Reason);
            msg.Body = msg.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            msg.Body = msg.Body.Replace("<<Remarks>>", Remarks);

            // Only a Forwarded mail keeps the approval link, which points at
            // Session["HostServerURL"] with application ID, level, status and approval type in the
            // query string. For other statuses the exact anchor markup is removed; if the
            // template's markup differs by any character, the link stays with its placeholder
            // unreplaced.
            if (Status == "Forwarded")
            {
                msg.Body = msg.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?LeaveApplication_Id=" + Convert.ToString(LeaveApplication_Id) + "&LevelId=" + LevelID + "&Status=" + Status + "&ApprovalType=Leave");
            }
            else
            {
                string strTemp = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                msg.Body = msg.Body.Replace(strTemp, string.Empty);
            }

            // The finished body is also attached as a text/html alternate view, so mail clients
            // that render HTML show the formatted template.
            HTMLView = AlternateView.CreateAlternateViewFromString(msg.Body, HTMLType);
            msg.AlternateViews.Add(HTMLView);



            // All SMTP settings come from appSettings; a missing or non-numeric SMTPPort makes the
            // port assignment throw into the outer catch.
            Client.Host = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSMTPClientHost = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSMTPPort = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPPort");
            string SSLEnable = System.Configuration.ConfigurationManager.AppSettings.Get("SSLEnable");
            string MailAuthentication = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthentication");
            string MailAuthenticateUser = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticateUser");
            string MailAuthenticatePassword = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");
            // The stored password is decrypted only when MailAuthentication is "1", the only
            // setting under which it is used.
            if (MailAuthentication == "1")
                MailAuthenticatePassword = Cryptographys.Cryptography.Decrypt(MailAuthenticatePassword, "ENCRYPTION_KEY_PLACEHOLDER");

            Client.Port = Convert.ToInt32(strSMTPPort);
            // SSLEnable "1" turns SSL on; any other value, missing included, turns it off.
            if (SSLEnable == "1")
            {
                Client.EnableSsl = true;
            }
            else
            {
                Client.EnableSsl = false;

            }
            // "0" uses the process's default credentials; any other value disables them, and only
            // "1" supplies explicit credentials below.
            if (MailAuthentication == "0")
            {
                Client.UseDefaultCredentials = true;
            }
            else
            {
                Client.UseDefaultCredentials = false;
            }
            // The same user, password and domain are registered under five authentication schemes
            // for the host and port, and the NTLM entry is handed to the client. A failure here
            // only clears checkEmail; sending is still attempted.
            if (MailAuthentication == "1")
            {
                basicAuthenticationInfo = new System.Net.NetworkCredential(MailAuthenticateUser, MailAuthenticatePassword, strSMTPClientHost);
                credentialCache = new System.Net.CredentialCache();
                try
                {
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Basic", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "NTLM", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Digest", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Kerberos", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Negotiate", basicAuthenticationInfo);
                    Client.Credentials = (System.Net.ICredentialsByHost)credentialCache.GetCredential(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "NTLM");
                }
                catch (Exception)
                {
                    checkEmail = false;
                }
            }
            // Sends synchronously over the network; a failure falls into the catch below.
            Client.DeliveryMethod = SmtpDeliveryMethod.Network;
            Client.Send(msg);
        }
        catch
        {
            // The save handler reads checkEmail to choose between its success alert and its
            // partial-failure alerts.
            checkEmail = false;
        }
    }
    #endregion
    #region BindPermissionDetails
    /// <summary>
    /// Loads permission requests for the stored filter and binds them to one of two grids by
    /// Session["Status"], recording the choice in Session["SanctionType"] itself rather than
    /// leaving that to the caller.
    /// </summary>
    public void BindPermissionSanction(string isload)
    {
        string strMessage = string.Empty;
        string Reason = string.Empty;

        // Same role split as the leave binds, but both queries here take the dates as strings.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        else
        dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));

        if (dtPermissionSanctionView.Rows.Count > 0)
        {
            // All, Approved and Rejected use the read-only grid; Forwarded and Pending use the
            // bulk grid with row selection. Any other status binds nothing and leaves the panels
            // as they were.
            if (Convert.ToString(Session["Status"]) == "All" || Convert.ToString(Session["Status"]) == "Approved" || Convert.ToString(Session["Status"]) == "Rejected")
            {
                gdPermissionSanctionView.DataSource = dtPermissionSanctionView;
                gdPermissionSanctionView.DataBind();
                Session["SanctionType"] = "Permission";
                LoadDiv("PermissionSanction");
            }
            else if (Convert.ToString(Session["Status"]) == "Forwarded" || Convert.ToString(Session["Status"]) == "Pending")
            {
                gdPermissionSanctionViewBulk.DataSource = dtPermissionSanctionView;
                gdPermissionSanctionViewBulk.DataBind();
                Session["SanctionType"] = "PermissionBulk";
                LoadDiv("PermissionSanctionBulk");
            }
            
        }
        else
        {
            // The no-record alert is built inline and registered under "AlertManualApproval" only
            // when the user pressed View.
            if (isload == "Unload")
            {
                strMessage += "<script language='javascript'>";
                Reason = rm.GetString("Alert_Thereisnorecord", ci);
                strMessage += "alert('" + Reason + "');";
                strMessage += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strMessage);
            }
           
            LoadDiv("clear");
            
        }
    }
    /// <summary>
    /// Returns the span from start to end as hours and minutes by cutting TimeSpan.ToString at its
    /// last colon: 09:30 to 11:15 gives "01:45:00" and returns "01:45". A span of a day or more
    /// gives "1.02:00", and an end before the start gives a leading minus sign. Both inputs must
    /// parse with DateTime.Parse under the current culture.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan hoursPresent = new TimeSpan();
        DateTime sTime;
        sTime = DateTime.Parse(startTime);
        DateTime eTime = DateTime.Parse(EndTime);
        hoursPresent = eTime.Subtract(sTime);
        string strnumberOfHours = hoursPresent.ToString();
        int indexPosition1 = strnumberOfHours.LastIndexOf(':');
        string strnumberHours = strnumberOfHours.Remove(indexPosition1);
        return strnumberHours;
    }
    #endregion
    #region SendMail
    /// <summary>
    /// Function to send mail to the employee
    /// </summary>
    private void SendMailToApplicantPermission(string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName, string employeename)
    {
        // Builds the permission decision mail and sends it through cls_Common.SendMail. On any
        // exception the message goes into the e-mail trigger table and checkEmail becomes false.
        // lblPermissionDate, lblPermissionFromTime, lblPermissionToTime, Permission_Id,
        // Employee_Code_Id and EmployeeName are page fields the caller fills beforehand.
        System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
        
        string PermissionMailBody;
        DataTable tblEmailScript = new DataTable();
        string strEmailId = string.Empty;
        try
        {
            // Fixed template name; a missing template throws into the catch, which then records
            // the message with an empty body.
            string strType = "Permission Application Sanction By Reporting to Person";
            tblEmailScript = objLeaveApplicationEventData.GetEmailScripts(strType);
            PermissionMailBody = tblEmailScript.Rows[0]["ScriptText"].ToString();

            //From Address
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                msg.From = new MailAddress(Session["loginEmailId"].ToString());
                strEmailId = Convert.ToString(Session["loginEmailId"]);

            }
            else
            {
                msg.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                strEmailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));

            }

            // A Forwarded request goes to the sanction authority with the applicant copied,
            // whether or not Session holds a sender address.
            if (Status == "Forwarded")
            {
                if (strEmailIdSanctionAuthority != string.Empty)
                    msg.To.Add(new MailAddress(strEmailIdSanctionAuthority));

                if (EmployeeEamilId != string.Empty)
                    msg.CC.Add(new MailAddress(EmployeeEamilId));
            }

            //To Address
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                {

                    if (Status != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != string.Empty)
                                msg.To.Add(new MailAddress(EmployeeEamilId));
                            if (strEmailIdReportingTo != string.Empty)
                                msg.CC.Add(new MailAddress(strEmailIdReportingTo));
                        }

                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (EmployeeEamilId != string.Empty)
                                msg.To.Add(new MailAddress(EmployeeEamilId));
                        }
                    }

                }
                else
                {
                    if (Status != "Forwarded")
                        if (EmployeeEamilId != string.Empty)
                            msg.To.Add(new MailAddress(EmployeeEamilId));
                }
            }
            else
            {


                // With no sender address only a non-Forwarded mail reaches the applicant.
                if (Status != "Forwarded")
                    if (EmployeeEamilId != string.Empty)
                        msg.To.Add(new MailAddress(EmployeeEamilId));


            }

            // The untranslated status is kept for the link decision below, while Status is
            // replaced by its localized text for subject and body.
            string strStatusValue = Status;
            if (Status == "Approved")
                Status = rm.GetString("btn_Approved", ci);
            else if (Status == "Forwarded")
                Status = rm.GetString("btn_Forwarded", ci);
            else if (Status == "Pending")
                Status = rm.GetString("btn_Pending", ci);
            else if (Status == "Rejected")
                Status = rm.GetString("btn_Reject", ci);
            // The subject reads the page fields Employee_Code_Id and EmployeeName, not the
            // parameters.
            msg.Subject = rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + levelName + " - " + Status;



            // The <<Reason>> placeholder takes the Remarks parameter, which the caller fills with
            // the applicant's reason; <<Remarks>> is always "Ok".
            msg.Body = PermissionMailBody.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            msg.Body = msg.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            msg.Body = msg.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            msg.Body = msg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            msg.Body = msg.Body.Replace("<<EmployeeName>>", employeename);
            msg.Body = msg.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            msg.Body = msg.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            msg.Body = msg.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            msg.Body = msg.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);

            msg.Body = msg.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission",ci));

        
            msg.Body = msg.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            msg.Body = msg.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            msg.Body = msg.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            msg.Body = msg.Body.Replace("<<ToTime>>", lblPermissionToTime);
            msg.Body = msg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            msg.Body = msg.Body.Replace("<<Status>>", Status);
            msg.Body = msg.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            msg.Body = msg.Body.Replace("<<Reason>>", Remarks);
            msg.Body = msg.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            msg.Body = msg.Body.Replace("<<Remarks>>", "Ok");


            // Forwarded and Pending mails keep an approval link carrying Permission_Id and
            // Session["LevelId"]; others have the exact anchor markup removed.
            if (strStatusValue == "Forwarded" || strStatusValue == "Pending")
            {
                msg.Body = msg.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToString(Permission_Id) + "&LevelId=" + Session["LevelId"] + "&Status=" + strStatusValue + "&ApprovalType=Permission");
            }
            else
            {
                string strTemp = "<a href=<<LinkData>>><font face=\"Arial\" size=\"2\">Click here for approval</font>";
                msg.Body = msg.Body.Replace(strTemp, string.Empty);
            }

            // Hands the finished message to cls_Common.SendMail.
            objClassCommon.SendMail(msg);
        }
        catch
        {
            // Writes the unsent message, with sender, recipients, subject and body, into the
            // e-mail trigger table under type "PermissionSanction", then clears checkEmail.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(Permission_Id, strEmailId, EmployeeEamilId, strEmailIdReportingTo, rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Status, msg.Body.ToString(), "", "PermissionSanction");
            checkEmail = false;
        }

    }
    #endregion
    #region BindDetails
    /// <summary>
    /// Loads on-duty requests for the stored filter and, like BindPermissionSanction, picks the
    /// read-only or bulk grid from Session["Status"] and records it in Session["SanctionType"].
    /// This query takes code, name, category and type ahead of the dates, a different parameter
    /// order from the leave and permission queries.
    /// </summary>
    public void BindOndutySanctionDetails(string isLoad)
    {
        string strMessage = string.Empty;
        string Reason = string.Empty;


        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutyEntrySanctionForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        else
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutySanctionForUser(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        
        if (dtManualEntrySanctionView.Rows.Count > 0)
        {
            // All, Approved and Rejected use the read-only grid; Forwarded and Pending use the
            // bulk grid; any other status binds nothing.
            if (Convert.ToString(Session["Status"]) == "All" || Convert.ToString(Session["Status"]) == "Approved" || Convert.ToString(Session["Status"]) == "Rejected")
            {
                gdOndutySanctionView.DataSource = dtManualEntrySanctionView;
                gdOndutySanctionView.DataBind();
                Session["SanctionType"] = "Onduty";
                LoadDiv("OndutySanction");
            }
            else if (Convert.ToString(Session["Status"]) == "Forwarded" || Convert.ToString(Session["Status"]) == "Pending")
            {
                gdOndutySanctionViewBulk.DataSource = dtManualEntrySanctionView;
                gdOndutySanctionViewBulk.DataBind();
                Session["SanctionType"] = "OndutyBulk";
                LoadDiv("OndutySanctionBulk");
            }

        }
        else
        {
            // The no-record alert appears only for "Unload"; either way all panels are hidden.
            if (isLoad == "Unload")
            {
                strMessage += "<script language='javascript'>";
                Reason = rm.GetString("Alert_Thereisnorecord", ci);
                strMessage += "alert('" + Reason + "');";
                strMessage += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strMessage);
            }
            LoadDiv("clear");
        }
    }
    #endregion

    #region UpdatedManualTimeEntryStatus
    /// <summary>
    /// Method to update status
    /// </summary>
    /// <param name="Status"></param>
    protected void UpdatedManualTimeEntryStatus(string Status)
    {
        // Writes the given status for the on-duty entry in gintManualTimeEntryId. It relies on
        // btnSaveOndutySanction_Click having stored that entry's table in
        // Session["dtSanctionView"], and clears that value once it updates.
        string strMessage = string.Empty;
        string Reason = string.Empty;
        string onduty_Id = string.Empty;

        #region
        DataTable dtstatus = new DataTable();
        dtstatus = (DataTable)Session["dtSanctionView"];
        // The reason passed to both updates is always "Ok".
        Reason = "Ok";
        // intCount keeps the row count; with no rows nothing is written and InsertCount is
        // unchanged, so the caller shows no success alert.
        intCount = dtstatus.Rows.Count;
        Isprocessedrecord = false;
        if (dtstatus.Rows.Count > 0)
        {
            DataTable dtFilteredRecords = new DataTable();
            // Copies the table through its default view, which applies any row filter or sort set
            // on that view.
            dtFilteredRecords = dtstatus.DefaultView.ToTable();

            if (dtFilteredRecords.Rows.Count > 0)
            {
                CheckGrid = true;
                StringWriter sw = new StringWriter();
                dtFilteredRecords.WriteXml(sw);
                // Whatever the user group, statusProcess is set, the session table cleared, the
                // update counted, and the sanction status and conversation row written with the
                // same arguments.
                if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
                {
                    statusProcess = true;
                    Session["dtSanctionView"] = null;


                    // Incremented once per written entry; btnSaveOndutySanction_Click reads it
                    // after its loop to decide on the success alert.
                    InsertCount++;
                    objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));
                    objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));
                    

                }
                else
                {


                    statusProcess = true;
                    Session["dtSanctionView"] = null;


                    InsertCount++;
                    objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));
                    objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));


                }
            }

        }
        #endregion
    }
    #endregion
    #region SendMail
    /// <summary>
    /// Function to Send the Email to the Employee
    /// </summary>
    private void SendMailOnduty(int OnDutyID, int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, string FromDate, string FromTime, string ToDate, string ToTime, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName, string OndutyStatus)
    {
        // Builds and sends the on-duty decision mail over SMTP directly; any exception sets
        // blnCheckEmail false. Besides its parameters it reads the page fields
        // strEmailIdReportingTo, Status and gintManualTimeEntryId, which the caller sets for the
        // current entry.
        string EmailId = string.Empty;
        MailMessage msg = new MailMessage();
        System.Net.Mime.ContentType contentType = new System.Net.Mime.ContentType("text/plain");

        System.Net.Mime.ContentType HTMLType = new System.Net.Mime.ContentType("text/html");

        string Remarks = string.Empty;
        AlternateView HTMLView = null;

        try
        {
            String strmailbody;
            DataTable tblEmailScript = new DataTable();
            // Fixed template name; a missing template throws into the catch.
            string strType = "Onduty Application Modify";
            tblEmailScript = objLeaveApplicationEventData.GetEmailScripts(strType);
            strmailbody = Convert.ToString(tblEmailScript.Rows[0]["ScriptText"]);

            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                msg.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                EmailId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                msg.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                EmailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            if (ToMailId != SanctionMailId)
                Remarks = rm.GetString("btn_Pending", ci);
            else
                Remarks = rm.GetString("btn_Forwarded", ci);

            // A Forwarded entry goes to the sanction authority with the applicant copied, whoever
            // the sender is.
            if (OndutyStatus == "Forwarded")
            {
                if (SanctionMailId != string.Empty)
                    msg.To.Add(new MailAddress(SanctionMailId));

                if (strEmployeeEmailId != string.Empty)
                    msg.CC.Add(new MailAddress(strEmployeeEmailId));
            }
            // For other statuses with a sender address the rules match
            // SendMailToApplicantPermission: when authority and reporting-to differ the sender's
            // role decides who is addressed and copied, and when they match the applicant is
            // addressed directly.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                if (SanctionMailId != strEmailIdReportingTo)
                {
                    if (OndutyStatus != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == SanctionMailId)
                        {
                            if (strEmployeeEmailId != string.Empty)
                                msg.To.Add(new MailAddress(strEmployeeEmailId));

                            if (strEmailIdReportingTo != string.Empty)
                                msg.CC.Add(new MailAddress(strEmailIdReportingTo));
                        }

                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                            if (strEmployeeEmailId != string.Empty)
                                msg.To.Add(new MailAddress(strEmployeeEmailId));
                    }
                }
                else
                {
                    if (OndutyStatus != "Forwarded")
                        if (strEmployeeEmailId != string.Empty)
                            msg.To.Add(new MailAddress(strEmployeeEmailId));
                }
            }
            else
            {
                if (OndutyStatus != "Forwarded")
                    if (strEmployeeEmailId != string.Empty)
                        msg.To.Add(new MailAddress(strEmployeeEmailId));
            }

            // On approval the entry is reloaded by gintManualTimeEntryId and every non-empty
            // address in the "OD" CC group for its level and designation is copied in; level and
            // designation go through ToInt16 and throw if empty.
            if (Status == "Approved")
            {
                DataSet dsCCEmailids = new DataSet();
                DataSet Ds = new DataSet();

                Ds = objManualEntryEventData.SelectODEntryById(gintManualTimeEntryId);
                dtSanctionView = Ds.Tables[0];
                dsCCEmailids = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()),Convert.ToInt16( dtSanctionView.Rows[0]["DesignationID"].ToString()), "OD");


                if (dsCCEmailids != null)
                {
                    if (dsCCEmailids.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow data in dsCCEmailids.Tables[0].Rows)
                        {
                            MailAddressCollection collection = msg.CC;

                            if (data["EmailId"].ToString() != string.Empty)
                            {
                                MailAddress Mailerid = new MailAddress(data["EmailId"].ToString());
                                collection.Add(Mailerid);
                            }
                        }
                    }
                }
            }

            // Session["ITimeFormat"] "HH:mm" keeps 24-hour times; any other value gives 12-hour
            // times with AM/PM, so 14:05 shows as "02:05 PM". The value stays in TimeFormatMail,
            // which the caller's SMS text reads next.
            TimeFormatMail = Session["ITimeFormat"].ToString();
            if (TimeFormatMail == "HH:mm")
                TimeFormatMail = "HH:mm";
            else
                TimeFormatMail = "hh:mm tt";


            // Subject is the localized title, entry date, employee code and name, level name and
            // untranslated status.
            msg.Subject = rm.GetString("email_YourOndutyApplicationFor", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + OndutyStatus;

            msg.Body = strmailbody.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            msg.Body = msg.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            msg.Body = msg.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            msg.Body = msg.Body.Replace("<<EmployeeID>>", Employee_Code_Id);
            msg.Body = msg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            msg.Body = msg.Body.Replace("<<EmployeeName>>", EmployeeName);
            msg.Body = msg.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            msg.Body = msg.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            msg.Body = msg.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            msg.Body = msg.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            // The date text is used as given; only the time column is parsed and reformatted with
            // TimeFormatMail.
            msg.Body = msg.Body.Replace("<<FromDate>>", FromDate + " " + Convert.ToDateTime(FromTime).ToString(TimeFormatMail));
            msg.Body = msg.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            msg.Body = msg.Body.Replace("<<ToDate>>", ToDate + " " + Convert.ToDateTime(ToTime).ToString(TimeFormatMail));
            msg.Body = msg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            
            msg.Body = msg.Body.Replace("<<Status>>", OndutyStatus);
            msg.Body = msg.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            msg.Body = msg.Body.Replace("<<Reason>>", strReason);
            msg.Body = msg.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            msg.Body = msg.Body.Replace("<<Remarks>>", "OK");

            // Forwarded and Pending keep an approval link that also carries
            // Session["parentLevelId"] as ParentID; other statuses lose the exact anchor markup.
            if (OndutyStatus == "Forwarded" || OndutyStatus == "Pending")
            {
                msg.Body = msg.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?ODID=" + Convert.ToString(OnDutyID) + "&LevelId=" + LevelID + "&Status=" + OndutyStatus + "&ApprovalType=Onduty&ParentID=" + Convert.ToString(Session["parentLevelId"]));
            }
            else
            {
                string strTemp = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval </a></font>";
                msg.Body = msg.Body.Replace(strTemp, string.Empty);
            }

            HTMLView = AlternateView.CreateAlternateViewFromString(msg.Body, HTMLType);
            msg.AlternateViews.Add(HTMLView);


            string strSMTPPort = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPPort");
            // The client is created with the port text in the host argument; the next line sets
            // Host from SMTPClientHost.
            SmtpClient Client = new SmtpClient(strSMTPPort, Convert.ToInt32(strSMTPPort));
            Client.Host = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSMTPClientHost = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string SSLEnable = System.Configuration.ConfigurationManager.AppSettings.Get("SSLEnable");
            string MailAuthentication = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthentication");
            string MailAuthenticateUser = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticateUser");
            string MailAuthenticatePassword = System.Configuration.ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");
            // Same SMTP rules as SendMailToApplicant: the password is decrypted only for
            // MailAuthentication "1", SSL only for SSLEnable "1", default credentials only for
            // MailAuthentication "0".
            if (MailAuthentication == "1")
                MailAuthenticatePassword = Cryptographys.Cryptography.Decrypt(MailAuthenticatePassword, "ENCRYPTION_KEY_PLACEHOLDER");

            Client.Port = Convert.ToInt32(strSMTPPort);
            if (SSLEnable == "1")
            {
                Client.EnableSsl = true;
            }
            else
            {
                Client.EnableSsl = false;

            }
            if (MailAuthentication == "0")
            {
                Client.UseDefaultCredentials = true;
            }
            else
            {
                Client.UseDefaultCredentials = false;
            }
            // Credentials are registered under five schemes and the NTLM entry is used; a failure
            // clears blnCheckEmail but sending still proceeds.
            if (MailAuthentication == "1")
            {
                System.Net.NetworkCredential basicAuthenticationInfo = new System.Net.NetworkCredential(MailAuthenticateUser, MailAuthenticatePassword, strSMTPClientHost);
                System.Net.CredentialCache credentialCache = new System.Net.CredentialCache();
                try
                {
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Basic", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "NTLM", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Digest", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Kerberos", basicAuthenticationInfo);
                    credentialCache.Add(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "Negotiate", basicAuthenticationInfo);
                    Client.Credentials = (System.Net.ICredentialsByHost)credentialCache.GetCredential(strSMTPClientHost, Convert.ToInt32(strSMTPPort), "NTLM");
                }
                catch (Exception)
                {
                    blnCheckEmail = false;
                }
            }
            Client.DeliveryMethod = SmtpDeliveryMethod.Network;


            Client.Send(msg);
            
           

        }
        catch
        {
            // blnCheckEmail is the only trace of a failed send; nothing is written to the trigger
            // table here.
            blnCheckEmail = false;
        }
    }
    #endregion
    #region Get Month Start End Date
    /// <summary>
    /// Method to Get Month Start and End Date
    /// </summary>
    /// <returns></returns>
    public DateTime CurrentMonthStartDate()
    {
        // Returns day 1 of the previous month with the current time of day: subtracting Day - 1
        // days reaches day 1 of this month, then AddMonths(-1) steps back; day 1 exists in every
        // month, so nothing is clamped.
        CurrentDate = System.DateTime.Now;

        CurrentDate = CurrentDate.AddDays(-(CurrentDate.Day - 1));
        CurrentDate = CurrentDate.AddMonths(-1);
        return CurrentDate;
    }
    /// <summary>
    /// Returns the last day of the next month with the current time of day: AddMonths(1) steps
    /// forward, then the days left in that month are added. On the 31st of a month followed by a
    /// 30-day month, AddMonths clamps to the 30th and 30 - 30 = 0 days are added.
    /// </summary>
    public DateTime NextMonthEndDate()
    {
        CurrentDate = System.DateTime.Now;
        CurrentDate = CurrentDate.AddMonths(1);
        month = CurrentDate.Month;
        year = CurrentDate.Year;
        TotalDays = DateTime.DaysInMonth(year, month);
        date = CurrentDate.Day;
        date = TotalDays - date;
        CurrentDate = CurrentDate.AddDays(date);
        return CurrentDate;
    }
    #endregion
    #region Compare Date
    /// <summary>
    /// Function to Compare the From and To date 
    /// </summary>
    /// 
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Server validator that rejects a To date before the From date; both texts are converted
        // with Session["MDateFormat"], and equal dates pass. A parse failure is swallowed and
        // leaves IsValid as the validator set it.
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();// "dd/MM/yyyy";
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime odate = DateTime.Parse(strToDateTime);
            DateTime idate = DateTime.Parse(strFromDateTime);
            TimeSpan span = odate.Subtract(idate);
            // span.Days truncates toward zero, so only a difference of a whole day or more counts
            // as negative.
            int hour = span.Days;
            if (!(hour < 0))
                e.IsValid = true;
            else
            {
                // Besides failing validation, the localized message is also shown through Message.
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));
                e.IsValid = false;
            }

        }
        catch
        {
        }

    }
    /// <summary>
    /// Rejects a From date before today. Now includes the time of day, so today's date gives a
    /// negative fraction whose Days is 0 and passes, while yesterday gives -1 and fails.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();// "dd/MM/yyyy";
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime odate = System.DateTime.Now;
            DateTime fdate = DateTime.Parse(strFromDateTime);
            TimeSpan span = fdate.Subtract(odate);
            int hour = span.Days;
            if (!(hour < 0))
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }

        }
        catch
        {
        }

    }
    /// <summary>
    /// Same rule for the To date; neither this validator nor the previous one shows an alert of its
    /// own.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();// "dd/MM/yyyy";
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime odate = System.DateTime.Now;
            DateTime fdate = DateTime.Parse(strToDateTime);
            TimeSpan span = fdate.Subtract(odate);
            int hour = span.Days;
            if (!(hour < 0))
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }

        }
        catch
        {
        }
    }
    #endregion
    #region getParentCompany
     /// <summary>
     /// Method to get Parentcompany 
     /// </summary>
     /// <param name="iEmployeeLevelID"></param>
     /// <returns></returns>
    public int getParentCompany(int iEmployeeLevelID)
    {
        // Resolves the company for a level: the level ID reaches the query only through the first
        // call on this object, and the first row's LevelID from the second call is returned; a
        // null data set or no rows gives 0.
        org_levelsEventData objorgel = new org_levelsEventData();
        objorgel.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsParent = new DataSet();
        dsParent = objorgel.GetOrgParentLevels();
        int iCompanyID = 0;
        if (dsParent != null)
            if (dsParent.Tables[0].Rows.Count > 0)
                iCompanyID = Convert.ToInt32(dsParent.Tables[0].Rows[0]["LevelID"].ToString());
        return iCompanyID;
    }

    /// <summary>
    /// Returns "ApprovalRequired", "ApprovalNotRequired" or "NotDefined" for the company. When page
    /// 228 is not licensed, approval is always required. Otherwise the boolean column named by
    /// strModule in the first settings row decides, and no rows gives "NotDefined". A null data set
    /// or one without tables leaves the result empty, which callers treat like "ApprovalRequired";
    /// a DBNull in the column makes Convert.ToBoolean throw.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int intchkLicensedPages = 0; //To check the licensed pages
        intchkLicensedPages = objClassCommon.CheckPageExistsInLicense(228);
        string strChkAppModule=string.Empty;
        DataSet dsChkAppSettings;
        if (intchkLicensedPages == 1)
        {
            dsChkAppSettings = new DataSet();
            ShiftEvenData objShift=new ShiftEvenData();            
                dsChkAppSettings = objShift.SelectApprovalSettings(intCompanyId);
                if (dsChkAppSettings != null)
                {
                    if (dsChkAppSettings.Tables.Count > 0)
                    {
                        if (dsChkAppSettings.Tables[0].Rows.Count > 0)
                        {
                            if (!Convert.ToBoolean(dsChkAppSettings.Tables[0].Rows[0][strModule]))
                                strChkAppModule = "ApprovalNotRequired";
                            else
                                strChkAppModule = "ApprovalRequired";
                        }
                        else
                            strChkAppModule = "NotDefined";
                    }
                }
        }
        else
            strChkAppModule = "ApprovalRequired";
        return strChkAppModule;
    }
    #endregion
    #region LoadStrings
    /// <summary>
    /// Function to load the Resource File with respect to language selected
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(CultureInfo ci)
    {

        // Captions are set by position, so each grid's column order in the markup and the five
        // ddlStatus items (All, Approved, Forwarded, Pending, Rejected, in that order) must match
        // these indexes; fewer items throws.
        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_Header.Text = rm.GetString("Transaction_Approvals", ci);
        lbl_IndicatesMandatoryFields.Text =  rm.GetString("IndicatesMandatoryFields", ci);
        // Leading non-breaking spaces give the button text a fixed indent.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        // Only item texts change; the item values, which Session["Status"] stores and the bind
        // methods compare with "All", "Approved" and so on, are untouched.
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlStatus.Items[4].Text = rm.GetString("btn_Reject", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

        // One chained assignment gives the employee-ID caption to the leave grid's first column
        // and the late-entry grid's second column.
        gdLeaveSanctionView.Columns[0].Caption =grdLateEntry.Columns[1].Caption= rm.GetString("email_EmployeeId", ci);
        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionView.Columns[4].Caption = rm.GetString("email_Status", ci);


        // The bulk grids are captioned from index 1, leaving their first column untouched.
        gdLeaveSanctionViewBulk.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdLeaveSanctionViewBulk.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdLeaveSanctionViewBulk.Columns[3].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionViewBulk.Columns[4].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionViewBulk.Columns[5].Caption = rm.GetString("Type_Of_Leave", ci);
        gdLeaveSanctionViewBulk.Columns[6].Caption = rm.GetString("email_Status", ci);

        gdPermissionSanctionView.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        gdPermissionSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        gdPermissionSanctionView.Columns[2].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdPermissionSanctionView.Columns[3].Caption = rm.GetString("Report_Duration", ci);
        gdPermissionSanctionView.Columns[4].Caption = rm.GetString("email_Status", ci);

        gdPermissionSanctionViewBulk.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdPermissionSanctionViewBulk.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdPermissionSanctionViewBulk.Columns[3].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdPermissionSanctionViewBulk.Columns[4].Caption = rm.GetString("Report_Duration", ci);
        gdPermissionSanctionViewBulk.Columns[5].Caption = rm.GetString("email_Status", ci);

        gdOndutySanctionView.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdOndutySanctionView.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdOndutySanctionView.Columns[3].Caption = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdOndutySanctionView.Columns[4].Caption = rm.GetString("OnDuty_InDate", ci);
        gdOndutySanctionView.Columns[5].Caption = rm.GetString("OnDuty_InTime", ci);
        gdOndutySanctionView.Columns[6].Caption = rm.GetString("OnDuty_OutDate", ci);
        gdOndutySanctionView.Columns[7].Caption = rm.GetString("OnDuty_OutTime", ci);
        gdOndutySanctionView.Columns[8].Caption = rm.GetString("email_Reason", ci);
        gdOndutySanctionView.Columns[9].Caption = rm.GetString("email_Status", ci);

        gdOndutySanctionViewBulk.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdOndutySanctionViewBulk.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdOndutySanctionViewBulk.Columns[3].Caption = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdOndutySanctionViewBulk.Columns[4].Caption = rm.GetString("OnDuty_InDate", ci);
        gdOndutySanctionViewBulk.Columns[5].Caption = rm.GetString("OnDuty_InTime", ci);
        gdOndutySanctionViewBulk.Columns[6].Caption = rm.GetString("OnDuty_OutDate", ci);
        gdOndutySanctionViewBulk.Columns[7].Caption = rm.GetString("OnDuty_OutTime", ci);
        gdOndutySanctionViewBulk.Columns[8].Caption = rm.GetString("email_Reason", ci);
        gdOndutySanctionViewBulk.Columns[9].Caption = rm.GetString("email_Status", ci);

        rbLeaveApplication.Text = rm.GetString("LeaveApplication_Leave", ci);
        rbPermission.Text = rm.GetString("Dash_Permission", ci);
        rbOnduty.Text = rm.GetString("Dash_OnDuty", ci);
        // One chained assignment gives all four approve buttons the same localized caption.
        btnSaveOnduty.Text = btnSavePermission.Text = btnSaveLeaveSanction.Text = lnkbtnLateSave.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Approve", ci);
        lnkbtnReject.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reject", ci);

    }
    #endregion
    #region UserRights
    /// <summary>
    /// Function to check the User Rights for Grid
    /// </summary>
    private void UserRights()
    {
        // Asks for the view right on page 248 for the user's group; no row means no right, and the
        // redirect to the landing page ends the response.
        ds_Checkuser = objCheckUser.checkRights(248, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");

        }

    }
    #endregion
    #region LoadDiv
    private void LoadDiv(string Values)
    {
        // Shows exactly one of the seven result panels through its inline display style and hides
        // the rest; "clear" hides all of them, and an unknown value changes nothing.
        switch (Values)
        {
            case "LateEntry":
                divLateEntry.Style.Add("display", "block");
                // Only the late-entry panel toggles the approve and reject buttons here: visible
                // for Forwarded and Pending, hidden for every other status.
                switch (Convert.ToString(Session["Status"]))
                {
                    case "Forwarded":
                    case "Pending":
                        lnkbtnReject.Visible = lnkbtnLateSave.Visible = true;
                        break;
                    default:
                        lnkbtnReject.Visible = lnkbtnLateSave.Visible = false;
                        break;
                }
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");

                break;
            case "LeaveSanction":
                divLeaveSanction.Style.Add("display", "block");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                divLateEntry.Style.Add("display", "none");
                break;
            case "LeaveSanctionBulk":
                divLateEntry.Style.Add("display", "none");
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "block");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");

                break;
            case "PermissionSanction":
                divLateEntry.Style.Add("display", "none");
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "block");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");

                break;
            case "PermissionSanctionBulk":
                divLateEntry.Style.Add("display", "none");
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "block");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");

                break;
            case "OndutySanction":
                divLateEntry.Style.Add("display", "none");
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "block");
                divOndutySanctionBulk.Style.Add("display", "none");

                break;
            case "OndutySanctionBulk":
                divLateEntry.Style.Add("display", "none");
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "block");

                break;
            case "clear":
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                divLateEntry.Style.Add("display", "none");
                break;
        }
    }
    #endregion
    #region GetFilter
    private void GetFilter()
    {
        // Refills the filter controls from the values btn_View_Click stored; the SelectedValue
        // assignments expect those values to exist among the list items, which is why the lists
        // are bound first.
        ddlStatus.SelectedValue = Convert.ToString(Session["Status"]);
        txtFromDate.Text = Convert.ToString(Session["SanFromDateFormat"]);
        txtToDate.Text = Convert.ToString(Session["SanTodateFormat"]);
        txtSwipeCard.Text = Convert.ToString(Session["SanSwipeCardNo"]);
        txt_EmpName.Text = Convert.ToString(Session["SanEmployeeName"]);
        txtEmployeeId.Text = Convert.ToString(Session["SanEmployeeCodeId"]);
        ddlEmpCatagory.SelectedValue = Convert.ToString(Session["SanEmpCategory"]);
        ddlEmpType.SelectedValue = Convert.ToString(Session["SanEmpType"]);
    }

    #endregion

    private void BindingEmployeeCategoryandType()
    {
        #region Bind Category
        // Fills the category list only when the query returns rows; each item then gets a title
        // attribute holding its text, so a long name shows as a tooltip. Exceptions are rethrown
        // to the caller.
        DataSet DsCategory = new DataSet();
        try
        {
            DsCategory = objEmployee.SelectCategoryDetailsEmployee("");

            if (DsCategory != null)
            {
                if (DsCategory.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = DsCategory;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                }
                DsCategory.Dispose();

                foreach (ListItem Item in ddlEmpCatagory.Items)
                {
                    Item.Attributes.Add("title", Item.Text);
                }
            }
        }
        catch (Exception ex)
        {
            #region Exception Logger
            throw ex;

            #endregion
        }
        #endregion
        #region Bind Type

        // Same steps for the employee type list.
        DataSet DsType = new DataSet();

        try
        {
            DsType = objEmployee.SelectTypeDetailsEmployee("");

            if (DsType != null)
            {
                if (DsType.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = DsType;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                }
                DsType.Dispose();

                foreach (ListItem Item in ddlEmpType.Items)
                {
                    Item.Attributes.Add("title", Item.Text);
                }
            }
        }
        catch (Exception ex)
        {
            #region Exception Logger
            throw ex;

            #endregion
        }
        #endregion

    }
    #region btn_View_Click
    /// <summary>
    /// Method to view the result
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Runs only when every validator, the date comparisons included, passed.
        if (Page.IsValid)
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            int intSelectedEmployeeLevelID = Convert.ToInt32(Session["parentLevelId"]);
            string scriptMessage = string.Empty;
            string Reason = string.Empty;
            string approval = string.Empty;
            // The raw selected status value is kept separately under LeaveSanctionStatus.
            Session["LeaveSanctionStatus"] = Convert.ToString(ddlStatus.SelectedValue); ;
            #region Alert Message
            scriptMessage = "";
            scriptMessage += "<script language='javascript'>";
            approval = "Approval";

            // A level must be chosen first; without one every panel is hidden and the user is
            // asked to select a company.
            if (Session["parentLevelId"] == null || Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                LoadDiv("clear");
                Message(rm.GetString("Alert_SelectCompany", ci));
            }
            else
            {
                // The company is resolved from the chosen level so its approval settings can be
                // checked.
                intCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));

                #region Leave Sanction
                // Everything the bind methods and GetFilter later read is written here, so a
                // rebind on any later postback repeats this exact query even if the controls have
                // since changed.
                Session["SanctionType"] = "";//List Pagename to check which div to display
                Session["LevelId"] = Convert.ToInt32(Session["parentLevelId"]);
                Session["Status"] = ddlStatus.SelectedValue.ToString();
                Session["SanFromDateFormat"] = txtFromDate.Text;
                Session["SanTodateFormat"] = txtToDate.Text;
                // The converted dates feed the queries; the raw texts only redisplay the filter in
                // GetFilter.
                Session["SanFromDate"] = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
                Session["SanTodate"] = objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text);
                Session["SanSwipeCardNo"] = txtSwipeCard.Text;
                // Single quotes are doubled, so a'b is stored as a''b, the form a quoted SQL
                // literal needs.
                Session["SanEmployeeName"] = txt_EmpName.Text.Trim().Replace("'", "''");
                Session["SanEmployeeCodeId"] = txtEmployeeId.Text.Trim().Replace("'", "''");
                Session["SanEmpCategory"] = ddlEmpCatagory.SelectedValue;
                Session["SanEmpType"] = ddlEmpType.SelectedValue;

                // For leave, companies whose settings say approval is not required, or that have
                // no settings, get an alert and nothing is bound. The status is matched on the
                // localized item text, which LoadStrings set from the same resources, to pick the
                // read-only or bulk grid.
                if (rbLeaveApplication.Checked)
                {
                    Reason = GetApprovalStatus(intCompanyId, approval);
                    if (Reason == "ApprovalNotRequired") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }
                    else if (Reason == "NotDefined") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }

                    if (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("ExportData_All", ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Approved",ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Reject",ci))
                    {
                        Session["SanctionType"] = "Leave";
                        // Clearing FilterExpression keeps a filter left on the grid from hiding
                        // rows of the new result.
                        gdLeaveSanctionView.FilterExpression="";
                        bindLeaveSanctionDetails("Unload");
                    }
                    else if (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Forwarded", ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Pending", ci))
                    {
                        Session["SanctionType"] = "LeaveBulk";
                        gdLeaveSanctionViewBulk.FilterExpression="";
                        bindLeaveSanctionDetailsForBulkApproval("Unload");
                    }
                }
                #endregion
                #region Permission Sanction
                else if (rbPermission.Checked)
                {
                    // Permission and on-duty use the same approval check; their bind methods
                    // choose the grid themselves, and both grid filters are cleared after binding.
                    approval = "Approval";
                    Reason = GetApprovalStatus(intCompanyId, approval);
                    if (Reason == "ApprovalNotRequired") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }
                    else if (Reason == "ApprovalRequired") { }
                    else if (Reason == "NotDefined") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }

                    BindPermissionSanction("Unload");
                    gdPermissionSanctionView.FilterExpression = "";
                    gdPermissionSanctionViewBulk.FilterExpression = "";
                }

                else if (rbOnduty.Checked)
                {
                    approval = "Approval";
                    Reason = GetApprovalStatus(intCompanyId, approval);
                    if (Reason == "ApprovalNotRequired") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }
                    else if (Reason == "ApprovalRequired") { }
                    else if (Reason == "NotDefined") { LoadDiv("clear"); Reason = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci); scriptMessage = scriptMessage + "alert('" + Reason + "');"; scriptMessage += "</script>"; Page.RegisterStartupScript("AlertManualApproval", scriptMessage); return; }

                    BindOndutySanctionDetails("Unload");
                    gdOndutySanctionView.FilterExpression = "";
                    gdOndutySanctionViewBulk.FilterExpression = "";
                }
                else if (rdbLateEntry.Checked)
                {
                    // For late entries a missing setting is treated like "not required", and both
                    // cases show the not-required message.
                    approval = "Approval";
                    Reason = GetApprovalStatus(intCompanyId, approval);
                    if (Reason == "ApprovalNotRequired" || Reason == "NotDefined")
                    { LoadDiv("clear"); 
                        Message(rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci)); 
                        return; }
                    BindExemptionRequest_LateEntry("Unload");
                }
                #endregion
            }
            #endregion

        }
    }
    #endregion
    /// <summary>
    /// Advances each leave application whose ID is in hdnSelectRow. For each one it loads the
    /// record, works out the next status, adjusts balances for plain leave, writes the sanction and
    /// conversation rows, resets the processed flag for the leave dates, mails and texts the people
    /// involved, and collects the codes whose notification failed. An exception from the data layer
    /// or the SMS block ends the whole batch, and records already processed stay updated.
    /// </summary>
    protected void btnSaveLeaveSanction_Click(object sender, EventArgs e)
    {
        string strMessage = string.Empty;
        #region SelectedValue
        // hdnSelectRow holds the comma-separated IDs the client collected from the checked rows.
        if ((hdnSelectRow.Value != string.Empty) && (hdnSelectRow.Value!=null))
        {
            chkBoxIDs = commaStringToArray(hdnSelectRow.Value);
            DataTable dtstatus = (DataTable)Session["LeaveChecked"];
            #region Loop
            for (int i = 0; i < chkBoxIDs.Length; i++)
            { 
                // A non-numeric element, such as the empty one a trailing comma leaves, throws
                // here.
                LeaveApplication_Id = Convert.ToInt32(chkBoxIDs[i]);

                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                // Refreshes dtSanctionView and fills ViewState from it, so the borrow checks and
                // the mail below see this record's values.
                SanctionViewDetails(LeaveApplication_Id);
                #region LeaveApplicationFields
                EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                Employee_Code_Id = Convert.ToString(dtSanctionView.Rows[0]["Employee_Code_Id"]);
                EmployeeEamilId = Convert.ToString(dtSanctionView.Rows[0]["EmailId"]);
                strReason = Convert.ToString(dtSanctionView.Rows[0]["Reason"]);
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);// "dd/MM/yyyy";
                strLeaveApplicationDate = Convert.ToString(dtSanctionView.Rows[0]["Leave_ApplicationDate"]);    
                // The stored dates go through the session date format and back, then
                // ToShortDateString renders them in the server culture; these strings feed the
                // borrow check, the processed-flag update and the SMS text.
                Leave_FromDate = objClassCommon.DateConvertion(gstrDateFormat, Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]));
                Leave_FromDate = System.DateTime.Parse(Leave_FromDate).ToShortDateString();
                Leave_ToDate = objClassCommon.DateConvertion(gstrDateFormat, Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]));
                Leave_ToDate = System.DateTime.Parse(Leave_ToDate).ToShortDateString();
                strNoOfDays = Convert.ToString(dtSanctionView.Rows[0]["NumberOfDays"]);
                ViewState["LevelName"] = Convert.ToString(dtSanctionView.Rows[0]["LevelName"]);
                Status = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
                string leaveType = Convert.ToString(dtSanctionView.Rows[0]["Type"]);
                // Converted with ToInt16, so a YearSettings_Id above 32767 throws.
                int YearSettings_Id = Convert.ToInt16(dtSanctionView.Rows[0]["YearSettings_Id"]);
                // Next status. With Session["ReportsBasedOn"] "True" a non-SuperAdmin user's role
                // on this application decides: reporting-to and sanction authority together, or
                // authority alone, approves; reporting-to alone forwards; neither keeps the stored
                // status.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                    {
                        ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    Status = "Approved";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                    Status = "Forwarded";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    Status = "Approved";
                    }
                    else
                    {
                        // Otherwise the status moves one step. Forwarded is tested first, so a
                        // Pending record becomes Forwarded and is not approved in the same pass;
                        // Approved and Rejected stay as they are.
                        if (Status == "Forwarded")
                            Status = "Approved";
                        if (Status == "Pending")
                            Status = "Forwarded";
                    }
                }
                else
                {
                    if (Status == "Forwarded")
                        Status = "Approved";
                    if (Status == "Pending")
                        Status = "Forwarded";
                }

                NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
                LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
                #endregion

                bool blnCheckCurrentYearLeave = true;
                int intCurrentYearLeaveCount = 0;
                try
                {
                    #region CurrentYearLeaveChecking
                    // Only the type "Leave" touches balances; other types go straight to the
                    // update.
                    if (leaveType == "Leave")
                    {
                        // A leave that is not borrowed and is being approved is deducted in mode
                        // "A".
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "False")
                        {
                            if (Status == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), YearSettings_Id);
                            }
                        }
                        // A borrowed leave changes balances only when this click moves it to
                        // Approved. Existing current-year applications in the same range, or any
                        // remaining current-year quota for the type, stop it with a message, and
                        // continue skips the update, mail and SMS for this ID only. Otherwise it
                        // is deducted in mode "AB".
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "True")
                        {
                            DataSet dsRemainingNoOfLeaves = new DataSet();
                            double NoOfLeaveRemainingCurrentyear = 0;

                            if (Convert.ToString(ViewState["StatusOnLoad"]) != Status)
                            {
                                if (Status == "Approved")
                                {
                                    intCurrentYearLeaveCount = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);

                                    if (intCurrentYearLeaveCount > 0)
                                    {
                                        blnCheckCurrentYearLeave = false;
                                        Message(rm.GetString("Msg_Alreadycurrentyearleaveapplicationsareavailabletoapprovereject", ci));
                                        continue;
                                    }
                                    else
                                    {
                                        dsRemainingNoOfLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                        // The first table is renamed so it can be read by name
                                        // below.
                                        dsRemainingNoOfLeaves.Tables[0].TableName = "Details";
                                        if (dsRemainingNoOfLeaves.Tables.Count > 0)
                                        {
                                            if (dsRemainingNoOfLeaves.Tables[0].Rows.Count > 0)
                                            {
                                                NoOfLeaveRemainingCurrentyear = Convert.ToDouble(dsRemainingNoOfLeaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                            }
                                        }
                                        if (NoOfLeaveRemainingCurrentyear > 0)
                                        {
                                            blnCheckCurrentYearLeave = false;
                                            Message(rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci));
                                            continue;
                                        }
                                        else
                                        {
                                            objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), YearSettings_Id);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    #endregion
                    #region UpdateLeaveSanction
                    // blnCheckCurrentYearLeave is cleared only right before a continue, so every
                    // record reaching this point is written, with remark "Ok".
                    if (blnCheckCurrentYearLeave)
                        objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));

                    // A conversation row records the user who changed the status, again with "Ok".
                    objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(Session["EmpAutoId"]), "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                    // Resets the processed-data flag to 0 for the employee across the leave range.
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);
                    #endregion
                    #region SendMail
                    // Both addresses are reset for each record, so one without addresses does not
                    // reuse the previous record's.
                    strEmailIdSanctionAuthority = string.Empty;
                    strEmailIdReportingTo = string.Empty;
                    // Only a non-null, non-empty first-row address is kept.
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                            if (Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                                strEmailIdSanctionAuthority = Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);

                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);//address of reporting to//
                    if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                        if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                            if (Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                                strEmailIdReportingTo = Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);

                    // The dates passed to the mail are the raw column values, not the reformatted
                    // strings above; the leave type comes from ViewState.
                    SendMailToApplicant(Convert.ToInt32(Session["LevelId"]), LeaveApplication_Id, EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeName, Status, "Ok", strLeaveApplicationDate, strNoOfDays, Convert.ToString(ViewState["LeaveType"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionFrom"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionTo"]), strReason);
                    #endregion
                    #region SMS

                    try
                    {
                        // SMS goes out only when page 244 is licensed, the template for the new
                        // status exists and is enabled, and gateway details exist.
                        int intchkLicensedPages = 0;
                        intchkLicensedPages = objClassCommon.CheckPageExistsInLicense(244); //To check the licensed pages 
                        if (intchkLicensedPages > 0)
                        {
                            DataSet dsSettings = new DataSet();
                            DataSet dsGateway = new DataSet();
                            bool blnToApplicant = false;
                            string strDestinationKey = string.Empty;
                            string strMessageKey = string.Empty;
                            string serverUrl = string.Empty;
                            string CompanyMobileNo = string.Empty;
                            string EmployeeCodeId = string.Empty;
                            string templateName = string.Empty;
                            bool blnAdditonalprocess = false;
                            string EmpName = string.Empty;

                            // One template per resulting status; a status outside these four
                            // leaves the name empty.
                            if (Status == "Pending")
                                templateName = "Leave Application - Apply";
                            else if (Status == "Forwarded")
                                templateName = "Leave Application - Forward";
                            else if (Status == "Approved")
                                templateName = "Leave Application - Approved";
                            else if (Status == "Rejected")
                                templateName = "Leave Application - Rejected";

                            dsSettings = objsms.GetTemplateStauts(templateName);
                            if (dsSettings.Tables.Count > 0)
                            {
                                if ((dsSettings.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["Status"])))
                                {
                                    dsGateway = objsms.SelectGatewayDetails();
                                    if (dsGateway.Tables.Count > 0)
                                    {
                                        if (dsGateway.Tables[0].Rows.Count > 0)
                                        {
                                            // An empty column holds DBNull rather than null, so
                                            // these checks pass and Convert.ToString gives an
                                            // empty string.
                                            if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                serverUrl = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                            if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                                strDestinationKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                            if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                                strMessageKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                            if (dsSettings.Tables[0].Rows[0]["ToEmployee"] != null)
                                                blnToApplicant = Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["ToEmployee"]);
                                            // The applicant's mobile, code and name are read only
                                            // when the template includes the employee; otherwise
                                            // EmployeeCodeId stays empty for the receiver query
                                            // and the logs.
                                            if (blnToApplicant)
                                            {
                                                if (dtSanctionView.Rows.Count > 0)
                                                {
                                                    if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                                        CompanyMobileNo = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                    if (dtSanctionView.Rows[0]["Employee_code_id"] != null)
                                                        EmployeeCodeId = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_id"]);
                                                    if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                                        EmpName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                                }
                                            }
                                            DataSet dsReceivers = new DataSet();
                                            // Only the text before the first '/' of the leave type
                                            // goes into the message, so "A/B" contributes "A".
                                            string[] strleaveName = Convert.ToString(ViewState["LeaveType"]).Split('/');

                                            // The result carries the composed message in its first
                                            // table and the receivers in its second.
                                            dsReceivers = objsms.GetReceiversDetails(templateName, EmployeeCodeId, EmployeeName, Leave_FromDate + " To " + Leave_ToDate, strleaveName[0], Convert.ToString(strNoOfDays));

                                            if (dsReceivers.Tables.Count > 0)
                                            {
                                                if (dsReceivers.Tables[1].Rows.Count > 0)
                                                {
                                                    // Each receiver with a mobile number is texted, and
                                                    // one whose SwipeCardNo equals the applicant's code
                                                    // counts as having reached the applicant. A receiver
                                                    // without a number, or an empty receiver list, is
                                                    // logged as a failed send.
                                                    foreach (DataRow dr in dsReceivers.Tables[1].Rows)
                                                    {
                                                        if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), EmployeeCodeId, templateName, Convert.ToString(dr["SwipeCardNo"]));
                                                            if (blnToApplicant)
                                                            {
                                                                if (Convert.ToString(dr["SwipeCardNo"]) == EmployeeCodeId)
                                                                {
                                                                    blnAdditonalprocess = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            objsms.InsertLogDetails(templateName, Convert.ToString(dr["SwipeCardNo"]), EmployeeCodeId, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    objsms.InsertLogDetails(templateName, "", EmployeeCodeId, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                }

                                                // The applicant is texted separately only if the
                                                // template includes them and the receiver loop did
                                                // not reach them; with no number on file the miss is
                                                // logged.
                                                if (blnToApplicant)
                                                {
                                                    if (CompanyMobileNo != string.Empty && !blnAdditonalprocess)
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, EmpName, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(CompanyMobileNo), EmployeeCodeId, templateName, Convert.ToString(EmployeeCodeId));
                                                    }
                                                    else if (CompanyMobileNo == string.Empty && !blnAdditonalprocess)
                                                    {
                                                        objsms.InsertLogDetails(templateName, Convert.ToString(EmployeeCodeId), EmployeeCodeId, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");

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

                    // With the mail and the last SMS both successful the success script is
                    // registered; its fixed key means only the first registration in a batch is
                    // kept.
                    if (checkEmail && blnCheckSMS)
                    {
                        strMessage = string.Empty;
                        strMessage += "<script language='javascript'>";

                        strMessage = strMessage + "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSaved", ci) + "');";
                        strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                        Session["SanctionSelected"] = "1";
                        strMessage += "</script>";
                        Page.RegisterStartupScript("AlertPAdd9975466", strMessage);
                    }
                    else
                    {
                        // Otherwise the employee code is appended once: "E1" then "E2" gives
                        // "E1,E2", and a later "E1" leaves it unchanged.
                        if (NotSendedEmployeeCodeId == "")
                        {
                            NotSendedEmployeeCodeId = Convert.ToString(Employee_Code_Id);
                        }
                        else
                        {
                            string[] words = NotSendedEmployeeCodeId.Split(',');
                            if (words.Length > 0)
                            {
                                int index = Array.IndexOf(words, Employee_Code_Id);
                                if (!(index > -1))
                                {
                                    NotSendedEmployeeCodeId = NotSendedEmployeeCodeId + "," + Convert.ToString(Employee_Code_Id);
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
            #endregion
            // After the loop the closing alert depends on the final flags: mail failed, SMS
            // failed, or both, each followed by the collected codes and the same reload. With both
            // flags true none of these runs and the success script from the loop stands.
            if (NotSendedEmployeeCodeId != null)
            {
                if (!checkEmail && blnCheckSMS)
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";

                    strMessage = strMessage + "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strMessage += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                }
                else if (checkEmail && !blnCheckSMS)
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";

                    strMessage = strMessage + "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutSMSisnotTriggered1_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strMessage += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                }
                else if (!checkEmail && !blnCheckSMS)
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";

                    strMessage = strMessage + "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutEmailSMSisNotSend_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strMessage += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                }
            }
            else
            {
                #region Message
                strMessage = string.Empty;
                strMessage += "<script language='javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
                strMessage += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", strMessage);
                #endregion
            }

            #region set
            // The stored checked-row table is cleared after every save.
            if(chkBoxIDs.Length==gdLeaveSanctionViewBulk.VisibleRowCount)
            {
                Session["LeaveChecked"]=null;
            }
            else
                Session["LeaveChecked"]=null;
                
            isClear = false;
            #endregion
        }
        else
        {
            strMessage = string.Empty;
            #region Message
            strMessage += "<script language='javascript'>";
            strMessage = strMessage + "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
            strMessage += "</script>";
            Page.RegisterStartupScript("AlertPAdd996266", strMessage);
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Advances each selected permission request with the same role rules, updates, notifications
    /// and closing alerts as the leave handler, without balance changes; ReportsBasedOn is not
    /// consulted here.
    /// </summary>
    protected void btnSavePermission_Click(object sender, EventArgs e)
    {
        string strMessage = string.Empty;
        #region selected values
        if (hdnSelectRow.Value != string.Empty)
        {

            DataTable dtstatus = (DataTable)Session["PermissionChecked"];

            // Uses LeaveEventData's splitter rather than the page's own commaStringToArray.
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < chkBoxIDs.Length; i++)
            {
                Permission_Id = Convert.ToInt32(chkBoxIDs[i]);
                dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                // An ID with no matching record is skipped without a message.
                if (dtSanctionView.Rows.Count > 0)
                {
                    // Each of these fields is assigned only when its column is not DBNull.
                    if (dtSanctionView.Rows[0]["EmailId"] != System.DBNull.Value)
                        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
                    if (dtSanctionView.Rows[0]["Employee_Id"] != System.DBNull.Value)
                        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                    if (dtSanctionView.Rows[0]["Employee_Code_Id"] != System.DBNull.Value)
                        Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                    if (dtSanctionView.Rows[0]["Employee_FirstName"] != System.DBNull.Value)
                        EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
                    if (dtSanctionView.Rows[0]["name"] != System.DBNull.Value)
                        strlevelName = dtSanctionView.Rows[0]["name"].ToString();

                    strReason = dtSanctionView.Rows[0]["Permission_Reason"].ToString();
                    gstrDateFormat = Session["MDateFormat"].ToString();
                    gstrTimeFormat = Session["MTimeFormat"].ToString(); 
                    string strOldStartTime = string.Empty;
                    string strOldEndTime = string.Empty;
                    // The stored time is split on spaces and only the first two parts, date and
                    // time, are used; fewer than two parts throws. The pieces are reformatted with
                    // the session date and time formats for display, mail and SMS.
                    string[] sTime1 = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
                    string stime1 = sTime1[0].ToString() + " " + sTime1[1].ToString();
                    lblPermissionFromTime = Convert.ToDateTime(sTime1[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(stime1).ToString(Session["MTimeFormat"].ToString());

                    string[] sTime2 = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
                    string stime2 = sTime2[0].ToString() + " " + sTime2[1].ToString();
                    lblPermissionToTime = Convert.ToDateTime(sTime2[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(stime2).ToString(Session["MTimeFormat"].ToString());
                    
                    
                    lblPermissionDate = Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(Session["MDateFormat"].ToString());
                    NewStatus = dtSanctionView.Rows[0]["Permission_Status"].ToString();
                    // The display strings are turned back into a parseable form in mode "B" so
                    // CalculateNumberOfHoursApplied can subtract them.
                    strOldStartTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionFromTime, "B");
                    strOldEndTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionToTime, "B");
                    string strnumberHours = string.Empty;
                    strnumberHours = CalculateNumberOfHoursApplied(strOldStartTime, strOldEndTime);

                    ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(Permission_Id);
                  

                    // A non-SuperAdmin user's role on this request decides, as for leave, and
                    // neither role keeps the stored status; SuperAdmin moves Pending to Forwarded
                    // and Forwarded to Approved.
                    if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                        {
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    NewStatus = "Approved";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                    NewStatus = "Forwarded";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    NewStatus = "Approved";
                            }
                        }
                    }
                    else
                    {
                        if (NewStatus == "Forwarded")
                            NewStatus = "Approved";
                        if (NewStatus == "Pending")
                            NewStatus = "Forwarded";
                    }




                    // The sanction row gets an empty remark while the conversation row gets "OK".
                    Remarks = "";

                    try
                    {



                        objPermissionEventData.UpdatePermissionApplicationConversation(Permission_Id, NewStatus, Convert.ToInt32(Session["EmpAutoId"]), "OK", Convert.ToInt32(Session["EmpAutoId"]));
                        objPermissionEventData.UpdatePermissionSanction(Permission_Id, NewStatus, Remarks, Convert.ToInt32(Session["EmpAutoId"]));

                        cls_Common objCommon = new cls_Common();
                        // The permission date is converted back to the data-layer format and the
                        // processed flag is reset for that single day.
                        string cselectedFromDate = objCommon.DateConvertion(gstrDateFormat, lblPermissionDate);

                        objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, cselectedFromDate, cselectedFromDate, 0);

                        #region MailId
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
                        dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);//address of reporting to//
                        // Declared locally, so this address goes to the mail call while the page
                        // field of the same name is untouched.
                        string strEmailIdReportingTo = string.Empty;
                        if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                        {
                            if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                                if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                                    strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                        }
                        // strReason goes in the Remarks slot, which fills the reason line of the
                        // mail.
                        SendMailToApplicantPermission(EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, NewStatus, strReason, Employee_Code_Id, strnumberHours,  strlevelName,EmployeeName);
                        #endregion
                        #region SMS

                        try
                        {
                            int intchkLicensedPages = 0;
                            intchkLicensedPages = objClassCommon.CheckPageExistsInLicense(244); //To check the licensed pages 
                            if (intchkLicensedPages > 0)
                            {

                                DataSet dsSettings = new DataSet();
                                DataSet dsGateway = new DataSet();
                                bool blnToApplicant = false;
                                string strDestinationKey = string.Empty;
                                string strMessageKey = string.Empty;
                                string serverUrl = string.Empty;
                                string CompanyMobileNo = string.Empty;
                                string templateName = string.Empty;
                                bool blnAdditonalprocess = false;

                                if (NewStatus == "Pending")
                                    templateName = "Permission Application - Apply";
                                else if (NewStatus == "Forwarded")
                                    templateName = "Permission Application - Forward";
                                else if (NewStatus == "Approved")
                                    templateName = "Permission Application - Approved";
                                else if (NewStatus == "Rejected")
                                    templateName = "Permission Application - Rejected";

                                dsSettings = objsms.GetTemplateStauts(templateName);
                                if (dsSettings.Tables.Count > 0)
                                {
                                    if ((dsSettings.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["Status"])))
                                    {
                                        dsGateway = objsms.SelectGatewayDetails();
                                        if (dsGateway.Tables.Count > 0)
                                        {
                                            if (dsGateway.Tables[0].Rows.Count > 0)
                                            {
                                                if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                    serverUrl = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                                if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                                    strDestinationKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                                if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                                    strMessageKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                                if (dsSettings.Tables[0].Rows[0]["ToEmployee"] != null)
                                                    blnToApplicant = Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["ToEmployee"]);

                                                // Unlike the leave handler, the applicant's mobile
                                                // and name are read whether or not the template
                                                // includes the employee.
                                                if (dtSanctionView.Rows.Count > 0)
                                                {
                                                    if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                                        CompanyMobileNo = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                    if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                                        EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                                }

                                                DataSet dsReceivers = new DataSet();
                                                // The SMS period is the formatted start and end
                                                // joined by " To ", and the hours value is the
                                                // figure computed above.
                                                dsReceivers = objsms.GetReceiversDetails(templateName, Employee_Code_Id, EmployeeName, lblPermissionFromTime + " To " + lblPermissionToTime, "", Convert.ToString(strnumberHours));

                                                if (dsReceivers.Tables.Count > 0)
                                                {
                                                    if (dsReceivers.Tables[1].Rows.Count > 0)
                                                    {

                                                        foreach (DataRow dr in dsReceivers.Tables[1].Rows)
                                                        {
                                                            if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                            {
                                                                blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), Employee_Code_Id, templateName, Convert.ToString(dr["SwipeCardNo"]));
                                                                if (blnToApplicant)
                                                                {
                                                                    if (Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                                    {
                                                                        blnAdditonalprocess = true;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                objsms.InsertLogDetails(templateName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                            }

                                                        }

                                                    }
                                                    else
                                                    {
                                                        objsms.InsertLogDetails(templateName, "", Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                    }

                                                    if (blnToApplicant)
                                                    {
                                                        if (CompanyMobileNo != string.Empty && !blnAdditonalprocess)
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, EmployeeName, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(CompanyMobileNo), Employee_Code_Id, templateName, Convert.ToString(Employee_Code_Id));
                                                        }
                                                        else if (CompanyMobileNo == string.Empty && !blnAdditonalprocess)
                                                        {
                                                            objsms.InsertLogDetails(templateName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");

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

                        // Checked after each request: success registers the success script once
                        // and empties hdnSelectRow; failure appends the employee code once.
                        if (checkEmail)
                        {
                            hdnSelectRow.Value = "";
                            strMessage = string.Empty;
                            strMessage += "<script language='javascript'>";
                            strMessage = strMessage + "alert('" + rm.GetString("Alert_PermissionApplicationsavedSanction", ci) + "');";
                            strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                            Session["SanctionSelected"] = "2";
                            strMessage += "</script>";
                            Page.RegisterStartupScript("AlertPsaved36774", strMessage);
                        }
                        else
                        {
                            if (NotSendedEmployeeCodeId == "")
                            {
                                NotSendedEmployeeCodeId = Employee_Code_Id;
                            }
                            else
                            {
                                string[] words = NotSendedEmployeeCodeId.Split(',');
                                if (words.Length > 0)
                                {
                                    int index = Array.IndexOf(words, Employee_Code_Id);
                                    if (!(index > -1))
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
            // Any collected code produces an alert listing them, followed by the same reload to
            // the permission tab.
            if (NotSendedEmployeeCodeId != "")
            {
                hdnSelectRow.Value = "";
                strMessage = string.Empty;
                strMessage += "<script language='javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent_BulkSanction", ci) + NotSendedEmployeeCodeId + "');";
                
                Session["SanctionSelected"] = "2";
                strMessage += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                strMessage += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", strMessage);
            }
        }
        else
        {
            #region Message
            strMessage = string.Empty;
            strMessage += "<script language='javascript'>";
            // Shown when no row was selected; nothing is written.
            strMessage = strMessage + "alert('" + rm.GetString("Alert_SelectAnyOneApplication", ci) + "');";
            strMessage += "</script>";
            Page.RegisterStartupScript("AlertPAdd3674", strMessage);
            #endregion
        }
        #endregion
    }


    #region Event
    /// <summary>
    /// Advances each selected on-duty entry: loads it, stores it where UpdatedManualTimeEntryStatus
    /// expects it, applies the role rules, writes the new status, and sends mail and SMS only when
    /// the status actually changed. A closing alert and reload follow only if at least one entry
    /// was written.
    /// </summary>
    protected void btnSaveOndutySanction_Click(object sender, EventArgs e)
    {
        // Local instance that hides the page field of the same name for the rest of this handler.
        cls_Common objClassCommon = new cls_Common();

        #region Approve and Reject Button
        DataTable dtstatus = new DataTable();

        DataSet Ds = new DataSet();
        if (hdnSelectRow.Value != "")
        {
            string newStatus="";
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int j = 0; j < chkBoxIDs.Length; j++)
            {
                // Stored in the page field that the update and mail helpers read.
                gintManualTimeEntryId = Convert.ToInt32(chkBoxIDs[j]);

                Ds = objManualEntryEventData.SelectODEntryById(gintManualTimeEntryId);
                dtstatus = Ds.Tables[0];
                string Remarks = string.Empty;
                // The ViewState key "Permission_Id" receives the on-duty entry ID.
                ViewState["Permission_Id"] = gintManualTimeEntryId;

                int Employee_Id=Convert.ToInt32(Ds.Tables[0].Rows[0]["Employee_Id"]);
                // newStatus keeps the stored status so a change can be detected after the rules
                // run.
                Status = newStatus=Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_Status"]);
                Remarks = Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_Reason"]);

                int intchkLicensedPages = 0;
                int iLevelID = 0;

                // Must be set before UpdatedManualTimeEntryStatus, which reads it and then clears
                // it.
                Session["dtSanctionView"] = dtstatus;
                // The reporting line is looked up by employee, not by entry.
                ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.GetReportingToSanctionAuthorityforID(Employee_Id);

                // Same rules as for leave: with ReportsBasedOn "True" a non-SuperAdmin user's role
                // decides, otherwise the status moves one step.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    Status = "Approved";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                    Status = "Forwarded";
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                    Status = "Approved";
                    }
                    else
                    {
                        if (Status == "Forwarded")
                            Status = "Approved";
                        if (Status == "Pending")
                            Status = "Forwarded";
                    }
                }
                else
                {
                    if (Status == "Forwarded")
                        Status = "Approved";
                    if (Status == "Pending")
                        Status = "Forwarded";
                }

                DataSet ds = new DataSet();

                // Supplies name, level name, applicant, authority and reporting-to addresses and
                // level ID; with no row these fields keep earlier values and iLevelID stays 0.
                ds = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));

                if (ds.Tables[0].Rows.Count > 0)
                {
                    strEmpFirstName = Convert.ToString(ds.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = Convert.ToString(ds.Tables[0].Rows[0]["Employee_LastName"]);
                    strEmployeeCodeId = Convert.ToString(ds.Tables[0].Rows[0]["Employee_Code_Id"]);
                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                    strlevelName = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]);
                    strEmployeeEmailId = Convert.ToString(ds.Tables[0].Rows[0]["EmailID"]);
                    strEmailIdSanctioningAuthority = Convert.ToString(ds.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                    strEmailIdReportingTo = Convert.ToString(ds.Tables[0].Rows[0]["ReportingToEmailID"]);
                    iLevelID = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"]);
                }

                // Writes the status through the session table stored above.
                UpdatedManualTimeEntryStatus(Status);
                // An unchanged status, such as for a user with neither role under ReportsBasedOn,
                // is still written but triggers no mail or SMS.
                if (newStatus != Status)
                {
                    // The reporting-to address goes in the ToMailId slot and the authority address
                    // in SanctionMailId.
                    SendMailOnduty(Convert.ToInt32(gintManualTimeEntryId), iLevelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_FromDate"]), Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_FromTime"]), Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_ToDate"]), Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_ToTime"]), Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_EntryDate"]), strEmployeeName, strEmployeeCodeId, Remarks, strlevelName, Status);

                    #region SMS
                    try
                    {
                        intchkLicensedPages = 0;
                        intchkLicensedPages = objClassCommon.CheckPageExistsInLicense(244); //To check the licensed pages 
                        if (intchkLicensedPages > 0)
                        {
                            DataSet dsSettings = new DataSet();
                            DataSet dsGateway = new DataSet();
                            bool blnToApplicant = false;
                            string strDestinationKey = string.Empty;
                            string strMessageKey = string.Empty;
                            string serverUrl = string.Empty;
                            string CompanyMobileNo = string.Empty;
                            string templateName = string.Empty;
                            bool blnAdditonalprocess = false;

                            if (Status == "Pending")
                                templateName = "OnDuty - Apply";
                            else if (Status == "Forwarded")
                                templateName = "OnDuty - Forward";
                            else if (Status == "Approved")
                                templateName = "OnDuty - Approved";
                            else if (Status == "Rejected")
                                templateName = "OnDuty - Rejected";

                            dsSettings = objsms.GetTemplateStauts(templateName);
                            if (dsSettings.Tables.Count > 0)
                            {
                                if ((dsSettings.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["Status"])))
                                {
                                    dsGateway = objsms.SelectGatewayDetails();
                                    if (dsGateway.Tables.Count > 0)
                                    {
                                        if (dsGateway.Tables[0].Rows.Count > 0)
                                        {
                                            if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                serverUrl = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                            if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                                strDestinationKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                            if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                                strMessageKey = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                            if (dsSettings.Tables[0].Rows[0]["ToEmployee"] != null)
                                                blnToApplicant = Convert.ToBoolean(dsSettings.Tables[0].Rows[0]["ToEmployee"]);

                                            // The applicant's mobile is read only when the
                                            // template includes the employee.
                                            if (blnToApplicant)
                                            {
                                                if (Ds.Tables[0].Rows.Count > 0)
                                                    if (Ds.Tables[0].Rows[0]["Mobile_Number"] != null)
                                                        CompanyMobileNo = Convert.ToString(Ds.Tables[0].Rows[0]["Mobile_Number"]);
                                            }
                                            if (Ds.Tables[0].Rows.Count > 0)
                                            {
                                                if (Ds.Tables[0].Rows[0]["Employee_Name"] != null)
                                                    EmployeeName = Convert.ToString(Ds.Tables[0].Rows[0]["Employee_Name"]);
                                            }

                                            DataSet dsReceivers = new DataSet();
                                            // The SMS period uses TimeFormatMail as SendMailOnduty
                                            // just set it; on the first entry, if that call failed
                                            // before setting it, the field is still empty and the
                                            // times appear in the general format.
                                            dsReceivers = objsms.GetReceiversDetails(templateName, strEmployeeCodeId, strEmpFirstName, Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_FromDate"]) + " " + Convert.ToDateTime(Ds.Tables[0].Rows[0]["Onduty_FromTime"]).ToString(TimeFormatMail) + " To " + Convert.ToString(Ds.Tables[0].Rows[0]["Onduty_ToDate"]) + " " + Convert.ToDateTime(Ds.Tables[0].Rows[0]["Onduty_ToTime"].ToString()).ToString(TimeFormatMail), "", Convert.ToString(""));

                                            if (dsReceivers.Tables.Count > 0)
                                            {
                                                if (dsReceivers.Tables[1].Rows.Count > 0)
                                                {

                                                    foreach (DataRow dr in dsReceivers.Tables[1].Rows)
                                                    {
                                                        if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), strEmployeeCodeId, templateName, Convert.ToString(dr["SwipeCardNo"]));
                                                            if (blnToApplicant)
                                                            {
                                                                if (Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                                {
                                                                    blnAdditonalprocess = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            objsms.InsertLogDetails(templateName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        }

                                                    }

                                                }
                                                else
                                                {
                                                    objsms.InsertLogDetails(templateName, "", Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                }
                                            }

                                            if (blnToApplicant)
                                            {
                                                if (CompanyMobileNo != string.Empty && !blnAdditonalprocess)
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(serverUrl, strDestinationKey, strMessageKey, EmployeeName, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(CompanyMobileNo), strEmployeeCodeId, templateName, Convert.ToString(strEmployeeCodeId));
                                                }
                                                else if (CompanyMobileNo == string.Empty && !blnAdditonalprocess)
                                                {
                                                    objsms.InsertLogDetails(templateName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");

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
                }
            }

            // InsertCount grows only inside UpdatedManualTimeEntryStatus, so zero written entries
            // means no alert and no reload.
            if (InsertCount > 0)
            {
                Session["dtSanctionView"] = null;
                string PromtMsg = "<script language=\"javascript\">";
                PromtMsg += "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";

                Session["SanctionSelected"] = "3";   
   
                PromtMsg += "</script>";
                Page.RegisterStartupScript("alert", PromtMsg);
            }
        }
       
        else
        {
            // Shown when no row was selected; nothing is written.
            ScriptManager.RegisterStartupScript(this, GetType(),
            "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
        }

        #endregion

    }
    #endregion

    /// <summary>
    /// For each data row of the classic grid the application date and duration are reformatted with
    /// Session["MDateFormat"], and the status text is localized.
    /// </summary>
    protected void gdLeaveSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblAppliDate = (Label)e.Row.Cells[1].FindControl("Label1");
            string stringGridAppliDate = Convert.ToDateTime(lblAppliDate.Text).ToString(Session["MDateFormat"].ToString());
            lblAppliDate.Text = stringGridAppliDate;
            e.Row.Cells[1].Controls.Add(lblAppliDate);
            Label lblDuration = (Label)e.Row.Cells[1].FindControl("Label3");
            // Splitting on the characters of " - " breaks at every space and hyphen, so "A - B"
            // gives "A", "", "", "B" and the end date is element 3; a date text containing a space
            // or hyphen shifts these positions.
            string[] strTemp = lblDuration.Text.Split(" - ".ToCharArray());
            string stringduration1 = Convert.ToDateTime(strTemp[0]).ToString(Session["MDateFormat"].ToString());
            string stringduration2 = Convert.ToDateTime(strTemp[3]).ToString(Session["MDateFormat"].ToString());
            lblDuration.Text = stringduration1 + " - " + stringduration2;
            e.Row.Cells[2].Controls.Add(lblDuration);


            // The status is translated from its English value; any other text is left as is.
            Label lblStatus = (Label)e.Row.Cells[1].FindControl("Label1");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }
    /// <summary>
    /// Paging rebinds from the table kept in Session["DataLeaveSanction"].
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdLeaveSanctionView.PageIndex = e.NewPageIndex;
        gdLeaveSanctionView.DataSource = Session["DataLeaveSanction"];
        gdLeaveSanctionView.DataBind();
    }

    /// <summary>
    /// Sorts that table through a DataView with an expression such as "Status Asc".
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dataView = new DataView();
        dt = (DataTable)Session["DataLeaveSanction"];
        dataView.Table = dt;
        dataView.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionView.DataSource = dataView;
        gdLeaveSanctionView.DataBind();
    }
    /// <summary>
    /// The sort column goes into ViewState and the direction toggles in Session: empty or "Desc"
    /// becomes "Asc", "Asc" becomes "Desc". The bulk leave grid toggles the same session key.
    /// </summary>
    protected void gdLeaveSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {

        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrderLeaveSanction"]) == string.Empty)
            Session["SortOrderLeaveSanction"] = "Asc";
        else if (Convert.ToString(Session["SortOrderLeaveSanction"]) == "Asc")
            Session["SortOrderLeaveSanction"] = "Desc";
        else
            Session["SortOrderLeaveSanction"] = "Asc";

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderLeaveSanction"]));

    }

    /// <summary>
    /// Reapplies the stored sort after a page change so the new page keeps the same order.
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                string stringSortExpression = Convert.ToString(ViewState["SortExpression"]);
                string stringSortDirection = Convert.ToString(Session["SortOrderLeaveSanction"]);
                SortGrid(stringSortExpression, stringSortDirection);
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    /// <summary>
    /// For each data row the resource manager and culture are rebuilt from the session and
    /// LoadStrings runs again; the application date and duration labels are then reformatted and
    /// placed in cells 2 and 3.
    /// </summary>
    protected void gdLeaveSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
            Label lblAppliDate = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            string stringGridAppliDate = Convert.ToDateTime(lblAppliDate.Text).ToString(Session["MDateFormat"].ToString());
            lblAppliDate.Text = stringGridAppliDate;
            e.Row.Cells[2].Controls.Add(lblAppliDate);
            Label lblDuration = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label3");
            string[] strTemp = lblDuration.Text.Split(" - ".ToCharArray());
            string stringduration1 = Convert.ToDateTime(strTemp[0]).ToString(Session["MDateFormat"].ToString());
            string stringduration2 = Convert.ToDateTime(strTemp[3]).ToString(Session["MDateFormat"].ToString());
            lblDuration.Text = stringduration1 + " - " + stringduration2;
            e.Row.Cells[3].Controls.Add(lblDuration);


            Label lblStatus = (Label)e.Row.Cells[1].FindControl("Label1");

            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }

    }

    /// <summary>
    /// Sorts the bulk table kept in Session["DataLeaveSanctionBulk"] and rebinds the bulk grid.
    /// </summary>
    public void SortGridBulk(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dataView = new DataView();
        dt = (DataTable)Session["DataLeaveSanctionBulk"];
        dataView.Table = dt;
        dataView.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionViewBulk.DataSource = dataView;
        gdLeaveSanctionViewBulk.DataBind();
    }


    /// <summary>
    /// Reapplies the stored sort after a page change of the bulk grid.
    /// </summary>
    protected void gdLeaveSanctionViewBulk_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                
                    string stringSortExpression = Convert.ToString(ViewState["SortExpression"]);
                    string stringSortDirection = Convert.ToString(Session["SortOrderLeaveSanction"]);
                    SortGridBulk(stringSortExpression, stringSortDirection);
               
                
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    /// <summary>
    /// Same reformatting as the classic leave grid; the status label here is Label2.
    /// </summary>
    protected void gdLeaveSanctionViewBulk_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblAppliDate = (Label)e.Row.Cells[1].FindControl("Label1");
            string stringGridAppliDate = Convert.ToDateTime(lblAppliDate.Text).ToString(Convert.ToString(Session["MDateFormat"]));
            lblAppliDate.Text = stringGridAppliDate;
            Label lblDuration = (Label)e.Row.Cells[1].FindControl("Label3");
            string[] strTemp = lblDuration.Text.Split(" - ".ToCharArray());
            string stringduration1 = Convert.ToDateTime(strTemp[0]).ToString(Convert.ToString(Session["MDateFormat"]));
            string stringduration2 = Convert.ToDateTime(strTemp[3]).ToString(Convert.ToString(Session["MDateFormat"]));
            lblDuration.Text = stringduration1 + " - " + stringduration2;


            Label lblStatus = (Label)e.Row.Cells[1].FindControl("Label2");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }
    /// <summary>
    /// Toggles the same SortOrderLeaveSanction key as the read-only grid, so sorting either grid
    /// flips the direction for both.
    /// </summary>
    protected void gdLeaveSanctionViewBulk_Sorting(object sender, GridViewSortEventArgs e)
    {

        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrderLeaveSanction"]) == string.Empty)
            Session["SortOrderLeaveSanction"] = "Asc";
        else if (Convert.ToString(Session["SortOrderLeaveSanction"]) == "Asc")
            Session["SortOrderLeaveSanction"] = "Desc";
        else
            Session["SortOrderLeaveSanction"] = "Asc";

        SortGridBulk(e.SortExpression, Convert.ToString(Session["SortOrderLeaveSanction"]));

    }

    /// <summary>
    /// Writes the formatted application date and duration as plain text into cells 3 and 4,
    /// matching the captions LoadStrings sets, reading the duration from the row's Duration field
    /// with the same split as the read-only grid.
    /// </summary>
    protected void gdLeaveSanctionViewBulk_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblAppliDate = (Label)gdLeaveSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            string stringGridAppliDate = Convert.ToDateTime(lblAppliDate.Text).ToString(Convert.ToString(Session["MDateFormat"]));
            e.Row.Cells[3].Text = stringGridAppliDate;
            string duration =Convert.ToString(e.GetValue("Duration"));
            string[] strTemp = duration.Split(" - ".ToCharArray());
            string stringduration1 = Convert.ToDateTime(strTemp[0]).ToString(Convert.ToString(Session["MDateFormat"]));
            string stringduration2 = Convert.ToDateTime(strTemp[3]).ToString(Convert.ToString(Session["MDateFormat"]));
            duration = stringduration1 + " - " + stringduration2;
            e.Row.Cells[4].Text = duration;


            // The status template label is localized from its English value.
            Label lblStatus = (Label)gdLeaveSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "Label2");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }



    /// <summary>
    /// Sorts the table kept in Session["DataPermissionSanction"] and rebinds the read-only
    /// permission grid.
    /// </summary>
    public void SortGridPermission(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dataView = new DataView();
        dt = (DataTable)Session["DataPermissionSanction"];
        dataView.Table = dt;
        dataView.Sort = SortColumn + " " + SortOrder;
        gdPermissionSanctionView.DataSource = dataView;
        gdPermissionSanctionView.DataBind();
    }
    protected void gdPermissionSanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdPermissionSanctionView.PageIndex = e.NewPageIndex;
        gdPermissionSanctionView.DataSource = Session["DataPermissionSanction"];
        gdPermissionSanctionView.DataBind();
    }
    /// <summary>
    /// Both permission grids toggle the shared session key SortOrder, apart from the leave grids'
    /// key.
    /// </summary>
    protected void gdPermissionSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {

        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrder"]) == string.Empty)
            Session["SortOrder"] = "Asc";
        else if (Convert.ToString(Session["SortOrder"]) == "Asc")
            Session["SortOrder"] = "Desc";
        else
            Session["SortOrder"] = "Asc";

        SortGridPermission(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }
    /// <summary>
    /// Cell 3 shows the start as date and time in the session formats and the end through
    /// ToShortTimeString in the current culture, joined by " To ".
    /// </summary>
    protected void gdPermissionSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            string permisAppliedDate=Convert.ToString(e.GetValue("Permission_AppliedDate"));

            string permisFromtime = Convert.ToString(e.GetValue("Permission_FromTime"));
            string permisToTime = Convert.ToString(e.GetValue("Permission_ToTime"));

            string formattedtotime = DateTime.Parse(permisToTime).ToShortTimeString();
            string formattedfromtime = DateTime.Parse(permisFromtime).ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(permisFromtime).ToString(Session["MTimeFormat"].ToString());

            e.Row.Cells[3].Text = formattedfromtime + " To " + formattedtotime;


            Label lblStatus = (Label)gdPermissionSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }
    /// <summary>
    /// Classic-grid version: the duration label gets the same start-to-end text with three spaces
    /// between start date and time, and the applied date is reformatted.
    /// </summary>
    protected void gdPermissionSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDuration = (Label)e.Row.FindControl("lbl_Duration");
            Label lblPermissionAppliedDate = (Label)e.Row.FindControl("PermissionAppliedDate");
            Label lblFromTime = (Label)e.Row.FindControl("Lbl_FromTime");
            Label lblEndTime = (Label)e.Row.FindControl("Lbl_EndTime");

            string endtime = DateTime.Parse(lblEndTime.Text).ToShortTimeString();
            string fromtime = DateTime.Parse(lblFromTime.Text).ToString(Session["MDateFormat"].ToString()) + "&nbsp;&nbsp;&nbsp;" + DateTime.Parse(lblFromTime.Text).ToString(Session["MTimeFormat"].ToString());
            lblDuration.Text = fromtime + " To " + endtime;


            string stringdtFromDate = Convert.ToDateTime(lblPermissionAppliedDate.Text).ToString(Session["MDateFormat"].ToString());
            lblPermissionAppliedDate.Text = stringdtFromDate;
            e.Row.Cells[2].Controls.Add(lblPermissionAppliedDate);

            Label lblStatus = (Label)e.Row.FindControl("lblPermissionStatus");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }

    protected void gdPermissionSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                
                string stringSortExpression = Convert.ToString(ViewState["SortExpression"]);
                string stringSortDirection = Convert.ToString(Session["SortOrder"]);
                SortGridPermission(stringSortExpression, stringSortDirection);
                
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }

    /// <summary>
    /// Reads its table from ViewState["DataPermissionSanctionBulk"], not Session.
    /// </summary>
    public void SortGridPermissionBulk(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dataView = new DataView();
        dt = (DataTable)ViewState["DataPermissionSanctionBulk"];
        dataView.Table = dt;
        dataView.Sort = SortColumn + " " + SortOrder;
        gdPermissionSanctionViewBulk.DataSource = dataView;
        gdPermissionSanctionViewBulk.DataBind();
    }
    protected void gdPermissionSanctionViewBulk_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                
                string stringSortExpression = Convert.ToString(ViewState["SortExpression"]);
                string stringSortDirection = Convert.ToString(Session["SortOrder"]);
                SortGridPermissionBulk(stringSortExpression, stringSortDirection);
                
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    protected void gdPermissionSanctionViewBulk_Sorting(object sender, GridViewSortEventArgs e)
    {

        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrder"]) == string.Empty)
            Session["SortOrder"] = "Asc";
        else if (Convert.ToString(Session["SortOrder"]) == "Asc")
            Session["SortOrder"] = "Desc";
        else
            Session["SortOrder"] = "Asc";

        SortGridPermissionBulk(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }

    /// <summary>
    /// Writes into cell 4; here both ends use Session["MTimeFormat"]. A null start or end throws at
    /// ToString.
    /// </summary>
    protected void gdPermissionSanctionViewBulk_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
           
           
            string permisAppliedDate=Convert.ToString(e.GetValue("Permission_AppliedDate"));

            string permisFromtime = ((object)e.GetValue("Permission_FromTime")).ToString();
            string permisToTime =((object)e.GetValue("Permission_ToTime")).ToString();
            
            string formattedtotime = DateTime.Parse(permisToTime).ToString(Session["MTimeFormat"].ToString());
            string formattedfromtime = DateTime.Parse(permisFromtime).ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(permisFromtime).ToString(Session["MTimeFormat"].ToString());

            e.Row.Cells[4].Text = formattedfromtime + " To " + formattedtotime;

            Label lblStatus = (Label)gdPermissionSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblStatus.Text == "Approved")
                lblStatus.Text = rm.GetString("btn_Approved", ci);
            else if (lblStatus.Text == "Forwarded")
                lblStatus.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblStatus.Text == "Pending")
                lblStatus.Text = rm.GetString("btn_Pending", ci);
            else if (lblStatus.Text == "Rejected")
                lblStatus.Text = rm.GetString("btn_Reject", ci);
        }
    }
    #region Approve Late Entry
    /// <summary>
    /// Loads late-entry exemption requests for the stored filter and binds grdLateEntry; the
    /// constant arguments go to the report query unchanged. Session["GradeLevel"] must be set or
    /// ToString throws. An empty result hides all panels without an alert, whatever isLoad says.
    /// </summary>
    public void BindExemptionRequest_LateEntry(string isLoad)
    {
        string strMessage = string.Empty;
        string strReason = string.Empty;


        DataSet dsException = new DataSet();

        dsException = objgetReports.SelectLateInstanceReport(Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["LevelId"]),
            Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanEmployeeName"]), 0,
            Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]),
                        Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(),
                        Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToInt16(Session["parentLevelId"]),
                        Convert.ToInt32(0), "Both", Convert.ToInt32(Session["EmpAutoId"]), 1, "", 0, Convert.ToString(Session["Status"]));

        if (dsException.Tables.Count > 0)
        {
            if (dsException.Tables[0].Rows.Count > 0)
            {
                grdLateEntry.DataSource = dsException;
                grdLateEntry.DataBind();
                Session["SanctionType"] = "LateEntry";
                LoadDiv("LateEntry");
                // The selection column shows only for Forwarded and Pending, the statuses the
                // approve and reject buttons act on.
                if (Convert.ToString(Session["Status"]) != "Forwarded" && Convert.ToString(Session["Status"]) != "Pending")
                    grdLateEntry.Columns[0].Visible = false;
                else
                    grdLateEntry.Columns[0].Visible = true;

            }
            else
            {
                grdLateEntry.DataSource = null;
                grdLateEntry.DataBind();
                LoadDiv("clear");
            }
        }
        else
        {
            LoadDiv("clear");

        }


    }

    /// <summary>
    /// Advances each selected exemption request with the same role rules as leave, writes it with
    /// remark "Ok", resets the processed flag for its day and mails the result. The closing alert
    /// reflects only the mail result of the last request that produced a mail body.
    /// </summary>
    protected void lnkbtnLateSave_Click(object sender, EventArgs e)
    {
        try
        {
            
            if (hdnSelectRow.Value != "")
            {
                bool mailresult = false;
                DataSet ds = new DataSet();
                int Late_Process_Rec_ID =0;
                string NewStatus="";
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Late_Process_Rec_ID = Convert.ToInt32(chkBoxIDs[i]);
                    // The last handled ID is also kept in ViewState.
                    ViewState["Late_Process_Rec_ID"] = Late_Process_Rec_ID;
                    ds = objgetReports.GetExemptionRequestUsingID(Late_Process_Rec_ID);
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            int Employee_Id = Convert.ToInt32(ds.Tables[0].Rows[0]["Employee_Id"]);
                            // Status starts as the stored value and is then changed by the role
                            // rules; NewStatus keeps the stored value.
                            Status = NewStatus= Convert.ToString(ds.Tables[0].Rows[0]["Status"]);
                            

                            strReason = Convert.ToString(ds.Tables[0].Rows[0]["Reason"]);



                            int iLevelID = 0;
                            ((System.Web.UI.Page)this).Session["dtSanctionView_LateEntry"] = ds;

                            // A non-SuperAdmin user under ReportsBasedOn "True" is judged by role;
                            // everyone else goes through getStatus, which moves Pending to
                            // Forwarded and Forwarded to Approved.
                            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                            {
                                if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                                {
                                    ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.GetReportingToSanctionAuthorityforID(Employee_Id);
                                    if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                                        if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                                            if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                                Status = "Approved";
                                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                                Status = "Forwarded";
                                            else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                                Status = "Approved";
                                }
                                else getStatus();
                            }

                            else getStatus();



                            DataSet ds_User = new DataSet();

                            // Supplies names, level, and the three addresses; with no row they
                            // keep earlier values.
                            ds_User = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));

                            if (ds_User.Tables[0].Rows.Count > 0)
                            {
                                strEmpFirstName = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(ds_User.Tables[0].Rows[0]["levelName"]);
                                strEmployeeEmailId = Convert.ToString(ds_User.Tables[0].Rows[0]["EmailID"]);
                                strEmailIdSanctioningAuthority = Convert.ToString(ds_User.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                strEmailIdReportingTo = Convert.ToString(ds_User.Tables[0].Rows[0]["ReportingToEmailID"]);
                                iLevelID = Convert.ToInt32(ds_User.Tables[0].Rows[0]["LevelID"]);
                            }

                            

                            objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(Late_Process_Rec_ID), Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));

                            // Proc_Date is passed as both start and end, so only that day's flag
                            // is reset.
                            objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), 0);
                            string body=PrepareMailBody(strEmployeeCodeId, strEmployeeName, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(ds.Tables[0].Rows[0]["InTime"]), Convert.ToString(ds.Tables[0].Rows[0]["LateIn"]), strReason,"Ok");
                            // An empty body means no template was found, so no mail is sent and
                            // mailresult keeps its previous value.
                            if (body != "")
                            {
                                // A Forwarded request goes to the sanction authority with the
                                // applicant copied; every other status goes to the applicant with
                                // the reporting-to person copied, since both outer branches of the
                                // nested conditionals give the same pair.
                                mailresult = SendMail(Status == "Forwarded" ? strEmailIdSanctioningAuthority : (Status == "Approved" || Status == "Rejected") ? strEmployeeEmailId : strEmployeeEmailId, 
                                    Status == "Forwarded" ? strEmployeeEmailId : (Status == "Approved" || Status =="Rejected")? strEmailIdReportingTo :strEmailIdReportingTo, body, 
                                    strEmployeeCodeId, strEmployeeName, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Status);
                            }
                                               
                           

                            InsertCount++;
                        }
                    }
                }
                // The success texts are fixed English; MessageWithReplace also gets the reload
                // URL, and SanctionSelected "4" reopens the late-entry tab.
                if (InsertCount > 0 && mailresult)
                {

                    MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
                else if (InsertCount > 0 && !mailresult)
                {
                    MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
               
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(),
            "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
            }
        }
        catch (Exception ex)
        { throw ex; }

      
    }

    /// <summary>
    /// Moves the page field Status one step: Forwarded to Approved, Pending to Forwarded, anything
    /// else unchanged.
    /// </summary>
    private void getStatus()
    {
        switch (Status)
        {
            case "Forwarded": Status = "Approved"; break;  
            case "Pending": Status = "Forwarded"; break;
        }
    }

    /// <summary>
    /// Sends one exemption mail and returns true only when cls_Common.SendMail returns without
    /// throwing; an empty or malformed toMail throws in the MailAddress constructor and returns
    /// false.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date, string status)
    {
        MailMessage msg = new MailMessage();
        try
        {
            
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
                msg.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
            else
                msg.From = new MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));

            msg.To.Add(new MailAddress(toMail));
            msg.Subject = "Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName + " - " + status;

            msg.Body = mailbody;
            // The copy is skipped when it equals the sender's address text or is empty.
            if (Convert.ToString(msg.From) != ccmail)
                if (ccmail != string.Empty)
                    msg.CC.Add(new MailAddress(ccmail));
            objClassCommon.SendMail(msg);

            return true;
        }
        catch
        {
            return false;
        }


    }

    /// <summary>
    /// Fills the "ExemptionRequest" template: the ID, name, reason and remarks labels come from
    /// resources, while the date, in-time and late-by labels are fixed English. With no template
    /// the result is empty, which both callers take as "send nothing".
    /// </summary>
    private string PrepareMailBody(string Employee_Code_Id, string EmployeeName, string ApplicationDate, string intime, string lateby, string strReason,string remarks)
    {
        String strmailbody = "";
        DataTable tblEmailScript = new DataTable();
        // A local data object hides the page field of the same name.
        LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
        tblEmailScript = objLeaveApplicationEventData.GetEmailScripts("ExemptionRequest");

        if (tblEmailScript.Rows.Count > 0)
        {
            strmailbody = Convert.ToString(tblEmailScript.Rows[0]["ScriptText"]);
            strmailbody = strmailbody.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            strmailbody = strmailbody.Replace("<<employeeid>>", Employee_Code_Id);
            strmailbody = strmailbody.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            strmailbody = strmailbody.Replace("<<employeename>>", EmployeeName);
            strmailbody = strmailbody.Replace("<<lblapplicationdate>>", "Date");
            strmailbody = strmailbody.Replace("<<applicationdate>>", ApplicationDate);
            strmailbody = strmailbody.Replace("<<lblintime>>", "In Time");
            strmailbody = strmailbody.Replace("<<intime>>", intime);
            strmailbody = strmailbody.Replace("<<lbllateby>>", "Late By");
            strmailbody = strmailbody.Replace("<<lateby>>", lateby);
            strmailbody = strmailbody.Replace("<<reason>>", strReason);
            strmailbody = strmailbody.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            strmailbody = strmailbody.Replace("<<lblremarks>>", rm.GetString("email_Remarks", ci));
            strmailbody = strmailbody.Replace("<<remarks>>", remarks);
        }
        return strmailbody;
    }

    /// <summary>
    /// Rejects each selected exemption request whatever the user's role: the update remark is "Ok"
    /// while the mail's remarks read "Rejected", and the mail goes to the applicant with the
    /// reporting-to person copied. As in the approve handler, the closing alert reflects only the
    /// last mail result.
    /// </summary>
    protected void lnkbtnReject_Click(object sender, EventArgs e)
    {
        try
        {
            if (hdnSelectRow.Value != "")
            {
                bool mailresult = false;
                DataSet ds = new DataSet();
                int Late_Process_Rec_ID = 0;
                string NewStatus = "";
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Late_Process_Rec_ID = Convert.ToInt32(chkBoxIDs[i]);
                    ViewState["Late_Process_Rec_ID"] = Late_Process_Rec_ID;
                    ds = objgetReports.GetExemptionRequestUsingID(Late_Process_Rec_ID);
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            int Employee_Id = Convert.ToInt32(ds.Tables[0].Rows[0]["Employee_Id"]);
                            Status = NewStatus = Convert.ToString(ds.Tables[0].Rows[0]["Status"]);


                            strReason = Convert.ToString(ds.Tables[0].Rows[0]["Reason"]);



                            int iLevelID = 0;
                            ((System.Web.UI.Page)this).Session["dtSanctionView_LateEntry"] = ds;


                            // Overrides whatever the stored status was, so Forwarded and Pending
                            // requests alike end as Rejected.
                            Status = "Rejected";


                            DataSet ds_User = new DataSet();

                            ds_User = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));

                            if (ds_User.Tables[0].Rows.Count > 0)
                            {
                                strEmpFirstName = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(ds_User.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(ds_User.Tables[0].Rows[0]["levelName"]);
                                strEmployeeEmailId = Convert.ToString(ds_User.Tables[0].Rows[0]["EmailID"]);
                                strEmailIdSanctioningAuthority = Convert.ToString(ds_User.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                strEmailIdReportingTo = Convert.ToString(ds_User.Tables[0].Rows[0]["ReportingToEmailID"]);
                                iLevelID = Convert.ToInt32(ds_User.Tables[0].Rows[0]["LevelID"]);
                            }



                            objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(Late_Process_Rec_ID), Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));

                            objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), 0);
                            string body = PrepareMailBody(strEmployeeCodeId, strEmployeeName, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(ds.Tables[0].Rows[0]["InTime"]), Convert.ToString(ds.Tables[0].Rows[0]["LateIn"]), strReason,"Rejected");
                            if (body != "")
                            {
                                mailresult = SendMail(Status == "Forwarded" ? strEmailIdSanctioningAuthority : (Status == "Approved" || Status == "Rejected") ? strEmployeeEmailId : strEmployeeEmailId,
                                    Status == "Forwarded" ? strEmployeeEmailId : (Status == "Approved" || Status == "Rejected") ? strEmailIdReportingTo : strEmailIdReportingTo, body,
                                    strEmployeeCodeId, strEmployeeName, Convert.ToString(ds.Tables[0].Rows[0]["Proc_Date"]), Status);
                            }



                            InsertCount++;
                        }
                    }
                }
                // Same closing alerts and reload as lnkbtnLateSave_Click, reopening the late-entry
                // tab.
                if (InsertCount > 0 && mailresult)
                {

                    MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
                else if (InsertCount > 0 && !mailresult)
                {
                    MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }

            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(),
            "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
            }
        }
        catch (Exception ex)
        { throw ex; }


    }
    #endregion


}
