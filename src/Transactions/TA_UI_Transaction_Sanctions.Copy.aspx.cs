/*
 * Runs the approvals screen where a user reviews leave, permission, on-duty and late-entry
 * exemption requests and acts on them. The View button stores the filter in Session, checks the
 * company's approval settings and calls the bind method for the chosen type. That method fills a
 * read-only or a bulk grid and records Session["SanctionType"], so Page_Load rebinds the same grid
 * on every later postback. Save and reject handlers walk the comma-separated IDs in hdnSelectRow,
 * step each record's status, write it back, clear its processed-data flag and send email and SMS.
 * They then set Session["SanctionSelected"] and reload, so the first load restores the filter.
 */
using System;
using System.IO;
using System.Web.Security;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DevExpress.Web;
using System.Net.Mail;
using System.Net.Mime;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using Base;
using Cryptographys;

public partial class Transactions_TA_UI_Transaction_Sanctions : BasePage
{
    //------------ Page level declarations ---------------//

    //------------ Local Objecrs ---------------//
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights with the rows that grant view rights on this page. An empty first table
    /// sends the user away before any grid is bound.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Serves much more than leave. The permission, on-duty and late-entry paths also use it to
    /// fetch email templates, look up reporting and sanction authorities, read employee details and
    /// reset processed-data flags.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Result of the last single-view leave query. It is bound to gdLeaveSanctionView only when it
    /// has at least one row.
    /// </summary>
    DataTable dtLeaveTransactionView;
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();

    /// <summary>
    /// Holds the record being handled in the current pass of a save loop and is overwritten for
    /// every selected ID. The SMS blocks read mobile numbers and names from it after the mail step.
    /// SendMailOnduty reloads it for the same on-duty ID when the status becomes Approved.
    /// </summary>
    DataTable dtSanctionView;
    GetReports objgetReports = new GetReports();

    LeaveEventData objLeave = new LeaveEventData();

    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// SMS helper used by every save handler. It checks whether a workflow template is on, reads
    /// gateway settings, resolves receivers, sends messages and logs failures.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    DataTable dtLeaveTransactionViewBulk;
    /// <summary>
    /// Starts as an empty table and is replaced by each permission query. BindPermissionSanction
    /// binds it to the single grid or the bulk grid depending on the status filter.
    /// </summary>
    DataTable dtPermissionSanctionView = new DataTable();
    DataTable dtManualEntrySanctionView;
    EmployeeEventData objEmployee = new EmployeeEventData();
    DataSet dsEmployeeGroup;
    /// <summary>
    /// Used only when an on-duty request becomes Approved. It supplies the extra CC addresses for
    /// the employee's level and designation under the "OD" key.
    /// </summary>
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();

    PermissionEventData objPermissionEventData = new PermissionEventData();
    DataSet ds_ReportingToSanctionAuthorityList;
    DataSet ds_EmailIdOfSanctionAuthority;
    DataSet dsEmailIdOfReportingTo;

    /// <summary>
    /// Created here but not filled anywhere in this class. Late-entry rows are bound from a local
    /// data set in BindExemptionRequest_LateEntry instead.
    /// </summary>
    DataTable dtLateEntry = new DataTable();
    DataSet dsRecordsCount = new DataSet();
    
    //-------------- Local Variables ---------------//
    long gintManualTimeEntryId = 0;
    long gintUserId = 0;
    /// <summary>
    /// Filled from hdnSelectRow by the permission, on-duty and late-entry handlers. Each element is
    /// one record ID that is parsed with Convert.ToInt32 inside the loop.
    /// </summary>
    string[] chkBoxIDs;

    /// <summary>
    /// Date pattern from Session["MDateFormat"]. It is used to turn typed or displayed dates into
    /// the form the data layer accepts, and is reloaded at the start of most handlers.
    /// </summary>
    string gstrDateFormat;
    string strFromDateTime;
    string strToDateTime;
    /// <summary>
    /// Set only inside SendMailOnduty from Session["ITimeFormat"]. The on-duty SMS text built
    /// afterwards reuses it, so the mail step must run before the SMS step within each record.
    /// </summary>
    string TimeFormatMail = string.Empty;
    /// <summary>
    /// Resource manager for the active language. It is rebuilt in Page_Load on every request and
    /// again in the DevExpress row handlers, and every GetString call in the page goes through it.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Culture passed to most GetString calls. It is the thread's current culture at request time,
    /// not a culture chosen from the language setting.
    /// </summary>
    CultureInfo ci;
    string source_Language = string.Empty;
    /// <summary>
    /// Scratch value shared by CurrentMonthStartDate and NextMonthEndDate. Each call overwrites it,
    /// so its value is only meaningful right after one of them returns.
    /// </summary>
    DateTime CurrentDate;
    int intCompanyId;
    /// <summary>
    /// Comma-joined employee code IDs whose notifications did not all go out. It starts empty and
    /// is built while the save loops run. A code is appended only if it is not already in the list,
    /// so a repeated code is never added twice.
    /// </summary>
    string NotSendedEmployeeCodeId = "";
    string levelName;
    string startDate;
    string endDate;
    string LevelId;
    /// <summary>
    /// Working status of the current record in the leave and late-entry flows. getStatus reads and
    /// rewrites this field in place, so it must be loaded from the record before getStatus is
    /// called.
    /// </summary>
    string Status;
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    string strlevelName;
    string gstrTimeFormat;
    string strOnDutyApplicationDate;
    string Fromdatettime;
    string Todatettime;
    string NewStatus;
    string Employee_Code_Id;
    string LastName;
    /// <summary>
    /// Formatted permission date. btnSavePermission_Click sets it for each record, and
    /// SendMailToApplicantPermission reads it for the subject and body, so it has to be set before
    /// that call.
    /// </summary>
    string lblPermissionDate;
    /// <summary>
    /// Permission start as date plus time in the session's date and time patterns. It feeds the
    /// mail body, the SMS period text and the hours calculation.
    /// </summary>
    string lblPermissionFromTime;
    string lblPermissionToTime;
    string strSwipeCardNo;
    string strEmployeeName;
    string strEmployeeCodeId;
    string Remarks;
    string strEmailIdSanctionAuthority;
    string EmpCategory;
    string EmpType;
    string strEmailIdReportingTo;


    string strEmpFirstName;
    string strEmpLastName;
    string EmployeeName;
    string EmployeeEamilId;
    string strEmployeeEmailId;
    string strEmailIdSanctioningAuthority;
    string strLeaveApplicationDate;
    string strNoOfDays;
    string Leave_FromDate;
    string Leave_ToDate;
    string strReason;
    int month;
    int year;
    int date;
    int TotalDays;
    int intCount = 0;
    /// <summary>
    /// ID of the permission currently being sanctioned. SendMailToApplicantPermission reads it from
    /// this field for the approval link and for the email-trigger row it writes when sending fails.
    /// </summary>
    int Permission_Id;
    int vmonthValue;
    /// <summary>
    /// Reset by UpdatedManualTimeEntryStatus and never set to true in this class.
    /// </summary>
    bool Isprocessedrecord = false;
    /// <summary>
    /// Set true in UpdatedManualTimeEntryStatus when the session table holds at least one row.
    /// </summary>
    bool CheckGrid = false;
    /// <summary>
    /// Count of records written in this request. UpdatedManualTimeEntryStatus and the late-entry
    /// loops increment it, and a value above zero is what makes those handlers show their success
    /// message. A new page object is created for each request, so it starts at zero on each
    /// postback.
    /// </summary>
    int InsertCount = 0;   
    bool statusProcess = false;
    int LeaveApplication_Id;
    bool checkRecordExists;
    int Employee_Id;
    int LeaveTypeId;
    double NumberOfDays;
    bool blnCheckEmail;
    /// <summary>
    /// Starts true and is overwritten by every SMS send, so after a loop it holds the result of the
    /// last send attempted. Records whose template or gateway is missing leave it unchanged.
    /// </summary>
    bool blnCheckSMS = true;
    bool isClear = false;
    /// <summary>
    /// Starts true and is set false by a failed leave or permission mail. Nothing sets it back to
    /// true during the request, so after one failure every later record in the same loop is treated
    /// as not notified.
    /// </summary>
    bool checkEmail = true;

    #region Event Handlers

    /// <summary>
    /// Request entry point. The order matters: the base load and the rights check run first, then
    /// the resource manager and captions are set up, then default filters are filled on first load,
    /// and finally the grid named by Session["SanctionType"] is rebound on postbacks.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Runs the BasePage load first, so anything it prepares for the page is in place before
        // this page reads Session or binds controls.
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            //-------------------check pages for access rights---------------------------------
            base.CheckPages(0);
            // Uses the same page number 248 that UserRights checks against the user group.
            objClassCommon.menu("Approvals", "248");
            // Passes the input date pattern to client script through the hidden field. It is set
            // only on first load and kept in view state after that.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        }
        //--------To Get Language equivalent Strings for Labels and Messages

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Builds the resource manager from the language name kept in Session and the
        // App_GlobalResources assembly. This must happen before LoadStrings and before any bind or
        // mail method, because all of them call rm.GetString.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Points the breadcrumb at the site-map provider named in Session, so each user group can
        // see its own menu tree.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Captions are set on every request, postbacks included, because later code compares
        // ddlStatus item text with these localized strings.
        LoadStrings(ci);
        // One chained assignment gives all seven DevExpress grids the same stylesheet path from
        // Session["GridCSS"].
        grdLateEntry.Styles.CssFilePath = gdOndutySanctionViewBulk.Styles.CssFilePath = gdOndutySanctionView.Styles.CssFilePath = gdPermissionSanctionViewBulk.Styles.CssFilePath = gdPermissionSanctionView.Styles.CssFilePath = gdLeaveSanctionViewBulk.Styles.CssFilePath = gdLeaveSanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

        // Builds one startup script that hands localized alert texts to client functions defined
        // in the page's script files. The texts are placed inside single-quoted JavaScript
        // literals.
        string strJavaSctipt = "";
        strJavaSctipt += "<script language='javascript'>";
        strJavaSctipt += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strJavaSctipt += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_SelectStatus", ci) + "');";
        strJavaSctipt += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        // These lookups pass no culture, so ResourceManager resolves them with the thread's UI
        // culture, while the lines above pass ci.
        strJavaSctipt += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_SelectItemsToDelete") + "','" + rm.GetString("Alert_ConfirmDeletePermanent") + "','" + rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";

        strJavaSctipt += "</script>";
        // Registered under a fixed key, so the block is written once per response even if this
        // code path were reached again.
        Page.RegisterStartupScript("SetAlertMessages", strJavaSctipt);
        // Runs on every request, not only on first load, so a user whose rights are withdrawn is
        // redirected on the next postback.
        UserRights();
        if (!Page.IsPostBack)
        {
            // Default From date. For example, on 15 March CurrentMonthStartDate yields 1 February,
            // which is then formatted with the session date pattern.
            txtFromDate.Text = Convert.ToDateTime(CurrentMonthStartDate().ToString()).ToString(Session["MDateFormat"].ToString());
            // Default To date is the last day of the next month, for example 30 April when today
            // is 15 March.
            txtToDate.Text = Convert.ToDateTime(NextMonthEndDate()).ToString(Session["MDateFormat"].ToString());
            // The category and type lists must be filled before GetFilter runs below. Setting
            // SelectedValue on a filled list to a value that is not in it throws.
            BindingEmployeeCategoryandType();

            Session["SanctionType"] = null; //Remenber to empty this Session after Approve or Reject

            // A save handler sets "1" for leave, "2" for permission, "3" for on-duty or "4" for
            // late entry just before reloading the page. This branch restores that radio button
            // and the stored filter.
            if (Session["SanctionSelected"] != null && Session["SanctionSelected"] != "")
            {
                switch (Convert.ToString(Session["SanctionSelected"]))
                {
                    case "1":
                        rbLeaveApplication.Checked = true;
                        break;
                    case "2":
                        rbPermission.Checked = true;
                        break;
                    case "3":
                        rbOnduty.Checked = true;
                        break;
                    case "4":
                        rdbLateEntry.Checked = true;
                        break;                                            
                }
                GetFilter();
                // Cleared after use, so opening the page fresh later starts with default filters
                // rather than the last saved selection.
                Session["SanctionSelected"] = "";
                // The reload after a save adds a Type query value. When it is absent, all result
                // panels are hidden.
                if (Request.QueryString["Type"] == null)
                    LoadDiv("clear");
            }
            else
            {
                LoadDiv("clear");
            }
        }
        // Grids are not rebuilt from view state, so every postback after a View reloads the rows
        // for the stored type. The "Load" argument suppresses the no-record alert during these
        // silent reloads.
        if (IsPostBack && Session["SanctionType"] != null)
        {
            switch (Convert.ToString(Session["SanctionType"]))
            {
                case "Leave":
                    bindLeaveSanctionDetails("Load");
                    LoadDiv("LeaveSanction");
                    break;
                case "LeaveBulk":
                    bindLeaveSanctionDetailsForBulkApproval("Load");
                    LoadDiv("LeaveSanctionBulk");
                    break;
                case "Permission":
                    BindPermissionSanction("Load");
                    LoadDiv("PermissionSanction");
                    break;
                case "PermissionBulk":
                    // Both permission keys call the same binder, which chooses its own grid from
                    // Session["Status"] and sets SanctionType again.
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
                case "LateEntry":
                    BindExemptionRequest_LateEntry("Load");
                    LoadDiv("LateEntry");
                    break;
            }
        }
    }

    /// <summary>
    /// Reads every filter value from Session, where btn_View_Click stored them, rather than from
    /// the controls. SuperAdmin users and users with special rights get the unrestricted query.
    /// "Unload" comes from the View button and shows an alert when nothing matches; "Load" comes
    /// from postback rebinds and stays quiet.
    /// </summary>
    public void bindLeaveSanctionDetails(string isLoad)
    {
        string message = string.Empty;
        string strJavaSctipt = string.Empty;

        if ((string)Session["UserGroupName"] == "SuperAdmin" || ((string)Session["HasSpecialRights"]) == "True")
        {
            // The unrestricted query takes the dates as strings, while the user query below
            // converts them with Convert.ToDateTime, so the stored dates must be parseable in the
            // server culture.
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        else
        {
            dtLeaveTransactionView = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToDateTime(Session["SanFromDate"]), Convert.ToDateTime(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        // Rows switch the page to the single leave panel. With no rows every panel is hidden, so
        // an old grid from an earlier search does not stay visible.
        if (dtLeaveTransactionView.Rows.Count > 0)
        {
            gdLeaveSanctionView.DataSource = dtLeaveTransactionView;
            gdLeaveSanctionView.DataBind();
            LoadDiv("LeaveSanction");
        }
        else
        {
            if (isLoad == "Unload")
            {
                Message(rm.GetString("Alert_Thereisnorecord", ci));
            }
            LoadDiv("clear");
        }
    }

    /// <summary>
    /// Bulk leave view, chosen by btn_View_Click when the status filter is Forwarded or Pending.
    /// Its rows are the ones the approve handler acts on through hdnSelectRow.
    /// </summary>
    public void bindLeaveSanctionDetailsForBulkApproval(string isLoad)
    {
        string message = string.Empty;
        string strJavaSctipt = string.Empty;

        if ((string)Session["UserGroupName"] == "SuperAdmin" || ((string)Session["HasSpecialRights"]) == "True")
        {
            // Passes Session["LevelId"] both as the level string and as the Int16 level argument,
            // where the single-view query passes parentLevelId for the second.
            dtLeaveTransactionViewBulk = objLeaveApplicationEventData.GetLeaveSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["LevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        else
        {
            dtLeaveTransactionViewBulk = objLeaveApplicationEventData.GetLeaveSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToDateTime(Session["SanFromDate"]), Convert.ToDateTime(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["LevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        if (dtLeaveTransactionViewBulk.Rows.Count > 0)
        {
            gdLeaveSanctionViewBulk.DataSource = dtLeaveTransactionViewBulk;
            gdLeaveSanctionViewBulk.DataBind();
            LoadDiv("LeaveSanctionBulk");
        }
        else
        {
            if (isLoad == "Unload")
            {
                Message(rm.GetString("Alert_Thereisnorecord", ci));
            }
            LoadDiv("clear");
        }
    }

    /// <summary>
    /// Splits on commas and copies each part into a new array of the same length. For example,
    /// "12,15" becomes {"12","15"}, and "12," becomes {"12",""}. An empty input gives one empty
    /// element, which Convert.ToInt32 rejects, so callers check hdnSelectRow for empty first.
    /// </summary>
    private string[] commaStringToArray(string strComma)//To get array values as separate string values from single string
    {
        string[] wordsToProcess;
        string[] words;
        wordsToProcess = strComma.Split(new char[] { ',' });
        words = new string[wordsToProcess.Length];

        for (int i = 0; i < wordsToProcess.Length; i++)
        {
            words[i] = Convert.ToString(wordsToProcess[i]);
        }

        return words;
    }

    /// <summary>
    /// Copies employee code, stored status and borrow flag from whatever dtSanctionView already
    /// holds. It needs that table loaded with at least one row.
    /// </summary>
    private void SanctionViewDetails()
    {
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);
    }

    /// <summary>
    /// Loads the leave application by ID into dtSanctionView and keeps the values the approval flow
    /// needs later in view state. Employee_code_Id feeds the mail subject, StatusOnLoad and
    /// StatusBorrow drive the borrow checks, and LeaveType is used for mail and SMS text.
    /// </summary>
    private void SanctionViewDetails(int LeaveApplication_Id)
    {
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
        ViewState["Employee_code_Id"] = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_Id"]);
        ViewState["StatusOnLoad"] = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
        ViewState["StatusBorrow"] = Convert.ToString(dtSanctionView.Rows[0]["IsBorrow"]);
        ViewState["LeaveType"] = Convert.ToString(dtSanctionView.Rows[0]["LeaveType"]);
    }

    /// <summary>
    /// Builds the leave sanction email from the database template, fills its tokens, applies SMTP
    /// settings from appSettings and sends it directly. Any exception, including a missing template
    /// row or a bad address, ends in the catch, which sets checkEmail false instead of rethrowing.
    /// The caller therefore sees a failure only through that flag.
    /// </summary>
    private void SendMailToApplicant(int LevelID, int LeaveApplication_Id, string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string EmployeeName, string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string FromDate, string Todate, string FromSession, string ToSession, string Reason)
    {

        MailMessage m = new MailMessage();
        SmtpClient sclient = new SmtpClient();
        ContentType ct1 = new ContentType("text/html");
        AlternateView av1 = null;
        string strMailbody;


        DataTable dtApplicantDetails = new DataTable();
        string strAlert = string.Empty;

        try
        {
            // Localizes the leave type for the mail, and the first matching branch wins. For
            // example, "LOP Leave" matches the LOP branch, so only "LOP" is replaced and "Leave"
            // keeps its English text.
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
            //To Replace Token
            string strMailCodeText = "Leave Application Sanction By Reporting to Person";
            // Rows[0] assumes the template exists. A missing template throws here, and the catch
            // turns that into checkEmail false.
            dtApplicantDetails = objLeaveApplicationEventData.GetEmailScripts(strMailCodeText);
            strMailbody = Convert.ToString(dtApplicantDetails.Rows[0]["ScriptText"]);
            string EmployeeCodeId = Convert.ToString(ViewState["Employee_code_Id"]);

            // The sender is the logged-in user's email when Session has one, otherwise the FromId
            // appSetting.
            if (Session["LoginEmailId"] != null && Convert.ToString(Session["LoginEmailId"]) != string.Empty)
            {
                m.From = new MailAddress(Convert.ToString(Session["LoginEmailId"]));
                m.From.ToString();
            }
            else
            {
                m.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                m.From.ToString();               
            }

            // Routing when the user has an email: a Forwarded request goes to the sanction
            // authority with the applicant in CC, and any other status goes to the applicant with
            // the reporting-to person in CC. Empty addresses are skipped, because MailAddress
            // throws on an empty string.
            if (Session["LoginEmailId"] != null && Convert.ToString(Session["LoginEmailId"]) != string.Empty)
            {
                if (Status == "Forwarded")
                {
                    if (strEmailIdSanctionAuthority != string.Empty)
                        m.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                    if (EmployeeEamilId != string.Empty)
                        m.CC.Add(new MailAddress(EmployeeEamilId));
                }
                else
                {
                    if (EmployeeEamilId != string.Empty)
                        m.To.Add(new MailAddress(EmployeeEamilId));
                    if (strEmailIdReportingTo != string.Empty)
                        m.CC.Add(new MailAddress(strEmailIdReportingTo));
                }
            }
            else
            {
                // Without a login email only non-forwarded mail gets a recipient. A Forwarded mail
                // then has none, SmtpClient.Send throws, and the catch records the failure.
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                        m.To.Add(new MailAddress(EmployeeEamilId));
                }                
            }


            // Example subject: the localized "your leave application for" text, then " -
            // 01/05/2024 | E102 - Ravi | Approved", built from the raw from-date, code, name and
            // status.
            m.Subject = rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + FromDate + " | " + EmployeeCodeId + " - " + EmployeeName + " | " + Status;
            // Each token pair in the template is filled with a localized label and a value. Tokens
            // missing from the template are left alone, because Replace with no match returns the
            // string unchanged.
            m.Body = strMailbody.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            m.Body = m.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            m.Body = m.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            m.Body = m.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            m.Body = m.Body.Replace("<<EmployeeName>>", EmployeeName);
            m.Body = m.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            m.Body = m.Body.Replace("<<ApplicationDate>>", LeaveApplicationDate);
            m.Body = m.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            m.Body = m.Body.Replace("<<LeaveType>>", strLeaveType);
            m.Body = m.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            m.Body = m.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            m.Body = m.Body.Replace("<<FromDate>>", FromDate);
            m.Body = m.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            m.Body = m.Body.Replace("<<ToDate>>", Todate);
            m.Body = m.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            m.Body = m.Body.Replace("<<FromSession>>", FromSession);
            // The session label tokens reuse the From and To date captions.
            m.Body = m.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            m.Body = m.Body.Replace("<<ToSession>>", ToSession);
            m.Body = m.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            m.Body = m.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            m.Body = m.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            m.Body = m.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            m.Body = m.Body.Replace("<<Status>>", Status);
            m.Body = m.Body.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            m.Body = m.Body.Replace("<<reason>>", Reason);
            m.Body = m.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            m.Body = m.Body.Replace("<<Remarks>>", Remarks);

            // Only a Forwarded mail keeps the approval link, which points to HostServerURL with
            // the application ID, level, status and ApprovalType=Leave in the query. For other
            // statuses the exact anchor markup is removed. If the template's markup differs by any
            // character, the link text stays in the mail.
            if (Status == "Forwarded")
            m.Body = m.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?LeaveApplication_Id=" + Convert.ToString(LeaveApplication_Id) + "&LevelId=" + LevelID + "&Status=" + Status + "&ApprovalType=Leave");
            else
            {
                string m_data = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                m.Body = m.Body.Replace(m_data, string.Empty);
            }
            // Adds an HTML alternate view of the finished body so mail clients render the template
            // markup.
            av1 = AlternateView.CreateAlternateViewFromString(m.Body, ct1);
            m.AlternateViews.Add(av1);

            sclient.Host = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSMTPHost = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strPort = ConfigurationManager.AppSettings.Get("SMTPPort");
            string strSslEnable = ConfigurationManager.AppSettings.Get("SSLEnable");
            string strMailAuth = ConfigurationManager.AppSettings.Get("MailAuthentication");
            string strMailAuthUserName = ConfigurationManager.AppSettings.Get("MailAuthenticateUser");
            string strMailAuthPassword = ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");

            // The stored password is decrypted only when MailAuthentication is "1". In every other
            // mode it is left as read and not used.
            if (strMailAuth == "1")
            {
                strMailAuthPassword = Cryptography.Decrypt(strMailAuthPassword, "MAIL_PASSWORD_KEY_PLACEHOLDER");
            }
            // Convert.ToInt32 throws on a non-numeric SMTPPort, and a missing key gives 0, which
            // SmtpClient.Port rejects. Both cases end in the outer catch.
            sclient.Port = Convert.ToInt32(strPort);
            if (strSslEnable == "1")
            {
                sclient.EnableSsl = true;
            }
            else
            {
                sclient.EnableSsl = false;
            }
            // "0" sends with the process's default credentials. Any other value turns them off,
            // and only "1" then supplies explicit ones below.
            if (strMailAuth == "0")
            {
                sclient.UseDefaultCredentials = true;
            }
            else
            {
                sclient.UseDefaultCredentials = false;

            }
            // The same user, password and host-as-domain credential is registered under five
            // schemes, and the NTLM entry is read back and assigned. The client therefore always
            // uses that single NetworkCredential. A failure here only clears checkEmail, and the
            // send below is still attempted.
            if (strMailAuth == "1")
            {
                NetworkCredential networkCred = new NetworkCredential(strMailAuthUserName, strMailAuthPassword, strSMTPHost);
                CredentialCache cc = new CredentialCache();
                try
                {
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Basic", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "NTLM", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Digest", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Kerberos", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Negotiate", networkCred);
                    sclient.Credentials = (NetworkCredential)cc.GetCredential(strSMTPHost, Convert.ToInt32(strPort), "NTLM");
                }
                catch (Exception ex)
                {
                    checkEmail = false;
                }
            }
            // Sends synchronously over the network, so a slow SMTP server delays this save request
            // record by record.
            sclient.DeliveryMethod = SmtpDeliveryMethod.Network;
            sclient.Send(m);
        }
        catch
        {
            checkEmail = false;
        }
    }

    /// <summary>
    /// Unlike the leave binders, this method chooses the grid and sets Session["SanctionType"]
    /// itself from Session["Status"]. All, Approved and Rejected go to the read-only grid;
    /// Forwarded and Pending go to the bulk grid. With rows and any other status value, nothing is
    /// bound and the panels keep their current state.
    /// </summary>
    public void BindPermissionSanction(string isload)
    {
        string Alert = string.Empty;
        string strJavaSctipt = string.Empty;

        if ((string)Session["UserGroupName"] == "SuperAdmin" || ((string)Session["HasSpecialRights"]) == "True")
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        else
        {
            dtPermissionSanctionView = objPermissionEventData.GetPermissionSanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]));
        }
        if (dtPermissionSanctionView.Rows.Count > 0)
        {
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
            // The no-record alert is only for a View click. It is registered under a shared key,
            // so only one such alert reaches the browser per response.
            if (isload == "Unload")
            {
                strJavaSctipt += "<script language='javascript'>";
                Alert = rm.GetString("Alert_Thereisnorecord", ci);
                strJavaSctipt += "alert('" + Alert + "');";

                strJavaSctipt += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
            }
            LoadDiv("clear");
        }
    }

    /// <summary>
    /// Parses both values, subtracts them and drops everything after the last colon of the TimeSpan
    /// text. For example, 09:00 to 11:30 gives "02:30:00", which becomes "02:30". A span over a day
    /// gives "1.02:30", and an end before the start gives "-01:00". Unparseable input throws
    /// FormatException to the caller.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan Difference = new TimeSpan();
        DateTime startTimeValue = DateTime.Parse(startTime);
        Difference = DateTime.Parse(EndTime).Subtract(startTimeValue);
        string difference1 = Difference.ToString();
        int a = difference1.LastIndexOf(':');
        string Colmodify = difference1.Remove(a);
        return (Colmodify);
    }

    /// <summary>
    /// Builds the permission sanction mail from its template and hands it to cls_Common.SendMail.
    /// On any exception it stores the message through InsertLeaveApplicationDetailsInEmailTrigger
    /// with the "PermissionSanction" tag and clears checkEmail. The subject reads the fields
    /// lblPermissionDate, Employee_Code_Id and EmployeeName, so the caller must set them for the
    /// current record first.
    /// </summary>
    private void SendMailToApplicantPermission(string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName, string employeename)
    {
        MailMessage m = new MailMessage();
        string strMailbody;

        DataTable dtApplicantDetails = new DataTable();
        string strFromMailId = string.Empty;

        try
        {
            string strMailCodeText = "Permission Application Sanction By Reporting to Person";
            dtApplicantDetails = objLeaveApplicationEventData.GetEmailScripts(strMailCodeText);
            // Rows[0] assumes the template exists. If it does not, the catch still writes a
            // trigger row, with whatever body the message has at that point.
            strMailbody = dtApplicantDetails.Rows[0]["ScriptText"].ToString();

            if (Session["LoginEmailId"] != null && Convert.ToString(Session["LoginEmailId"]) != string.Empty)
            {
                m.From = new MailAddress(Session["LoginEmailId"].ToString());
                strFromMailId = Convert.ToString(Session["LoginEmailId"]);
            }
            else
            {
                m.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                strFromMailId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }

            // A Forwarded permission always goes to the sanction authority with the applicant in
            // CC, whether or not the user has a login email.
            if (Status == "Forwarded")
            {
                if (strEmailIdSanctionAuthority != string.Empty)
                    m.To.Add(new MailAddress(strEmailIdSanctionAuthority));

                if (EmployeeEamilId != string.Empty)
                    m.CC.Add(new MailAddress(EmployeeEamilId));
            }

            // For other statuses with a login email, if reporting-to and sanction authority
            // differ, the sender's role decides. As sanction authority, the mail goes to the
            // applicant with reporting-to in CC. As reporting-to, it goes to the applicant alone.
            // When both roles share one address, the applicant alone receives it.
            if (Session["LoginEmailId"] != null && Session["LoginEmailId"].ToString() != string.Empty)
            {
                if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                {
                    if (Status != "Forwarded")
                    {
                        if (Session["LoginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != string.Empty)
                                m.To.Add(new MailAddress(EmployeeEamilId));
                            if (strEmailIdReportingTo != string.Empty)
                                m.CC.Add(new MailAddress(strEmailIdReportingTo));
                        }
                        if (Session["LoginEmailId"].ToString() == strEmailIdReportingTo)
                            if (EmployeeEamilId != string.Empty)
                                m.To.Add(new MailAddress(EmployeeEamilId));
                    }

                }
                else
                {
                    if (Status != "Forwarded")
                    {
                        if (EmployeeEamilId != string.Empty)
                            m.To.Add(new MailAddress(EmployeeEamilId));
                    }
                }
            }
            else
            {
                // Without a login email only the applicant is addressed, and only for statuses
                // other than Forwarded.
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                        m.To.Add(new MailAddress(EmployeeEamilId));
                }
            }

            // Keeps the English status for the link logic, while Status itself is replaced by its
            // localized caption for the subject and body.
            string strLinkStatus = Status;
            if (Status == "Approved")
                Status = rm.GetString("btn_Approved", ci);
            else if (Status == "Forwarded")
                Status = rm.GetString("btn_Forwarded", ci);
            else if (Status == "Pending")
                Status = rm.GetString("btn_Pending", ci);
            else if (Status == "Rejected")
                Status = rm.GetString("btn_Reject", ci);

            m.Subject = rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + levelName + " - " + Status;

            m.Body = strMailbody.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            m.Body = m.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            m.Body = m.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            m.Body = m.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            m.Body = m.Body.Replace("<<EmployeeName>>", employeename);
            m.Body = m.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            m.Body = m.Body.Replace("<<PermissionDate>>", lblPermissionDate);
            m.Body = m.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            m.Body = m.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            m.Body = m.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            m.Body = m.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            m.Body = m.Body.Replace("<<FromTime>>", lblPermissionFromTime);
            m.Body = m.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            m.Body = m.Body.Replace("<<ToTime>>", lblPermissionToTime);
            m.Body = m.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            m.Body = m.Body.Replace("<<Status>>", Status);
            m.Body = m.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            // The value passed as Remarks fills the Reason token (the caller passes the permission
            // reason here), and the Remarks token always gets the fixed text "Ok".
            m.Body = m.Body.Replace("<<Reason>>", Remarks);
            m.Body = m.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            m.Body = m.Body.Replace("<<Remarks>>", "Ok");
            // Forwarded and Pending mails keep an approval link carrying the permission ID, the
            // session level and the raw status. For other statuses the anchor is removed. This
            // permission template's anchor markup differs from the leave and on-duty patterns.
            if (strLinkStatus == "Forwarded" || strLinkStatus == "Pending")
                m.Body = m.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToString(Permission_Id) + "&LevelId=" + Session["LevelId"] + "&Status=" + strLinkStatus + "&ApprovalType=Permission");
            else
            {
                string m_data = "<a href=<<LinkData>>><font face=\"Arial\" size=\"2\">Click here for approval</font>";
                m.Body = m.Body.Replace(m_data, string.Empty);
            }
            objClassCommon.SendMail(m);
        }
        catch
        {
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(Permission_Id, strFromMailId, EmployeeEamilId, strEmailIdReportingTo, rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate + " | " + Status, m.Body.ToString(),"","PermissionSanction");
            checkEmail = false;
        }

    }

    /// <summary>
    /// Same shape as BindPermissionSanction, but for on-duty entries. These queries take code,
    /// name, category and type before the date strings, in a different order from the leave and
    /// permission queries.
    /// </summary>
    public void BindOndutySanctionDetails(string isLoad)
    {
        string Alert = string.Empty;
        string strJavaSctipt = string.Empty;
        if ((string)Session["UserGroupName"] == "SuperAdmin" || ((string)Session["HasSpecialRights"]) == "True")
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutyEntrySanctionForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        }
        else
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutySanctionForUser(Convert.ToInt32(Session["EmpAutoId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["Status"]), Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["SanEmployeeName"]), Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        }
        if (dtManualEntrySanctionView.Rows.Count > 0)
        {
            // The status decides the grid: All, Approved and Rejected use the read-only view;
            // Forwarded and Pending use the bulk view that the save handler acts on.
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
            if (isLoad == "Unload")
            {
                strJavaSctipt += "<script language='javascript'>";
                Alert = rm.GetString("Alert_Thereisnorecord", ci);
                strJavaSctipt += "alert('" + Alert + "');";

                strJavaSctipt += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
            }
            LoadDiv("clear");
        }
    }

    /// <summary>
    /// Writes the status for the on-duty entry in gintManualTimeEntryId, so the caller must set
    /// that field and store the entry table in Session["dtSanctionView"] before calling. A missing
    /// session table makes dt.Rows throw. Both branches make the same calls, recording the fixed
    /// remark "Ok" and the user's EmpAutoId.
    /// </summary>
    protected void UpdatedManualTimeEntryStatus(string Status)
    {
        string strJavaSctipt = string.Empty, NewStatus = string.Empty;
        DataTable dt = new DataTable();
        dt = (DataTable)Session["dtSanctionView"];
        NewStatus = "Ok";
        intCount = dt.Rows.Count;
        Isprocessedrecord = false;
        if (dt.Rows.Count > 0)
        {
            DataTable dt_FiltereRows = new DataTable();
            // DefaultView.ToTable returns a copy that honors any row filter or sort on the view.
            // With no filter it is the same rows.
            dt_FiltereRows = dt.DefaultView.ToTable();
            if (dt_FiltereRows.Rows.Count > 0)
            {
                CheckGrid = true;
                System.IO.StringWriter SW = new System.IO.StringWriter();
                dt_FiltereRows.WriteXml(SW);
                if ((string)Session["UserGroupName"] == "SuperAdmin")
                {
                    statusProcess = true;
                    // Clears the session table once the entry is written, so every record in the
                    // on-duty loop must store its own table again first.
                    Session["dtSanctionView"] = null;
                    // This counter is what later makes btnSaveOndutySanction_Click show its
                    // success alert.
                    InsertCount = InsertCount + 1;
                    objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, NewStatus, Convert.ToInt32(Session["EmpAutoId"]));
                    objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, NewStatus, Convert.ToInt32(Session["EmpAutoId"]));
                }
                else
                {
                    statusProcess = true;
                    Session["dtSanctionView"] = null;
                    InsertCount = InsertCount + 1;
                    objManualEntryEventData.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, NewStatus, Convert.ToInt32(Session["EmpAutoId"]));
                    objManualEntryEventData.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, NewStatus, Convert.ToInt32(Session["EmpAutoId"]));
                }
            }
        }
    }

    /// <summary>
    /// Builds and sends the on-duty status mail. ToMailId carries the reporting-to address and
    /// SanctionMailId the sanctioning authority's, as passed by the caller. Routing follows the
    /// permission rules, but reporting-to is compared through the field strEmailIdReportingTo,
    /// which the caller sets just before the call. Exceptions only clear blnCheckEmail.
    /// </summary>
    private void SendMailOnduty(int OnDutyID, int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, string FromDate, string FromTime, string ToDate, string ToTime, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName, string OndutyStatus)
    {
        string strApprovalOption = string.Empty;
        MailMessage m = new MailMessage();
        ContentType ct1 = new ContentType("text/html");
        string strJavaSctipt = string.Empty;
        AlternateView av1 = null;

        try
        {
            string strMailBody;
            DataTable dtApplicantDetails = new DataTable();
            string strMailCodeText = "Onduty Application Modify";
            dtApplicantDetails = objLeaveApplicationEventData.GetEmailScripts(strMailCodeText);
            // Throws into the catch when the "Onduty Application Modify" template is missing.
            strMailBody = Convert.ToString(dtApplicantDetails.Rows[0]["ScriptText"]);


            if (Session["LoginEmailId"] != null && Convert.ToString(Session["LoginEmailId"]) != string.Empty)
            {
                m.From = new MailAddress(Convert.ToString(Session["LoginEmailId"]));
                m.From.ToString();
            }
            else
            {
                m.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                m.From.ToString();
            }
            string strStatusWord;
            if (ToMailId != SanctionMailId)
            {
                strStatusWord = rm.GetString("btn_Pending", ci);

            }
            else
            {
                strStatusWord = rm.GetString("btn_Forwarded", ci);
            }


            // A Forwarded entry always goes to the sanction authority with the employee in CC,
            // before the login-email routing below adds anything.
            if (OndutyStatus == "Forwarded")
            {                    
                if (SanctionMailId != string.Empty)
                    m.To.Add(new MailAddress(SanctionMailId));
                if (strEmployeeEmailId != string.Empty)
                    m.CC.Add(new MailAddress(strEmployeeEmailId));                    
            }

            if (Session["LoginEmailId"] != null && Session["LoginEmailId"].ToString() != string.Empty)
            {
                if (SanctionMailId != strEmailIdReportingTo)
                {
                    if (OndutyStatus != "Forwarded")
                    {
                        if (Session["LoginEmailId"].ToString() == SanctionMailId)
                        {
                            if (strEmployeeEmailId != string.Empty)
                                m.To.Add(new MailAddress(strEmployeeEmailId));
                            if (strEmailIdReportingTo != string.Empty)
                                m.CC.Add(new MailAddress(strEmailIdReportingTo));
                        }
                        if (Session["LoginEmailId"].ToString() == strEmailIdReportingTo)
                            if (strEmployeeEmailId != string.Empty)
                                m.To.Add(new MailAddress(strEmployeeEmailId));
                    }
                }
                else
                {
                    if (OndutyStatus != "Forwarded")
                    {
                        if (strEmployeeEmailId != string.Empty)
                            m.To.Add(new MailAddress(strEmployeeEmailId));
                    }
                }
            }
            else
            {
                if (OndutyStatus != "Forwarded")
                {
                    if (strEmployeeEmailId != string.Empty)
                        m.To.Add(new MailAddress(strEmployeeEmailId));
                }
            }

            // Only Approved entries reload the entry by gintManualTimeEntryId to read its level
            // and designation, then CC every non-empty address of the "OD" CC group. This also
            // replaces dtSanctionView with a fresh copy of the same entry, which the caller's SMS
            // step reads next.
            if (OndutyStatus == "Approved")
            { 
                DataSet dsCCMail = new DataSet();
                DataSet dsDetails = new DataSet();
                dsDetails = objManualEntryEventData.SelectODEntryById(gintManualTimeEntryId);
                dtSanctionView = dsDetails.Tables[0];
                dsCCMail = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()), Convert.ToInt16(dtSanctionView.Rows[0]["DesignationID"].ToString()), "OD");
                if (dsCCMail != null && dsCCMail.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsCCMail.Tables[0].Rows)  
	                {
                        MailAddressCollection mCol;

                        mCol = m.CC;
                        if (dr["EmailId"].ToString() != string.Empty)
                        {
                            MailAddress mEmailId = new MailAddress(dr["EmailId"].ToString());
                            mCol.Add(mEmailId);
                        }
	                }                    
                }
                
            }


            // Any stored pattern other than "HH:mm" becomes the 12-hour "hh:mm tt". For example,
            // 14:05 shows as "02:05 PM". A missing session value throws and ends in the catch.
            TimeFormatMail = Session["ITimeFormat"].ToString();
            if (TimeFormatMail == "HH:mm")
            {
                TimeFormatMail = "HH:mm";
            }
            else
            {
                TimeFormatMail = "hh:mm tt";
            }
            m.Subject = rm.GetString("email_YourOndutyApplicationFor", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + OndutyStatus;
            m.Body = strMailBody.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            m.Body = m.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            m.Body = m.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            m.Body = m.Body.Replace("<<EmployeeID>>", Employee_Code_Id);
            m.Body = m.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            m.Body = m.Body.Replace("<<EmployeeName>>", EmployeeName);
            m.Body = m.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            m.Body = m.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            m.Body = m.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            m.Body = m.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            // Joins the stored from-date text with the from-time reformatted to the mail pattern.
            // The time string must parse with Convert.ToDateTime.
            m.Body = m.Body.Replace("<<FromDate>>", FromDate + " " + Convert.ToDateTime(FromTime).ToString(TimeFormatMail));
            m.Body = m.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));

            m.Body = m.Body.Replace("<<ToDate>>", ToDate + " " + Convert.ToDateTime(ToTime).ToString(TimeFormatMail));
            m.Body = m.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            m.Body = m.Body.Replace("<<Status>>", OndutyStatus);

            m.Body = m.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            m.Body = m.Body.Replace("<<Reason>>", strReason);
            m.Body = m.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            m.Body = m.Body.Replace("<<Remarks>>", "OK");
            // Forwarded and Pending mails get a link with the on-duty ID, level, status and the
            // session's parent level as ParentID. Other statuses have the anchor removed.
            if (OndutyStatus == "Forwarded" || OndutyStatus == "Pending")
                m.Body = m.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?ODID=" + Convert.ToString(OnDutyID) + "&LevelId=" + LevelID + "&Status=" + OndutyStatus + "&ApprovalType=Onduty&ParentID=" + Convert.ToString(Session["parentLevelId"]));
            else
            {
                string m_data = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval </a></font>";
                m.Body = m.Body.Replace(m_data, string.Empty);
            }

            av1 = AlternateView.CreateAlternateViewFromString(m.Body, ct1);
            m.AlternateViews.Add(av1);

            string strPort = ConfigurationManager.AppSettings.Get("SMTPPort");
            SmtpClient sclient = new SmtpClient(strPort, Convert.ToInt32(strPort));

            // The host from appSettings is assigned right after construction, so it is this value
            // the client connects to.
            sclient.Host = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSMTPHost = ConfigurationManager.AppSettings.Get("SMTPClientHost");
            string strSslEnable = ConfigurationManager.AppSettings.Get("SSLEnable");
            string strMailAuth = ConfigurationManager.AppSettings.Get("MailAuthentication");
            string strMailAuthUserName = ConfigurationManager.AppSettings.Get("MailAuthenticateUser");
            string strMailAuthPassword = ConfigurationManager.AppSettings.Get("MailAuthenticatePassword");

            // Same settings handling as the leave mail: decrypt only when MailAuthentication is
            // "1", "1" in SSLEnable turns SSL on, and "0" means default credentials.
            if (strMailAuth == "1")
            {
                strMailAuthPassword = Cryptography.Decrypt(strMailAuthPassword, "MAIL_PASSWORD_KEY_PLACEHOLDER");
            }
            sclient.Port = Convert.ToInt32(strPort);
            if (strSslEnable == "1")
            {
                sclient.EnableSsl = true;
            }
            else
            {
                sclient.EnableSsl = false;
            }
            if (strMailAuth == "0")
            {
                sclient.UseDefaultCredentials = true;
            }
            else
            {
                sclient.UseDefaultCredentials = false;

            }
            if (strMailAuth == "1")
            {
                NetworkCredential networkCred = new NetworkCredential(strMailAuthUserName, strMailAuthPassword, strSMTPHost);
                CredentialCache cc = new CredentialCache();
                try
                {
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Basic", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "NTLM", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Digest", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Kerberos", networkCred);
                    cc.Add(strSMTPHost, Convert.ToInt32(strPort), "Negotiate", networkCred);
                    sclient.Credentials = (NetworkCredential)cc.GetCredential(strSMTPHost, Convert.ToInt32(strPort), "NTLM");
                }
                catch (Exception ex)
                {
                    blnCheckEmail = false;
                }
            }
            sclient.DeliveryMethod = SmtpDeliveryMethod.Network;
            sclient.Send(m);
        }
        catch
        {
            blnCheckEmail = false;
        }
    }


    public DateTime CurrentMonthStartDate()
    {
        // To calculate current month start date
        CurrentDate = System.DateTime.Now;
        // Goes back to the 1st of the current month and then one month more. On 15 March,
        // AddDays(-1).Day is 14, so it lands on 1 March and then 1 February. On 1 March it
        // subtracts the 28 days of February, landing on 1 February and then 1 January. The time of
        // day from Now is kept; callers format only the date.
        CurrentDate = CurrentDate.AddDays(-(CurrentDate.AddDays(-1).Day));
        CurrentDate = CurrentDate.AddMonths(-1);
        return CurrentDate;
    }


    public DateTime NextMonthEndDate()
    {
        // to calculate Next month end date
        CurrentDate = System.DateTime.Now;
        // Moves one month ahead and then forward to that month's last day. From 15 March: 15
        // April, DaysInMonth 30, 30 − 15 = 15, result 30 April. From 31 January, AddMonths clamps
        // to 28 February (non-leap), so 0 days are added. It also overwrites the month, year,
        // TotalDays and date fields.
        CurrentDate = CurrentDate.AddMonths(+1);
        month = CurrentDate.Month;
        year = CurrentDate.Year;
        TotalDays = System.DateTime.DaysInMonth(year, month);
        date = CurrentDate.Day;
        date = TotalDays - date;
        CurrentDate = CurrentDate.AddDays(date);
        return CurrentDate;
    }

    /// <summary>
    /// Server check that To is not before From. Both boxes are converted with the session date
    /// pattern in "D" mode and parsed. For example, From 10th and To 9th gives −1 day, which is
    /// invalid, while the same day gives 0, which is valid. Any conversion or parse exception is
    /// swallowed, leaving e.IsValid as it arrived.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {

        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dt2 = DateTime.Parse(strToDateTime);
            DateTime dt1 = DateTime.Parse(strFromDateTime);
            TimeSpan difference = dt2.Subtract(dt1);
            int days = difference.Days;
            if (days >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Valid when the From date is today or later. The parsed date sits at midnight, while Now
    /// carries the time, so today at 14:00 gives −14 hours, whose Days is 0, which passes.
    /// Yesterday gives −1 day 14 hours, Days −1, which fails. Exceptions leave e.IsValid unchanged.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtFromDate.Text, "D");
            DateTime dt2 = DateTime.Now;
            DateTime dt1 = DateTime.Parse(strFromDateTime);
            TimeSpan difference = dt1.Subtract(dt2);
            int days = difference.Days;
            if (days >= 0)
            {
                e.IsValid = true;
            }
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
    /// Same rule as CompareCurrentdate, applied to the To date.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat, txtToDate.Text, "D");
            DateTime dt2 = DateTime.Now;
            DateTime dt1 = DateTime.Parse(strToDateTime);
            TimeSpan difference = dt1.Subtract(dt2);
            int days = difference.Days;
            if (days >= 0)
            {
                e.IsValid = true;
            }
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
    /// Calls GetOrgParentLevels_FromID and then GetOrgParentLevels on the same object, and takes
    /// LevelID from the first returned row. Returns 0 when the data set is null or its first table
    /// is empty.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objOrg_LevelsEventData = new org_levelsEventData();
        objOrg_LevelsEventData.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet ds = new DataSet();
        ds = objOrg_LevelsEventData.GetOrgParentLevels();
        int companyId = 0;
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            companyId = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());
        }
        return companyId;
    }

    /// <summary>
    /// Without the license entry for page 228, approval is always "ApprovalRequired". Otherwise the
    /// company's approval settings row is read, and the column named by strModule decides: false
    /// gives "ApprovalNotRequired", true gives "ApprovalRequired", and no row gives "NotDefined". A
    /// null set or one with no tables returns "", which every caller treats as permission to go on
    /// and bind. A DBNull in the column makes Convert.ToBoolean throw.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int ret = 0;
        ret = objClassCommon.CheckPageExistsInLicense(228);
        string ApprovalStatus = string.Empty;

        if (ret == 1)
        {
            DataSet dsModuleStatus = new DataSet();
            ShiftEvenData objShiftEvenData = new ShiftEvenData();
            dsModuleStatus = objShiftEvenData.SelectApprovalSettings(intCompanyId);
            if (dsModuleStatus != null && dsModuleStatus.Tables.Count > 0)
            {
                if (dsModuleStatus.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToBoolean(dsModuleStatus.Tables[0].Rows[0][strModule]) == false)
                    {
                        ApprovalStatus = "ApprovalNotRequired";
                    }
                    else
                    {
                        ApprovalStatus = "ApprovalRequired";
                    }
                }
                else
                    ApprovalStatus = "NotDefined";
            }
        }
        else
            ApprovalStatus = "ApprovalRequired";

        return ApprovalStatus;
    }



    #endregion

    #region Methods

    //-------------- METHOD FOR Strings Set according to the language -----------------------//
    private void LoadStrings(CultureInfo ci)
    {
        // Captions are applied by position, so these indexes must follow the column and item order
        // in the markup. For the bulk leave, permission and on-duty grids, captions start at index
        // 1 and index 0 is left as the markup sets it.
        lbl_From.Text = rm.GetString("email_FromDate", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
        lbl_To.Text = rm.GetString("email_ToDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lbl_Header.Text = rm.GetString("Transaction_Approvals", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        // Only the displayed texts change. Item values stay as stored in the markup, so code
        // comparing SelectedValue or Session["Status"] still sees the English status values.
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlStatus.Items[4].Text = rm.GetString("btn_Reject", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

        // One lookup captions both the late-entry grid's second column and the leave grid's first
        // column.
        grdLateEntry.Columns[1].Caption = gdLeaveSanctionView.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("Report_Duration", ci);
        gdLeaveSanctionView.Columns[4].Caption = rm.GetString("email_Status", ci);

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

        // All four approve buttons share one caption, prefixed with two non-breaking spaces for
        // spacing.
        btnSaveOnduty.Text = btnSavePermission.Text = btnSaveLeaveSanction.Text = lnkbtnLateSave.Text = "&nbsp;&nbsp;" + rm.GetString("Sanction_Approve", ci);
        lnkbtnReject.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reject", ci);
    }

    //-------------- METHOD FOR PAGE VALIDATION For Rights-----------------------//
    private void UserRights()
    {
        // Asks for the "viewPrv" right on page 248 for the user's group. If no row comes back,
        // Response.Redirect ends this response, so nothing after the call runs for that request.
        ds_Checkuser = objCheckUser.checkRights(248, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Shows exactly one of the seven result panels and hides the rest. "clear" hides all of them,
    /// and an unknown value changes nothing. Callers use it after every bind so that an old grid
    /// never stays visible next to a new one.
    /// </summary>
    private void LoadDiv(string Values)
    {
        switch (Values)
        {
            case "LateEntry":           
                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                divLateEntry.Style.Add("display", "block");
                // The late-entry approve and reject buttons appear only while the filter is
                // Forwarded or Pending, the only statuses the save handlers step forward.
                if (Convert.ToString(Session["Status"]) == "Forwarded" || Convert.ToString(Session["Status"]) == "Pending")
                {
                    lnkbtnReject.Visible = lnkbtnLateSave.Visible = true;
                }
                else
                {
                    lnkbtnReject.Visible = lnkbtnLateSave.Visible = false;
                }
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
            default:
                break;
        }
    }

    private void GetFilter()
    {
        // Restores the filter controls from the Session values btn_View_Click stored. The raw
        // typed date texts are used so the boxes show what the user entered. The lists must
        // already be filled, or setting a SelectedValue that is not in the list throws.
        ddlStatus.SelectedValue = Convert.ToString(Session["Status"]);
        txtFromDate.Text = Convert.ToString(Session["SanFromDateFormat"]);
        txtToDate.Text = Convert.ToString(Session["SanTodateFormat"]);
        txtSwipeCard.Text = Convert.ToString(Session["SanSwipeCardNo"]);
        txt_EmpName.Text = Convert.ToString(Session["SanEmployeeName"]);
        txtEmployeeId.Text = Convert.ToString(Session["SanEmployeeCodeId"]);
        ddlEmpCatagory.SelectedValue = Convert.ToString(Session["SanEmpCategory"]);
        ddlEmpType.SelectedValue = Convert.ToString(Session["SanEmpType"]);
    }

    /// <summary>
    /// Fills the category and type lists from the employee master and gives each item a title
    /// attribute equal to its text, so long names show as tooltips. A list is bound only when its
    /// query returns rows; otherwise it keeps the items from the markup.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dsCategory = new DataSet();

        try
        {
            dsCategory = objEmployee.SelectCategoryDetailsEmployee("");

            if (dsCategory != null)
            {
                if (dsCategory.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = dsCategory;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                }

                dsCategory.Dispose();

                foreach (ListItem li in ddlEmpCatagory.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }

        DataSet dsType = new DataSet();
        try
        {
            dsType = objEmployee.SelectTypeDetailsEmployee("");

            if (dsType != null)
            {
                if (dsType.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = dsType;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                }

                dsType.Dispose();

                foreach (ListItem li in ddlEmpType.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }

    #endregion

    /// <summary>
    /// Runs only when the date validators pass. It stores the filter in Session for the binders and
    /// for the reload after a save, checks the company's approval setting for the chosen type, and
    /// binds with "Unload" so an empty result shows an alert.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            int CompanyId = 0;
            string strJavaSctipt = string.Empty, Alert = string.Empty, Value = string.Empty;
            CompanyId = Convert.ToInt32(Session["parentLevelId"]);
            Session["LeaveSanctionStatus"] = Convert.ToString(ddlStatus.SelectedValue);
            strJavaSctipt = "";
            strJavaSctipt += "<script language='javascript'>";
            Value = "Approval";
            // Without a selected company (parentLevelId missing or 0), no query runs and all
            // panels are hidden.
            if (Session["parentLevelId"] == null || System.Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                LoadDiv("clear");
                base.Message(rm.GetString("Alert_SelectCompany", ci));
                return;
            }
            intCompanyId = getParentCompany(System.Convert.ToInt32(Session["parentLevelId"]));

            Session["SanctionType"] = ""; //Remenber to empty this Session after Approve or Reject
            // The binders read the level from Session["LevelId"], so it is copied from the
            // selected company here.
            Session["LevelId"] = Convert.ToInt32(Session["parentLevelId"]);
            Session["Status"] = ddlStatus.SelectedValue.ToString();
            Session["SanFromDateFormat"] = txtFromDate.Text;
            Session["SanTodateFormat"] = txtToDate.Text;
            // The converted dates feed the queries, while the raw texts stored just above are only
            // for restoring the text boxes.
            Session["SanFromDate"] = objClassCommon.DateConvertion(gstrDateFormat, txtFromDate.Text);
            Session["SanTodate"] = objClassCommon.DateConvertion(gstrDateFormat, txtToDate.Text);
            Session["SanSwipeCardNo"] = txtSwipeCard.Text;
            // Single quotes are doubled before storing, so O'Neil is stored as O''Neil. The stored
            // value therefore already carries that escaping when the queries receive it.
            Session["SanEmployeeName"] = txt_EmpName.Text.ToString().Trim().Replace("'", "''");
            Session["SanEmployeeCodeId"] = txtEmployeeId.Text.ToString().Trim().Replace("'", "''");
            Session["SanEmpCategory"] = ddlEmpCatagory.SelectedValue;
            Session["SanEmpType"] = ddlEmpType.SelectedValue;

            if (rbLeaveApplication.Checked == true)
            {
                Value = GetApprovalStatus(intCompanyId, Value);
                if (Value == "ApprovalNotRequired")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }
                else if (Value == "NotDefined")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }

                // The leave branch decides the grid by comparing the selected item's localized
                // text with the captions LoadStrings set. The other branches rely on the English
                // status stored in Session["Status"].
                if (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("ExportData_All", ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Approved", ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Reject", ci))
                {
                    Session["SanctionType"] = "Leave";
                    gdLeaveSanctionView.FilterExpression = "";
                    bindLeaveSanctionDetails("Unload");
                }
                else if (ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Forwarded", ci) || ddlStatus.SelectedItem.Text.ToString() == rm.GetString("btn_Pending", ci))
                {
                    Session["SanctionType"] = "LeaveBulk";
                    gdLeaveSanctionViewBulk.FilterExpression = "";
                    bindLeaveSanctionDetailsForBulkApproval("Unload");
                }
            }
            else if (rbPermission.Checked == true)
            {
                // Value is reset to "Approval" because the same variable carries the settings
                // column name in and the approval result out.
                Value = "Approval";
                Value = GetApprovalStatus(intCompanyId, Value);
                if (Value == "ApprovalNotRequired")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }
                else if (Value == "ApprovalRequired")
                {
                }
                else if (Value == "NotDefined")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }
                // The permission binder picks the single or bulk grid itself. The filter
                // expressions are cleared after binding.
                BindPermissionSanction("Unload");
                gdPermissionSanctionView.FilterExpression = "";
                gdPermissionSanctionViewBulk.FilterExpression = "";
            }
            else if (rbOnduty.Checked == true)
            {
                Value = "Approval";
                Value = GetApprovalStatus(intCompanyId, Value);
                if (Value == "ApprovalNotRequired")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }
                else if (Value == "ApprovalRequired")
                {

                }
                else if (Value == "NotDefined")
                {
                    LoadDiv("clear");
                    Alert = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    strJavaSctipt += "alert('" + Alert + "');";
                    strJavaSctipt += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strJavaSctipt);
                    return;
                }
                BindOndutySanctionDetails("Unload");
                gdOndutySanctionView.FilterExpression = "";
                gdOndutySanctionViewBulk.FilterExpression = "";
            }
            else if (rdbLateEntry.Checked == true)
            {
                Value = "Approval";
                Value = GetApprovalStatus(intCompanyId, Value);
                // For late entry, a missing approval setting is treated the same as approval not
                // required and shows the same message.
                if (Value == "ApprovalNotRequired" || Value == "NotDefined")
                {
                    LoadDiv("clear");
                    base.Message(rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci));
                    return;
                }
                BindExemptionRequest_LateEntry("Unload");
            }
        }
    }

    /// <summary>
    /// Approves or forwards every leave application whose ID is in hdnSelectRow. For each ID it
    /// loads the record, steps the status, checks borrowed leave, writes the status and
    /// conversation, clears the processed flag, mails the people involved and sends SMS. Records
    /// whose notification fails are collected in NotSendedEmployeeCodeId and reported in one alert
    /// after the loop.
    /// </summary>
    protected void btnSaveLeaveSanction_Click(object sender, EventArgs e)
    {
        string strJavaSctipt, NewStatus;
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {

            string[] strLeaveApplicationId = commaStringToArray(hdnSelectRow.Value);

            DataTable dt = (DataTable)Session["LeaveChecked"];
            for (int i = 0; i < strLeaveApplicationId.Length; i++)
            {
                LeaveApplication_Id = Convert.ToInt32(strLeaveApplicationId[i]);
                // The record is loaded here and then again by SanctionViewDetails, which also
                // stores the borrow flag, the stored status and the leave type in view state for
                // the steps below.
                dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
                SanctionViewDetails(LeaveApplication_Id);

                EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                Employee_Code_Id = Convert.ToString(dtSanctionView.Rows[0]["Employee_Code_Id"]);
                EmployeeEamilId = Convert.ToString(dtSanctionView.Rows[0]["EmailId"]);
                strReason = Convert.ToString(dtSanctionView.Rows[0]["Reason"]);


                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                strLeaveApplicationDate = Convert.ToString(dtSanctionView.Rows[0]["Leave_ApplicationDate"]);
                // Converts the stored date with the session pattern and reformats it as the server
                // culture's short date. These strings go to the borrow check, the processed-flag
                // reset and the SMS text, while the mail receives the raw stored dates.
                Leave_FromDate = objClassCommon.DateConvertion(gstrDateFormat, Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]));
                Leave_FromDate = DateTime.Parse(Leave_FromDate).ToShortDateString();
                Leave_ToDate = objClassCommon.DateConvertion(gstrDateFormat, Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]));
                Leave_ToDate = DateTime.Parse(Leave_ToDate).ToShortDateString();
                strNoOfDays = Convert.ToString(dtSanctionView.Rows[0]["NumberOfDays"]);

                ViewState["LevelName"] = Convert.ToString(dtSanctionView.Rows[0]["LevelName"]);
                Status = Convert.ToString(dtSanctionView.Rows[0]["Status"]);
                string strLeaveType = Convert.ToString(dtSanctionView.Rows[0]["Type"]);
                int YearSettingId = Convert.ToInt16(dtSanctionView.Rows[0]["YearSettings_Id"]);

                // Next status. A non-SuperAdmin user with ReportsBasedOn "True" is compared with
                // the application's Reporting_To and Leave_Sanc_Authority. Holding both roles or
                // only the sanction role gives Approved; only the reporting-to role gives
                // Forwarded; holding neither leaves the status as stored. Otherwise Forwarded
                // becomes Approved and Pending becomes Forwarded, for example a Pending request
                // moves to Forwarded.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                    {
                        ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                        {
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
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
                        if (Status == "Forwarded")
                        {
                            Status = "Approved";
                        }
                        else if (Status == "Pending")
                        {
                            Status = "Forwarded";
                        }
                    }
                }
                else
                {
                    if (Status == "Forwarded")
                    {
                        Status = "Approved";
                    }
                    else if (Status == "Pending")
                    {
                        Status = "Forwarded";
                    }
                }

                // Can be fractional, for example 1.5 for a request that includes a half day, and
                // is passed as is to the year-closure update.
                NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
                LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
                bool update = true;
                int countBorrowLeaveLapseDays = 0;
                try
                {
                    // Leave balances are touched only for the type "Leave". A non-borrowed
                    // application that becomes Approved is posted to year closure with mode "A". A
                    // borrowed one that changes to Approved goes through the two quota checks
                    // below first.
                    if (strLeaveType == "Leave")
                    {
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "False" && Status == "Approved")
                        {
                            objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), YearSettingId);
                        }
                        if (Convert.ToString(ViewState["StatusBorrow"]) == "True")
                        {
                            DataSet dsRemainingNoOfLeaves = new DataSet();
                            double RemainingNoOfLeaves = 0;
                            if (Convert.ToString(ViewState["StatusOnLoad"]) != Status)
                            {
                                if (Status == "Approved")
                                {
                                    //Application date is less than borrowed date & current year leave quota is available
                                    countBorrowLeaveLapseDays = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                    // Leave already applied for earlier than the borrowed dates
                                    // blocks this approval. A message is registered and continue
                                    // skips every remaining step for this ID, including mail and
                                    // SMS.
                                    if (countBorrowLeaveLapseDays > 0)
                                    {
                                        update = false;
                                        Message(rm.GetString("Msg_Alreadycurrentyearleaveapplicationsareavailabletoapprovereject", ci));
                                        continue;
                                    }
                                    else
                                    {
                                        //Application date is greater than or equal to the borrowed date & current year leave quota is available
                                        dsRemainingNoOfLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                        // The first table is renamed so the remaining count can be
                                        // read by name. Any remaining current-year quota also
                                        // blocks the borrowed approval.
                                        dsRemainingNoOfLeaves.Tables[0].TableName = "Details";
                                        if (dsRemainingNoOfLeaves.Tables.Count > 0 && dsRemainingNoOfLeaves.Tables[0].Rows.Count > 0)
                                        {
                                            RemainingNoOfLeaves = Convert.ToDouble(dsRemainingNoOfLeaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                        }
                                        if (RemainingNoOfLeaves > 0)
                                        {
                                            update = false;
                                            Message(rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci));
                                            continue;
                                        }
                                    }
                                    // Only a borrowed approval that passed both checks is posted
                                    // with mode "AB".
                                    objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), YearSettingId);
                                }
                            }
                        }

                    }
                    //To update Leave application and conversasion table                    

                    if (update)
                    {
                        // The sanction row is written only while update is still true. The
                        // conversation entry and the processed-flag reset below always run for
                        // records that reach this point.
                        objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                    }
                    objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(Session["EmpAutoId"]), "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                    // Resets the processed-data flag to 0 for the employee across the leave dates.
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);

                    //Mail ID of Sanction Authority
                    strEmailIdSanctionAuthority = string.Empty;
                    strEmailIdReportingTo = string.Empty;
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0 && ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                    {
                        strEmailIdSanctionAuthority = Convert.ToString(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                    }

                    //Mail ID of Reporting Before Permission
                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0 && dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                    {
                        strEmailIdReportingTo = Convert.ToString(dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);
                    }

                    // Uses the level from Session, the leave type kept in view state and the raw
                    // stored from and to dates and sessions. A mail failure only clears checkEmail
                    // and the loop continues.
                    SendMailToApplicant(Convert.ToInt32(Session["LevelId"]), LeaveApplication_Id, EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeName, Status, "Ok", strLeaveApplicationDate, strNoOfDays, Convert.ToString(ViewState["LeaveType"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_FromDate"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_ToDate"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionFrom"]), Convert.ToString(dtSanctionView.Rows[0]["Leave_SessionTo"]), strReason);
                    
                    try
                    {
                        // SMS runs only when page 244 is present in the license. The workflow name
                        // follows the new status, and the template for that name must exist with
                        // its Status column true before the gateway is read.
                        int retssms = 0;
                        retssms = objClassCommon.CheckPageExistsInLicense(244);
                        if (retssms > 0)
                        {
                            DataSet dsGateway = new DataSet();
                            DataSet dsTemplate = new DataSet();
                            bool EmployeeSMS = false;
                            string Username = string.Empty;
                            string Password = string.Empty;
                            string serviceURL = string.Empty;
                            string EmpMobileNumber = string.Empty;
                            string EmpSwipeCardNo = string.Empty;
                            string MessageText = string.Empty;
                            bool BlnEmployeeNumber = false;
                            string WorkflowName = string.Empty;
                            if (Status == "Pending")
                            {
                                WorkflowName = "Leave Application - Apply";
                            }
                            else if (Status == "Forwarded")
                            {
                                WorkflowName = "Leave Application - Forward";
                            }
                            else if (Status == "Approved")
                            {
                                WorkflowName = "Leave Application - Approved";
                            }
                            else if (Status == "Approved")
                            {
                                WorkflowName = "Leave Application - Approved";
                            }
                            else if (Status == "Rejected")
                            {
                                WorkflowName = "Leave Application - Rejected";
                            }
                            
                            dsTemplate = objsms.GetTemplateStauts(WorkflowName);
                            if (dsTemplate.Tables.Count > 0 && dsTemplate.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["Status"]))
                            {
                                dsGateway = objsms.SelectGatewayDetails();
                                if (dsGateway.Tables.Count > 0 && dsGateway.Tables[0].Rows.Count > 0)
                                {
                                    // DataRow values are DBNull.Value, never null, when empty, so
                                    // these checks always pass. Convert.ToString then turns DBNull
                                    // into an empty string.
                                    if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                    {
                                        serviceURL = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                    }
                                    if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                    {
                                        Username = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                    }
                                    if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                    {
                                        Password = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                    }
                                    if (dsTemplate.Tables[0].Rows[0]["ToEmployee"] != null)
                                    {
                                        BlnEmployeeNumber = Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["ToEmployee"]);
                                    }
                                    // When the template's ToEmployee flag is set, the employee's
                                    // mobile number, code and first name are taken from the loaded
                                    // record for the direct message below.
                                    if (BlnEmployeeNumber && dtSanctionView.Rows.Count > 0)
                                    {
                                        if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                        {
                                            EmpMobileNumber = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                        }
                                        if (dtSanctionView.Rows[0]["Employee_code_id"] != null)
                                        {
                                            EmpSwipeCardNo = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_id"]);
                                        }
                                        if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                        {
                                            EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                        }
                                    }
                                    DataSet dsMessageFormat = new DataSet();
                                    // The SMS gets the part of the stored leave type before the
                                    // first '/', or the whole text when it has none.
                                    string[] words = Convert.ToString(ViewState["LeaveType"]).Split(new char[] { '/' });
                                    // From its use here, the returned set carries the message text
                                    // in its first table and one row per receiver in its second.
                                    dsMessageFormat = objsms.GetReceiversDetails(WorkflowName, EmpSwipeCardNo, EmployeeName, Leave_FromDate + " To " + Leave_ToDate, words[0], Convert.ToString(strNoOfDays));
                                    if (dsMessageFormat.Tables.Count > 0)
                                    {
                                        if (dsMessageFormat.Tables[1].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dsMessageFormat.Tables[1].Rows)
                                            {
                                                // Each receiver with a mobile number gets the
                                                // message, and blnCheckSMS keeps only the result of
                                                // the last send. A receiver whose swipe card number
                                                // equals the employee's code marks the employee as
                                                // already reached, so no second direct message is
                                                // sent.
                                                if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, Convert.ToString(dr["Receivers"]), Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), EmpSwipeCardNo, WorkflowName, Convert.ToString(dr["SwipeCardNo"]));
                                                    if (BlnEmployeeNumber && Convert.ToString(dr["SwipeCardNo"]) == EmpSwipeCardNo)
                                                    {
                                                        EmployeeSMS = true;
                                                    }
                                                }
                                                else
                                                {
                                                    objsms.InsertLogDetails(WorkflowName, Convert.ToString(dr["SwipeCardNo"]), EmpSwipeCardNo, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            objsms.InsertLogDetails(WorkflowName, "", EmpSwipeCardNo, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                        }
                                        // With ToEmployee set, the employee gets a direct message
                                        // unless already reached as a receiver. A missing mobile
                                        // number is logged instead.
                                        if (BlnEmployeeNumber)
                                        {
                                            if (EmpMobileNumber != string.Empty && !EmployeeSMS)
                                            {
                                                blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, EmployeeName, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(EmpMobileNumber), EmpSwipeCardNo, WorkflowName, Convert.ToString(EmpSwipeCardNo));
                                            }
                                            else if (EmpMobileNumber == string.Empty && !EmployeeSMS)
                                            {
                                                objsms.InsertLogDetails(WorkflowName, Convert.ToString(EmpSwipeCardNo), EmpSwipeCardNo, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception expmessage)
                    {
                        throw expmessage;
                    }
                    // The success script reloads the page with Type=Leave. Scripts registered
                    // again under the same key in later passes are ignored, so only the first one
                    // is emitted.
                    if (checkEmail && blnCheckSMS)
                    {
                        strJavaSctipt = string.Empty;
                        strJavaSctipt += "<script language='javascript'>";
                        strJavaSctipt += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSaved", ci) + "');";
                        strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                        Session["SanctionSelected"] = "1";
                        strJavaSctipt += "</script>";
                        Page.RegisterStartupScript("AlertPAdd9975466", strJavaSctipt);
                    }
                    else if (NotSendedEmployeeCodeId == "")
                    {
                        NotSendedEmployeeCodeId = Convert.ToString(Employee_Code_Id);
                    }
                    else
                    {
                        string[] languages = NotSendedEmployeeCodeId.Split(',');
                        if (languages.Length > 0)
                        {
                            int NotSend = System.Array.IndexOf(languages, Employee_Code_Id);

                            if (NotSend <= -1)
                            {
                                NotSendedEmployeeCodeId = NotSendedEmployeeCodeId + ',' + Convert.ToString(Employee_Code_Id);
                            }
                        }
                    }


                }
                catch (Exception EXP)
                {
                    throw EXP;
                }
            }

            // After the loop the two flags decide which combined alert lists the collected codes.
            // When both are still true, no script is added here and the success script from the
            // loop stands.
            if (NotSendedEmployeeCodeId != null)
            {
                if (checkEmail == false && blnCheckSMS == true)
                {
                    strJavaSctipt = string.Empty;
                    strJavaSctipt += "<script language='javascript'>";
                    strJavaSctipt += "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strJavaSctipt += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strJavaSctipt, false);
                }
                else if (checkEmail == true && blnCheckSMS == false)
                {
                    strJavaSctipt = string.Empty;
                    strJavaSctipt += "<script language='javascript'>";
                    strJavaSctipt += "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutSMSisnotTriggered1_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strJavaSctipt += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strJavaSctipt, false);
                }
                else if (checkEmail == false && blnCheckSMS == false)
                {
                    strJavaSctipt = string.Empty;
                    strJavaSctipt += "<script language='javascript'>";
                    strJavaSctipt += "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutEmailSMSisNotSend_Bulk", ci) + NotSendedEmployeeCodeId + "');";
                    strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    Session["SanctionSelected"] = "1";
                    strJavaSctipt += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strJavaSctipt, false);
                }
            }
            else
            {
                strJavaSctipt = string.Empty;
                strJavaSctipt += "<script language='javascript'>";
                strJavaSctipt += "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
                strJavaSctipt += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", strJavaSctipt);
            }

            // Both branches clear the stored selection, so the next save starts from the IDs
            // posted in hdnSelectRow alone.
            if (strLeaveApplicationId.Length == gdLeaveSanctionViewBulk.VisibleRowCount)
            {
                Session["LeaveChecked"] = null;
            }
            else
            {
                //Unable to compare updated records are visible records in grid, so set null to "LeaveChecked" intially
                Session["LeaveChecked"] = null;
            }
            isClear = false;
        }
        else
        {
            strJavaSctipt = string.Empty;
            strJavaSctipt += "<script language='javascript'>";
            strJavaSctipt += "alert('" + rm.GetString("PleaseSelectAnyOneLeaveApplication", ci) + "');";
            strJavaSctipt += "</script>";
            Page.RegisterStartupScript("AlertPAdd996266", strJavaSctipt);
        }
    }




    /// <summary>
    /// Bulk sanction of permissions. For each selected ID it loads the record, formats its date and
    /// times, works out the hours, steps the status, writes the conversation and the sanction,
    /// resets the processed flag for that day, mails and sends SMS. Codes whose mail failed are
    /// reported together after the loop.
    /// </summary>
    protected void btnSavePermission_Click(object sender, EventArgs e)
    {
        string strJavaSctipt;
        if (hdnSelectRow.Value != string.Empty)
        {
            DataTable dt = (DataTable)Session["PermissionChecked"];

            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < chkBoxIDs.Length; i++)
            {
                Permission_Id = Convert.ToInt32(chkBoxIDs[i]);
                dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
                if (dtSanctionView.Rows.Count > 0)
                {

                    // Each field is read only when it is not DBNull, so a missing value keeps
                    // whatever the previous record left in that field.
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
                    string Fromdatettime = string.Empty;
                    string Todatettime = string.Empty;
                    // The stored times are split on spaces, and the first two parts are treated as
                    // date and time. A value with fewer than two parts throws
                    // IndexOutOfRangeException.
                    string[] FullFromTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
                    string FromTime = FullFromTime[0].ToString() + " " + FullFromTime[1].ToString();
                    lblPermissionFromTime = Convert.ToDateTime(FullFromTime[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(FromTime).ToString(Session["MTimeFormat"].ToString());
                    string[] FullToTime = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());
                    string ToTime = FullToTime[0].ToString() + " " + FullToTime[1].ToString();
                    lblPermissionToTime = Convert.ToDateTime(FullToTime[0]).ToString(Session["MDateFormat"].ToString()) + " " + DateTime.Parse(ToTime).ToString(Session["MTimeFormat"].ToString());
                    lblPermissionDate = Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]).ToString(Session["MDateFormat"].ToString());
                    NewStatus = dtSanctionView.Rows[0]["Permission_Status"].ToString();


                    // Turns the display strings back into parseable date-times with mode "B" and
                    // then measures the span. For example, 10:00 to 12:15 gives "02:15".
                    Fromdatettime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionFromTime, "B");
                    Todatettime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionToTime, "B");
                    string TotalHours = string.Empty;
                    TotalHours = CalculateNumberOfHoursApplied(Fromdatettime, Todatettime);

                    // Permission status rules check authority roles for every non-SuperAdmin user,
                    // with no ReportsBasedOn test. SuperAdmin steps the status: Forwarded becomes
                    // Approved and Pending becomes Forwarded.
                    ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(Permission_Id);
                    if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                        {
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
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
                        if (NewStatus == "Forwarded")
                        {
                            NewStatus = "Approved";
                        }
                        else if (NewStatus == "Pending")
                        {
                            NewStatus = "Forwarded";
                        }
                    }
                    Remarks = "";

                    //To update Leave application and conversasion table                                                                                   
                    try
                    {
                        // The conversation entry is written before the sanction row, with the
                        // remark "OK" and empty sanction remarks.
                        objPermissionEventData.UpdatePermissionApplicationConversation(Permission_Id, NewStatus, Convert.ToInt32(Session["EmpAutoId"]), "OK", Convert.ToInt32(Session["EmpAutoId"]));
                        objPermissionEventData.UpdatePermissionSanction(Permission_Id, NewStatus, Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                        cls_Common cls = new cls_Common();
                        string Temp = cls.DateConvertion(gstrDateFormat, lblPermissionDate);
                        // The permission date is converted back with the session pattern, so the
                        // processed flag is reset for that single day.
                        objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Temp, Temp, 0);

                        //Mail ID Of Approval Authority
                        strEmailIdSanctionAuthority = string.Empty;
                        ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0 && ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                        }

                        //Mail ID Reporting Before Permission
                        dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                        // This local address is passed to the mail, and the class field of the
                        // same name is not touched here.
                        string strEmailIdReportingTo = string.Empty;
                        if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0 && dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value && dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                        {
                            strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                        }

                        // Passes the permission reason as the Remarks argument, which the mail
                        // shows under Reason.
                        SendMailToApplicantPermission(EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, NewStatus, strReason, Employee_Code_Id, TotalHours, strlevelName, EmployeeName);
                        try
                        {
                            int retssms = 0;
                            retssms = objClassCommon.CheckPageExistsInLicense(244);
                            if (retssms > 0)
                            {
                                DataSet dsGateway = new DataSet();
                                DataSet dsTemplate = new DataSet();
                                bool EmployeeSMS = false;
                                string Username = string.Empty;
                                string Password = string.Empty;
                                string serviceURL = string.Empty;
                                string EmpMobileNumber = string.Empty;
                                string EmpSwipeCardNo = string.Empty;
                                string MessageText = string.Empty;
                                bool BlnEmployeeNumber = false;
                                string WorkflowName = string.Empty;
                                if (NewStatus == "Pending")
                                {
                                    WorkflowName = "Permission Application - Apply";
                                }
                                else if (NewStatus == "Forwarded")
                                {
                                    WorkflowName = "Permission Application - Forward";
                                }
                                else if (NewStatus == "Approved")
                                {
                                    WorkflowName = "Permission Application - Approved";
                                }
                                else if (NewStatus == "Rejected")
                                {
                                    WorkflowName = "Permission Application - Rejected";
                                }
                                dsTemplate = objsms.GetTemplateStauts(WorkflowName);
                                if (dsTemplate.Tables.Count > 0 && dsTemplate.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["Status"]))
                                {
                                    dsGateway = objsms.SelectGatewayDetails();
                                    if (dsGateway.Tables.Count > 0 && dsGateway.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                        {
                                            serviceURL = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                        }
                                        if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                        {
                                            Username = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                        }
                                        if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                        {
                                            Password = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                        }
                                        if (dsTemplate.Tables[0].Rows[0]["ToEmployee"] != null)
                                        {
                                            BlnEmployeeNumber = Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["ToEmployee"]);
                                        }
                                        // The employee's mobile number is read whether or not the
                                        // template's ToEmployee flag is set, but it is only used
                                        // when that flag is true.
                                        if (dtSanctionView.Rows.Count > 0)
                                        {
                                            if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                            {
                                                EmpMobileNumber = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                            }
                                            if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                            {
                                                EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                            }
                                        }
                                        DataSet dsMessageFormat = new DataSet();
                                        dsMessageFormat = objsms.GetReceiversDetails(WorkflowName, Employee_Code_Id, EmployeeName, lblPermissionFromTime + " To " + lblPermissionToTime, "", Convert.ToString(TotalHours));
                                        if (dsMessageFormat.Tables.Count > 0)
                                        {
                                            if (dsMessageFormat.Tables[1].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in dsMessageFormat.Tables[1].Rows)
                                                {
                                                    if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, Convert.ToString(dr["Receivers"]), Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), Employee_Code_Id, WorkflowName, Convert.ToString(dr["SwipeCardNo"]));
                                                        if (BlnEmployeeNumber && Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                        {
                                                            EmployeeSMS = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        objsms.InsertLogDetails(WorkflowName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                objsms.InsertLogDetails(WorkflowName, "", Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                            }
                                            if (BlnEmployeeNumber)
                                            {
                                                if (EmpMobileNumber != string.Empty && !EmployeeSMS)
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, EmployeeName, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(EmpMobileNumber), Employee_Code_Id, WorkflowName, Convert.ToString(Employee_Code_Id));
                                                }
                                                else if (EmpMobileNumber == string.Empty && !EmployeeSMS)
                                                {
                                                    objsms.InsertLogDetails(WorkflowName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception expmessage)
                        {
                            throw expmessage;
                        }
                        // Because checkEmail never returns to true, once one mail has failed every
                        // later record in the loop is added to the not-sent list.
                        if (checkEmail)
                        {
                            hdnSelectRow.Value = "";
                            strJavaSctipt = string.Empty;
                            strJavaSctipt += "<script language='javascript'>";
                            strJavaSctipt += "alert('" + rm.GetString("Alert_PermissionApplicationsavedSanction", ci) + "');";
                            strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                            Session["SanctionSelected"] = "2";
                            strJavaSctipt += "</script>";
                            Page.RegisterStartupScript("AlertPsaved36774", strJavaSctipt);
                        }
                        else if (NotSendedEmployeeCodeId == "")
                        {
                            NotSendedEmployeeCodeId = Employee_Code_Id;
                        }
                        else
                        {
                            string[] languages = NotSendedEmployeeCodeId.Split(',');
                            if (languages.Length > 0)
                            {
                                int NotSend = System.Array.IndexOf(languages, Employee_Code_Id);

                                if (NotSend <= -1)
                                {
                                    NotSendedEmployeeCodeId = NotSendedEmployeeCodeId + ',' + Employee_Code_Id;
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

            // Any collected code replaces the success message with one that lists the codes, then
            // reloads the page with Type=Permission.
            if (!string.IsNullOrEmpty(NotSendedEmployeeCodeId))
            {
                hdnSelectRow.Value = "";
                strJavaSctipt = string.Empty;
                strJavaSctipt += "<script language='javascript'>";
                strJavaSctipt += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent_BulkSanction", ci) + NotSendedEmployeeCodeId + "');";
                Session["SanctionSelected"] = "2";
                strJavaSctipt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                strJavaSctipt += "</script>";
                Page.RegisterStartupScript("AlertPAdd3674", strJavaSctipt);
            }
        }
        else
        {
            strJavaSctipt = string.Empty;
            strJavaSctipt += "<script language='javascript'>";
            strJavaSctipt += "alert('" + rm.GetString("Alert_SelectAnyOneApplication", ci) + "');";
            strJavaSctipt += "</script>";
            Page.RegisterStartupScript("AlertPAdd3674", strJavaSctipt);
        }
    }

    /// <summary>
    /// Bulk sanction of on-duty entries. Each selected ID is loaded, its status stepped and written
    /// through UpdatedManualTimeEntryStatus, and mail and SMS go out only when the status actually
    /// changed. The success alert depends on InsertCount, which that method increments.
    /// </summary>
    protected void btnSaveOndutySanction_Click(object sender, EventArgs e)
    {
        string strONDutyStatus = "";
        string strODRemarks;
        string strJavaSctipt;
        cls_Common objclass = new cls_Common();
        DataSet dsODApprovalDetails = new DataSet();
        if (hdnSelectRow.Value != "")
        {
            string gstrStatus = "";
            chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < chkBoxIDs.Length; i++)
            {
                // Shared with UpdatedManualTimeEntryStatus and SendMailOnduty, which both read
                // this field rather than taking the ID as a parameter.
                gintManualTimeEntryId = Convert.ToInt32(chkBoxIDs[i]);
                ViewState["Permission_Id"] = gintManualTimeEntryId;
                dsODApprovalDetails = objManualEntryEventData.SelectODEntryById(gintManualTimeEntryId);
                dtSanctionView = dsODApprovalDetails.Tables[0];
                int EmpID = Convert.ToInt32(dsODApprovalDetails.Tables[0].Rows[0]["Employee_Id"]);
                // gstrStatus keeps the stored status so the step below can tell whether anything
                // changed.
                strONDutyStatus = gstrStatus = Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_Status"]);
                strODRemarks = Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_Reason"]);
                int intLevelID = 0;
                string strSelection = string.Empty;

                // Required by UpdatedManualTimeEntryStatus, which reads this table and clears the
                // key again after writing.
                Session["dtSanctionView"] = dtSanctionView;
                ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.GetReportingToSanctionAuthorityforID(EmpID);
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                    {
                        if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                        {
                            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                {
                                    strONDutyStatus = "Approved";
                                }
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                                {
                                    strONDutyStatus = "Forwarded";
                                }
                                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                                {
                                    strONDutyStatus = "Approved";
                                }
                            }
                        }
                    }
                    else
                    {
                        // The two separate ifs cannot chain: Forwarded becomes Approved, and
                        // Approved does not match Pending, so each record moves at most one step.
                        if (strONDutyStatus == "Forwarded")
                        {
                            strONDutyStatus = "Approved";
                        }
                        if (strONDutyStatus == "Pending")
                        {
                            strONDutyStatus = "Forwarded";
                        }
                    }
                }
                else
                {
                    if (strONDutyStatus == "Forwarded")
                    {
                        strONDutyStatus = "Approved";
                    }
                    if (strONDutyStatus == "Pending")
                    {
                        strONDutyStatus = "Forwarded";
                    }
                }

                string strEmpCodeId = Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                DataSet dsEmpDetails = new DataSet();
                // If no employee row comes back, the name and address fields keep the values from
                // the previous record in the loop.
                dsEmpDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(EmpID));
                if (dsEmpDetails.Tables[0].Rows.Count > 0)
                {
                    strEmpFirstName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_LastName"]);
                    strEmployeeCodeId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                    strlevelName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["levelName"]);
                    strEmployeeEmailId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["EmailID"]);
                    strEmailIdSanctioningAuthority = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                    strEmailIdReportingTo = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                    intLevelID = Convert.ToInt32(dsEmpDetails.Tables[0].Rows[0]["LevelID"]);
                }

                UpdatedManualTimeEntryStatus(strONDutyStatus);
                // An entry whose status did not change (for example, a user holding neither role
                // on a Pending entry) is still written, but gets no mail or SMS.
                if (gstrStatus != strONDutyStatus)
                {
                    SendMailOnduty(Convert.ToInt32(gintManualTimeEntryId), intLevelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_FromDate"]), Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_FromTime"]), Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_ToDate"]), Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_ToTime"]), Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_EntryDate"]), strEmployeeName, strEmployeeCodeId, strODRemarks, strlevelName, strONDutyStatus);
                    try
                    {
                        int retssms = 0;
                        retssms = objclass.CheckPageExistsInLicense(244);
                        if (retssms > 0)
                        {
                            DataSet dsGateway = new DataSet();
                            DataSet dsTemplate = new DataSet();
                            bool EmployeeSMS = false;
                            string Username = string.Empty;
                            string Password = string.Empty;
                            string serviceURL = string.Empty;
                            string EmpMobileNumber = string.Empty;
                            string WorkflowName = string.Empty;
                            bool BlnEmployeeNumber = false;
                            if (strONDutyStatus == "Pending")
                            {
                                WorkflowName = "OnDuty - Apply";
                            }
                            else if (strONDutyStatus == "Forwarded")
                            {
                                WorkflowName = "OnDuty - Forward";
                            }
                            else if (strONDutyStatus == "Approved")
                            {
                                WorkflowName = "OnDuty - Approved";
                            }
                            else if (strONDutyStatus == "Rejected")
                            {
                                WorkflowName = "OnDuty - Rejected";
                            }
                            dsTemplate = objsms.GetTemplateStauts(WorkflowName);
                            if (dsTemplate.Tables.Count > 0 && dsTemplate.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["Status"]))
                            {
                                dsGateway = objsms.SelectGatewayDetails();
                                if (dsGateway.Tables.Count > 0 && dsGateway.Tables[0].Rows.Count > 0)
                                {
                                    if (dsGateway.Tables[0].Rows[0]["ServiceUrl"] != null)
                                    {
                                        serviceURL = Convert.ToString(dsGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                    }
                                    if (dsGateway.Tables[0].Rows[0]["DestinationKey"] != null)
                                    {
                                        Username = Convert.ToString(dsGateway.Tables[0].Rows[0]["DestinationKey"]);
                                    }
                                    if (dsGateway.Tables[0].Rows[0]["MessageKey"] != null)
                                    {
                                        Password = Convert.ToString(dsGateway.Tables[0].Rows[0]["MessageKey"]);
                                    }
                                    if (dsTemplate.Tables[0].Rows[0]["ToEmployee"] != null)
                                    {
                                        BlnEmployeeNumber = Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["ToEmployee"]);
                                    }
                                    if (BlnEmployeeNumber && dtSanctionView.Rows.Count > 0 && dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                    {
                                        EmpMobileNumber = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                    }
                                    if (dtSanctionView.Rows.Count > 0 && dtSanctionView.Rows[0]["Employee_Name"] != null)
                                    {
                                        EmployeeName = Convert.ToString(dtSanctionView.Rows[0]["Employee_Name"]);
                                    }
                                    DataSet dsMessageFormat = new DataSet();
                                    // The period text formats the times with TimeFormatMail, which
                                    // SendMailOnduty set from Session for this record during the
                                    // mail step just above.
                                    dsMessageFormat = objsms.GetReceiversDetails(WorkflowName, strEmployeeCodeId, strEmpFirstName, Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_FromDate"]) + " " + Convert.ToDateTime(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_FromTime"]).ToString(TimeFormatMail) + " To " + Convert.ToString(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_ToDate"]) + " " + Convert.ToDateTime(dsODApprovalDetails.Tables[0].Rows[0]["Onduty_ToTime"].ToString()).ToString(TimeFormatMail), "", Convert.ToString(""));
                                    if (dsMessageFormat.Tables.Count > 0)
                                    {
                                        if (dsMessageFormat.Tables[1].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dsMessageFormat.Tables[1].Rows)
                                            {
                                                if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, Convert.ToString(dr["Receivers"]), Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), strEmployeeCodeId, WorkflowName, Convert.ToString(dr["SwipeCardNo"]));
                                                    if (BlnEmployeeNumber && Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                    {
                                                        EmployeeSMS = true;
                                                    }
                                                }
                                                else
                                                {
                                                    objsms.InsertLogDetails(WorkflowName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            objsms.InsertLogDetails(WorkflowName, "", Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                        }
                                        if (BlnEmployeeNumber)
                                        {
                                            if (EmpMobileNumber != string.Empty && !EmployeeSMS)
                                            {
                                                blnCheckSMS = objsms.SendSMSNotifications(serviceURL, Username, Password, EmployeeName, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), Convert.ToString(EmpMobileNumber), strEmployeeCodeId, WorkflowName, Convert.ToString(strEmployeeCodeId));
                                            }
                                            else if (EmpMobileNumber == string.Empty && !EmployeeSMS)
                                            {
                                                objsms.InsertLogDetails(WorkflowName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsMessageFormat.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception expmessage)
                    {
                        throw expmessage;
                    }
                }
            }
            // The success alert and the reload with Type=Onduty appear only if at least one entry
            // was written in this request.
            if (InsertCount > 0)
            {
                Session["dtSanctionView"] = null;
                strJavaSctipt = "<script language=\"javascript\">";
                strJavaSctipt += "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";
                strJavaSctipt += "</script>";
                Session["SanctionSelected"] = "3";
                Page.RegisterStartupScript("alert", strJavaSctipt);
            }
        }
        else
        {
            // No selection: the alert goes through ScriptManager, which adds the script tags
            // itself.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
        }
    }

    #region Grid Events
    /// <summary>
    /// Reformats a classic GridView row. Label1 shows the application date in the session pattern.
    /// Label3 shows the duration, whose text is split on the characters space and hyphen, so
    /// "01/05/2024 - 03/05/2024" gives {"01/05/2024","","","03/05/2024"} and index 3 is the end
    /// date. Dates that contain spaces or hyphens would shift those indexes.
    /// </summary>
    protected void gdLeaveSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label from = (Label)e.Row.Cells[1].FindControl("Label1");
            DateTime dtb2;
            dtb2 = DateTime.Parse(from.Text);
            string fromMDate = dtb2.ToString(Session["MDateFormat"].ToString());
            from.Text = fromMDate;
            // Adding the label to this cell's controls moves it out of its previous parent,
            // because a control can belong to only one collection.
            e.Row.Cells[1].Controls.Add(from);

            Label dur = (Label)e.Row.Cells[1].FindControl("Label3");
            string[] DurText = dur.Text.Split(" - ".ToCharArray());
            string a1, a2;
            DateTime d1 = Convert.ToDateTime(DurText[0]);
            a1 = d1.ToString(Session["MDateFormat"].ToString());
            a2 = Convert.ToDateTime(DurText[3]).ToString(Session["MDateFormat"].ToString());
            dur.Text = a1 + " - " + a2;
            e.Row.Cells[2].Controls.Add(dur);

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
    /// Rebinds the new page from the table kept in Session["DataLeaveSanction"].
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdLeaveSanctionView.PageIndex = e.NewPageIndex;

        gdLeaveSanctionView.DataSource = Session["DataLeaveSanction"];
        gdLeaveSanctionView.DataBind();
    }

    //Sortting Data
    public void SortGrid(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)Session["DataLeaveSanction"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionView.DataSource = dv;
        gdLeaveSanctionView.DataBind();
    }

    /// <summary>
    /// Toggles the order kept in Session: empty becomes Asc, Asc becomes Desc, and anything else
    /// becomes Asc. The bulk leave grid uses the same key, so sorting one grid flips the order the
    /// other uses next.
    /// </summary>
    protected void gdLeaveSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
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

    /// <summary>
    /// Paging would otherwise show the default order, so the last sort kept in view state is
    /// applied again.
    /// </summary>
    protected void gdLeaveSanctionView_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(this.ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrderLeaveSanction"]);
                SortGrid(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }

    /// <summary>
    /// Row handler for the DevExpress leave grid. It rebuilds the resource manager and re-captions
    /// every grid through LoadStrings for each data row, then reformats the date and duration
    /// labels with the same index-3 rule as the GridView handler.
    /// </summary>
    protected void gdLeaveSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            LoadStrings(ci);

            Label from = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            DateTime dtb2;
            dtb2 = DateTime.Parse(from.Text);
            string fromMDate = dtb2.ToString(Session["MDateFormat"].ToString());
            from.Text = fromMDate;
            e.Row.Cells[1].Controls.Add(from);

            Label dur = (Label)gdLeaveSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "Label3");
            string[] DurText = dur.Text.Split(" - ".ToCharArray());
            string a1, a2;
            DateTime d1 = Convert.ToDateTime(DurText[0]);
            a1 = d1.ToString(Session["MDateFormat"].ToString());
            a2 = Convert.ToDateTime(DurText[3]).ToString(Session["MDateFormat"].ToString());
            dur.Text = a1 + " - " + a2;
            e.Row.Cells[2].Controls.Add(dur);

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
    /// Same sorting as SortGrid, but reads Session["DataLeaveSanctionBulk"] and binds the bulk
    /// leave grid.
    /// </summary>
    public void SortGridBulk(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)Session["DataLeaveSanctionBulk"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gdLeaveSanctionViewBulk.DataSource = dv;
        gdLeaveSanctionViewBulk.DataBind();
    }

    protected void gdLeaveSanctionViewBulk_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(this.ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrderLeaveSanction"]);
                SortGridBulk(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }

    protected void gdLeaveSanctionViewBulk_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label from = (Label)e.Row.Cells[1].FindControl("Label1");
            DateTime dtb2;
            dtb2 = DateTime.Parse(from.Text);
            string fromMDate = dtb2.ToString(Session["MDateFormat"].ToString());
            from.Text = fromMDate;

            Label dur = (Label)e.Row.Cells[1].FindControl("Label3");
            string[] DurText = dur.Text.Split(" - ".ToCharArray());
            string a1, a2;
            DateTime d1 = Convert.ToDateTime(DurText[0]);
            a1 = d1.ToString(Session["MDateFormat"].ToString());
            a2 = Convert.ToDateTime(DurText[3]).ToString(Session["MDateFormat"].ToString());
            dur.Text = a1 + " - " + a2;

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


    protected void gdLeaveSanctionViewBulk_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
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
        SortGridBulk(e.SortExpression, Convert.ToString(Session["SortOrderLeaveSanction"]));
    }

    /// <summary>
    /// For each bulk data row, writes the formatted application date into cell 3 and the
    /// reformatted Duration field into cell 4 as plain text. It then swaps the English status in
    /// Label2 for its localized caption.
    /// </summary>
    protected void gdLeaveSanctionViewBulk_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            string from;
            string toDate;

            Label from1 = (Label)gdLeaveSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "Label1");
            DateTime dtb2;
            dtb2 = DateTime.Parse(from1.Text);
            string fromMDate = dtb2.ToString(Convert.ToString(Session["MDateFormat"]));
            from = fromMDate;
            e.Row.Cells[3].Text = from;

            toDate = Convert.ToString(e.GetValue("Duration"));

            // Splitting on space and hyphen characters leaves two empty entries between the dates,
            // so the end date is at index 3.
            string[] DurText = toDate.Split(" - ".ToCharArray());
            string a1, a2;
            DateTime d1 = Convert.ToDateTime(DurText[0]);
            a1 = d1.ToString(Convert.ToString(Session["MDateFormat"]));
            a2 = Convert.ToDateTime(DurText[3]).ToString(Convert.ToString(Session["MDateFormat"]));
            toDate = a1 + " - " + a2;
            e.Row.Cells[4].Text = toDate;

            Label lblDeleted = (Label)gdLeaveSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "Label2");
            if (lblDeleted.Text == "Approved")
                lblDeleted.Text = rm.GetString("btn_Approved", ci);
            else if (lblDeleted.Text == "Forwarded")
                lblDeleted.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblDeleted.Text == "Pending")
                lblDeleted.Text = rm.GetString("btn_Pending", ci);
            else if (lblDeleted.Text == "Rejected")
                lblDeleted.Text = rm.GetString("btn_Reject", ci);
        }
    }


    //Sortting Data
    public void SortGridPermission(string SortColumn, string SortOrder)
    {
        // Sorts the table kept in Session["DataPermissionSanction"] and rebinds the single
        // permission grid.
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)Session["DataPermissionSanction"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gdPermissionSanctionView.DataSource = dv;
        gdPermissionSanctionView.DataBind();
    }

    protected void gdPermissionSanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdPermissionSanctionView.PageIndex = e.NewPageIndex;
        gdPermissionSanctionView.DataSource = Session["DataPermissionSanction"];
        gdPermissionSanctionView.DataBind();
    }

    /// <summary>
    /// Uses the Session key SortOrder, shared with the bulk permission grid, with the same empty →
    /// Asc → Desc → Asc cycle.
    /// </summary>
    protected void gdPermissionSanctionView_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        if (Convert.ToString(Session["SortOrder"]) == string.Empty)
        {
            Session["SortOrder"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrder"]) == "Asc")
        {
            Session["SortOrder"] = "Desc";
        }
        else
        {
            Session["SortOrder"] = "Asc";
        }
        SortGridPermission(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }

    /// <summary>
    /// Writes "start date start time To end time" into cell 3. For example, 10:00 to 12:00 on 1 May
    /// shows "01/05/2024 10:00 To 12:00" with the session patterns. The end time uses the culture's
    /// short time format rather than MTimeFormat.
    /// </summary>
    protected void gdPermissionSanctionView_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            string from = Convert.ToString(e.GetValue("Permission_AppliedDate"));
            string strfrom = Convert.ToString(e.GetValue("Permission_FromTime"));
            string strto = Convert.ToString(e.GetValue("Permission_ToTime"));
            string dt, to;
            DateTime dtt = DateTime.Parse(strto);
            to = dtt.ToShortTimeString();
            DateTime dtf = DateTime.Parse(strfrom);
            dt = dtf.ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(strfrom).ToString(Session["MTimeFormat"].ToString());
            e.Row.Cells[3].Text = dt + " To " + to;
            Label lblDeleted = (Label)gdPermissionSanctionView.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblDeleted.Text == "Approved")
                lblDeleted.Text = rm.GetString("btn_Approved", ci);
            else if (lblDeleted.Text == "Forwarded")
                lblDeleted.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblDeleted.Text == "Pending")
                lblDeleted.Text = rm.GetString("btn_Pending", ci);
            else if (lblDeleted.Text == "Rejected")
                lblDeleted.Text = rm.GetString("btn_Reject", ci);
        }
    }

    /// <summary>
    /// GridView version of the permission row formatting. It fills lbl_Duration with the start date
    /// and time plus the end time, and rewrites the applied date in the session pattern.
    /// </summary>
    protected void gdPermissionSanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label from = (Label)e.Row.FindControl("lbl_Duration");
            Label date = (Label)e.Row.FindControl("PermissionAppliedDate");
            Label fromtime = (Label)e.Row.FindControl("Lbl_FromTime");
            Label totime = (Label)e.Row.FindControl("Lbl_EndTime");
            string to;
            DateTime dtt = DateTime.Parse(totime.Text);
            to = dtt.ToShortTimeString();
            DateTime dtf = DateTime.Parse(fromtime.Text);

            string dt;
            dt = dtf.ToString(Session["MDateFormat"].ToString()) + "&nbsp;&nbsp;&nbsp;" + DateTime.Parse(fromtime.Text).ToString(Session["MTimeFormat"].ToString());
            from.Text = dt + " To " + to;
            string fromMDate = Convert.ToDateTime(date.Text).ToString(Session["MDateFormat"].ToString());
            date.Text = fromMDate;
            e.Row.Cells[2].Controls.Add(date);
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
            if (this.ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(this.ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrder"]);
                SortGridPermission(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }
    /// <summary>
    /// Unlike the other sort helpers, reads its table from view state rather than Session.
    /// </summary>
    public void SortGridPermissionBulk(string SortColumn, string SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        dt = (DataTable)ViewState["DataPermissionSanctionBulk"];
        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gdPermissionSanctionViewBulk.DataSource = dv;
        gdPermissionSanctionViewBulk.DataBind();
    }

    protected void gdPermissionSanctionViewBulk_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(this.ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrder"]);
                SortGridPermissionBulk(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }

    protected void gdPermissionSanctionViewBulk_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        if (Convert.ToString(Session["SortOrder"]) == string.Empty)
        {
            Session["SortOrder"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrder"]) == "Asc")
        {
            Session["SortOrder"] = "Desc";
        }
        else
        {
            Session["SortOrder"] = "Asc";
        }
        SortGridPermissionBulk(e.SortExpression, Convert.ToString(Session["SortOrder"]));
    }

    /// <summary>
    /// The direct string casts throw InvalidCastException if any of these fields comes back as a
    /// non-string value, such as a DateTime or DBNull.
    /// </summary>
    protected void gdPermissionSanctionViewBulk_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            string from = (string)e.GetValue("Permission_AppliedDate");
            string strfrom = ((string)e.GetValue("Permission_FromTime")).ToString();
            string strto = ((string)e.GetValue("Permission_ToTime")).ToString();
            string dt, to;
            DateTime dtt = DateTime.Parse(strto);
            // The end time here follows MTimeFormat, while the single-view handler uses the
            // culture's short time format.
            to = dtt.ToString(Session["MTimeFormat"].ToString());
            DateTime dtf = DateTime.Parse(strfrom);
            dt = dtf.ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(strfrom).ToString(Session["MTimeFormat"].ToString());
            e.Row.Cells[4].Text = dt + " To " + to;

            Label lblDeleted = (Label)gdPermissionSanctionViewBulk.FindRowCellTemplateControl(e.VisibleIndex, null, "lblPermissionStatus");
            if (lblDeleted.Text == "Approved")
                lblDeleted.Text = rm.GetString("btn_Approved", ci);
            else if (lblDeleted.Text == "Forwarded")
                lblDeleted.Text = rm.GetString("btn_Forwarded", ci);
            else if (lblDeleted.Text == "Pending")
                lblDeleted.Text = rm.GetString("btn_Pending", ci);
            else if (lblDeleted.Text == "Rejected")
                lblDeleted.Text = rm.GetString("btn_Reject", ci);
        }
    }

    #endregion

    #region Late Entry

    /// <summary>
    /// Fetches late-entry exemption requests for the stored filter from the late-instance report
    /// query, passing fixed arguments such as "Both" and 1. Session["GradeLevel"] must be present,
    /// since ToString on a missing value throws. The first grid column is shown only for Forwarded
    /// and Pending, the statuses the approve and reject buttons act on.
    /// </summary>
    public void BindExemptionRequest_LateEntry(string isLoad)
    {
        string message = string.Empty;
        string strJavaSctipt = string.Empty;
        DataSet dsDetails = new DataSet();
        dsDetails = objgetReports.SelectLateInstanceReport(Convert.ToString(Session["SanEmployeeCodeId"]), Convert.ToString(Session["LevelId"]), Convert.ToString(Session["SanFromDate"]), Convert.ToString(Session["SanToDate"]), Convert.ToString(Session["SanEmployeeName"]), 0, Convert.ToInt16(Session["SanEmpCategory"]), Convert.ToInt16(Session["SanEmpType"]), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToString(Session["SanSwipeCardNo"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(0), "Both", Convert.ToInt32(Session["EmpAutoId"]), 1, "", 0, Convert.ToString(Session["Status"]));

        if (dsDetails.Tables.Count > 0)
        {
            if (dsDetails.Tables[0].Rows.Count > 0)
            {
                LoadDiv("LateEntry");
                grdLateEntry.DataSource = dsDetails;
                grdLateEntry.DataBind();

                Session["SanctionType"] = "LateEntry";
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
    /// Approves or forwards late-entry exemption requests listed in hdnSelectRow. Each request is
    /// loaded, its status stepped by authority role or by getStatus, written with the remark "Ok",
    /// its day's processed flag reset, and a mail built from the "ExemptionRequest" template. The
    /// closing message depends on InsertCount and on the last mail result.
    /// </summary>
    protected void lnkbtnLateSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (hdnSelectRow.Value != "")
            {
                // This local flag hides the class field. It starts false and is overwritten by
                // each mail, so the final message reflects only the last record that had a mail
                // body.
                bool blnCheckEmail = false;
                DataSet dsDetails = new DataSet();
                int Late_Process_Rec_ID = 0;
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Late_Process_Rec_ID = Convert.ToInt32(chkBoxIDs[i]);
                    ViewState["Late_Process_Rec_ID"] = Late_Process_Rec_ID;
                    dsDetails = objgetReports.GetExemptionRequestUsingID(Late_Process_Rec_ID);
                    if (dsDetails.Tables.Count > 0)
                    {
                        if (dsDetails.Tables[0].Rows.Count > 0)
                        {
                            int EmpID = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["Employee_Id"]);
                            Status = Convert.ToString(dsDetails.Tables[0].Rows[0]["Status"]);
                            strReason = Convert.ToString(dsDetails.Tables[0].Rows[0]["Reason"]);
                            string strOnduty_Remarks = string.Empty;

                            Session["dtSanctionView_LateEntry"] = dsDetails;

                            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                            {
                                if (Convert.ToString(Session["ReportsBasedOn"]) == "True")
                                {
                                    ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.GetReportingToSanctionAuthorityforID(EmpID);
                                    if (ds_ReportingToSanctionAuthorityList.Tables.Count > 0)
                                    {
                                        if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0)
                                        {
                                            if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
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
                                    // Without role-based reporting, the stored Status field is
                                    // stepped in place: Forwarded becomes Approved and Pending
                                    // becomes Forwarded.
                                    getStatus();
                                }
                            }
                            else
                            {
                                getStatus();
                            }
                            string strCodeId = Convert.ToString(dsDetails.Tables[0].Rows[0]["Employee_Code_Id"]);

                            DataSet dsEmpDetails = new DataSet();
                            dsEmpDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(EmpID));
                            if (dsEmpDetails.Tables[0].Rows.Count > 0)
                            {
                                strEmpFirstName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["levelName"]);
                                strEmployeeEmailId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["EmailID"]);
                                strEmailIdSanctioningAuthority = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                strEmailIdReportingTo = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                                int intLevelID = Convert.ToInt32(dsEmpDetails.Tables[0].Rows[0]["LevelID"]);
                            }


                            objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(Late_Process_Rec_ID), Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                            // Resets the processed-data flag to 0 for the single Proc_Date of the
                            // request.
                            objLeaveApplicationEventData.UpdateProcessedDataFlag(EmpID, Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), 0);

                            //------------------------------------------------------
                            // Mail Sending Process
                            //-----------------------------------------------------

                            string strMailbody = PrepareMailBody(strEmployeeCodeId, strEmployeeName, 
                                Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["InTime"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["LateIn"]), 
                                strReason, "Ok");
                            // An empty body means the template was not found, so no mail is
                            // attempted and the flag keeps its previous value.
                            if (strMailbody != "")
                            {
                                // The nested conditions reduce to two cases: Forwarded goes to the
                                // sanctioning authority with the employee in CC, and every other
                                // status goes to the employee with reporting-to in CC.
                                blnCheckEmail = SendMail(Status == "Forwarded" ? strEmailIdSanctioningAuthority : (Status == "Approved" || Status == "Rejected") ? strEmployeeEmailId : strEmployeeEmailId,
                                    Status == "Forwarded" ? strEmployeeEmailId : (Status == "Approved" || Status == "Rejected") ? strEmailIdReportingTo : strEmailIdReportingTo,
                                    strMailbody, strEmployeeCodeId,
                                    strEmployeeName, 
                                    Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Status);
                            }
                            InsertCount++;
                        }
                    }
                }
                // Both branches reload the page with Type=LateEntry and set the late-entry
                // selection for restoring. Only the wording shows whether the last mail went out.
                if (InsertCount > 0 && blnCheckEmail != false)
                {
                    base.MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
                else if (InsertCount > 0 && blnCheckEmail == false)
                {
                    base.MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
                return;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Steps the shared Status field one level: Forwarded becomes Approved and Pending becomes
    /// Forwarded. Any other value is left unchanged.
    /// </summary>
    private void getStatus()
    {
        switch (Status)
        {
            case "Forwarded":
                Status = "Approved";
                break;
            case "Pending":
                Status = "Forwarded";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sends one exemption mail through cls_Common.SendMail and reports success as a bool instead
    /// of throwing. An empty or invalid To address makes MailAddress throw, which returns false.
    /// The CC is added only when it is non-empty and differs from the sender's address text.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date, string status)
    {
        bool result;
        try
        {
            MailMessage m = new MailMessage();
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                m.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
            }
            else
            {
                m.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }
            m.To.Add(new MailAddress(toMail));
            m.Subject = @"Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName +
                        " - " + status;
            m.Body = mailbody;
            if (Convert.ToString(m.From) != ccmail && ccmail != string.Empty)
            {
                m.CC.Add(new MailAddress(ccmail));
            }
            objClassCommon.SendMail(m);
            result = true;
        }
        catch
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Fills the "ExemptionRequest" template. The ID, name, reason and remarks labels are
    /// localized, while "Date", "In Time" and "Late By" are fixed English labels. Returns an empty
    /// string when no template row exists, which tells callers to skip the mail.
    /// </summary>
    private string PrepareMailBody(string Employee_Code_Id, string EmployeeName, string ApplicationDate, string intime, string lateby, 
        string strReason, string remarks)
    {
        string strMessageText = "";

        DataTable dtApplicantDetails = new DataTable();
        LeaveApplicationEventData objleaveeventdata = new LeaveApplicationEventData();
        dtApplicantDetails = objleaveeventdata.GetEmailScripts("ExemptionRequest");
        if (dtApplicantDetails.Rows.Count > 0)
        {
            strMessageText = Convert.ToString(dtApplicantDetails.Rows[0]["ScriptText"]);

            strMessageText = strMessageText.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            strMessageText = strMessageText.Replace("<<employeeid>>", Convert.ToString(Employee_Code_Id));
            strMessageText = strMessageText.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            strMessageText = strMessageText.Replace("<<employeename>>", Convert.ToString(EmployeeName));
            strMessageText = strMessageText.Replace("<<lblapplicationdate>>", "Date");
            strMessageText = strMessageText.Replace("<<applicationdate>>", ApplicationDate);
            strMessageText = strMessageText.Replace("<<lblintime>>", "In Time");
            strMessageText = strMessageText.Replace("<<intime>>", intime);
            strMessageText = strMessageText.Replace("<<lbllateby>>", "Late By");
            strMessageText = strMessageText.Replace("<<lateby>>", lateby);
            strMessageText = strMessageText.Replace("<<reason>>", Convert.ToString(strReason));
            strMessageText = strMessageText.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            strMessageText = strMessageText.Replace("<<lblremarks>>", rm.GetString("email_Remarks", ci));
            strMessageText = strMessageText.Replace("<<remarks>>", remarks);

        }
       
        return strMessageText;
    }

    /// <summary>
    /// Rejects the selected late-entry requests with the same flow as the approve handler, except
    /// that Status is forced to Rejected. Rejected mail always goes to the employee with
    /// reporting-to in CC. The database remark is "Ok" while the mail shows "Rejected".
    /// </summary>
    protected void lnkbtnReject_Click(object sender, EventArgs e)
    {
        try
        {
            if (hdnSelectRow.Value != "")
            {
                bool blnCheckEmail = false;
                DataSet dsDetails = new DataSet();
                int Late_Process_Rec_ID = 0;
                chkBoxIDs = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (int i = 0; i < chkBoxIDs.Length; i++)
                {
                    Late_Process_Rec_ID = Convert.ToInt32(chkBoxIDs[i]);
                    ViewState["Late_Process_Rec_ID"] = Late_Process_Rec_ID;
                    dsDetails = objgetReports.GetExemptionRequestUsingID(Late_Process_Rec_ID);
                    if (dsDetails.Tables.Count > 0)
                    {
                        if (dsDetails.Tables[0].Rows.Count > 0)
                        {
                            int EmpID = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["Employee_Id"]);
                            Status = Convert.ToString(dsDetails.Tables[0].Rows[0]["Status"]);
                            strReason = Convert.ToString(dsDetails.Tables[0].Rows[0]["Reason"]);
                            string strOnduty_Remarks = string.Empty;

                            Session["dtSanctionView_LateEntry"] = dsDetails;
                            // Overrides the loaded status whatever it was, so even a request that
                            // is not Pending or Forwarded is rejected.
                            Status = "Rejected";

                            string strCodeId = Convert.ToString(dsDetails.Tables[0].Rows[0]["Employee_Code_Id"]);

                            DataSet dsEmpDetails = new DataSet();
                            dsEmpDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(EmpID));
                            if (dsEmpDetails.Tables[0].Rows.Count > 0)
                            {
                                strEmpFirstName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["levelName"]);
                                strEmployeeEmailId = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["EmailID"]);
                                strEmailIdSanctioningAuthority = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                strEmailIdReportingTo = Convert.ToString(dsEmpDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                                int intLevelID = Convert.ToInt32(dsEmpDetails.Tables[0].Rows[0]["LevelID"]);
                            }


                            // The reject is written with the remark "Ok", and the processed flag
                            // for that day is reset just as on approval.
                            objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(Late_Process_Rec_ID), Status, "Ok", Convert.ToInt32(Session["EmpAutoId"]));
                            objLeaveApplicationEventData.UpdateProcessedDataFlag(EmpID, Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), 0);

                            //------------------------------------------------------
                            // Mail Sending Process
                            //-----------------------------------------------------

                            string strMailbody = PrepareMailBody(strEmployeeCodeId, strEmployeeName,
                                Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["InTime"]), Convert.ToString(dsDetails.Tables[0].Rows[0]["LateIn"]),
                                strReason, "Rejected");
                            if (strMailbody != "")
                            {
                                blnCheckEmail = SendMail(Status == "Forwarded" ? strEmailIdSanctioningAuthority : (Status == "Approved" || Status == "Rejected") ? strEmployeeEmailId : strEmployeeEmailId,
                                    Status == "Forwarded" ? strEmployeeEmailId : (Status == "Approved" || Status == "Rejected") ? strEmailIdReportingTo : strEmailIdReportingTo,
                                    strMailbody, strEmployeeCodeId,
                                    strEmployeeName,
                                    Convert.ToString(dsDetails.Tables[0].Rows[0]["Proc_Date"]), Status);
                            }
                            InsertCount++;

                        }
                    }
                }
                if (InsertCount > 0 && blnCheckEmail != false)
                {
                    base.MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
                else if (InsertCount > 0 && blnCheckEmail == false)
                {
                    base.MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    Session["dtSanctionView_LateEntry"] = null;
                    Session["SanctionSelected"] = "4";
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectanyentrytochangestatus", ci) + "');", true);
                return;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    #endregion
}
