/*
 * Loads one permission application, chosen by the Permission_Id query value, and lets the user
 * change its times and reason or delete it. Page_Load checks the referrer and rights, localizes
 * texts and reads the year settings. On the first load ViewDetails, GetEmployeeName,
 * CheckRemainingHours and ControlCreation run in that order, each reading what the one before
 * filled. The modify handler re-checks status, year range, approval settings, hour limits, shift
 * half and leave overlap, saves, then mails and texts approvers. The delete handler removes the
 * record, then either resets processed data or mails the reporting person. Page fields are rebuilt
 * each request, so lasting values live in ViewState, hidden fields and control text.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Net.Mail;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.Web.Profile;



/// <summary>
/// Page used to modify Permission
/// </summary>
public partial class Transactions_TA_UI_Transactions_LeavePermissionModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Instance of CCGroupEventData_Angler and used to access the employee information from database.
    /// </summary>
    private CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();

    /// <summary>
    /// Instance of Cls_CheckUser and used to check user rigths
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Instance of DataSet used to get Leave core page Exists or not
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Instance of EmployeeEventData and used to access the employee information from database.
    /// </summary>
    private EmployeeEventData objEmployeeEventData = new EmployeeEventData();

    /// <summary>
    /// Instance of PermissionEventData and used to access the logicalAccessObject parameters.
    /// </summary>
    private PermissionEventData objPermissionEventData = new PermissionEventData();

    /// <summary>
    /// Instance of LeaveEventData and used to access the logicalAccessObject parameters.
    /// </summary>
    private LeaveEventData objLeaveEventData = new LeaveEventData();

    /// <summary>
    /// Instance of LeaveApplicationEventData and used to access the logicalAccessObject parameters.
    /// </summary>
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Instance of SMSNotification and used to access the logicalAccessObject parameters.
    /// </summary>
    private SMSNotification objsms = new SMSNotification();



    /// <summary>
    ///  Instance of cls_Common and used to common event data
    /// </summary>
    private cls_Common objClassCommon = new cls_Common();
    
    /// <summary>
    /// Instance of DataSet where Leave types are stored.
    /// </summary>
    private DataSet ds_LeaveType = new DataSet();

    /// <summary>
    /// Instance of DataSet where application details are stored.
    /// </summary>
    private DataSet ds_PermissionApplication = new DataSet();

    /// <summary>
    /// Instance of DataSet where remaining days are stored.
    /// </summary>
    private DataSet ds_RemainingDays = new DataSet();

    /// <summary>
    /// Instance of DataSet where hours already taken are stored.
    /// </summary>
    private DataSet ds_HoursAlreadyTaken = new DataSet();

    /// <summary>
    /// Variable to set ResourceManager for Localization
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Variable to set CultureInfo for Localization
    /// </summary>
    private CultureInfo ci;
    /// <summary>
    /// Instance of DataSet to check whether any applications are approved/forwarded  for the employee for the same date.
    /// </summary>
    private DataSet ds_CheckLeaveApplication = new DataSet();

    /// <summary>
    /// Instance of DataSet to store MaxNo Of Hours
    /// </summary>
    private DataSet ds_MaxNoOfHours = new DataSet();

    /// <summary>
    /// Row of the employee's sanction authority (EmailId, Employee_Id). The modify handler and
    /// MailToReportingTo fill it through SelectMailIdOfSanctionAuthority and read only the first
    /// row.
    /// </summary>
    private DataSet dsEmailIdOfSanctionAuthority = new DataSet();

    /// <summary>
    /// Row of the employee's reporting-to person (EmailId, Employee_Id). Its first row decides
    /// whether any modification mail is sent at all, and it supplies the first-level authority id.
    /// </summary>
    private DataSet ds_EmailIdOfReportingTo = new DataSet();

    /// <summary>
    /// Reused for three different queries: Select_EmployeeDetailsNewbyId in GetEmployeeName, then
    /// GetEmployeeDetails in the modify handler and in MailToReportingTo. The columns read differ
    /// per caller, so each reader depends on the query that last filled it.
    /// </summary>
    private DataSet ds_EmployeeDetails = new DataSet();

    /// <summary>
    /// To Flag wether to chk the mail confiqured or not
    /// </summary>
    private bool checkEmail = true;
    /// <summary>
    /// Starts true. The SMS block sets it false when a send call reports failure or a receiver has
    /// no mobile number. Together with checkEmail it picks which saved-message alert the modify
    /// handler shows.
    /// </summary>
    private bool blnCheckSMS = true;

    /// <summary>
    /// To find existance of modification
    /// </summary>
    private int iModifyFlag = 0;

    /// <summary>
    /// Set in Page_Load from the license check with id 185. The modify handler repeats the same
    /// check into a local variable, so this field is not consulted there.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// Both are filled from license checks in the click handlers: the first gates whether approval
    /// rules apply to a modification, the second whether company approval settings are read at all.
    /// </summary>
    int permissionSanctionExists = 0;
    int approvalSettingsPageExists = 0;

    /// <summary>
    /// Filled just before saving from the parsed start and end date-times as long time strings.
    /// </summary>
    string strFromTime = String.Empty;
    string strEndTime = String.Empty;
    string strReason = String.Empty;

    /// <summary>
    /// Copy of the applicant's email from the stored application. ViewDetails also keeps it in
    /// ViewState, and SendMail reads that ViewState copy rather than this field.
    /// </summary>
    string EmployeeEamilId = String.Empty;
    string strFromEmailId = String.Empty;
    string strEmailIdReportingTo = String.Empty;
    /// <summary>
    /// Session date and time patterns, refreshed from MDateFormat and MTimeFormat inside nearly
    /// every method that converts the text boxes, since the fields start empty on each request.
    /// </summary>
    string gstrDateFormat = String.Empty;
    string gstrTimeFormat = String.Empty;
    /// <summary>
    /// Current year-setting date range read in Page_Load. The modify handler compares the
    /// permission date against it to pick the year-setting id and to refuse dates outside the
    /// range.
    /// </summary>
    string gstrYearSettingStartDate = String.Empty;
    string gstrYearSettingsEndDate = String.Empty;
    /// <summary>
    /// Permission date converted to a parseable string. On the first load CheckRemainingHours sets
    /// it. On a postback only the validator CompareCurrentdate writes it, and the modify handler
    /// reads it without setting it, so it needs that validator to have run first.
    /// </summary>
    string strApplicationDate = String.Empty;
    /// <summary>
    /// Start and end date-times converted from the display pattern by DateTimeConvertion with mode
    /// B. Several methods overwrite them, and the modify handler uses its own freshly converted
    /// values.
    /// </summary>
    string strFromDateTime = String.Empty;
    string strToDateTime = String.Empty;

    /// <summary>
    /// Optional next year-setting. When present its end date becomes the latest permission date the
    /// modify handler accepts; when absent the current year end is the limit.
    /// </summary>
    private DataSet ds_NextYear = new DataSet();
    private string gstrNextYearSettingStartDate = string.Empty;
    private string gstrNextYearSettingsEndDate = string.Empty;
    /// <summary>
    /// HTML table of the application's conversation, built by ControlCreation through buildPage.
    /// SendMail places it at the divMailThread marker; it stays empty when no conversation rows
    /// exist.
    /// </summary>
    string strHtml = string.Empty;
    /// <summary>
    /// Employee level name used in mail subjects and the Department line of the mail body; filled
    /// from GetEmployeeDetails in the modify handler and in MailToReportingTo.
    /// </summary>
    string strlevelName = String.Empty;
    /// <summary>
    /// Monthly maximum permission hours as hh:mm text. The loops that fill it keep the last row's
    /// value, and CheckRemainingHours substitutes 00:00 for a null column.
    /// </summary>
    string MaxPermitHours = String.Empty;
    /// <summary>
    /// Only MailToReportingTo assigns it, with the text deleted; it then selects the deletion
    /// subject in the mail overload that takes a status.
    /// </summary>
    string strStatusType = String.Empty;
    /// <summary>
    /// Permission id and level id returned by the save call, carried into the approval link that
    /// SendMail builds.
    /// </summary>
    long intPermissionId = 0;
    long intLevelId = 0;


    /// <summary>
    /// Parsed from the query string on every Page_Load; every load, update, delete and conversation
    /// call keys on it.
    /// </summary>
    int iLeavePermission_Id;
    /// <summary>
    /// Employee key. GetEmployeeName sets it on the first load; the modify handler sets it again
    /// from hdnEmployeeId, because fields do not survive a postback.
    /// </summary>
    int iEmployeeID;
    int iPermissionType_Id;
    /// <summary>
    /// Assigned only inside ViewDetails, which runs only on the first, non-postback load; on
    /// postbacks it keeps its default of 0.
    /// </summary>
    int mEmployeeId;
    private DataSet ds_Year = new DataSet(); 
    /// <summary>
    /// First and last calendar years covered by the current year setting; the modify handler
    /// requires both the start and end year of the permission to fall between them.
    /// </summary>
    int StartYear;
    int EndYear;
    /// <summary>
    /// Hours applied (hh:mm) and the remaining balance text passed to CheckHours and into mails and
    /// SMS.
    /// </summary>
    string dNumberOfHoursApplied;
    string dNoOfRemainingHours;
    /// <summary>
    /// Employee code from GetEmployeeDetails; used as the shift lookup key and as the SMS employee
    /// identifier compared with each receiver's SwipeCardNo.
    /// </summary>
    string EmpID;

    /// <summary>
    /// Typed access to the request's profile, hiding the base member through new so callers get
    /// DefaultProfile without casting.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// Typed access to the application instance as the global application class, hiding the
    /// inherited member.
    /// </summary>
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// function to check user rigths
    /// </summary>
    private void UserRights()
    {
        // Reads the rights row for the session's user group with the fixed key 23. Only the first
        // row's modifyPrv and deletePrv columns are consulted.
        ds_Checkuser = objCheckUser.checkRights(23, Convert.ToInt32(Session["userGroup_Id"]),"");
        // No rights row means no access: the user is sent to the transaction landing page.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Modify right is required to stay on the page: a null or any value other than 1
            // redirects.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) != 1)
            {
                Response.Redirect("TransactionLandingPage.aspx");
                    
            }
            // The delete button shows only when deletePrv is exactly 1; a null value counts as no
            // delete right.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
            }
        }
        else
        {
          Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Runs on every request. The referrer check, localization and rights check come first so a
    /// user without rights is redirected before any application data is read.
    /// </summary>
    protected override void  Page_Load(object sender, EventArgs e)
    {
        // A request with no referrer, such as a typed address, is sent back to the permission list
        // page. Response.Redirect ends the request, so nothing below runs.
        if (Request.UrlReferrer != null)
        {
            string urlref = System.Convert.ToString(Request.UrlReferrer);
        }
        else
        {
            Response.Redirect("TA_UI_Transactions_LeavePermission.aspx");
        }

        // License check with id 185, stored in payrollConfig; the modify handler repeats this
        // check on its own.
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);

        // The base page load runs after the referrer check and before the resource manager is set,
        // so the base code cannot use rm.
        base.Page_Load(sender, e);

        string str = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Resource base name comes from the session's active language and the resources from the
        // App_GlobalResources assembly. Every rm.GetString call below uses this manager with the
        // thread's current culture held in ci.
        rm = new ResourceManager(str, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
                
        // Label texts are reset from resources on every request, which is why the REPLY caption
        // set by ViewDetails shows only on the first load.
        LoadStrings(ci);
        
        //Script for Alert Messages
        string AlertString = "";
        // Builds one startup script that hands localized alert texts to client functions. The
        // argument order must match the parameter order of those client functions, because they
        // are matched by position and not by name.
        AlertString += "<script language='javascript'>";
        AlertString = AlertString + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        AlertString = AlertString + "SetAlertMessages('" + rm.GetString("Alery_PermissionDay", ci) + "','" + rm.GetString("Alert_StartTime", ci) + "'" + ",'" + rm.GetString("Alert_EndTime", ci) + "'" + ",'" + rm.GetString("Alert_FillReasons", ci) + "'" + ",'" + rm.GetString("Alert_PermissionHoursEmpty", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        
       
         AlertString = AlertString + "SetAlertMessagesAjax_Permission('" + rm.GetString("lblSelectEmployee", ci) + "','" + rm.GetString("Alert_SelectvalidPermissionDate", ci) + "','" + rm.GetString("Alert_SelectvalidPermissionFromDateandTime", ci) + "'" + ",'" + rm.GetString("Alert_SelectvalidPermissionFromDateandTime", ci) + "'" + ",'" + rm.GetString("Master_Holiday_Select_Valid_Year", ci) + "'" + ",'" + rm.GetString("ALert_Permissionshouldnotbeappliedbeforedateofjoining", ci) + "'" + ",'" + rm.GetString("Alert_PermissionHoursfallsonWeeklyOffGlobalHoliday", ci) + "'" + ",'" + rm.GetString("Alert_SelectValidPermissionHours", ci) + "'" + ",'" + rm.GetString("Report_ShiftNotAllocated", ci) + "'" + ",'" + rm.GetString("Alert_PermissionHoursdoesnotfallinsidetheshift", ci) + "','" + rm.GetString("ALert_PermissionHoursfallwiththeshiftbreaktimes", ci) + "','" + rm.GetString("ALert_PermissionHoursShouldNotInNegativeHours", ci) + "','" + rm.GetString("Alert_PermissionHoursNotdefinedforthisemployee", ci) + "','" + rm.GetString("Alert_MaxNumberofInstancespermonthExceeds", ci) + "');";

        AlertString = AlertString + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "'," + "'" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "'," + "'" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'," + "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "'," + "'" + rm.GetString("Alert_ValiddateDateDDMMYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddateDateDDMMYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        AlertString += "</script>";

        // Registered under the key SetAlertMessages; a second registration with the same key in
        // the same request would be ignored.
        Page.RegisterStartupScript("SetAlertMessages", AlertString);

        // Checked after the alert script is registered; a failed check redirects to the landing
        // page.
        UserRights();

        // Input date and time patterns go into hidden fields for the client scripts; MDateFormat
        // is the display pattern used on the server.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);


        // No year setting means the page cannot judge any date: the user is alerted and sent, on
        // the client side, to the year settings page. The rest of Page_Load still runs on the
        // server.
        ds_Year = objClassCommon.GetYearsetting();
        if (ds_Year.Tables[0].Rows.Count <= 0)
        {


            string strAlertString = string.Empty;

            strAlertString += "<script language='javascript'>";
            strAlertString = strAlertString + "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "');" + "location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strAlertString += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strAlertString);

        }
        else
        {
            // First row only. YearSettings_Id goes to ViewState because the modify handler,
            // running on a postback, needs it to tag the saved application.
            StartYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["StartYear"]);
            EndYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["EndYear"]);
            gstrYearSettingStartDate = Convert.ToString(ds_Year.Tables[0].Rows[0]["FromDate"]);
            gstrYearSettingsEndDate = Convert.ToString(ds_Year.Tables[0].Rows[0]["ToDate"]);
            ViewState["YearSettings_Id"] = Convert.ToString(ds_Year.Tables[0].Rows[0]["YearSettings_Id"]);

            ds_Year.Dispose();

        }
        // Optional next year. When present its id is saved to ViewState, and the modify handler
        // lets permission dates reach its end date.
        ds_NextYear = objClassCommon.GetNextYearsetting();
        if (ds_NextYear.Tables[0].Rows.Count > 0)
        {
            gstrNextYearSettingStartDate = Convert.ToString(ds_NextYear.Tables[0].Rows[0]["FromDate"]);
            gstrNextYearSettingsEndDate = Convert.ToString(ds_NextYear.Tables[0].Rows[0]["ToDate"]);
            ViewState["NextYearSettings_Id"] = Convert.ToString(ds_NextYear.Tables[0].Rows[0]["YearSettings_Id"]);
            ds_NextYear.Dispose();
        }
        // int.Parse throws when Permission_Id is missing or not a whole number, so every request
        // to this page needs that query value.
        iLeavePermission_Id = int.Parse(Request.QueryString["Permission_Id"]);

        // Checks whether the page is loaded first time and it retrieves the values
        if (!Page.IsPostBack)
        {
            // Clears any sanction return address left in the session by another page.
            if (Session["SanctionUrl"] != null)
            {
                Session["SanctionUrl"] = null;
            }
            // Order matters: ViewDetails sets mEmployeeId and the date box, which GetEmployeeName
            // and CheckRemainingHours read, and ControlCreation builds the conversation table
            // last.
            ViewDetails();
            GetEmployeeName();
            CheckRemainingHours();
            ControlCreation();
        }
        // Refreshes the session group name for the logged-in employee on every request.
        // ViewDetails runs earlier in the same request, so its SuperAdmin check sees the value
        // stored by a previous request.
        DataSet Ds = new DataSet();
        Ds = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        if (Ds.Tables[0].Rows.Count > 0)
        {
            Session["UserGroupName"] = Convert.ToString(Ds.Tables[0].Rows[0]["GroupName"]);
        }
    }

    /// <summary>
    /// function to get EmployeeName
    /// </summary>
    public void GetEmployeeName()
    {
        // Without a logged-in user the request goes to the index page. Otherwise the employee is
        // loaded by mEmployeeId, so ViewDetails must have run first.
        if (Session["user"] == null || Convert.ToString(Session["user"]) == string.Empty)
        {
            Response.Redirect("../Index.aspx");
        }
        else
        {

            ds_EmployeeDetails = objEmployeeEventData.Select_EmployeeDetailsNewbyId(mEmployeeId);

            // Level and designation ids are kept in ViewState because SendMail uses them on a
            // later postback to look up the CC group addresses.
            ViewState["LevelId"] = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"]);
            ViewState["DesignationId"] = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["DesignationId"]);
            strFromEmailId = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["EmailId"]);
            string strFirstName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
            string strLastName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);
            // This overwrites the value ViewDetails put in the same label, so the employee code is
            // what shows. SendMail and the delete mail read this label as the employee id.
            lbl_EmployeeID.Text = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
            iEmployeeID = Convert.ToInt32(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Id"]);
            // Kept in ViewState so MailToReportingTo can find the employee during a delete
            // postback.
            ViewState["vEmployeeId"] = Convert.ToString(iEmployeeID);
            lbl_EmployeeName.Text = strFirstName + " " + strLastName;
        }
    }

    /// <summary>
    /// function to view the details of a leave application
    /// </summary>
    public void ViewDetails()
    {
        // Loads the stored application; the code reads only the first row, so an unknown id fails
        // at the next row access.
        ds_PermissionApplication = objPermissionEventData.SelectLeavePermissionByPermissionId(iLeavePermission_Id);

        // The whole table is kept in ViewState as the before-change copy; after a Resend reply the
        // modify handler compares its times with the saved record.
        ViewState["PermisisonBeforeModify"] = ds_PermissionApplication.Tables[0];

        mEmployeeId = Convert.ToInt32(ds_PermissionApplication.Tables[0].Rows[0]["Employee_Id"]);
        // An individual user opens only their own employee's permissions, as their list holds them.
        if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && mEmployeeId != Convert.ToInt32(Session["EmpAutoId"]))
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        // The hidden field carries the employee id to the modify and delete postbacks, where
        // mEmployeeId is no longer set.
        hdnEmployeeId.Value = Convert.ToString(mEmployeeId);
        // The stored status (Pending, Forwarded, Approved, Resend and others) drives which edits
        // and deletes are allowed and which mail is sent, so it is kept across postbacks.
        ViewState["StatusOfPermission"] = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Status"]);

        lbl_EmployeeID.Text = Convert.ToString(iEmployeeID);
        // Dates are parsed with the server culture and shown with the session display pattern, the
        // same pattern DateConvertion is given when they are read back.
        lbl_PermissionApplicationDate.Text = DateTime.Parse(Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_AppliedDate"])).ToString(Convert.ToString(Session["MDateFormat"]));
        TxtPermissionDate.Text = DateTime.Parse(Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Date"])).ToString(Convert.ToString(Session["MDateFormat"]));
        //---------------  original FROM And END Times -----------------
        string strDateTime = Convert.ToString(Session["MDateFormat"])+" "+Convert.ToString(Session["MTimeFormat"]);    
        string PermissionFromTime = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_FromTime"]);
        string PermissionToTime = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_ToTime"]);
        txt_StartTime.Text = Convert.ToDateTime(PermissionFromTime).ToString(strDateTime);
        txt_EndTime.Text = Convert.ToDateTime(PermissionToTime).ToString(strDateTime);
        // Original times and reason are kept so the deletion mail can report the stored hours even
        // if the user edited the boxes before pressing delete.
        ViewState["vPermissionFromTime"] = txt_StartTime.Text;
        ViewState["vPermissionToTime"] = txt_EndTime.Text;
        txtReason.Text = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Reason"]);
        ViewState["vReason"] = txtReason.Text;
        // Read for completeness; the modify handler always saves type 1.
        iPermissionType_Id = Convert.ToInt32(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Type"]);
        txtApprovalCC.Text = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["CcMail"]);
        // Copy of the applicant's email kept in ViewState; SendMail always adds it as a CC
        // address.
        EmployeeEamilId = Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["EmailId"]);
        ViewState["vsEmployeeEamilId"] = EmployeeEamilId;
        // Fills the hours box and a provisional remaining balance from the stored record.
        TimeDifference(txt_StartTime.Text, txt_EndTime.Text, Convert.ToString(ds_PermissionApplication.Tables[0].Rows[0]["Permission_Hours"]));
        DataSet ds = new DataSet();
        // The first conversation row's CommentsBy value is kept for SendMail, which sends a reply
        // to the reporting person when it is "1" and to the sanction authority when it is "2".
        ds = objPermissionEventData.GetPermissionConversation(iLeavePermission_Id);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ViewState["vwReplyToPerson"] = Convert.ToString(ds.Tables[0].Rows[0]["CommentsBy"]);
        }
        else
        {
            ViewState["vwReplyToPerson"] = string.Empty;
        }
        if (Convert.ToString(ViewState["StatusOfPermission"]) == "Resend")
        {
            // A Resend record is answered rather than saved, so the button caption changes;
            // LoadStrings restores the normal caption on every postback.
            btn_Modify.Text = "&nbsp;&nbsp;REPLY";
        }
    }
    /// <summary>
    /// function to get date difference
    /// </summary>
    /// <param name="FromTime"></param>
    /// <param name="EndTime"></param>
    /// <param name="PermissionHours"></param>
    public void TimeDifference(string FromTime, string EndTime, string PermissionHours)
    {
        // Rereads the session patterns because this method can run before any other method has set
        // them.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);

        // DateTimeConvertion with mode B turns the displayed start and end into strings
        // DateTime.Parse accepts.
        strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, FromTime, "B");
        strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, EndTime, "B");
        //------------------dd/MM/yyyy hh:mm:ss tt --------------------------------

        TimeSpan ts = new TimeSpan();
        DateTime Time1 = DateTime.Parse(strFromDateTime);

        ts = DateTime.Parse(strToDateTime).Subtract(Time1);

        string tsHourFormat;
        tsHourFormat = Convert.ToString(ts);
        int iHourFormat = tsHourFormat.LastIndexOf(':');
        
        // The stored hours are kept in ViewState; CheckHours adds them back to the balance so the
        // application's own hours are not counted twice when it is edited.
        string strPreviousTotNoOfHours = PermissionHours;
        ViewState["PreviousHours"] = strPreviousTotNoOfHours;

        string AppDate = objClassCommon.DateConvertion((Convert.ToString(Session["MDateFormat"])), TxtPermissionDate.Text);
        
        // Policy limits for the employee. The loop keeps the last row's monthly maximum, and an
        // empty result leaves MaxPermitHours unchanged.
        ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(mEmployeeId);
        
        foreach (DataRow dr in ds_MaxNoOfHours.Tables[0].Rows)
        {
            MaxPermitHours = Convert.ToString(dr["Permission_MaxHrs_Month"]);
        }
        
        // The remaining label briefly shows the monthly maximum; CheckRemainingHours, called next
        // in Page_Load, replaces it with maximum minus hours taken.
        txt_NumberOfHours.Text = PermissionHours;
        lblRemainNoOfHours.Text = MaxPermitHours;
    }
    /// <summary>
    /// function to get date difference
    /// </summary>
    /// <param name="d1">application Start date</param>
    /// <param name="d2">application End date</param>
    /// <returns>
    /// number of days applied</returns>
    public int DateDifference(DateTime d1, DateTime d2)
    {
        // Whole days from d2 to d1 plus one, an inclusive count. For d1 two days after d2 it
        // returns 3; equal dates return 1.
        TimeSpan ts = d1.Subtract(d2);

        int n = ts.Days + 1;

        return n;

    }
    /// <summary>
    /// function to calculate number of hours applied
    /// </summary>
    /// <param name="startTime">application permission start time</param>
    /// <param name="EndTime">application permission end time</param>
    /// <returns>number of hours applied</returns>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        // Both strings must be parseable date-times; the end minus the start gives the duration.
        TimeSpan ts = new TimeSpan();
        DateTime Time1 = DateTime.Parse(startTime);
        ts = DateTime.Parse(EndTime).Subtract(Time1);

        string tsHourFormat;
        // TimeSpan text is hh:mm:ss, so cutting at the last colon drops the seconds: 09:00 to
        // 11:30 gives 02:30:00 and returns 02:30. A span of a day or more gets a leading day
        // count, and a negative span a leading minus sign.
        tsHourFormat = Convert.ToString(ts);
        int iHourFormat = tsHourFormat.LastIndexOf(':');
        tsHourFormat = tsHourFormat.Remove(iHourFormat);
        return tsHourFormat;
    }
    /// <summary>
    /// function to check remaining number of hours
    /// </summary>
    /// <param name="NoOfHoursApplied">Number of days applied by employee</param>
    /// <param name="TotNoOfRemainingHours">total number of remaining hours</param>
    public void CheckHours(string NoOfHoursApplied, string TotNoOfRemainingHours)
    {
        //Convert hours to minutes and perform calculations then convert back to hours

        int intNoOfHoursApplied = ConvertHoursToMinutes(NoOfHoursApplied);
        // Works in minutes throughout. Example: balance 02:00 (120), stored hours 01:30 (90), new
        // request 02:30 (150): 120 + 90 - 150 = 60, which passes.
        int intTotNoOfRemainingHours = ConvertHoursToMinutes(TotNoOfRemainingHours);
        int intPreviousHours = ConvertHoursToMinutes(Convert.ToString(ViewState["PreviousHours"]));
        int intRemainingHours = 0;


        // Adding back the hours already stored for this application lets an edit keep the same
        // length without being counted against the balance twice.
        intTotNoOfRemainingHours = intTotNoOfRemainingHours + intPreviousHours;
        intRemainingHours = intTotNoOfRemainingHours - intNoOfHoursApplied;
        // Over the balance: an alert is queued and iModifyFlag goes to -1. The modify handler
        // keeps running its other checks but saves only while the flag is 0.
        if (intRemainingHours < 0)
        {
            base.Message(rm.GetString("Msg_ExceedPermissionHour", ci));
            iModifyFlag = -1;
        }
        else
        {
            // Zero or negative lengths, as when the end is not after the start, are refused with
            // the same flag.
            if (intNoOfHoursApplied <= 0)
            {
                base.Message(rm.GetString("Msg_ValidHour", ci));
                iModifyFlag = -1;
            }
            else
            {
                string AppliedDate = objClassCommon.DateConvertion((Convert.ToString(Session["MDateFormat"])), TxtPermissionDate.Text);
               
                // Refreshes ds_MaxNoOfHours; the modify handler's PermissionBeforeLeave and
                // PermissionAfterLeave checks read this refreshed data set afterwards, so they are
                // skipped when this branch is not reached and it holds no tables.
                ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(iEmployeeID);
                ds_HoursAlreadyTaken = objPermissionEventData.GetHoursAlreadyTaken(mEmployeeId, DateTime.Parse(strApplicationDate));

                TimeSpan ts = new TimeSpan();
                // Per-instance maximum and the hours box are both parsed as times of day and
                // subtracted. With a maximum of 02:00 and 02:30 requested, the difference is -0.5
                // hours, so the request is refused and the maximum is shown.
                string strMaxHours = Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["Permission_MaxHrs_Instance"]);
                string strHours = txt_NumberOfHours.Text;
                ts = DateTime.Parse(strMaxHours).Subtract(DateTime.Parse(strHours));

                if (ts.TotalHours < 0)
                {
                    iModifyFlag = -1;
                    base.Message(rm.GetString("Msg_MaxNoOfHrsInstance", ci) + " " + strMaxHours);
                }
            }
        }


    }
    /// <summary>
    /// function to convert number of hours (in hh:mm format) to minutes
    /// </summary>
    /// <param name="strHours">string in the format hh:mm</param>
    /// <returns>integer value of minutes for the given hours</returns>
    public int ConvertHoursToMinutes(string strHours)
    {
        string strformat = strHours;
        // Splits hh:mm on the colon. A string without a colon has no second part, and indexing it
        // throws.
        string[] hoursParts = strformat.Split(':');

        int iTotalMinutes = 0;
        string strHourstobeConverted;
        int iConvertedHourstoMins;
        strHourstobeConverted = Convert.ToString(hoursParts[0]);
        // Hours times 60 plus minutes: 02:30 becomes 120 + 30 = 150.
        iConvertedHourstoMins = Convert.ToInt32(strHourstobeConverted) * 60;

        iTotalMinutes = iConvertedHourstoMins + Convert.ToInt32(hoursParts[1]);
        return iTotalMinutes;
    }

    /// <summary>
    /// function to check remaining hours 
    /// </summary>
    public void CheckRemainingHours()
    {
            string AppliedDate = objClassCommon.DateConvertion((Convert.ToString(Session["MDateFormat"])), TxtPermissionDate.Text);
            // Needs mEmployeeId and the date box filled by ViewDetails. With no policy row nothing
            // below runs and the label keeps the monthly maximum set by TimeDifference, which is
            // empty when that loop found nothing.
            ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(mEmployeeId);
            if (ds_MaxNoOfHours.Tables[0].Rows.Count != 0)
            {
                foreach(DataRow dr in ds_MaxNoOfHours.Tables[0].Rows)
                {
                    // The last row wins; a null monthly maximum counts as 00:00, so any hours
                    // taken make the balance negative.
                    if (dr["Permission_MaxHrs_Month"] != DBNull.Value)
                    {
                        MaxPermitHours = Convert.ToString(dr["Permission_MaxHrs_Month"]);
                    }
                    else
                    {
                        MaxPermitHours = "00:00";
                    }
                }

                //---------------- Hours Applied Other instances-----------

                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                // Sets strApplicationDate for the first load; on postbacks CompareCurrentdate
                // refills it.
                strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, TxtPermissionDate.Text);
                ds_HoursAlreadyTaken = objPermissionEventData.GetHoursAlreadyTaken(mEmployeeId, DateTime.Parse(strApplicationDate));

                //--------------------- Remaining Hours-----------------------

                double Math1min = ConvertHoursMinsToMinutes(MaxPermitHours);
                // The taken value goes through ConvertHoursMinsToMinutes, so it must be in h:mm
                // form with a colon. Example: maximum 10:00 (600) minus taken 03:45 (225) leaves
                // 375 minutes, shown as 06:15.
                double Math2min = ConvertHoursMinsToMinutes(Convert.ToString(ds_HoursAlreadyTaken.Tables[0].Rows[0]["HoursTakenInMinutes"]));
                double Mathresult = Math1min - Math2min;
                string Math3hrs = ConvertMinutesToHoursMins(Mathresult);

                int HoursFormat = Math3hrs.LastIndexOf(':');
                string TotHoursAlreadyTaken = Math3hrs;
                // The modify handler reads this label back as the remaining balance, and an empty
                // label stops the modification with an alert.
                lblRemainNoOfHours.Text = TotHoursAlreadyTaken;
            }

    }







    /// <summary>
    /// function to modify a leave application
    /// </summary>
    /// <param name="sender">object containing even details</param>
    /// <param name="e">event arguments</param>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {

        // Users who are neither SuperAdmin nor hold special rights get the conversation table
        // rebuilt (dynamic controls are lost on postback) and may not touch Approved or Forwarded
        // records.
        if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["HasSpecialRights"]) != "True")
        {
            ControlCreation();
            if (Convert.ToString(ViewState["StatusOfPermission"]) == "Approved" || Convert.ToString(ViewState["StatusOfPermission"]) == "Forwarded")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotmodifythisrecordPermission", ci) + "');", true);
                return; 
            }
        }
        // An empty balance label means no policy limit was found, so the request is refused at the
        // bottom of this method.
        if (lblRemainNoOfHours.Text != string.Empty)
        {

            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["HasSpecialRights"]) != "True")
            {
                // Ordinary users may not move a permission to a past day; the date is compared
                // with today's date only, so today itself is allowed. The alert also sends the
                // browser back to the list.
                if (Convert.ToDateTime(objClassCommon.DateConvertion((Convert.ToString(Session["MDateFormat"])), TxtPermissionDate.Text)) < Convert.ToDateTime(DateTime.Now.ToShortDateString()))
                {
                    string str = string.Empty;
                    str += "<script language='javascript'>";
                    str = str + "alert('" + rm.GetString("Permission_PastDate", ci) + "');" + "location.href='TA_UI_Transactions_LeavePermission.aspx';";
                    str += "</script>";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", str, false);

                    return;
                }
            }
            // Validation runs before this handler, and the validator CompareCurrentdate fills
            // strApplicationDate as a side effect, which the checks below rely on.
            if (Page.IsValid)
            {
                // Apostrophes are doubled only to measure the length; the saved reason is the
                // plain text box value. A reason of 999 characters with two apostrophes measures
                // 1001 and is refused.
                string truncReasonString = txtReason.Text.Trim().Replace("'", "''");


                // Maximum length check

                if (truncReasonString.Length > 1000)
                {
                    Message("Maximum character for Reason is 1000");
                }
                else
                {

                    gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                    gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);

                    // Converts the edited start and end with the session patterns into parseable
                    // strings used by every check below.
                    strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_StartTime.Text, "B");
                    strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");
                    //------------------dd/MM/yyyy hh:mm:ss tt --------------------------------
                    int StartYear1 = Convert.ToDateTime(strFromDateTime).Year;
                    int EndYear1 = Convert.ToDateTime(strToDateTime).Year;
                    // Both the start year and the end year must lie between StartYear and EndYear.
                    // With both set to the same year Y, a range that ends in Y + 1 is refused.
                    if (!(StartYear1 >= StartYear && StartYear1 <= EndYear) || EndYear1 < StartYear || EndYear1 > EndYear)
                    {
                        lbl_Error.Text = rm.GetString("Master_Holiday_Select_Valid_Year", ci);
                        return;
                    }
                    
                    // Dates before the current year setting start are refused. This branch and its
                    // else are exclusive, so nothing else runs.
                    if (DateTime.Parse(strApplicationDate) < DateTime.Parse(gstrYearSettingStartDate))
                    {
                        Message("Permission duration should not be less than the current year");
                    }
                    else
                    {                        
                        int n = 0, m = 0;

                        // Convert.ToString of a missing ViewState entry is empty, so this test is
                        // true exactly when a next-year id was stored; then dates up to the next
                        // year end are allowed, otherwise only up to the current year end.
                        if (ViewState["NextYearSettings_Id"] != null || Convert.ToString(ViewState["NextYearSettings_Id"]) != string.Empty)
                        {
                            //If Next Year Settings is availale
                            if (DateTime.Parse(strApplicationDate) > DateTime.Parse(gstrNextYearSettingsEndDate))
                            {
                                Message("Permission application cannot be raised beyond the next year");
                                return;
                            }
                        }
                        else
                        {
                            //If Next Year Settings is not available
                            if (DateTime.Parse(strApplicationDate) > DateTime.Parse(gstrYearSettingsEndDate))
                            {
                                Message("Permission application cannot be raised beyond the current year");
                                return;
                            }
                        }

                        //First year validation
                        n = 0;
                        // Decides which year setting the saved record belongs to. A date after the
                        // current year end but before the next year start matches neither, and the
                        // id stays empty.
                        if (DateTime.Parse(strApplicationDate) <= DateTime.Parse(gstrYearSettingsEndDate))
                        {
                            n = 1;
                        }
                        else if (DateTime.Parse(strApplicationDate) >= DateTime.Parse(gstrNextYearSettingStartDate))//Second year validation
                        {
                            m = 1;
                        }

                        string strLeavePolicyyYearsetting_Id = string.Empty;

                        if (n == 1)
                        {
                            //between current year start and end date
                            strLeavePolicyyYearsetting_Id = Convert.ToString(ViewState["YearSettings_Id"]);
                        }
                        else if (m == 1)
                        {
                            strLeavePolicyyYearsetting_Id = Convert.ToString(ViewState["NextYearSettings_Id"]);
                        }
                        // The employee id comes from the hidden field, since mEmployeeId and the
                        // field value do not survive the postback.
                        iEmployeeID = Convert.ToInt32(hdnEmployeeId.Value);
                        string strApprovalStatus = string.Empty;
                        string strReportingInApprovalStatus = string.Empty;


                        // isSameReportingPerson becomes true only when both email rows exist,
                        // neither value is null or empty, and they match; it later lets a
                        // non-pending record through when approval is still required.
                        ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(iEmployeeID);
                        dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(iEmployeeID);
                        bool isSameReportingPerson = false;
                        if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0 && dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                        {
                            if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value && dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                            {
                                if (Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != "" && Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != "")
                                {
                                    if (Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) == Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]))
                                    {
                                        isSameReportingPerson = true;
                                    }
                                }
                            }
                        }


                        int intLeavePolicy = 0;

                        // Which license page is checked for permission sanctioning depends on the
                        // result of the check with id 185.
                        intLeavePolicy = objClassCommon.CheckPageExistsInLicense(185);

                        if (intLeavePolicy == 0)
                        {
                            permissionSanctionExists = objClassCommon.CheckPageExistsInLicense(248);
                        }
                        else
                        {
                            permissionSanctionExists = objClassCommon.CheckPageExistsInLicense(110);
                        }

                        // License check that decides whether company approval settings are read.
                        approvalSettingsPageExists = objClassCommon.CheckPageExistsInLicense(228);

                        if (permissionSanctionExists == 1)
                        {
                            if (approvalSettingsPageExists == 1)
                            {
                                // With sanctioning and approval settings licensed, the company's
                                // settings decide the outcome: Approval false means Approved,
                                // Approval true asks GetApprovalStatus for the status when
                                // ReportsBasedOn is set. No settings row stops with an alert. A
                                // null data set or one without tables leaves the status empty.
                                int CompanyId = GetCompanyId(iEmployeeID);

                                DataSet ds_ApprovalSettings = new DataSet();
                                ShiftEvenData objShiftEvent = new ShiftEvenData();

                                ds_ApprovalSettings = objShiftEvent.SelectApprovalSettings(CompanyId);
                                if (ds_ApprovalSettings != null)
                                {
                                    if (ds_ApprovalSettings.Tables.Count > 0)
                                    {
                                        if (ds_ApprovalSettings.Tables[0].Rows.Count > 0)
                                        {
                                            if (!Convert.ToBoolean(ds_ApprovalSettings.Tables[0].Rows[0]["Approval"]))
                                            {
                                                strApprovalStatus = "Approved";
                                            }
                                            else
                                            {

                                                if (Convert.ToString(Session["ReportsBasedOn"]) != string.Empty)
                                                {
                                                    string StrEmp_Code_Id1 = objShiftEvent.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(hdnEmployeeId.Value),
                                                        Convert.ToBoolean(Session["ReportsBasedOn"]));

                                                    if (StrEmp_Code_Id1 != string.Empty && StrEmp_Code_Id1 != null)
                                                    {
                                                        strApprovalStatus = StrEmp_Code_Id1;
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                            return;
                                        }
                                    }
                                }


                            }
                        }
                        else
                        {
                            // Without the sanction license every modification counts as approved.
                            strApprovalStatus = "Approved";
                        }

                        // Pending and Resend records may always be edited. Any other status, such
                        // as Forwarded, is refused when the computed status is Approved or when
                        // the reporting and sanction persons differ; with approval required and
                        // one shared person it is allowed.
                        if (Convert.ToString(ViewState["StatusOfPermission"]) != "Pending")
                        {
                            if (Convert.ToString(ViewState["StatusOfPermission"]) != "Resend")
                            {
                                if (strApprovalStatus == "Approved")
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotmodifythisrecordPermission", ci) + "');", true);                                    
                                    return; 
                                }
                                else
                                {
                                    if (isSameReportingPerson)
                                    { }
                                    else
                                    {
                                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotmodifythisrecordPermission", ci) + "');", true);
                                        return;
                                    }
                                }

                            }
                        }
                        // Level name and employee code come from the hidden employee id; with no
                        // row the user is told to pick an employee and nothing is saved.
                        ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));

                        if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
                        {
                            strlevelName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["levelName"]);
                            EmpID = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_id"]);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("lblSelectEmployee", ci) + "');", true);
                            return;


                        }




                        //Calculate Numberof Hours Applied

                        dNumberOfHoursApplied = CalculateNumberOfHoursApplied(strFromDateTime, strToDateTime);

                        // Hours are recomputed from the edited times and written back to the box;
                        // 10:00 to 12:15 gives 02:15. CheckHours then reads this box for its
                        // per-instance test.
                        txt_NumberOfHours.Text = Convert.ToString(dNumberOfHoursApplied);
                        // The balance shown on the page, computed on the first load, is the limit
                        // CheckHours applies.
                        dNoOfRemainingHours = lblRemainNoOfHours.Text;


                        CheckHours(dNumberOfHoursApplied, dNoOfRemainingHours);

                        //Check the policy conditions

                        DataSet dsCheckPolicy = new DataSet();

                        DataSet dsShiftId = new DataSet();
                        // Shift id for the employee code and the permission date's year, month and
                        // day; only the first cell is read, so a missing shift row throws.
                        dsShiftId = objPermissionEventData.GetShiftID(EmpID, DateTime.Parse(strApplicationDate).Year, DateTime.Parse(strApplicationDate).Month, DateTime.Parse(strApplicationDate).Day);                      
                        int shiftId = Convert.ToInt32(dsShiftId.Tables[0].Rows[0][0]);
                        // Returns First Half, Second Half or an empty string when the times do not
                        // sit wholly inside one half.
                        string shift = PermissionStatusonShift(strApplicationDate, shiftId, DateTime.Parse(strFromDateTime), DateTime.Parse(strToDateTime));

                        if (ds_MaxNoOfHours.Tables.Count > 0)
                        {
                            if (ds_MaxNoOfHours.Tables[0].Rows.Count > 0)
                            {
                                // Applies only when the policy's PermissionBeforeLeave is False. A
                                // second-half permission is refused when the leave row found has
                                // Leave_SessionFrom equal to First half; a first-half permission
                                // passes.
                                if (Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["PermissionBeforeLeave"]) == "False")
                                {
                                    dsCheckPolicy = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionBeforeLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());

                                    if (dsCheckPolicy.Tables.Count > 0)
                                    {
                                        if (dsCheckPolicy.Tables[0].Rows.Count > 0)
                                        {
                                            if (shift == "First Half")
                                            {
                                            }
                                            else if (shift == "Second Half")
                                            {
                                                if (Convert.ToString(dsCheckPolicy.Tables[0].Rows[0]["Leave_SessionFrom"]) == "First half")
                                                {
                                                    Message(rm.GetString("Msg_PermissionBeforeLeave", ci));
                                                    return;
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        if (ds_MaxNoOfHours.Tables.Count > 0)
                        {
                            if (ds_MaxNoOfHours.Tables[0].Rows.Count > 0)
                            {
                                // Mirror check for PermissionAfterLeave False: a first-half
                                // permission is refused when the leave row found has
                                // Leave_SessionTo equal to Second half.
                                if (Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["PermissionAfterLeave"]) == "False")
                                {
                                    dsCheckPolicy = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionAfterLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());

                                    if (dsCheckPolicy.Tables.Count > 0)
                                    {
                                        if (dsCheckPolicy.Tables[0].Rows.Count > 0)
                                        {
                                            if (shift == "First Half")
                                            {
                                                if (Convert.ToString(dsCheckPolicy.Tables[0].Rows[0]["Leave_SessionTo"]) == "Second half")
                                                {
                                                    Message(rm.GetString("Msg_PermissionAfterLeave", ci));
                                                    return;
                                                }
                                            }
                                            else if (shift == "Second Half")
                                            {
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        // Checked regardless of policy: any row for PermissionOnLeave means the
                        // time already overlaps an application, and the save is refused.
                        dsCheckPolicy = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionOnLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());

                        if (dsCheckPolicy.Tables.Count > 0)
                        {
                            if (dsCheckPolicy.Tables[0].Rows.Count > 0)
                            {
                                Message(rm.GetString("Msg_AppliedAlready", ci));
                                return;
                            }
                        }

                        // Every saved modification gets type 1, whatever type was stored.
                        iPermissionType_Id = 1;
                        strFromTime = DateTime.Parse(strFromDateTime).ToLongTimeString();
                        strEndTime = DateTime.Parse(strToDateTime).ToLongTimeString();
                        strReason = txtReason.Text;


                        // Any failed hour check in CheckHours left the flag at -1, and then the
                        // method ends here after its alert.
                        if (iModifyFlag == 0)
                        {
                            string strStatusofPermission = string.Empty;
                            // A Resend record is saved with status Reply; every other status is
                            // saved unchanged.
                            if (Convert.ToString(ViewState["StatusOfPermission"]) == "Resend")
                            {
                                strStatusofPermission = "Reply";
                            }
                            else
                            {
                                strStatusofPermission = Convert.ToString(ViewState["StatusOfPermission"]);
                            }
                            string strApprovalCC = txtApprovalCC.Text;
                            string NoOfHours = txt_NumberOfHours.Text;

                            DataSet ds = new DataSet();

                            // The first result row carries the resulting status in column 0, the
                            // UnPlanned flag later used to choose the CC group, and the reason,
                            // Permission_Id and LevelId used for the mail.
                            ds = objPermissionEventData.EditPermissionApplication(iLeavePermission_Id, iPermissionType_Id, strApplicationDate, strFromDateTime, strToDateTime, strReason, Convert.ToString(Session["EmpAutoId"]), strStatusofPermission, strApprovalCC, NoOfHours, strLeavePolicyyYearsetting_Id);
                            
                             if (ds.Tables.Count > 0)
                                            {
                                                if (ds.Tables[0].Rows.Count > 0)
                                                {
                                                    strApprovalStatus = Convert.ToString(ds.Tables[0].Rows[0][0]);
                                                    ViewState["IntimationType"] = Convert.ToString(ds.Tables[0].Rows[0]["UnPlanned"]);
                                                
                                                }
                                            }

                            
                                        
                             // The reason as stored by the save, used in the mail body.
                             string strLeaveReason = Convert.ToString(ds.Tables[0].Rows[0]["Reason"]);

                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                if (ds.Tables[0].Rows[0]["Permission_Id"] != DBNull.Value)
                                {
                                    if (!String.Equals(Convert.ToString(ds.Tables[0].Rows[0]["Permission_Id"]), string.Empty))
                                    {
                                        int Permission_Id = Convert.ToInt32(ds.Tables[0].Rows[0]["Permission_Id"]);
                                        intPermissionId = Permission_Id;
                                        // Reloads the saved record and keeps it as the
                                        // after-change copy for the Resend comparison below.
                                        ds_PermissionApplication = objPermissionEventData.SelectLeavePermissionByPermissionId(Permission_Id);
                                        ViewState["PermissionAfterModify"] = ds_PermissionApplication.Tables[0];
                                    }
                                }
                                if (ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                                {
                                    if (!String.Equals(Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]), string.Empty))
                                    {
                                        intLevelId = Convert.ToInt64(ds.Tables[0].Rows[0]["LevelId"]);
                                    }
                                }
                            }

                            // For a reply, ModifyStatus becomes true when either the start or the
                            // end time differs from the stored values; SendMail then copies the CC
                            // group on the reply mail.
                            if (Convert.ToString(ViewState["StatusOfPermission"]) == "Resend")
                            {
                                DataTable TBPermisisonBeforeModify = new DataTable();
                                DataTable TBPermissionAfterModify = new DataTable();
                                TBPermisisonBeforeModify = (DataTable)ViewState["PermisisonBeforeModify"];
                                TBPermissionAfterModify = (DataTable)ViewState["PermissionAfterModify"];

                                if (Convert.ToString(TBPermisisonBeforeModify.Rows[0]["Permission_FromTime"]) != Convert.ToString(TBPermissionAfterModify.Rows[0]["Permission_FromTime"]))
                                {
                                    ViewState["ModifyStatus"] = true;
                                }
                                if (Convert.ToString(TBPermisisonBeforeModify.Rows[0]["Permission_ToTime"]) != Convert.ToString(TBPermissionAfterModify.Rows[0]["Permission_ToTime"]))
                                {
                                    ViewState["ModifyStatus"] = true;
                                }

                            }

                            if (Convert.ToString(ViewState["StatusOfPermission"]) == "Resend")
                            {
                                // Records the reply text in the conversation under the logged-in
                                // employee.
                                objPermissionEventData.UpdatePermissionApplicationConversation(iLeavePermission_Id, "Reply", 0, strReason, Convert.ToInt32(Session["EmpAutoId"]));
                            }

                            DataTable dtPermissionApp = new DataTable();
                            string empMailId = string.Empty;
                            string strEmailIdSanctioningAuthority = string.Empty;
                            // Gives the employee's mobile number and first name for the SMS step.
                            dtPermissionApp = objPermissionEventData.GetPermissionByPermissionId(iLeavePermission_Id);
                            empMailId = Convert.ToString(dtPermissionApp.Rows[0]["emailId"]);

                            string strAppliedDate = strApplicationDate;

                            int intFirstLevelAuthorityId = 0, intSecondLevelAuthorityId = 0;

                            // When the save reports Approved, the processed-data flag is reset for
                            // that single day, since the from and to dates passed are the same.
                            if (strApprovalStatus == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateProcessedDataFlag(iEmployeeID, strAppliedDate, strAppliedDate,0);
                            }

                            // Reloads both authority rows to get their employee ids; int.Parse
                            // requires a non-null Employee_Id when a row exists.
                            ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(iEmployeeID);
                            if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                            {
                                intFirstLevelAuthorityId = int.Parse(Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["Employee_Id"]));
                            }

                            dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(iEmployeeID);
                            if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                            {
                                intSecondLevelAuthorityId = int.Parse(Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["Employee_Id"]));
                            }


                            // The sanction email is used only when its row exists with a non-null,
                            // non-empty value; otherwise it stays empty.
                            strEmailIdSanctioningAuthority = "";
                            if (dsEmailIdOfSanctionAuthority != null)
                            {
                                if (dsEmailIdOfSanctionAuthority.Tables.Count > 0)
                                {
                                    if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                        {
                                            if (Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != "")
                                            {
                                                strEmailIdSanctioningAuthority = Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                                            }
                                        }
                                    }
                                }
                            }


                            // Mail goes out only when the reporting-to email is present. Without
                            // it no mail is attempted, and checkEmail stays true.
                            if (ds_EmailIdOfReportingTo != null)
                            {
                                if (ds_EmailIdOfReportingTo.Tables.Count > 0)
                                {
                                    if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                                        {
                                            if (Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != String.Empty)
                                            {
                                                strEmailIdReportingTo = Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);

                                                SendMail(intPermissionId, intLevelId, intFirstLevelAuthorityId, intSecondLevelAuthorityId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, Convert.ToString(ViewState["vsEmployeeEamilId"]), dNumberOfHoursApplied, txt_StartTime.Text, txt_EndTime.Text, TxtPermissionDate.Text, strLeaveReason, strlevelName, strStatusType);
                                            }
                                        }
                                    }
                                }
                            }
                            
                            //Sms-Notification
                            try
                            {
                                DataSet ds_getGateway = new DataSet();
                                DataSet dsTemplateStatus = new DataSet();
                                bool blnSendToEmployee = false;
                                string strServiceURL = "";
                                string strDestinationKey = "";
                                string strMessageKey = "";
                                string strMobileNumber = "";
                                string UserName = "";
                                string strMessageType = "";
                                bool SMSReceiverEmp = false;

                                // SMS template type follows the saved status; for any other
                                // status, such as Reply, the type stays empty.
                                if (strStatusofPermission == "Pending")
                                    strMessageType = "Permission Application - Apply";
                                else if (strStatusofPermission == "Forwarded")
                                    strMessageType = "Permission Application - Forward";
                                else if (strStatusofPermission == "Approved")
                                    strMessageType = "Permission Application - Approved";

                                dsTemplateStatus = objsms.GetTemplateStauts(strMessageType);

                                string sendSMSEmp = string.Empty;


                                // Nothing is texted unless the template exists and its Status is
                                // true and a gateway row is configured.
                                if (dsTemplateStatus.Tables.Count > 0)
                                {
                                    if (dsTemplateStatus.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTemplateStatus.Tables[0].Rows[0]["Status"]))
                                    {
                                        ds_getGateway = objsms.SelectGatewayDetails();

                                        if (ds_getGateway.Tables.Count > 0)
                                        {
                                            if (ds_getGateway.Tables[0].Rows.Count > 0)
                                            {
                                                strServiceURL = Convert.ToString(ds_getGateway.Tables[0].Rows[0]["ServiceUrl"]);
                                                strDestinationKey = Convert.ToString(ds_getGateway.Tables[0].Rows[0]["DestinationKey"]);
                                                strMessageKey = Convert.ToString(ds_getGateway.Tables[0].Rows[0]["MessageKey"]);
                                                // When the template targets the employee, the
                                                // employee's mobile number and first name come from
                                                // the application lookup.
                                                blnSendToEmployee = Convert.ToBoolean(dsTemplateStatus.Tables[0].Rows[0]["ToEmployee"]);

                                                if (blnSendToEmployee)
                                                {
                                                    if (dtPermissionApp.Rows.Count > 0)
                                                    {
                                                        if (dtPermissionApp.Rows.Count > 0)
                                                        {
                                                            strMobileNumber = Convert.ToString(dtPermissionApp.Rows[0]["Mobile_Number"]);
                                                            UserName = Convert.ToString(dtPermissionApp.Rows[0]["Employee_FirstName"]);
                                                        }
                                                    }
                                                }
                                                DataSet dsMessage = new DataSet();
                                                // Table 0 holds the message text and table 1 the
                                                // receiver rows.
                                                dsMessage = objsms.GetReceiversDetails(strMessageType, EmpID, UserName, txt_StartTime.Text + " To " + txt_EndTime.Text, "", Convert.ToString(dNumberOfHoursApplied));

                                                if (dsMessage.Tables.Count > 0)
                                                {
                                                    if (dsMessage.Tables[1].Rows.Count > 0)
                                                    {

                                                        // Each receiver with a number is texted; if that
                                                        // receiver's SwipeCardNo equals the employee code,
                                                        // the employee counts as already reached. Receivers
                                                        // without a number are logged with the User Name
                                                        // placeholder replaced and mark the SMS as failed.
                                                        foreach (DataRow dr in dsMessage.Tables[1].Rows)
                                                        {
                                                            if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                            {
                                                                blnCheckSMS = objsms.SendSMSNotifications(strServiceURL, strDestinationKey, strMessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsMessage.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), EmpID, strMessageType, Convert.ToString(dr["SwipeCardNo"]));
                                                                if (Convert.ToString(dr["SwipeCardNo"]) == EmpID)
                                                                {
                                                                    SMSReceiverEmp = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (Convert.ToString(dsMessage.Tables[0].Rows[0]["Message"]).Contains("{User Name}"))
                                                                {
                                                                    sendSMSEmp = Convert.ToString(dsMessage.Tables[0].Rows[0]["Message"]).Replace("{User Name}", Convert.ToString(dr["Receivers"]));
                                                                }
                                                                objsms.InsertLogDetails(strMessageType, Convert.ToString(dr["SwipeCardNo"]), EmpID, false, Convert.ToString(sendSMSEmp), "Mobile Number is not configured in employee master");
                                                                blnCheckSMS = false;
                                                            }
                                                        }

                                                    }
                                                }

                                                // The employee is texted directly only when not
                                                // already reached through the receiver list; a
                                                // missing number is logged as a failure only when
                                                // the template targets the employee.
                                                if (strMobileNumber != string.Empty && SMSReceiverEmp == false)
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(strServiceURL, strDestinationKey, strMessageKey, "", Convert.ToString(dsMessage.Tables[0].Rows[0]["Message"]), Convert.ToString(strMobileNumber), EmpID, strMessageType, Convert.ToString(EmpID));
                                                }
                                                else if (strMobileNumber == string.Empty && SMSReceiverEmp == false)
                                                {
                                                    if (blnSendToEmployee)
                                                    {
                                                        objsms.InsertLogDetails(strMessageType, Convert.ToString(EmpID), EmpID, false, Convert.ToString(dsMessage.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        blnCheckSMS = false;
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

                            string strAlertString = string.Empty;

                            // Picks the alert from the two outcome flags; when both failed the
                            // email-not-sent text is shown. Every branch then returns the browser
                            // to the permission list.
                            if (checkEmail == true && blnCheckSMS == true)
                            {
                                strAlertString += "<script language='javascript'>";
                                strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationsaved", ci) + "');";
                                strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                                strAlertString += "</script>";
                            }
                            else
                            {
                                if (checkEmail == false && blnCheckSMS == true)
                                {
                                    strAlertString += "<script language='javascript'>";
                                    strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent", ci) + "');";
                                    strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                                    strAlertString += "</script>";
                                }
                                else
                                {
                                    if (checkEmail == true && blnCheckSMS == false)
                                    {
                                        strAlertString += "<script language='javascript'>";
                                        strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationSavedbutSMSisnottriggered", ci) + "');";
                                        strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                                        strAlertString += "</script>";
                                    }
                                    else
                                    {
                                        strAlertString += "<script language='javascript'>";
                                        strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent", ci) + "');";
                                        strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                                        strAlertString += "</script>";

                                    }
                                }
                            }
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strAlertString, false);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            // Reached when the balance label is empty, meaning no permission limit was found for
            // the employee.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_AvailableHourscouldnotbeempty", ci) + "');", true);  

        }
    }



/// <summary>
/// Works out which shift half holds the whole permission. Each half's bounds are the permission
/// date joined with the shift's time strings; a missing bound stays at DateTime.MinValue, which
/// makes that half's test fail. For a night shift, half times ending in AM move to the next day.
/// </summary>
protected  string PermissionStatusonShift(string PermissionDate,int shiftId, DateTime PermissionFromTime,DateTime PermissionToTime)
    {
    

        DataSet ds_Shift = new DataSet();
        string shiftstarttime = string.Empty;
        string shiftendtime = string.Empty;
        string firsthalfstarttime=string.Empty;
        string firshalfendtime = string.Empty;
        string secondhalfstarttime = string.Empty;
        string secondhalfendtime = string.Empty;
        string shiftstatus = string.Empty;
        //shift Time Start & End

        DateTime dttime1 = new DateTime();
        DateTime dttime2 = new DateTime();
        DateTime dttime3 = new DateTime();
        DateTime dttime4 = new DateTime();


        // Only the first row of the shift is read.
        ds_Shift = objPermissionEventData.GetShiftTime(shiftId);
        if (ds_Shift.Tables.Count > 0)
        {
            if (ds_Shift.Tables[0].Rows.Count > 0)
            {
                if (ds_Shift.Tables[0].Rows[0]["shift_StartTime"] != DBNull.Value)
                {
                    shiftstarttime  = Convert.ToString(ds_Shift.Tables[0].Rows[0]["shift_StartTime"]);
                }

                if (ds_Shift.Tables[0].Rows[0]["shift_EndTime"] != DBNull.Value)
                {
                    shiftendtime  = Convert.ToString(ds_Shift.Tables[0].Rows[0]["shift_EndTime"]);
                }

                if (ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"] != DBNull.Value)
                {
                    // PermissionDate must be a date string that DateTime.Parse accepts once a time
                    // is appended.
                    dttime1 = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]));
                    firsthalfstarttime = Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]);
                }

                if (ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"] != DBNull.Value)
                {
                    dttime2 = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]));
                    firshalfendtime = Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]);
                }
                if (ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"] != DBNull.Value)
                {
                    dttime3 = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]));
                    secondhalfstarttime = Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]);
                }

                if (ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"] != DBNull.Value)
                {
                    dttime4 = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]));
                    secondhalfendtime = Convert.ToString(ds_Shift.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]);
                }
                // The AM or PM marker is read from characters 6 and 7, so the times must look like
                // 09:00 PM. The single & evaluates both sides, so both strings must be at least
                // eight characters long. Example: a 10:00 PM to 06:00 AM shift with a second half
                // from 02:00 AM has its second-half bounds moved one day forward.
                if (shiftstarttime.Substring(6, 2) == "PM" & shiftendtime.Substring(6, 2) == "AM")
                {
                    if (firshalfendtime != string.Empty)
                    {
                        if (firshalfendtime.Substring(6, 2) == "AM")
                        {
                            dttime2 = dttime2.AddDays(1);
                        }

                    }
                    if (secondhalfstarttime != string.Empty)
                    {
                        if (secondhalfstarttime.Substring(6, 2) == "AM")
                        {
                            dttime3 = dttime3.AddDays(1);
                        }

                    }
                    if (secondhalfendtime != string.Empty)
                    {
                        if (secondhalfendtime.Substring(6, 2) == "AM")
                        {
                            dttime4 = dttime4.AddDays(1);
                        }

                    }

                }
            }
        }

        //-------------  permission status on shift start

        if (PermissionFromTime >= dttime1 & PermissionFromTime <= dttime2 & PermissionToTime >= dttime1 & PermissionToTime <= dttime2)
        {
            shiftstatus  = "First Half";
        }
        else if (PermissionFromTime >= dttime3 & PermissionFromTime <= dttime4 & PermissionToTime >= dttime3 & PermissionToTime <= dttime4)
        {
            shiftstatus  = "Second Half";
        }

        return shiftstatus;

    }
    /// <summary>
    /// function to delete a leave application
    /// </summary>
    /// <param name="sender">object containing even details</param>
    /// <param name="e">event arguments</param>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Any exception in the delete path ends in the cannot-delete alert.
        try
        {
            int intEmployeeId = Convert.ToInt32(hdnEmployeeId.Value);

            string strApprovalStatus = string.Empty;

            // Without the approval settings license, or when the company's Approval is false,
            // approval is not required; a missing settings row stops with an alert.
            approvalSettingsPageExists = objClassCommon.CheckPageExistsInLicense(228);
            if (approvalSettingsPageExists == 1)
            {
                int CompanyId = GetCompanyId(intEmployeeId);

                DataSet ds_ApprovalSettings = new DataSet();
                ShiftEvenData objShiftEvent = new ShiftEvenData();

                ds_ApprovalSettings = objShiftEvent.SelectApprovalSettings(CompanyId);
                if (ds_ApprovalSettings != null)
                {
                    if (ds_ApprovalSettings.Tables.Count > 0)
                    {
                        if (ds_ApprovalSettings.Tables[0].Rows.Count > 0)
                        {
                            if (!Convert.ToBoolean(ds_ApprovalSettings.Tables[0].Rows[0]["Approval"]))
                            {
                                strApprovalStatus = "ApprovalNotRequired";
                            }
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                            return;
                        }
                    }
                }
            }
            else
            {
                strApprovalStatus = "ApprovalNotRequired";
            }

            // A Pending record, or any record when approval is not required, is deleted for anyone
            // who reached this page with delete rights.
            if (Convert.ToString(ViewState["StatusOfPermission"]) == "Pending" || strApprovalStatus == "ApprovalNotRequired")
            {
                objPermissionEventData.Delete_PermissionApplication(iLeavePermission_Id, Convert.ToInt32(Session["EmpAutoId"]));
                 gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, TxtPermissionDate.Text);

                string AppliedDate = strApplicationDate;


                // Without approval the processed-data flag for that day is reset; with approval
                // the reporting person is mailed about the deletion instead.
                if (strApprovalStatus == "ApprovalNotRequired")
                {
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(intEmployeeId, AppliedDate, AppliedDate,0);
                }
                else
                {
                     MailToReportingTo();
                }




                string strAlertString = string.Empty;
                strAlertString += "<script language='javascript'>";
                strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationDeleted", ci) + "');";
                strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                strAlertString += "</script>";
                // Registered under the Alert key; if the deletion mail failed, its own Alert
                // script was registered first and is the one that runs.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strAlertString, false);
            }
            else
            {
                // Other statuses may be deleted only by SuperAdmin or special-rights users, and
                // not when IndividualUsers is True.
                if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
                {
                    if (Convert.ToString(Session["IndividualUsers"]) == "True")
                    {
                        // Rebuilds the conversation table before refusing, because dynamic
                        // controls do not survive the postback.
                        ControlCreation();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotdeletethisrecordPermission", ci) + "');", true);
                        return;
                    }
                    else
                    {
                        objPermissionEventData.Delete_PermissionApplication(iLeavePermission_Id, Convert.ToInt32(Session["EmpAutoId"]));
                        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                        strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, TxtPermissionDate.Text);

                        string AppliedDate = strApplicationDate;


                        if (strApprovalStatus == "ApprovalNotRequired")
                        {
                            objLeaveApplicationEventData.UpdateProcessedDataFlag(intEmployeeId, AppliedDate, AppliedDate,0);
                        }
                        else
                        {
                            MailToReportingTo();
                        }




                        string strAlertString = string.Empty;
                        strAlertString += "<script language='javascript'>";
                        strAlertString = strAlertString + "alert('" + rm.GetString("Alert_PermissionApplicationDeleted", ci) + "');";
                        strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                        strAlertString += "</script>";
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strAlertString, false);
                    }
                }
                else
                {
                    ControlCreation();
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotdeletethisrecordPermission", ci) + "');", true);
                    return;
                }
            }

        }
        catch
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotdeletethisrecordPermission", ci) + "');", true);
        }
    }
    /// <summary>
    /// function to cancel
    /// </summary>
    /// <param name="sender">object containing even details</param>
    /// <param name="e">event arguments</param>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves the page without saving.
        Response.Redirect("TA_UI_Transactions_LeavePermission.aspx");
    }
    /// <summary>
    /// function to compare application date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            // Server check that the end is not before the start, counted in whole days of the
            // difference.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);

            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_StartTime.Text, "B");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");
            //------------------dd/MM/yyyy hh:mm:ss tt --------------------------------

            DateTime Date1Check = DateTime.Parse(strToDateTime);
            DateTime Date2Check = DateTime.Parse(strFromDateTime);
            TimeSpan TsDateCheck = Date1Check.Subtract(Date2Check);

            // TimeSpan.Days drops the fractional part. An exception leaves IsValid as the
            // validator set it before the call.
            int n = TsDateCheck.Days;
            if (n >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch { }

    }
    /// <summary>
    /// function to compare current date with from date and to date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            //----------------------/*Modified Leave Application Start Date Vs Current Date*/---------------------------
            strApplicationDate = objClassCommon.DateTimeConvertion(gstrDateFormat, TxtPermissionDate.Text, "D");
            DateTime DateTimeCheck = DateTime.Now;
            DateTime AppDate = DateTime.Parse(strApplicationDate);
            // The date is at midnight and the current time is later, so today gives a difference
            // above minus one day and Days 0, which passes; yesterday gives Days -1 and fails.
            TimeSpan sDateTimeCheck = AppDate.Subtract(DateTimeCheck);
            int CurrentDate = sDateTimeCheck.Days;
        if (CurrentDate >= 0)
            e.IsValid = true;
        else
            e.IsValid = false;
        }
        catch { }

        // SuperAdmin and special-rights users always pass, even when the conversion threw.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// function to compare type date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);
            // The end date-time is compared with the current time, in whole days of the
            // difference.
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");
            DateTime DateTimeCheck = DateTime.Now;
        DateTime ToDate = DateTime.Parse(strToDateTime);
        TimeSpan eDateTimeCheck = ToDate.Subtract(DateTimeCheck);
        // An end three hours ago gives Days 0 and passes; an end 25 hours ago gives Days -1 and
        // fails.
        int CurrentDate = eDateTimeCheck.Days;
        if (CurrentDate >= 0)
            e.IsValid = true;
        else
            e.IsValid = false;
        }
        catch { }

        // SuperAdmin and special-rights users always pass this check.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// function to send mail
    /// </summary>
    private void SendMail(long PermissionId, long LevelId, int intFirstLevelAuthorityId, int intSecondLevelAuthorityId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string EmployeeEamilId, string NoOfHoursApplied, string FromTime, string ToTime, string PermissionTime, string Reason, string levelName, string StatusType)
    {
        try
        {
            // Drops the last path segment plus the character before its slash, then cuts back to
            // the previous slash. The host part, the third piece when split on slashes, is then
            // swapped for the ServerIP setting.
            string referrerUrl = Convert.ToString(Request.UrlReferrer ?? Request.Url);
            int slashIndex = referrerUrl.LastIndexOf('/');
            referrerUrl = referrerUrl.Substring(0, slashIndex - 1);
            slashIndex = referrerUrl.LastIndexOf('/');
            referrerUrl = referrerUrl.Substring(0, slashIndex + 1);

            string[] urlSplitData = referrerUrl.Split('/');
            string strIPAddress = string.Empty;
            strIPAddress = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ServerIP"]);
            referrerUrl = referrerUrl.Replace(Convert.ToString(urlSplitData[2]), strIPAddress);


            MailMessage mail = new MailMessage();
            SmtpClient mclient = new SmtpClient();

            System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            System.Net.Mime.ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
            AlternateView alternate = null;
            AlternateView alternate1 = null;
            string strMailBody = string.Empty;
            DataTable dtScripts = new DataTable();
            string strEmpId = lbl_EmployeeID.Text;
            string strFormName = "Permission Modify Form";

            // The mail body template is stored under the form name; the first row must exist.
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(strFormName);
            strMailBody = Convert.ToString(dtScripts.Rows[0]["ScriptText"]);

            // The sender is the logged-in user's email when set, otherwise the FromId app setting.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                mail.From = new MailAddress(System.Convert.ToString(Session["loginEmailId"]));
            }
            else
            {
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }
                   mail.CC.Add(new MailAddress(Convert.ToString(ViewState["vsEmployeeEamilId"])));

            string reportingOrSanctionMailId = string.Empty;


            // Pending and Forwarded records go to the reporting person. Replies go to the person
            // named by vwReplyToPerson, and a reply to the sanction authority also copies the
            // reporting person.
            if (Convert.ToString(this.ViewState["StatusOfPermission"]) == "Pending" || Convert.ToString(this.ViewState["StatusOfPermission"]) == "Forwarded")
            {
                reportingOrSanctionMailId = strEmailIdReportingTo;
            }

            if (Convert.ToString(this.ViewState["StatusOfPermission"]) == "Resend")
            {
                if (Convert.ToString(this.ViewState["vwReplyToPerson"]) == "1")
                {
                    reportingOrSanctionMailId = strEmailIdReportingTo;
                }
                if (Convert.ToString(this.ViewState["vwReplyToPerson"]) == "2")
                {
                    reportingOrSanctionMailId = strEmailIdSanctionAuthority;
                    mail.CC.Add(strEmailIdReportingTo);

                }
            }

            if (reportingOrSanctionMailId != string.Empty)
            {
                // Recipient text may hold several addresses separated by semicolons, and each
                // becomes a To address.
                string[] SplitCC = SplitCCTo(reportingOrSanctionMailId);
                MailAddressCollection mc = mail.To;

                for (int i = 0; i < SplitCC.Length; i++)
                {
                    MailAddress Address = new MailAddress(SplitCC[i]);
                    mc.Add(Address);
                }
            }

            string Status = string.Empty;

            // Only Pending, Forwarded and Resend set a subject and status; any other status leaves
            // both empty.
            if (Convert.ToString(this.ViewState["StatusOfPermission"]) == "Pending")
            {
                Status = "Pending";
                mail.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " " + strEmpId + " | Permission  |" + Status + " - Modified";
            }
            else if (Convert.ToString(this.ViewState["StatusOfPermission"]) == "Forwarded")
            {
                Status = "Forwarded";
                mail.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " " + strEmpId + " | Permission  |" + Status + " - Modified";
            }
            else if (Convert.ToString(this.ViewState["StatusOfPermission"]) == "Resend")
            {
                Status = "Reply";
                mail.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " " + strEmpId + " | Permission  | Reply";
            }

            DataSet ds_CCGroupEmailIds = new DataSet();
            bool blnCC = false;

            // IntimationType 1 selects the U CC group and its second-level flag for unplanned
            // applications; any other value selects the P group. Table 0 holds the CC addresses
            // and table 1 the flag.
            if (Convert.ToInt16(this.ViewState["IntimationType"]) == 1)//Unplanned
            {
                ds_CCGroupEmailIds = objCCGroup.GetCCEmailIds(Convert.ToInt16(this.ViewState["LevelId"]), Convert.ToInt16(this.ViewState["DesignationId"]), "U");
                if (ds_CCGroupEmailIds != null)
                {
                    if (ds_CCGroupEmailIds.Tables[1].Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(ds_CCGroupEmailIds.Tables[1].Rows[0]["MailTo_SecondLevel_UnPlanned"]))
                        {
                            blnCC = true;
                        }
                    }
                }
            }
            else
            {
                ds_CCGroupEmailIds = objCCGroup.GetCCEmailIds(Convert.ToInt16(this.ViewState["LevelId"]), Convert.ToInt16(this.ViewState["DesignationId"]), "P");
                if (ds_CCGroupEmailIds != null)
                {
                    if (ds_CCGroupEmailIds.Tables[1].Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(ds_CCGroupEmailIds.Tables[1].Rows[0]["MailTo_SecondLevel_Planned"]))
                        {
                            blnCC = true;
                        }
                    }
                }
            }

            // Non-reply mails copy every non-empty CC group address, and a Pending mail also
            // copies the sanction authority when the second-level flag is set.
            if (Status != "Reply")
            {
                if (ds_CCGroupEmailIds != null)
                {
                    if (ds_CCGroupEmailIds.Tables.Count > 0)
                    {
                        if (ds_CCGroupEmailIds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ds_CCGroupEmailIds.Tables[0].Rows)
                            {
                                MailAddressCollection mc = mail.CC;

                                if (Convert.ToString(dr["EmailId"]) != string.Empty)
                                {
                                    MailAddress Address = new MailAddress(Convert.ToString(dr["EmailId"]));
                                    mc.Add(Address);
                                }
                            }
                        }
                    }
                }

                if (Status == "Pending")
                {
                    if (blnCC)
                    {
                        mail.CC.Add(new MailAddress(strEmailIdSanctionAuthority));
                    }
                }

            }
            else if (Status == "Reply")
            {
                if (this.ViewState["ModifyStatus"] != null)
                {
                    if (Convert.ToBoolean(this.ViewState["ModifyStatus"]))
                    {
                        if (ds_CCGroupEmailIds != null)
                        {
                            if (ds_CCGroupEmailIds.Tables.Count > 0)
                            {
                                if (ds_CCGroupEmailIds.Tables[0].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds_CCGroupEmailIds.Tables[0].Rows)
                                    {
                                        MailAddressCollection mc = mail.CC;

                                        if (Convert.ToString(dr["EmailId"]) != string.Empty)
                                        {
                                            MailAddress Address = new MailAddress(Convert.ToString(dr["EmailId"]));
                                            mc.Add(Address);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }


            // Rebuilds both lists without repeats: an address already in To is dropped from CC.
            // Hashtable enumeration order is not fixed, so the rebuilt lists may not keep their
            // original order.
            Hashtable htTo = new Hashtable();
            Hashtable htCC = new Hashtable();

            int intTo = 0;
            int intCC = 0;

            foreach (MailAddress s in mail.To)
            {
                if (!htTo.ContainsValue(s))
                {
                    htTo.Add(intTo++, s);
                }
            }

            foreach (MailAddress s in mail.CC)
            {
                if (!htCC.ContainsValue(s))
                {
                    if (!htTo.ContainsValue(s))
                    {
                        htCC.Add(intCC++, s);
                    }
                }
            }

            mail.To.Clear();
            mail.CC.Clear();

            foreach (DictionaryEntry s in htTo)
            {
                mail.To.Add(Convert.ToString(s.Value));
            }

            foreach (DictionaryEntry s in htCC)
            {
                mail.CC.Add(Convert.ToString(s.Value));
            }

            // Each marker in the template is replaced by a localized label or a value; markers
            // missing from the template are simply left out.
            mail.Body = strMailBody.Replace("<<PermissionForm>>", rm.GetString("email_PermissionForm", ci));
            mail.Body = mail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            mail.Body = mail.Body.Replace("<<EmployeeId>>", strEmpId);
            mail.Body = mail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mail.Body = mail.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            mail.Body = mail.Body.Replace("<<lblDepartment>>", "Department");
            mail.Body = mail.Body.Replace("<<Department>>", levelName);
            mail.Body = mail.Body.Replace("<<lblApplicationDate>>", "Application Date");
            mail.Body = mail.Body.Replace("<<ApplicationDate>>", lbl_PermissionApplicationDate.Text);
            mail.Body = mail.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            mail.Body = mail.Body.Replace("<<PermissionDate>>", PermissionTime);
            mail.Body = mail.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            mail.Body = mail.Body.Replace("<<NumberOfHoursApplied>>", Convert.ToString(NoOfHoursApplied));
            mail.Body = mail.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            mail.Body = mail.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            mail.Body = mail.Body.Replace("<<FromTime>>", FromTime);
            mail.Body = mail.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            mail.Body = mail.Body.Replace("<<ToTime>>", ToTime);
            mail.Body = mail.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            mail.Body = mail.Body.Replace("<<Status>>", Status);
            mail.Body = mail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            mail.Body = mail.Body.Replace("<<Reason>>", Reason);

            // Inserts the conversation table built by ControlCreation; it is empty when no
            // conversation exists.
            mail.Body = mail.Body.Replace("<<divMailThread>>", strHtml);

            // Approval link built from the session host address with the permission id, level id
            // and status.
            mail.Body = mail.Body.Replace("<<LinkData>>", System.Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + PermissionId + "&LevelId=" + LevelId + "&ApprovalType=Permission&Status=" + Status + "&From_Date=&To_Date=strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=");
            objClassCommon.SendMail(mail);
        }
        catch
        {
            string strAlertString = string.Empty;
            strAlertString += "<script language='javascript'>";
            strAlertString = strAlertString + "alert('Permission Application " + StatusType + " ,Email not sent');";
            strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
            strAlertString += "</script>";
            Page.RegisterStartupScript("AlertPAdd9966", strAlertString);
            checkEmail = false;
            return;
        }

    }


    /// <summary>
    /// Splits a semicolon-separated list: a;b gives two entries. A trailing semicolon yields an
    /// empty entry, which the MailAddress constructor in SendMail rejects.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strInput = CCTo;
        return strInput.Split(';');
    }
    /// <summary>
    /// function to send mail
    /// </summary>
    /// <param name="strEmployeeEmailId">employee emailId</param>
    /// <param name="ToMailId">to EmailId</param>
    private void SendMail(string strEmployeeEmailId, string ToMailId, string strEmailIdSanctioningAuthority, string NoOfHoursApplied, string FromTime, string ToTime, string PermissionTime, string Reason, string levelName, string StatusType)
    {
        try
        {
            MailMessage mail = new MailMessage();
            SmtpClient mclient = new SmtpClient();

            System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            System.Net.Mime.ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
            AlternateView alternate = null;
            AlternateView alternate1 = null;



            string strMailBody = string.Empty;
            DataTable dtScripts = new DataTable();
            string strEmpId = lbl_EmployeeID.Text;
            string strFormName = "Permission Delete Form";

            // Uses the deletion template, looked up by its form name; the first row must exist.
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(strFormName);
            strMailBody = Convert.ToString(dtScripts.Rows[0]["ScriptText"]);

            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                mail.From = new MailAddress(System.Convert.ToString(Session["loginEmailId"]));
            }
            else
            {
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }

            // The reporting person is the only To address and the applicant is copied; either is
            // skipped when empty.
            if (ToMailId != string.Empty)
            {
                mail.To.Add(new MailAddress(ToMailId));
            }
            if (strEmployeeEmailId != string.Empty)
            {
                mail.CC.Add(new MailAddress(strEmployeeEmailId));
            }

            // MailToReportingTo always passes deleted, so the Deleted subject is the one used on
            // the delete path.
            if (StatusType == "deleted")
            {
                mail.Subject = rm.GetString("email_PermissionForm", ci) + " - " + TxtPermissionDate.Text + " | " + strEmpId + " - " + lbl_EmployeeName.Text + " | " + levelName + " -  Deleted";
            }
            else
            {
                mail.Subject = rm.GetString("email_PermissionForm", ci) + " - " + TxtPermissionDate.Text + " | " + strEmpId + " - " + lbl_EmployeeName.Text + " | " + levelName + " -  Modified";

            }
            mail.Body = strMailBody.Replace("<<PermissionForm>>", rm.GetString("email_PermissionForm", ci));
            mail.Body = mail.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            mail.Body = mail.Body.Replace("<<EmployeeId>>", strEmpId);
            mail.Body = mail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mail.Body = mail.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            mail.Body = mail.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            mail.Body = mail.Body.Replace("<<PermissionDate>>", PermissionTime);
            mail.Body = mail.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            mail.Body = mail.Body.Replace("<<NumberOfHoursApplied>>", Convert.ToString(NoOfHoursApplied));
            mail.Body = mail.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));
            mail.Body = mail.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            mail.Body = mail.Body.Replace("<<FromTime>>", FromTime);
            mail.Body = mail.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            mail.Body = mail.Body.Replace("<<ToTime>>", ToTime);
            mail.Body = mail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            mail.Body = mail.Body.Replace("<<Reason>>", Reason);
            // Only Forwarded or Pending mails keep an approval link. For any other status the
            // exact approval anchor text is removed, which works only when the template holds that
            // anchor character for character.
            if (StatusType == "Forwarded" || StatusType == "Pending")
            {
                int iPermission_Id = 0;
                iPermission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);
                mail.Body = mail.Body.Replace("<<LinkData>>", System.Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToString(iPermission_Id) + "&LevelId=" + Session["LevelId"] + "&Status=" + StatusType + "&ApprovalType=Permission");
            }
            else
            {
                string strApproveLink = "<a href=<<LinkData>>>      <font face=\"Arial\" size=\"2\">Click here for approval</font></a>";
                mail.Body = mail.Body.Replace(strApproveLink, string.Empty);
            }
            objClassCommon.SendMail(mail);
        }
        catch
        {
            string strAlertString = string.Empty;
            strAlertString += "<script language='javascript'>";
            strAlertString = strAlertString + "alert('" + rm.GetString("Menu_Transactions_Permission", ci) + " " + StatusType + " ," + rm.GetString("Alert_Emailnotsent", ci) + "');";
            strAlertString += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
            strAlertString += "</script>";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strAlertString, false);
            checkEmail = false;
            return;
        }

    }
    /// <summary>
    /// function to load string as per language selected
    /// </summary>
    /// <param name="ci">CultureInfo object</param>
    private void LoadStrings(CultureInfo ci)
    {
        // Runs on every request, so captions always follow the session language; the buttons get
        // two non-breaking spaces before their text.
        lbl_EmployeeID1.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName1.Text = rm.GetString("email_EmployeeName", ci);
        lbl_NumberofHoursapplied.Text = rm.GetString("email_NumberOfHoursApplied", ci);
        lbl_PermissionApplicationDate1.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lbl_PermissionDate.Text = rm.GetString("Permission_PermissionDate", ci);
        lbl_PermisssionTime.Text = rm.GetString("Permission_PermissionTime", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_RemainingNumberofHours.Text = rm.GetString("Permission_RemaininigNumberOfHours", ci);
        lbl_StartTime.Text = rm.GetString("AllSwipes_FromTime", ci);
        lbl_EndTime.Text = rm.GetString("AllSwipes_ToTime", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator2.ErrorMessage = rm.GetString("Validator_LeavePermission_StartTime", ci);
        CustomValidator3.ErrorMessage = rm.GetString("Validator_LeavePermission_EndTime", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Alert_SelectvalidPermissionDate", ci);
        lbl_HeaderPermission.Text = rm.GetString("Menu_Transactions_Permission", ci);
        btn_Modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_CalculateHrs.Text = "";
    }

    /// <summary>
    /// Mail To Reporting To
    /// </summary>
    private void MailToReportingTo()
    {
        // Local variables shadow the fields of the same name, so the employee email read here does
        // not change the field.
        string strFromEmailId = string.Empty;

        string strEmailIdSanctioningAuthority = string.Empty;

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);

        // Marks this mail as a deletion notice for the mail overload it calls.
        strStatusType = "deleted";
        // Uses the employee id that GetEmployeeName stored in ViewState on the first load.
        ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(this.ViewState["vEmployeeId"]));

        if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
        {
            strlevelName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["levelName"]);
            strFromEmailId = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["emailId"]);
        }

        ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Convert.ToInt32(this.ViewState["vEmployeeId"]));
        dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Convert.ToInt32(this.ViewState["vEmployeeId"]));


        strEmailIdSanctioningAuthority = string.Empty;

        int intFirstLevelAuthorityId = 0, intSecondLevelAuthorityId = 0;

        // The sanction authority's email and id are taken only when its row holds a non-empty
        // email.
        if (dsEmailIdOfSanctionAuthority != null)
        {
            if (dsEmailIdOfSanctionAuthority.Tables.Count > 0)
            {
                if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                {
                    if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                    {
                        if (Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != "")
                        {
                            strEmailIdSanctioningAuthority = Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                            intSecondLevelAuthorityId = int.Parse(Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["Employee_Id"]));
                        }
                    }
                }
            }
        }


        // Mail is sent only when the reporting person has an email. The hours come from the
        // original times kept in ViewState, while the mail shows the current text box times and
        // the original reason.
        if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
        {
            if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
            {
                if (Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != string.Empty)
                {
                    strEmailIdReportingTo = Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);
                    intFirstLevelAuthorityId = int.Parse(Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["Employee_Id"]));

                    strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, Convert.ToString(this.ViewState["vPermissionFromTime"]), "B");
                    strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, Convert.ToString(this.ViewState["vPermissionToTime"]), "B");



                    dNumberOfHoursApplied = CalculateNumberOfHoursApplied(strFromDateTime, strToDateTime);

                    SendMail(strFromEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, dNumberOfHoursApplied, txt_StartTime.Text, txt_EndTime.Text, TxtPermissionDate.Text, Convert.ToString(this.ViewState["vReason"]), strlevelName, strStatusType);

                }
            }
        }


    }

    /// <summary>
    /// For showing alert
    /// </summary>
    /// <param name="messageContent">message to be displayed</param>
    private void Message(string messageContent)
    {
        // The message is placed inside a single-quoted script literal, under the Alert key.
        // ScriptManager keeps only the first script registered for a type and key in one request,
        // so an earlier Alert wins.
        string Strmsg = "<script language='javascript' type='text/javascript'>";
        Strmsg = Strmsg + "alert('" + messageContent + "');";
        Strmsg += " </script>";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", Strmsg, false);
    }

    /// <summary>
    /// Turns h:mm into minutes; a blank part counts as 0. Example: 03:45 gives 3 × 60 + 45 = 225.
    /// Each part must fit Int16, and a string without a colon fails when the second part is read.
    /// </summary>
    public int ConvertHoursMinsToMinutes(string inHoursMins)
    {
        try
        {
            int intHours = 0, intMinutes = 0, intTotMinutes = 0;
            string[] arrHoursMins = inHoursMins.Split(':');


            if (Convert.ToString(arrHoursMins[0]) != string.Empty)
                intHours = Int16.Parse(arrHoursMins[0]);

            if (Convert.ToString(arrHoursMins[1]) != string.Empty)
                intMinutes = Int16.Parse(arrHoursMins[1]);

            intTotMinutes = (intHours * 60) + intMinutes;

            return intTotMinutes;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Splits minutes into hours and minutes and formats both with two digits. Example: 375 gives 6
    /// hours and 15 minutes, shown as 06:15.
    /// </summary>
    public string ConvertMinutesToHoursMins(double inTotalMinutes)
    {

        string strHoursMins = "00:00";
        try
        {

            double dHours = Math.Floor(inTotalMinutes / 60);
            double dMinutes = inTotalMinutes % 60;




            // Convert.ToInt32 rounds fractions, so 119.5 minutes gives 1 hour and 59.5 minutes
            // rounded to 60; the branch below then carries it to 02:00.
            int iHours = Convert.ToInt32(dHours);
            int iMinutes = Convert.ToInt32(dMinutes);

            if (Convert.ToInt32(dMinutes) >= 60)
            {
                iMinutes = Convert.ToInt32(dMinutes) % 60;
                iHours = iHours + (Convert.ToInt32(dMinutes) / 60);

            }
            strHoursMins = (iHours.ToString("00")) + ":" + iMinutes.ToString("00");


        }
        catch (Exception e)
        {
            throw e;
        }

        return strHoursMins;
    }

    /// <summary>
    /// Rebuilds the conversation table shown on the page, since dynamic controls are lost on every
    /// postback, and mirrors it into a DataTable that buildPage turns into the HTML used in mails.
    /// </summary>
    private void ControlCreation()
    {
        divLeaveConversation.Controls.Clear();

        DataTable dt = new DataTable();
        dt.TableName = "dtReplyResend";
        DataColumn dCol1 = new DataColumn("Date");
        DataColumn dCol2 = new DataColumn("Comments By");
        DataColumn dCol3 = new DataColumn("Comments");
        dt.Columns.Add(dCol1);
        dt.Columns.Add(dCol2);
        dt.Columns.Add(dCol3);
        DataRow dr1;

        DataSet ds = new DataSet();
        // Conversation rows for the query-string permission id.
        ds = objPermissionEventData.GetPermissionConversation(Convert.ToInt32(Request.QueryString["Permission_Id"]));

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                Table table = new Table();
                table.CssClass = "table das-table1";

                TableHeaderRow thRow = new TableHeaderRow();
                thRow.CssClass = "empheader";

                TableHeaderCell dateheaderCell = new TableHeaderCell();
                dateheaderCell.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
                thRow.Cells.Add(dateheaderCell);

                TableHeaderCell commentsbyheaderCell = new TableHeaderCell();
                commentsbyheaderCell.Text = rm.GetString("leaveConversationHeading1", ci);
                thRow.Cells.Add(commentsbyheaderCell);

                TableHeaderCell commentsheaderCell = new TableHeaderCell();
                commentsheaderCell.Text = rm.GetString("leaveConversationHeading2", ci);
                thRow.Cells.Add(commentsheaderCell);

                table.Rows.Add(thRow);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    int i = 0;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dr1 = dt.NewRow();
                        TableRow tr = new TableRow();

                        TableCell tdDate = new TableCell();
                        Label lblLRDate = new Label();
                        tdDate.BorderWidth = 1;
                        tdDate.Width = 200;
                        // The row index keeps each label's ID unique within the table.
                        lblLRDate.ID = "lblLeaveConversationRepliedOn" + i;
                        // The timestamp is shown with the session date pattern, then the session
                        // time pattern.
                        lblLRDate.Text = (Convert.ToDateTime(dr["TimeStamp"]).ToString(Convert.ToString(Session["MDateFormat"]))) + " " + (Convert.ToDateTime(dr["TimeStamp"]).ToString(Convert.ToString(Session["MTimeFormat"])));
                        dr1["Date"] = (Convert.ToDateTime(dr["TimeStamp"]).ToString(Convert.ToString(Session["MDateFormat"]))) + " " + (Convert.ToDateTime(dr["TimeStamp"]).ToString(Convert.ToString(Session["MTimeFormat"])));
                        tdDate.Controls.Add(lblLRDate);
                        tr.Cells.Add(tdDate);

                        TableCell tdCommentsBy = new TableCell();
                        Label lblLRCommentsBy = new Label();
                        tdCommentsBy.Width = 200;
                        lblLRCommentsBy.ID = "lblLeaveConversationCommentsBy" + i;
                        // Each row asks for the commenter's name twice, once for the label and
                        // once for the mail table.
                        lblLRCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"]));
                        dr1["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"]));
                        tdCommentsBy.Controls.Add(lblLRCommentsBy);
                        tr.Cells.Add(tdCommentsBy);

                        TableCell tdComments = new TableCell();
                        Label lblLRComments = new Label();
                        lblLRComments.ID = "lblLeaveConversationComments" + i;
                        // Comments are HTML-encoded both for the page label and for the mail
                        // table.
                        lblLRComments.Text = HttpUtility.HtmlEncode(Convert.ToString(dr["Comments"]));
                        dr1["Comments"] = HttpUtility.HtmlEncode(Convert.ToString(dr["Comments"]));
                        tdComments.Controls.Add(lblLRComments);
                        tr.Cells.Add(tdComments);

                        table.Rows.Add(tr);
                        i++;
                        dt.Rows.Add(dr1);
                    }
                }
                divLeaveConversation.Controls.Add(table);
            }
        }

        if (ds.Tables[0].Rows.Count > 0)
        {
            // The mail copy is built only when conversation rows exist; otherwise strHtml keeps
            // its previous value.
            strHtml = buildPage("Test", dt);
        }

    }

    /// <summary>
    /// Writes a complete HTML document whose header row holds the column names and whose body holds
    /// one row per data row.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        StringBuilder sb = new StringBuilder();
        // Start the HTML Page.
        sb.Append("<html>");
        sb.Append("<head>");
        sb.Append("<title>");
        sb.Append(strPageTitle);
        sb.Append("</title>");
        sb.Append("<style type='text/css'>");
        sb.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        sb.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        sb.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        sb.Append("</style>");
        sb.Append("</head>");
        sb.Append("<body>");
        // Add the Table Outline Here
        sb.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        sb.Append("  <tr bgcolor='#003466'>");
        // Add the Headings of Columns
        foreach (DataColumn myCol in myDT.Columns)
        {
            sb.Append("<td><span class='Header'>" + Convert.ToString(myCol.ColumnName) + "</span></td>");
            // Append the Header Name of the Table Here
        }
        sb.Append("  </tr>");
        // Add the Rows of Data
        int i = 0;
        int c = 0;
        // Both branches emit the same row tag, so rows are not styled differently; c only counts
        // rows.
        foreach (DataRow myRow in myDT.Rows)
        {
            i = 0;
            if ((c % 2 == 0))
            {
                sb.Append("  <tr>");
            }
            else
            {
                sb.Append("  <tr>");
            }
            foreach (DataColumn myCol in myDT.Columns)
            {

                // The third column, the comment text in the conversation table, gets a fixed 250px
                // width; the others get 30 percent.
                if (i == 2)
                {
                    sb.Append("<td width='250px'><font face='Arial' size='2'>" + Convert.ToString(myRow[myCol.ColumnName]) + "</font></td>");
                    // Add the Datarow of the Table Here
                }
                else
                {
                    sb.Append("<td width='30%'><font face='Arial' size='2'>" + Convert.ToString(myRow[myCol.ColumnName]) + "</font></td>");
                    // Add the Datarow of the Table Here
                }
                i = i + 1;
            }

            sb.Append("  </tr>");
            c = c + 1;
        }
        // Close the Table
        sb.Append("</table>");
        sb.Append("</body>");
        sb.Append("</html>");
        return Convert.ToString(sb);
    }

}
