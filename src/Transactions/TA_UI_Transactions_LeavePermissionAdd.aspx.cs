/*
 * Lets a user file a permission application, meaning a span of hours away from work on one date,
 * either for themselves or, for administrators, for an employee they select. Page_Load runs on
 * every request. It builds localized alert text for the client scripts, checks the add right,
 * loads the current and next year settings into fields and ViewState, and chooses between the
 * admin view and the single-employee view. btn_add_Click then checks the entry against the year
 * range, the clock, the monthly hour and instance limits, the shift halves and any existing leave,
 * inserts the record, and sends email and SMS notices. Fields such as iInsertFlag,
 * checkPermissionHrsExist, checkEmail and blnCheckSMS carry results from helper calls back to the
 * click handler within one request, because a new page instance starts each request with their
 * initial values.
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
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;

/// <summary>
/// Derives from Base.BasePage, whose Page_Load is overridden and whose GetCompanyId and CheckPages
/// are called here. Implementing IRequiresSessionState gives read and write session access. The
/// page depends on that throughout: date and time formats, the logged-in employee id, the group
/// name and the special-rights flag all come from Session.
/// </summary>
public class Transactions_TA_UI_Transactions_LeavePermissionAdd : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_HeaderPermission;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lblSelectEmployee;
    protected HtmlGenericControl iframePopup;
    protected Label lblEmpId;
    protected TextBox txt_EmployeeId;
    protected LinkButton btn_Search;
    protected Label lblEmployeeName;
    protected TextBox txt_Name;
    protected HtmlGenericControl divAdmin;
    protected Label lbl_EmployeeID1;
    protected Label lbl_EmployeeID;
    protected Label lbl_EmployeeName1;
    protected Label lbl_EmployeeName;
    protected HtmlGenericControl divEmployees;
    protected Label lbl_PermissionApplicationDate1;
    /// <summary>
    /// Hidden1 and Hidden2 carry the session's input date and time format strings to the client
    /// script; Page_Load rewrites both on every request.
    /// </summary>
    protected HiddenField Hidden1;
    protected HiddenField Hidden2;
    /// <summary>
    /// Read by CheckRemainingHours as the applied hours for the per-instance cap and passed to
    /// DateTime.Parse, so it must hold a time-shaped value such as "01:30" when the save button
    /// posts.
    /// </summary>
    protected HiddenField hdnNoOfHours;
    protected Label lbl_PermissionApplicationDate;
    protected Label lbl_PermissionDate;
    protected TextBox TxtPermissionDate;
    protected Label lbl_PermisssionTime;
    protected Label lbl_StartTime;
    protected TextBox txt_StartTime;
    protected Label lbl_EndTime;
    protected TextBox txt_EndTime;
    protected Label lbl_RemainingNumberofHours;
    protected Label lblRemainNoOfHours;
    protected Label lbl_NumberofHoursapplied;
    protected TextBox txt_NumberOfHours;
    protected LinkButton btn_CalculateHrs;
    protected Label lbl_Reason;
    protected TextBox txtReason;
    protected Label lblApprovalCC;
    protected TextBox txtApprovalCC;
    protected Button btnApprovalCC;
    protected LinkButton btn_add;
    protected LinkButton btn_cancel;
    /// <summary>
    /// Holds the numeric id of the employee the application is for. Page_Load sets it to the
    /// logged-in employee in the single-employee view. Every reader uses Convert.ToInt32 on it, so
    /// it must contain a number whenever GetEmployeeName, SendMail or btn_add_Click runs.
    /// </summary>
    protected HtmlInputHidden hdnEmployeeId;
    /// <summary>
    /// btn_add_Click refuses to go on while this is empty. CheckRemainingHours overwrites it with
    /// the server-computed remaining hours in "HH:mm" form when the limits allow the request, and
    /// leaves the posted value in place when they don't.
    /// </summary>
    protected HtmlInputHidden hdnRemainNoOfHours;
    protected HtmlInputHidden hdnNegativeValue;
    protected Label lbl_Error;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    LeaveEventData objLeaveEventData = new LeaveEventData();
    cls_Common objClassCommon = new cls_Common();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    DataSet ds_LeaveType = new DataSet();
    DataSet ds_HoursAlreadyTaken = new DataSet();
    DataSet ds_MaxNoOfHours = new DataSet();
    /// <summary>
    /// Set from the Permission_Id returned by the insert and left at 0 when none comes back. The
    /// outer catch in btn_add_Click uses that 0 to decide whether an exception happened before
    /// anything was saved.
    /// </summary>
    int intPermissionId = 0;
    /// <summary>
    /// 0 allows the insert. CheckHours and CheckRemainingHours set it to -1 after registering their
    /// own alert, and the iInsertFlag == 0 gate in btn_add_Click then returns without saving.
    /// </summary>
    int iInsertFlag = 0;
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    DataSet dsEmailIdOfSanctionAuthority = new DataSet();
    DataSet ds_EmailIdOfReportingTo = new DataSet();
    DataSet ds_EmployeeDetails = new DataSet();
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    DataSet ds_Year = new DataSet();
    DataSet ds_NextYear = new DataSet();
    /// <summary>
    /// checkEmail and blnCheckSMS both start true. Mail and SMS failures set them false, and the
    /// pair picks which closing alert btn_add_Click shows once the record is saved.
    /// </summary>
    bool checkEmail = true;
    private SMSNotification objsms = new SMSNotification();
    bool blnCheckSMS = true;
    /// <summary>
    /// Result of InsertPermissionHours. The second SendMail overload reads its UnPlanned column, so
    /// that overload can only run after the insert has filled this in the same request.
    /// </summary>
    DataSet dsPermission = new DataSet();
    /// <summary>
    /// License lookup result, recomputed in Page_Load on every request. When it equals 1, both
    /// SendMail overloads append "&amp;Angler=1" to the approval link.
    /// </summary>
    int payrollConfig = 0;

    /// <summary>
    /// Scratch values shared between methods. GetEmployeeName fills the employee name and code
    /// fields, and btn_add_Click fills the level name, email and code (EmpID) that the mail and SMS
    /// steps read later in the same request.
    /// </summary>
    string strFromTime, strEndTime, strReason, MaxPermitHours, strEmailIdReportingTo, EmployeeEamilId;
    string strEmpFirstName, strEmpLastName, Employee_Code_Id, strlevelName;
    DateTime currDate;
    int iEmployeeID, iPermissionType_Id, count, StartYear, EndYear;
    bool checkPermissionHrsExist;
    string dNumberOfHoursApplied, dNoOfRemainingHours, EmpID;

    /// <summary>
    /// Year boundaries as strings, filled by Page_Load from the year setting queries. The next-year
    /// pair stays empty when no next year setting exists, and btn_add_Click passes these strings to
    /// DateTime.Parse.
    /// </summary>
    string gstrYearSettingStartDate = string.Empty, gstrYearSettingsEndDate = string.Empty, gstrNextYearSettingStartDate = string.Empty, gstrNextYearSettingsEndDate = string.Empty;
    /// <summary>
    /// Typed accessor hiding the base Profile member; it casts Context.Profile to DefaultProfile on
    /// each access.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return((System.Web.Profile.DefaultProfile)Context.Profile); }
    }
    /// <summary>
    /// Typed accessor hiding the base ApplicationInstance member by casting
    /// Context.ApplicationInstance to the app's global_asax class.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return((ASP.global_asax)Context.ApplicationInstance); }
    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base Page_Load runs first, so anything it sets up in the session or on the page is
        // in place before the steps below read it.
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {
            // Page registration and menu highlighting happen only on the first GET. Everything
            // after this block runs on postbacks as well, because btn_add_Click depends on the
            // fields it fills.
            CheckPages(0);
            objClassCommon.menu("PermissionTransaction", "23");
        }
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
        string strAltMessages = "";

        // The session's active language string is used as the resource base name inside the
        // App_GlobalResources assembly. Every later rm.GetString call depends on this manager, so
        // LoadStrings and the alert scripts must come after it.
        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        strAltMessages = "";
        // Builds one startup script that passes localized texts to client functions. The arguments
        // are positional and each is wrapped in single quotes, so their order must match the
        // parameter order of MaxLengthh, Emp, SetAlertMessages and the other functions.
        strAltMessages += "<script language='javascript'>";
        strAltMessages += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strAltMessages += "Emp('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Errorinretrivingdetails", ci) + "','" + rm.GetString("Select", ci) + "');";

        strAltMessages += "SetAlertMessages('" + rm.GetString("Alery_PermissionDay", ci) +
            "','" + rm.GetString("Alert_StartTime", ci) +
           "','" + rm.GetString("Alert_EndTime", ci) +
            "','" + rm.GetString("Alert_FillReasons", ci) + "','" + rm.GetString("Alert_PermissionHoursEmpty", ci) +
            "','" + rm.GetString("Alert_SelectanEmployee", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) +
            "','" + rm.GetString("Alert_FromAndEndTime", ci) + "');";

        // Alert_SelectvalidPermissionFromDateandTime is passed twice on purpose to fill two
        // positional slots. Removing or reordering an argument would shift every later message to
        // the wrong parameter.
        strAltMessages += "SetAlertMessagesAjax_Permission('" + rm.GetString("lblSelectEmployee", ci) + "','" + rm.GetString("Alert_SelectvalidPermissionDate", ci) +
                "','" + rm.GetString("Alert_SelectvalidPermissionFromDateandTime", ci) +
                "','" + rm.GetString("Alert_SelectvalidPermissionFromDateandTime", ci) +
                "','" + rm.GetString("Master_Holiday_Select_Valid_Year", ci) +
                "','" + rm.GetString("ALert_Permissionshouldnotbeappliedbeforedateofjoining", ci) +
                "','" + rm.GetString("Alert_PermissionHoursfallsonWeeklyOffGlobalHoliday", ci) +
                "','" + rm.GetString("Alert_SelectValidPermissionHours", ci) +
                "','" + rm.GetString("Report_ShiftNotAllocated", ci) +
                "','" + rm.GetString("Alert_PermissionHoursdoesnotfallinsidetheshift", ci) +
                "','" + rm.GetString("ALert_PermissionHoursfallwiththeshiftbreaktimes", ci) +
                "','" + rm.GetString("ALert_PermissionHoursShouldNotInNegativeHours", ci) +
                "','" + rm.GetString("Alert_PermissionHoursNotdefinedforthisemployee", ci) +
                "','" + rm.GetString("Alert_MaxNumberofInstancespermonthExceeds",ci) + "');";

        strAltMessages += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) +
            "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) +
            "','" + rm.GetString("Alert_Invalidyearentry", ci) +
            "','" + rm.GetString("Alert_Invalidmonthentry", ci) +
             "','" + rm.GetString("Alert_Invaliddateentry", ci) +
            "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) +
            "','" + rm.GetString("Alert_Entertime", ci) +
            "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
            "','" + rm.GetString("Alert_Invalidvalueforminites", ci) +
            "','" + rm.GetString("Alert_Invalidtimeformat1", ci) +
            "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) +
            "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) +
            "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) +
            "','" + rm.GetString("Alert_ValiddateDateDDMMYYHHMM", ci) +
            "','" + rm.GetString("Alert_ValiddateDateDDMMYYHHMMTT", ci) +
            "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) +
             "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
            "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        strAltMessages += "</script>";
        // Registered under the key "SetAlertMessages", so it is emitted once per response even if
        // Page_Load were re-entered.
        Page.RegisterStartupScript("SetAlertMessages", strAltMessages);

        // Runs on every request, postbacks included, so a user who lacks the add right is
        // redirected before any save logic can run.
        UserRights();


        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
        // Without a current year setting, the page alerts and sends the browser to the year
        // settings page. Processing still continues on the server, leaving StartYear and EndYear
        // at 0 and the current-year date strings empty for the rest of the request.
        ds_Year = objClassCommon.GetYearsetting();
        if (ds_Year.Tables[0].Rows.Count <= 0)
        {
            String strAlert = string.Empty;
            strAlert += "<script language='javascript'>";
            strAlert += "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strAlert += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strAlert);
        }
        else
        {
            // StartYear and EndYear bound the years btn_add_Click accepts. YearSettings_Id goes
            // into ViewState so the save step can stamp the record with the matching year setting
            // id.
            StartYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["StartYear"]);
            EndYear = Convert.ToInt32(ds_Year.Tables[0].Rows[0]["EndYear"]);
            gstrYearSettingStartDate = Convert.ToString(ds_Year.Tables[0].Rows[0]["FromDate"]);
            gstrYearSettingsEndDate = Convert.ToString(ds_Year.Tables[0].Rows[0]["ToDate"]);
            ViewState["YearSettings_Id"] = Convert.ToString(ds_Year.Tables[0].Rows[0]["YearSettings_Id"]);
            ds_Year.Dispose();
        }

        // The next year setting is optional. When it has no rows, the next-year strings stay empty
        // and ViewState["NextYearSettings_Id"] is never set, which btn_add_Click uses to pick the
        // current year's end as the upper date bound.
        ds_NextYear = objClassCommon.GetNextYearsetting();
        if (ds_NextYear.Tables[0].Rows.Count > 0)
        {
            gstrNextYearSettingStartDate = ds_NextYear.Tables[0].Rows[0]["FromDate"].ToString();
            gstrNextYearSettingsEndDate = ds_NextYear.Tables[0].Rows[0]["ToDate"].ToString();
            ViewState["NextYearSettings_Id"] = ds_NextYear.Tables[0].Rows[0]["YearSettings_Id"].ToString();
            ds_NextYear.Dispose();
        }
        ListItem litem1 = new ListItem();
        litem1.Value = "-Select-";
        litem1.Text = rm.GetString("Select", ci);
        // Reset to true on every request; CheckRemainingHours sets it false when no permission
        // limits exist for the employee.
        checkPermissionHrsExist = true;

        // Converting today's date to a short date string and back gives midnight today. That value
        // is then shown as the application date in the session's display date format.
        currDate = Convert.ToDateTime(DateTime.Today.Date.ToShortDateString());
        lbl_PermissionApplicationDate.Text = currDate.ToString(Convert.ToString(Session["MDateFormat"]));
        
        DataSet ds = new DataSet();
        // Looks up the logged-in employee's group. The name is stored in Session["UserGroupName"],
        // which the date validators and btn_add_Click compare with "SuperAdmin" to lift past-date
        // limits.
        ds = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            Session["UserGroupName"] = Convert.ToString(ds.Tables[0].Rows[0]["GroupName"]);
            // The admin view, where an employee can be picked, is shown to SuperAdmin or whenever
            // IndividualUsers isn't "True". Otherwise the employee is fixed to the logged-in user.
            // For example, a group named other than SuperAdmin with IndividualUsers "True" gets
            // the single-employee view, and the same group with "False" gets the admin view.
            if (Convert.ToString(ds.Tables[0].Rows[0]["GroupName"]) == "SuperAdmin" || Convert.ToString(Session["IndividualUsers"]) != "True")
            {
                divEmployees.Visible = false;
                divAdmin.Visible = true;
            }
            else
            {
                divEmployees.Visible = true;
                divAdmin.Visible = false;
                hdnEmployeeId.Value = Convert.ToString(Session["EmpAutoId"]);
                GetEmployeeName();
            }
        }
        else
        {
            // With no group row, the page falls back to the single-employee view for the logged-in
            // user, the same as the non-admin branch.
            divEmployees.Visible = true;
            divAdmin.Visible = false;
            hdnEmployeeId.Value = Convert.ToString(Session["EmpAutoId"]);            
            GetEmployeeName();
        }

    }
    /// <summary>
    /// Requires a non-empty Session["user"] and redirects to the index page otherwise. The
    /// displayed id comes from the session's EmployeeCodeId, while the name and Employee_Code_Id
    /// field come from the first details row for hdnEmployeeId. In the admin view these can
    /// therefore describe different employees.
    /// </summary>
    public void GetEmployeeName()
    {        
        if (Session["user"] != null && (Convert.ToString(Session["user"]) != string.Empty))
        {            
            lbl_EmployeeID.Text = Convert.ToString(Session["EmployeeCodeId"]);
            iEmployeeID = Convert.ToInt32(hdnEmployeeId.Value);
            DataSet ds_collectemplyeedetails = new DataSet();
            ds_collectemplyeedetails = objEmployeeEventData.Select_EmployeeDetailsNewbyId(iEmployeeID);
            strEmpFirstName = Convert.ToString(ds_collectemplyeedetails.Tables[0].Rows[0]["Employee_FirstName"]);
            strEmpLastName = Convert.ToString(ds_collectemplyeedetails.Tables[0].Rows[0]["Employee_LastName"]);
            Employee_Code_Id = Convert.ToString(ds_collectemplyeedetails.Tables[0].Rows[0]["Employee_Code_Id"]);
            lbl_EmployeeName.Text = strEmpFirstName + " " + strEmpLastName;           
        }
        else
        {
            Response.Redirect("../Index.aspx");
        }
    }

    /// <summary>
    /// Builds a notice from the "New Permission Form" mail template. The sender is the login email
    /// if present, otherwise the FromId app setting. The mail goes to ToMailId with the employee in
    /// CC. If anything throws, the message is stored through
    /// InsertLeaveApplicationDetailsInEmailTrigger instead, a "saved, email not sent" alert that
    /// returns to the list page is registered, and checkEmail is set false.
    /// </summary>
    private void SendMail(int intPermissionId, string strEmployeeEmailId, string ToMailId, string strEmailIdSanctioningAuthority, string NoOfHoursApplied, string FromTime, string ToTime, string PermissionTime, string Reason, string levelName, string PerStatus)
    {
        System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage();
        System.Net.Mail.SmtpClient SmtpMail = new System.Net.Mail.SmtpClient();
        System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
        System.Net.Mail.AlternateView alternate = null;
        System.Net.Mail.AlternateView alternate1 = null;
        string strMailBody;
        string fromMailId = string.Empty;
        string strSendMessageTo = string.Empty;
        System.Data.DataTable dt = new System.Data.DataTable();
        int level;
        try
        {
            GetEmployeeName();
            level = 0;
            string scriptName = "New Permission Form";
            dt = objLeaveApplicationEventData.GetEmailScripts(scriptName);
            strMailBody = Convert.ToString(dt.Rows[0]["ScriptText"]);
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                Message.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
                fromMailId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                Message.From = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                fromMailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            if (ToMailId != string.Empty)
            {
                Message.To.Add(new System.Net.Mail.MailAddress(ToMailId));
            }
            // When the recipient is the sanctioning authority, the status word is the btn_Pending
            // resource; otherwise it is btn_Forwarded. This word is only used in the subject of
            // the copy stored by the catch block.
            if (ToMailId == strEmailIdSanctioningAuthority)
            {
                strSendMessageTo = rm.GetString("btn_Pending", ci);
            }
            else
            {
                strSendMessageTo = rm.GetString("btn_Forwarded", ci);
            }
            if (strEmployeeEmailId != string.Empty)
            {
                Message.CC.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
            }

            DataSet ds = new DataSet();
            // Re-reads the details of the selected employee to get the LevelID used in the
            // approval link. The subject and body still use the levelName parameter, not the
            // strlevelName read here.
            ds = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));
            if (ds.Tables[0].Rows.Count > 0)
            {
                strEmpFirstName = Convert.ToString(ds.Tables[0].Rows[0]["Employee_FirstName"]);
                strEmpLastName = Convert.ToString(ds.Tables[0].Rows[0]["Employee_LastName"]);
                strlevelName = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]);
                level = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"]);

            }

            // The subject takes the form "<form title> - <permission date> | <employee code> -
            // <employee name> | <levelName> - <PerStatus>", with the name taken from the label
            // that GetEmployeeName just filled.
            Message.Subject = rm.GetString("email_PermissionForm", ci) + " - " + PermissionTime + " | " + Employee_Code_Id + " - " + lbl_EmployeeName.Text + " | " + levelName + " - " + PerStatus;
            // Each Replace swaps one <<Tag>> token in the template for a localized label or a
            // value. Tokens the template doesn't contain are simply skipped, and template tokens
            // not listed here stay in the body as written.
            Message.Body = strMailBody.Replace("<<PermissionForm>>", rm.GetString("email_PermissionForm", ci));
            Message.Body = Message.Body.Replace("<<EmployeeId>>", Employee_Code_Id);
            Message.Body = Message.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            Message.Body = Message.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            Message.Body = Message.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            Message.Body = Message.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            Message.Body = Message.Body.Replace("<<PermissionDate>>", PermissionTime);
            Message.Body = Message.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            Message.Body = Message.Body.Replace("<<NumberOfHoursApplied>>", Convert.ToString(NoOfHoursApplied));
            Message.Body = Message.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission",ci));
            Message.Body = Message.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            Message.Body = Message.Body.Replace("<<FromTime>>", FromTime);
            Message.Body = Message.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            Message.Body = Message.Body.Replace("<<ToTime>>", ToTime);
            Message.Body = Message.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            Message.Body = Message.Body.Replace("<<Reason>>", Reason);
            if (payrollConfig == 1)
            {
                Message.Body = Message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToString(intPermissionId) + "&LevelId=" + level + "&Status=" + PerStatus + "&ApprovalType=Permission&Angler=1");
            }
            else
            {
                Message.Body = Message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + Convert.ToString(intPermissionId) + "&LevelId=" + level + "&Status=" + PerStatus + "&ApprovalType=Permission");
            }
            objClassCommon.SendMail(Message);
        }
        catch
        {
            // The stored copy keeps the body built so far and a subject that uses
            // strSendMessageTo, so a failure while the body was still being built stores whatever
            // text it had reached.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(intPermissionId, Convert.ToString(Session["loginEmailId"]), ToMailId, strEmployeeEmailId, rm.GetString("email_PermissionForm", ci) + "-" + PermissionTime + " | " + Employee_Code_Id + " - " + lbl_EmployeeName.Text + "|" + levelName + "-" + strSendMessageTo, Convert.ToString(Message.Body), "", "PermissionApplication");
            String strMessage1 = string.Empty;
            strMessage1 += "<script language='javascript'>";
            strMessage1 += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent", ci) + "');";
            strMessage1 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
            strMessage1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage1, false);
            checkEmail = false;
        }
    }
    /// <summary>
    /// Sends the approval notice after the insert. It reads the employee details
    /// (ds_EmployeeDetails), the inserted row (dsPermission) and the employee email saved in
    /// ViewState by btn_add_Click. Any exception registers a "saved, email not sent" alert and sets
    /// checkEmail false; unlike the other overload, nothing is stored for later delivery.
    /// </summary>
    private void SendMail(long PermissionId, long LevelId, int intFirstLevelAuthorityId, int intSecondLevelAuthorityId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string EmployeeEamilId, string NoOfHoursApplied, string FromTime, string ToTime, string PermissionTime, string Reason, string levelName, string strPermissionStatus)
    {
        try
        {
            string strApprovalPageLink = (Request.UrlReferrer ?? Request.Url).ToString();
            int lastIndex = strApprovalPageLink.LastIndexOf('/');
            strApprovalPageLink = strApprovalPageLink.Substring(0, (lastIndex - 1));
            lastIndex = strApprovalPageLink.LastIndexOf('/');
            strApprovalPageLink = strApprovalPageLink.Substring(0, (lastIndex + 1));
            string[] array = strApprovalPageLink.Split('/');
            string hostIP = string.Empty;
            hostIP = System.Configuration.ConfigurationManager.AppSettings["ServerIP"].ToString();
            strApprovalPageLink = strApprovalPageLink.Replace(array[2].ToString(), hostIP);
            DataSet dsCC = new DataSet();
            bool blnCCOfLevel2 = false;
            // The UnPlanned flag of the inserted row picks the CC group kind, "P" when it is 0 and
            // "U" otherwise, along with the matching MailTo_SecondLevel column. Table 1 of the
            // result holds that flag and table 0 holds the CC addresses added further down.
            if (Convert.ToInt16(dsPermission.Tables[0].Rows[0]["UnPlanned"].ToString()) == 0)
            {
                dsCC = objCCGroup.GetCCEmailIds(Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"].ToString()), Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["Designation_Id"].ToString()), "P");
                if (dsCC != null)
                {
                    if (dsCC.Tables[1].Rows.Count > 0)
                    {
                        if (System.Convert.ToBoolean(dsCC.Tables[1].Rows[0]["MailTo_SecondLevel_Planned"].ToString()))
                        {
                            blnCCOfLevel2 = true;
                        }
                    }
                }
            }
            else
            {
                dsCC = objCCGroup.GetCCEmailIds(Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["LevelId"].ToString()), Convert.ToInt16(ds_EmployeeDetails.Tables[0].Rows[0]["Designation_Id"].ToString()), "U");
                if (dsCC != null)
                {
                    if (dsCC.Tables[1].Rows.Count > 0)
                    {
                        if (System.Convert.ToBoolean(dsCC.Tables[1].Rows[0]["MailTo_SecondLevel_UnPlanned"].ToString()))
                        {
                            blnCCOfLevel2 = true;
                        }
                    }
                }
            }

            System.Net.Mail.MailMessage Message = new System.Net.Mail.MailMessage();
            System.Net.Mail.SmtpClient SmtpMail = new System.Net.Mail.SmtpClient();
            System.Net.Mime.ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
            System.Net.Mime.ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
            System.Net.Mail.AlternateView alternate = null;
            System.Net.Mail.AlternateView alternate1 = null;
            string strMailBody;
            System.Data.DataTable dt = new System.Data.DataTable();

            GetEmployeeName();

            string scriptName = "New Permission Form";
            string strMessageName = "";
            dt = objLeaveApplicationEventData.GetEmailScripts(scriptName);
            strMailBody = dt.Rows[0]["ScriptText"].ToString();
            strMessageName = strPermissionStatus;
            // When the reporting-to and sanctioning addresses match, one recipient gets a
            // "Forwarded" subject. Otherwise the reporting-to address receives a "Pending"
            // subject, and the sanctioning authority is copied only when the CC group enables
            // second-level mail for this planned or unplanned kind.
            if (strEmailIdReportingTo == strEmailIdSanctionAuthority)
            {
                Message.To.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));
                Message.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " " + Employee_Code_Id + " | Permission  | Forwarded";
            }
            else
            {
                Message.To.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));
                if (blnCCOfLevel2)
                {
                    Message.CC.Add(new System.Net.Mail.MailAddress(strEmailIdSanctionAuthority));
                }
                Message.Subject = "TimeCheck : " + levelName + " | " + lbl_EmployeeName.Text + " " + Employee_Code_Id + " | Permission  | Pending";
            }
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                Message.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
            }
            else
            {
                Message.From = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }           

            // The employee's own address comes from ViewState, which btn_add_Click sets just
            // before the insert, so it is available even if the employee details field changes.
            if (Convert.ToString(ViewState["vsEmployeeEamilId"]) != string.Empty)
            {
                Message.CC.Add(new System.Net.Mail.MailAddress(ViewState["vsEmployeeEamilId"].ToString()));
            }

            string strCCTo = txtApprovalCC.Text;

                if (dsCC != null)
                {
                    if (dsCC.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsCC.Tables[0].Rows)
                        {
                            System.Collections.Generic.ICollection<System.Net.Mail.MailAddress> collection = Message.CC;
                            if (dr["EmailId"].ToString() != string.Empty)
                            {
                                System.Net.Mail.MailAddress add = new System.Net.Mail.MailAddress(dr["EmailId"].ToString());
                                collection.Add(add);
                            }
                        }
                    }
                }

            //Remove Duplicate ID
            System.Collections.Hashtable htTo = new System.Collections.Hashtable();
            System.Collections.Hashtable htCC = new System.Collections.Hashtable();
            int iTo = 0;
            int iCC = 0;

            foreach (System.Net.Mail.MailAddress m in Message.To)
            {
                if (!htTo.ContainsValue(m)) htTo.Add(iTo++, m);
            }

            foreach (System.Net.Mail.MailAddress m in Message.CC)
            {
                if (!htCC.ContainsValue(m))
                    if (!htTo.ContainsValue(m))
                        htCC.Add(iCC++, m);
            }

            Message.To.Clear();
            Message.CC.Clear();

            foreach (System.Collections.DictionaryEntry i in htTo)
            {
                Message.To.Add(i.Value.ToString());
            }

            foreach (System.Collections.DictionaryEntry i in htCC)
            {
                Message.CC.Add(i.Value.ToString());
            }

            // Same token replacement as the other overload, plus department, application date and
            // status. The Department and Application Date labels are literal English text rather
            // than resource strings.
            Message.Body = strMailBody.Replace("<<PermissionForm>>", rm.GetString("email_PermissionForm", ci));
            Message.Body = Message.Body.Replace("<<EmployeeId>>", Employee_Code_Id);
            Message.Body = Message.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            Message.Body = Message.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            Message.Body = Message.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            Message.Body = Message.Body.Replace("<<lblDepartment>>", "Department");
            Message.Body = Message.Body.Replace("<<Department>>", levelName);
            Message.Body = Message.Body.Replace("<<lblApplicationDate>>", "Application Date");
            Message.Body = Message.Body.Replace("<<ApplicationDate>>", lbl_PermissionApplicationDate.Text);
            Message.Body = Message.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            Message.Body = Message.Body.Replace("<<PermissionDate>>", PermissionTime);
            Message.Body = Message.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            Message.Body = Message.Body.Replace("<<NumberOfHoursApplied>>", Convert.ToString(NoOfHoursApplied));
            Message.Body = Message.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission",ci));
            Message.Body = Message.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            Message.Body = Message.Body.Replace("<<FromTime>>", FromTime);
            Message.Body = Message.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));

            Message.Body = Message.Body.Replace("<<ToTime>>", ToTime);
            

            Message.Body = Message.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            Message.Body = Message.Body.Replace("<<Status>>", strMessageName);
            Message.Body = Message.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            Message.Body = Message.Body.Replace("<<Reason>>", Reason);

            if (payrollConfig == 1)
            {
                Message.Body = Message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + PermissionId + "&LevelId=" + LevelId + "&ApprovalType=Permission&Status=" + strMessageName + "&From_Date=&To_Date=strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");
            }
            else
            {
                Message.Body = Message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?Permission_Id=" + PermissionId + "&LevelId=" + LevelId + "&ApprovalType=Permission&Status=" + strMessageName + "&From_Date=&To_Date=strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=");
            }
            objClassCommon.SendMail(Message);
        }
        catch
        {
            string strMessage1 = string.Empty;
            strMessage1 += "<script language='javascript'>";
            strMessage1 += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent1", ci) + "');";
            strMessage1 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
            strMessage1 += "</script>";
            Page.RegisterStartupScript("AlertPAdd", strMessage1);
            checkEmail = false;
        }

    }

    /// <summary>
    /// Splits a semicolon-separated address list; "a@x;b@y" gives two entries, and a trailing
    /// semicolon adds an empty last entry.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strCCTo = CCTo;
        string[] arrCCTo = strCCTo.Split(';');
        return arrCCTo;
    }
    /// <summary>
    /// Returns "First Half" or "Second Half" when both permission times fall inside that half of
    /// the employee's shift on PermissionDate, and an empty string otherwise. Half boundaries are
    /// built by joining the date string to the shift's time strings. Halves with no stored time
    /// keep DateTime.MinValue, so they match nothing in practice.
    /// </summary>
    protected string PermissionStatusonShift(string PermissionDate, int shiftId, DateTime PermissionFromTime, DateTime PermissionToTime)
    {
        DataSet ds = new DataSet();
        string strShiftTime = string.Empty, strEndTime = string.Empty, strFirstHalfStartTime = string.Empty, strFirstHalfEndTime = string.Empty,
            strSecHalfStartTime = string.Empty, strSecHalfEndTime = string.Empty, strPermissionType = string.Empty;
        DateTime shiftFirstHalfStartTime = new DateTime();
        DateTime shiftFirstHalfEndTime = new DateTime();
        DateTime shiftSecHalfStartTime = new DateTime();
        DateTime shiftSecHalfEndTime = new DateTime();
        ds = objPermissionEventData.GetShiftTime(shiftId);

        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["shift_StartTime"] != System.DBNull.Value)
                {
                    strShiftTime = Convert.ToString(ds.Tables[0].Rows[0]["shift_StartTime"]);
                }
                if (ds.Tables[0].Rows[0]["shift_EndTime"] != System.DBNull.Value)
                {
                    strEndTime = Convert.ToString(ds.Tables[0].Rows[0]["shift_EndTime"]);
                }
                if (ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"] != System.DBNull.Value)
                {
                    shiftFirstHalfStartTime = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]));
                    strFirstHalfStartTime = Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_StartTime"]);

                }
                if (ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"] != System.DBNull.Value)
                {
                    shiftFirstHalfEndTime = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]));
                    strFirstHalfEndTime = Convert.ToString(ds.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"]);

                }
                if (ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"] != System.DBNull.Value)
                {
                    shiftSecHalfStartTime = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]));
                    strSecHalfStartTime = Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"]);

                }
                if (ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"] != System.DBNull.Value)
                {
                    shiftSecHalfEndTime = DateTime.Parse(PermissionDate + " " + Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]));
                    strSecHalfEndTime = Convert.ToString(ds.Tables[0].Rows[0]["Shift_SecondHalf_EndTime"]);

                }
                // The checks read characters 6 and 7 as the AM/PM marker, which assumes times
                // stored like "10:00 PM". For a shift from PM to AM, half boundaries marked AM
                // fall on the next day. For example, a 10:00 PM–06:00 AM shift whose second half
                // runs 02:00 AM–06:00 AM on day 5 has both of those limits moved to day 6.
                if (strShiftTime.Substring(6, 2) == "PM" && strEndTime.Substring(6, 2) == "AM")
                {
                    if (strFirstHalfEndTime != string.Empty)
                    {
                        if (strFirstHalfEndTime.Substring(6, 2) == "AM")
                        {
                            shiftFirstHalfEndTime = shiftFirstHalfEndTime.AddDays(1);
                        }
                    }
                    if (strSecHalfStartTime != string.Empty)
                    {
                        if (strSecHalfStartTime.Substring(6, 2) == "AM")
                        {
                            shiftSecHalfStartTime = shiftSecHalfStartTime.AddDays(1);
                        }
                    }
                    if (strSecHalfEndTime != string.Empty)
                    {
                        if (strSecHalfEndTime.Substring(6, 2) == "AM")
                        {
                            shiftSecHalfEndTime = shiftSecHalfEndTime.AddDays(1);
                        }
                    }
                }
            }
        }
        // Both ends must lie inside one half, with the limits included. With a first half of
        // 09:00–13:00 and a second half of 14:00–18:00, 11:00–13:00 gives "First Half", while
        // 12:00–14:00 matches neither and returns "". The first half is tested first, so it wins
        // when both could match.
        if ((PermissionFromTime >= shiftFirstHalfStartTime && PermissionFromTime <= shiftFirstHalfEndTime) && (PermissionToTime >= shiftFirstHalfStartTime && PermissionToTime <= shiftFirstHalfEndTime))
        {
            strPermissionType = "First Half";
        }
        else if ((PermissionFromTime >= shiftSecHalfStartTime && PermissionFromTime <= shiftSecHalfEndTime) && (PermissionToTime >= shiftSecHalfStartTime && PermissionToTime <= shiftSecHalfEndTime))
        {
            strPermissionType = "Second Half";
        }
        return strPermissionType;
    }
    /// <summary>
    /// Fills the static labels and button captions from the resource manager created in Page_Load.
    /// The save and back captions get two leading non-breaking spaces, and the calculate and search
    /// buttons have their text cleared.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_EmployeeID1.Text = lblEmpId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName1.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_StartTime.Text = rm.GetString("AllSwipes_FromTime", ci);
        lbl_EndTime.Text = rm.GetString("AllSwipes_ToTime", ci);
        lbl_NumberofHoursapplied.Text = rm.GetString("email_NumberOfHoursApplied", ci);
        lbl_PermissionApplicationDate1.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lbl_PermissionDate.Text = rm.GetString("Permission_PermissionDate", ci);
        lbl_PermisssionTime.Text = rm.GetString("Permission_PermissionTime", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_RemainingNumberofHours.Text = rm.GetString("Permission_RemaininigNumberOfHours", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_HeaderPermission.Text = rm.GetString("Menu_Transactions_Permission", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblSelectEmployee.Text = rm.GetString("lblSelectEmployee",ci);
        btn_CalculateHrs.Text = "";
        btn_Search.Text = "";
    }

    private void UserRights()
    {
        // Asks for the "addPrv" right of the user's group on the page entry passed as the first
        // argument. No returned rows means no right, and Response.Redirect then ends the request.
        ds_Checkuser = objCheckUser.checkRights(23, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    /// <summary>
    /// Wraps the text in a JavaScript alert inside single quotes. ScriptManager keeps only the
    /// first script registered under a given type and key, so when several helpers register "Alert"
    /// in one request, the earliest one is what the browser runs.
    /// </summary>
    private void Message(string messageContent)
    {
        string strMessage = "<script language='javascript' type='text/javascript'>";
        strMessage += "alert('" + messageContent + "');";
        strMessage += " </script>";
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);

    }
    /// <summary>
    /// Converted date strings shared by the validators and btn_add_Click. Each method refills them
    /// from the session formats and textboxes before use.
    /// </summary>
    string gstrDateFormat, gstrTimeFormat, strApplicationDate, strFromDateTime, strToDateTime;

    /// <summary>
    /// Server validator for end versus start. Both inputs go through DateTimeConvertion in mode
    /// "B", and the result is valid when the whole-day part of end minus start is not negative. A
    /// conversion or parse exception is swallowed, leaving IsValid as it was.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);
            strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_StartTime.Text, "B");
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");
            DateTime dt1 = DateTime.Parse(strToDateTime);
            DateTime dt2 = DateTime.Parse(strFromDateTime);
            TimeSpan ts1;
            ts1 = dt1.Subtract(dt2);
            int items1 = ts1.Days;
            if (items1 >= 0) e.IsValid = true;
            else e.IsValid = false;
        }
        catch
        {
        }
    }
    /// <summary>
    /// Valid when the permission date, converted in mode "D" (date only), is not a whole day or
    /// more before now. Today's date at midnight against 15:00 now gives -15 h, which is 0 whole
    /// days and valid, while yesterday gives -39 h, which is -1 day and invalid. SuperAdmin or
    /// HasSpecialRights users are always marked valid, even after an exception.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strApplicationDate = objClassCommon.DateTimeConvertion(gstrDateFormat, TxtPermissionDate.Text, "D");
            DateTime dt3 = DateTime.Now;
            DateTime dt4 = DateTime.Parse(strApplicationDate);
            TimeSpan ts2;
            ts2 = dt4.Subtract(dt3);
            int items2 = ts2.Days;
            if (items2 >= 0) e.IsValid = true;
            else e.IsValid = false;

        }
        catch
        {
        }
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// Same rule as CompareCurrentdate applied to the end date and time, with the same override for
    /// SuperAdmin and special rights.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);
            strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");
            DateTime dt3 = DateTime.Now;
            DateTime dt4 = DateTime.Parse(strToDateTime);
            TimeSpan ts2;
            ts2 = dt4.Subtract(dt3);
            int items2 = ts2.Days;
            if (items2 >= 0) e.IsValid = true;
            else e.IsValid = false;

        }
        catch
        {
        }
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// Returns end minus start as hours and minutes by cutting TimeSpan's text at its last colon.
    /// For example, 09:30 to 11:15 gives "01:45:00", which becomes "01:45". A span of a day or more
    /// keeps its day prefix, as in "1.02:00", and a negative span keeps its minus sign.
    /// </summary>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {
        TimeSpan hourCalc = new TimeSpan();
        DateTime time1 = DateTime.Parse(startTime);
        DateTime time = DateTime.Parse(EndTime);
        hourCalc = time.Subtract(time1);
        string datetoconvert = Convert.ToString(hourCalc);
        int datepos = datetoconvert.LastIndexOf(':');
        string Newdate = datetoconvert.Remove(datepos);
        return Newdate;
    }
    /// <summary>
    /// Converts both values to minutes and flags -1 with an alert when the applied hours exceed the
    /// remaining ones. The ":00" appended to the remaining hours is ignored because only the first
    /// two parts are read. For example, "04:00" gives 240 and "05:00" applied gives 300, so 240 -
    /// 300 = -60 and the request is blocked.
    /// </summary>
    public void CheckHours(string NoOfHoursApplied, string TotNoOfRemainingHours)
    {
        if (NoOfHoursApplied != string.Empty && TotNoOfRemainingHours != string.Empty)
        {
            double totalReaminingHours, validHours;
            totalReaminingHours = ConvertHoursMinsToMinutes(TotNoOfRemainingHours + ":00");
            validHours = ConvertHoursMinsToMinutes(NoOfHoursApplied);
            double Value = totalReaminingHours - validHours;
            string value1 = ConvertMinutesToHoursMins(Value);
            DateTime dt = DateTime.Parse(NoOfHoursApplied);
            if (Value < 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ValidHour", ci) + "');", true);
                iInsertFlag = -1;
            }
            else if (dt.Hour < 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ValidHour", ci) + "');", true);
                iInsertFlag = -1;
            }

        }

    }
    /// <summary>
    /// Loads the employee's permission limits from the leave policy. Without a policy, it alerts,
    /// sends the browser back to the list page and clears checkPermissionHrsExist. Otherwise it
    /// applies, in order, the monthly instance count, the per-instance hour cap and the monthly
    /// hour total, writing the remaining hours to the label and hidden field only when both caps
    /// pass.
    /// </summary>
    public void CheckRemainingHours(string EmpID, DateTime permissionDate)
    {

        ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(Convert.ToInt32(EmpID));
        if (ds_MaxNoOfHours.Tables[0].Rows.Count != 0)
        {
            // Every row is visited but only the last row's monthly maximum is kept, with a null
            // read as "00:00". The instance and per-instance values below are taken from the first
            // row.
            foreach (DataRow maxdr1 in ds_MaxNoOfHours.Tables[0].Rows)
            {
                if (maxdr1["Permission_MaxHrs_Month"] != System.DBNull.Value)
                {

                    MaxPermitHours = Convert.ToString(maxdr1["Permission_MaxHrs_Month"]);
                }
                else
                {

                    MaxPermitHours = "00:00";
                }
            }
            ds_HoursAlreadyTaken = objPermissionEventData.GetHoursAlreadyTaken(Convert.ToInt32(EmpID), permissionDate);
            // When the instances already taken this month reach the maximum, for example 3 taken
            // against a maximum of 3, the request is blocked and the label shows "00:00".
            if (Convert.ToInt32(ds_HoursAlreadyTaken.Tables[0].Rows[0]["InstancesTaken"]) >= Convert.ToInt32(ds_MaxNoOfHours.Tables[0].Rows[0]["Permission_MaxInstances_Month"]))
            {
                iInsertFlag = -1;
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ExceddNoOfinstance", ci) + "');", true);
                lblRemainNoOfHours.Text = "00:00";

            }
            else
            {
                TimeSpan totHourCalc = new TimeSpan();
                string inst_Max_Permission_Hours =  System.Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["Permission_MaxHrs_Instance"]);
                string perHoursApplied = hdnNoOfHours.Value;

                // An empty per-instance cap leaves the difference at zero, which passes. With a
                // cap of "02:00" and "02:30" applied, the difference is -0.5 h and the request is
                // blocked.
                if (inst_Max_Permission_Hours != string.Empty && inst_Max_Permission_Hours != null)
                {
                    totHourCalc = (DateTime.Parse(inst_Max_Permission_Hours)).Subtract((DateTime.Parse(perHoursApplied)));
                }
                if (totHourCalc.TotalHours < 0)
                {
                    iInsertFlag = -1;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_MaxNoOfHrsInstance", ci) + " " + System.Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["Permission_MaxHrs_Instance"]) + "');", true);
                    lblRemainNoOfHours.Text = "00:00";
                }
                else
                {
                    double Hours, HoursAlreadyTaken, RemainingHours;
                    // Remaining hours are the monthly maximum minus the hours already taken, both
                    // read as "H:mm" strings. The HoursTakenInMinutes column therefore has to come
                    // back in that format. For example, "08:00" gives 480, "02:30" gives 150, and
                    // the remaining 330 minutes are shown as "05:30".
                    Hours = ConvertHoursMinsToMinutes(MaxPermitHours);
                    HoursAlreadyTaken = ConvertHoursMinsToMinutes(System.Convert.ToString(ds_HoursAlreadyTaken.Tables[0].Rows[0]["HoursTakenInMinutes"]));
                    RemainingHours = Hours - HoursAlreadyTaken;
                    String Value = ConvertMinutesToHoursMins(RemainingHours);

                    int datepos = Value.LastIndexOf(':');
                    string Newdate = Value;
                    lblRemainNoOfHours.Text = Newdate;
                    hdnRemainNoOfHours.Value = Newdate;
                }

            }
        }
        else
        {
            string strMessage1 = string.Empty;
            strMessage1 += "<script language='javascript'>";
            strMessage1 += "alert('" + rm.GetString("Alert_NoPermissionHoursdefinedforthisEmployee", ci) + "');";
            strMessage1 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
            strMessage1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage1, false);
            checkPermissionHrsExist = false;
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Returns to the permission list page without saving.
        Response.Redirect("TA_UI_Transactions_LeavePermission.aspx");
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        // Remaining hours must already be on the page, from the client or a previous server check.
        // Otherwise the user is only alerted and nothing else runs.
        if (hdnRemainNoOfHours.Value != string.Empty )
        {


            // Page.IsValid includes the custom date validators above. Their SuperAdmin and
            // special-rights overrides apply here as well.
            if (Page.IsValid)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);
                // The converted strings are later passed to DateTime.Parse, so DateConvertion and
                // DateTimeConvertion must return text that parses in the current thread culture.
                strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, TxtPermissionDate.Text);                
                strFromDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_StartTime.Text, "B");
                strToDateTime = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, txt_EndTime.Text, "B");

                // Both the start year and the end year must lie within StartYear..EndYear from the
                // current year setting. For settings covering years S and S+1, a permission ending
                // in S+2 shows an error in lbl_Error and stops.
                int a = DateTime.Parse(strFromDateTime).Year;
                int b = DateTime.Parse(strToDateTime).Year;
                if (a >= StartYear && a <= EndYear && (b >= StartYear && b <= EndYear))
                {
                }
                else
                {
                    lbl_Error.Text = rm.GetString("Master_Holiday_Select_Valid_Year", ci);
                    return;
                }
                // Only SuperAdmin or users with special rights may file a permission whose start
                // or end is already in the past. Everyone else gets the past-date alert.
                if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
                {
                    //Allow to add Permission Application
                }
                else
                {                    
                    if (Convert.ToDateTime(strFromDateTime) < DateTime.Now || Convert.ToDateTime(strToDateTime) < DateTime.Now)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Permission_PastDate", ci) + "');", true);
                        return;
                    }
                   
                }

                // The permission date may not fall before the current year's start. When a
                // next-year setting was loaded, the upper bound is that year's end; otherwise it
                // is the current year's end.
                if (DateTime.Parse(strApplicationDate) < DateTime.Parse(gstrYearSettingStartDate))
                {
                    Message("Permission duration should not be less than the current year");
                    return;
                }                
                else
                {
                    if (ViewState["NextYearSettings_Id"] != null || Convert.ToString(ViewState["NextYearSettings_Id"]) != string.Empty)
                    {
                        if (DateTime.Parse(strApplicationDate) > DateTime.Parse(gstrNextYearSettingsEndDate))
                        {
                            Message("Permission application cannot be raised beyond the next year");
                            return;
                        }
                    }
                    else
                    {
                        if (DateTime.Parse(strApplicationDate) > DateTime.Parse(gstrYearSettingsEndDate))
                        {
                            Message("Permission application cannot be raised beyond the current year");
                            return;
                        }
                    }
                }
                // Chooses which year setting the record belongs to: the current one for dates up
                // to its end, the next one for dates from its start. Because the range check above
                // already rejected dates past the current year when no next year exists, the
                // next-year start string is only parsed when it has a value.
                int CheckCurrentDate = 0, CheckNextDate = 0;
                if (DateTime.Parse(strApplicationDate) <= DateTime.Parse(gstrYearSettingsEndDate))
                {
                    CheckCurrentDate = 1;
                }
                else if (DateTime.Parse(strApplicationDate) >= DateTime.Parse(gstrNextYearSettingStartDate))
                {
                    CheckNextDate = 1;
                }

                string strYearSettingId = string.Empty;
                if (CheckCurrentDate == 1)
                {
                    strYearSettingId = Convert.ToString(ViewState["YearSettings_Id"]);
                }
                else if (CheckNextDate == 1)
                {
                    strYearSettingId = Convert.ToString(ViewState["NextYearSettings_Id"]);
                }                
                dNumberOfHoursApplied = CalculateNumberOfHoursApplied(strFromDateTime, strToDateTime);
                if (iInsertFlag == -1)
                {
                    return;
                }
                // EmpID here is the employee code, not the numeric id; GetShiftID and the SMS
                // steps use it in that form. The email is also saved in ViewState for the second
                // SendMail overload.
                ds_EmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));
                if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
                {

                    strlevelName = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["levelName"]);

                    EmpID = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["Employee_Code_id"]);
                    EmployeeEamilId = Convert.ToString(ds_EmployeeDetails.Tables[0].Rows[0]["EmailId"]);
                    ViewState["vsEmployeeEamilId"] = EmployeeEamilId;

                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("lblSelectEmployee", ci) + "');", true);
                    return;
                }
              
                // CheckRemainingHours recomputes the remaining hours from the database and
                // rewrites the hidden field when the limits pass. In that case the value read
                // afterwards is the server's figure rather than the posted one.
                dNoOfRemainingHours = hdnRemainNoOfHours.Value;                
                CheckRemainingHours(hdnEmployeeId.Value, DateTime.Parse(strApplicationDate));
                dNoOfRemainingHours = hdnRemainNoOfHours.Value;
                // Without a policy, CheckRemainingHours has already registered an alert and
                // redirect, so the handler only clears the error label and stops.
                if (!checkPermissionHrsExist)
                {
                    lbl_Error.Text = string.Empty;
                    return;
                }
                // Any -1 set here or by CheckRemainingHours is not acted on until the iInsertFlag
                // == 0 gate further down, so the shift and leave checks still run first.
                CheckHours(dNumberOfHoursApplied, dNoOfRemainingHours);                
                DataSet ds = new DataSet();
                DataSet ds_y = new DataSet();

                // The shift for the employee on the permission date is read from the first column
                // of the first row, and its halves decide which leave overlaps are blocked below.
                ds = objPermissionEventData.GetShiftID(EmpID, Convert.ToDateTime(strApplicationDate).Year, DateTime.Parse(strApplicationDate).Month, DateTime.Parse(strApplicationDate).Day);
                int shiftId = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                string strPerStatus = PermissionStatusonShift(strApplicationDate, shiftId, DateTime.Parse(strFromDateTime), DateTime.Parse(strToDateTime));
                if (ds_MaxNoOfHours.Tables[0].Rows.Count > 0)
                {
                    // When the policy's PermissionBeforeLeave value is "False", a second-half
                    // permission is rejected if a leave found in "PermissionBeforeLeave" mode
                    // starts in the session "First half". A first-half permission is allowed
                    // either way. The strings are compared exactly, including case.
                    if (Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["PermissionBeforeLeave"]) == "False")
                    {
                        ds_y = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionBeforeLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());
                        if (ds_y.Tables.Count > 0)
                        {
                            if (ds_y.Tables[0].Rows.Count > 0)
                            {
                                if (strPerStatus == "First Half")
                                {
                                    //Allow to take permission  
                                }
                                if (strPerStatus == "Second Half")
                                {
                                    if (Convert.ToString(ds_y.Tables[0].Rows[0]["Leave_SessionFrom"]) == "First half")
                                    {
                                        Message(rm.GetString("Msg_PermissionBeforeLeave", ci));
                                        return;
                                    }
                                }                              
                            }
                        }
                    }
                }
                if (ds_MaxNoOfHours.Tables[0].Rows.Count > 0)
                {
                    // When PermissionAfterLeave is "False", a first-half permission is rejected if
                    // a leave found in "PermissionAfterLeave" mode ends in the session "Second
                    // half".
                    if (Convert.ToString(ds_MaxNoOfHours.Tables[0].Rows[0]["PermissionAfterLeave"]) == "False")
                    {
                        ds_y = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionAfterLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());
                        if (ds_y.Tables.Count > 0)
                        {
                            if (ds_y.Tables[0].Rows.Count > 0)
                            {
                                if (strPerStatus == "First Half")
                                {
                                    if (Convert.ToString(ds_y.Tables[0].Rows[0]["Leave_SessionTo"]) == "Second half")
                                    {
                                        Message(rm.GetString("Msg_PermissionAfterLeave", ci));
                                        return;
                                    }
                                    else
                                    {
                                        //Allow to take permission  
                                    }
                                }
                               
                            }
                        }
                    }
                }
                // Any leave row returned in "PermissionOnLeave" mode means the time is already
                // covered, and saving stops with the already-applied message.
                ds_y = objPermissionEventData.CheckPermissionBeforeAfterWithLeave(DateTime.Parse(strFromDateTime).ToShortDateString(), DateTime.Parse(strToDateTime).ToShortDateString(), "PermissionOnLeave", Convert.ToInt32(hdnEmployeeId.Value), DateTime.Parse(strApplicationDate).ToShortDateString());
                if (ds_y.Tables.Count > 0)
                {
                    if (ds_y.Tables[0].Rows.Count > 0)
                    {
                        Message(rm.GetString("Msg_AppliedAlready", ci));
                        return;
                    }                  
                }             
                // A -1 from CheckHours or CheckRemainingHours ends the request here without
                // another alert, because those methods registered theirs already.
                if (iInsertFlag == 0)
                {
                    iEmployeeID = Convert.ToInt32(hdnEmployeeId.Value);
                    
                    iPermissionType_Id = 1;
                    // Any existing permission for this employee and time, meaning a nonzero count,
                    // blocks the insert with the already-applied-for-the-day message.
                    count = objPermissionEventData.CheckPermissionHours(iEmployeeID, strApplicationDate, strFromDateTime, strToDateTime);
                    if (count == 0)
                    {
                        strFromTime = DateTime.Parse(strFromDateTime).ToLongTimeString();
                        strEndTime = DateTime.Parse(strToDateTime).ToLongTimeString();
                        strReason = txtReason.Text;
                        try
                        {
                            string str = string.Empty;
                            string strLicense = string.Empty;
                            int IsPermissionphysicaldocumentrequired = 0;
                            int IsPermissionApprovalRights = 0;
                            // This local copy takes precedence over the field inside the try
                            // block. It chooses which license entry decides whether a physical
                            // document is required; the entry numbers are passed through without
                            // interpretation.
                            int payrollConfig = 0;
                            payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
                            if (payrollConfig==0)
                            {
                                IsPermissionphysicaldocumentrequired = objClassCommon.CheckPageExistsInLicense(248);
                            }
                            else
                            {
                                IsPermissionphysicaldocumentrequired = objClassCommon.CheckPageExistsInLicense(110);
                            }
                            IsPermissionApprovalRights = objClassCommon.CheckPageExistsInLicense(228);
                            // Sets the initial status. If no document is required, the status is
                            // "Approved". If a document is required and approval rights are
                            // licensed, the company's Approval flag gives "Approved" when false
                            // and GetApprovalStatus's answer when true. A document requirement
                            // without approval rights leaves the status empty, and a missing
                            // approval settings row stops with an alert before anything is saved.
                            if (IsPermissionphysicaldocumentrequired == 1)
                            {
                                if (IsPermissionApprovalRights == 1)
                                {
                                    int companyId = base.GetCompanyId(iEmployeeID);
                                    DataSet ds2 = new DataSet();
                                    ShiftEvenData objShiftEvenData = new ShiftEvenData();
                                    ds2 = objShiftEvenData.SelectApprovalSettings(companyId);
                                    if (ds2 != null)
                                    {
                                        if (ds2.Tables.Count > 0)
                                        {
                                            if (ds2.Tables[0].Rows.Count > 0)
                                            {
                                                if (!System.Convert.ToBoolean(ds2.Tables[0].Rows[0]["Approval"]))
                                                {
                                                    str = "Approved";
                                                }
                                                else
                                                {
                                                    string strPermissionStatus = objShiftEvenData.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(hdnEmployeeId.Value), Convert.ToBoolean(Session["ReportsBasedOn"]));
                                                    if (strPermissionStatus != string.Empty && strPermissionStatus != null)
                                                    {
                                                        str = strPermissionStatus;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                str = "Approved";
                            }
                            string strApprovalCC = txtApprovalCC.Text;
                            string strHrsTaken = txt_NumberOfHours.Text;

                            DataTable dt = new DataTable();
                            String mailTo = string.Empty;
                            string mailCC = string.Empty;
                            string strPermissionStatus1 = string.Empty;
                            // The insert returns the new row's Permission_Id, LevelId and Status.
                            // Each is read only when it is neither DBNull nor empty, so
                            // intPermissionId stays 0 if no id comes back.
                            dsPermission = objPermissionEventData.InsertPermissionHours(iEmployeeID, strApplicationDate, iPermissionType_Id, strFromDateTime, strToDateTime, strReason, Convert.ToString(Session["EmpAutoId"]), strYearSettingId, str, strApprovalCC, Convert.ToString(dNumberOfHoursApplied));
                            long lngLevelId = 0;
                            int sanctioningEmpId = 0;
                            int reportingEmpId = 0;


                            if (dsPermission.Tables[0].Rows.Count > 0)
                            {
                                if (dsPermission.Tables[0].Rows[0]["Permission_Id"] != System.DBNull.Value)
                                {
                                    if (Convert.ToString(dsPermission.Tables[0].Rows[0]["Permission_Id"]) != string.Empty)
                                    {
                                        intPermissionId = Convert.ToInt32(dsPermission.Tables[0].Rows[0]["Permission_Id"]);
                                    }
                                }
                                if (dsPermission.Tables[0].Rows[0]["LevelId"] != System.DBNull.Value)
                                {
                                    if (Convert.ToString(dsPermission.Tables[0].Rows[0]["LevelId"]) != string.Empty)
                                    {
                                        lngLevelId = Convert.ToInt64(dsPermission.Tables[0].Rows[0]["LevelId"]);
                                    }
                                }
                                if (dsPermission.Tables[0].Rows[0]["Status"] != System.DBNull.Value)
                                {
                                    if (Convert.ToString(dsPermission.Tables[0].Rows[0]["Status"]) != string.Empty)
                                    {
                                        strPermissionStatus1 = Convert.ToString(dsPermission.Tables[0].Rows[0]["Status"]);
                                    }
                                }
                            }                            
                            // Besides mailTo, this row supplies the employee's Mobile_Number and
                            // Employee_FirstName to the SMS section further down.
                            dt = objPermissionEventData.GetPermissionByPermissionId(intPermissionId);
                            mailTo = Convert.ToString(dt.Rows[0]["emailId"]);
                            string strLeaveApplicationdate;
                            strLeaveApplicationdate = strApplicationDate;
                            if (str == "Approved")
                            {
                                // An approved permission immediately resets the processed-data
                                // flag for that single date, with the same date passed as both
                                // range ends.
                                objLeaveApplicationEventData.UpdateProcessedDataFlag(iEmployeeID, strLeaveApplicationdate, strLeaveApplicationdate, 0);
                            }
                            
                            
                            ds_EmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(iEmployeeID);
                            dsEmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(iEmployeeID);
                            mailCC = string.Empty;
                            // The sanctioning authority's address becomes the CC argument of the
                            // mail below. It stays empty when the lookup returns no address.
                            if (dsEmailIdOfSanctionAuthority != null)
                            {
                                if (dsEmailIdOfSanctionAuthority.Tables.Count > 0)
                                {
                                    if (dsEmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                                        {
                                            if (Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]) != "")
                                            {
                                                mailCC = Convert.ToString(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"]);
                                                sanctioningEmpId = Int32.Parse(dsEmailIdOfSanctionAuthority.Tables[0].Rows[0]["Employee_Id"].ToString());

                                            }
                                        }
                                    }
                                }
                            }
                            // The approval mail is sent only when a reporting-to address exists.
                            // Without one, no mail is attempted and checkEmail stays true.
                            if (ds_EmailIdOfReportingTo != null)
                            {
                                if (ds_EmailIdOfReportingTo.Tables.Count > 0)
                                {
                                    if (ds_EmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                                        {
                                            if (Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]) != "")
                                            {
                                                strEmailIdReportingTo = Convert.ToString(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"]);
                                                reportingEmpId = Int32.Parse(ds_EmailIdOfReportingTo.Tables[0].Rows[0]["Employee_Id"].ToString());
                                                SendMail((long)intPermissionId, lngLevelId, reportingEmpId, sanctioningEmpId, strEmailIdReportingTo, mailCC, EmployeeEamilId, dNumberOfHoursApplied, txt_StartTime.Text, txt_EndTime.Text, TxtPermissionDate.Text, strReason, strlevelName, strPermissionStatus1);
                                            }

                                        }
                                    }
                                }
                            }
                            try
                            {

                                #region SMS
                                // SMS runs only when its license entry is present; otherwise
                                // blnCheckSMS is set true so the closing alert ignores SMS.
                                int payrollConfig1 = 0;
                                payrollConfig1 = objClassCommon.CheckPageExistsInLicense(244);
                                if (payrollConfig1 > 0)
                                {
                                    
                                    DataSet ds1 = new DataSet();
                                    DataSet dsStatus = new DataSet();
                                    bool blnToEmployee = false;
                                    string authKey = string.Empty, destinationKey = string.Empty, messageKey = string.Empty, serviceURL = string.Empty, mobileNo = string.Empty, employeename = string.Empty;
                                    bool blnSendToEmployee = false;
                                    string strEvent = string.Empty;
                                    // Maps the saved status to an SMS event name: Pending is the
                                    // apply event, Forwarded the forward event and Approved the
                                    // approved event. Any other status leaves the event empty, and
                                    // that empty name is still used for the template lookup.
                                    if (strPermissionStatus1 == "Pending")
                                    {
                                        strEvent ="Permission Application - Apply";
                                    }
                                    else if (strPermissionStatus1 == "Forwarded")
                                    {
                                        strEvent = "Permission Application - Forward";
                                    }
                                    else if (strPermissionStatus1 == "Approved")
                                    {
                                        strEvent = "Permission Application - Approved";
                                    }
                                    dsStatus = objsms.GetTemplateStauts(strEvent);
                                    string strMessage = string.Empty;

                                    if (dsStatus.Tables.Count > 0)
                                    {
                                        if (dsStatus.Tables[0].Rows.Count > 0)
                                        {
                                            // Nothing is sent unless the event's template is
                                            // enabled; the gateway URL and keys come from the
                                            // first gateway row.
                                            if (System.Convert.ToBoolean(dsStatus.Tables[0].Rows[0]["Status"]))
                                            {
                                                ds1 = objsms.SelectGatewayDetails();
                                                if (ds1.Tables.Count > 0)
                                                {
                                                    if (ds1.Tables[0].Rows.Count > 0)
                                                    {
                                                        if (ds1.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                        {
                                                            serviceURL = Convert.ToString(ds1.Tables[0].Rows[0]["ServiceUrl"]);
                                                        }
                                                        if (ds1.Tables[0].Rows[0]["DestinationKey"] != null)
                                                        {
                                                            destinationKey = Convert.ToString(ds1.Tables[0].Rows[0]["DestinationKey"]);
                                                        }

                                                        if (ds1.Tables[0].Rows[0]["MessageKey"] != null)
                                                        {
                                                            messageKey = Convert.ToString(ds1.Tables[0].Rows[0]["MessageKey"]);
                                                        }
                                                        if (dsStatus.Tables[0].Rows[0]["ToEmployee"] != null)
                                                        {
                                                            blnToEmployee = Convert.ToBoolean(dsStatus.Tables[0].Rows[0]["ToEmployee"]);
                                                        }
                                                        // The employee's own mobile number is used only when
                                                        // the template's ToEmployee flag is set.
                                                        if ((blnToEmployee))
                                                        {
                                                            if (dt.Rows.Count > 0)
                                                            {
                                                                if (dt.Rows[0]["Mobile_Number"] != null)
                                                                {
                                                                    mobileNo = Convert.ToString(dt.Rows[0]["Mobile_Number"]);
                                                                }
                                                            }
                                                        }
                                                        if (dt.Rows.Count > 0)
                                                        {
                                                            if (dt.Rows[0]["Employee_FirstName"] != null)
                                                            {
                                                                employeename = Convert.ToString(dt.Rows[0]["Employee_FirstName"]);
                                                            }
                                                        }
                                                        DataSet dstemp = new DataSet();
                                                        // Table 0 of the receivers result holds the message
                                                        // text and table 1 the receivers. Each send
                                                        // overwrites blnCheckSMS, so after the loop it
                                                        // reflects the last receiver handled, and a receiver
                                                        // without a mobile number is logged and sets it
                                                        // false.
                                                        dstemp = objsms.GetReceiversDetails(strEvent, EmpID, employeename, txt_StartTime.Text + " To " + txt_EndTime.Text, "", Convert.ToString(dNumberOfHoursApplied));
                                                        if (dstemp.Tables.Count > 0)
                                                        {
                                                            if (dstemp.Tables[1].Rows.Count > 0)
                                                            {

                                                                foreach (DataRow drReceivers in dstemp.Tables[1].Rows)
                                                                {

                                                                    if ((Convert.ToString(drReceivers["Mobile_Number"]) != ""))
                                                                    {
                                                                        blnCheckSMS = objsms.SendSMSNotifications(serviceURL, destinationKey, messageKey, Convert.ToString(drReceivers["Receivers"]), Convert.ToString(dstemp.Tables[0].Rows[0]["Message"]), Convert.ToString(drReceivers["Mobile_Number"]), EmpID, strEvent, Convert.ToString(drReceivers["SwipeCardNo"]));
                                                                        // A receiver whose SwipeCardNo equals the employee
                                                                        // code counts as the employee, so the separate
                                                                        // employee message below is skipped for them.
                                                                        if ((Convert.ToString(drReceivers["SwipeCardNo"]) == EmpID))
                                                                        {
                                                                            blnSendToEmployee = true;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (dstemp.Tables[0].Rows[0]["Message"] != null)
                                                                        {
                                                                            if ((Convert.ToString(dstemp.Tables[0].Rows[0]["Message"]).Contains("{User Name}")))
                                                                            {
                                                                                strMessage = Convert.ToString(dstemp.Tables[0].Rows[0]["Message"]).Replace("{User Name}", Convert.ToString(drReceivers["Receivers"]));
                                                                            }
                                                                        }
                                                                        objsms.InsertLogDetails(strEvent, Convert.ToString(drReceivers["SwipeCardNo"]), EmpID, false, Convert.ToString(strMessage), "Mobile Number is not configured in employee master");
                                                                        blnCheckSMS = false;
                                                                    }
                                                                }
                                                            }
                                                        }


                                                        // The employee is texted separately only if not
                                                        // already reached as a receiver. A missing employee
                                                        // mobile is logged as a failure only when the
                                                        // template targets the employee.
                                                        if (((mobileNo != string.Empty)) && ((blnSendToEmployee == false)))
                                                        {
                                                            blnCheckSMS = objsms.SendSMSNotifications(serviceURL, destinationKey, messageKey, employeename, Convert.ToString(dstemp.Tables[0].Rows[0]["Message"]), Convert.ToString(mobileNo), EmpID, strEvent, Convert.ToString(EmpID));
                                                        }
                                                        else if (((mobileNo == string.Empty)) && ((blnSendToEmployee == false)))
                                                        {
                                                            if ((blnToEmployee))
                                                            {
                                                                objsms.InsertLogDetails(strEvent, Convert.ToString(EmpID), EmpID, false, Convert.ToString(dstemp.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                                blnCheckSMS = false;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    blnCheckSMS = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }

                            #endregion
                        }

                        catch
                        {
                            if (intPermissionId == 0)
                            {
                                throw;
                            }
                            checkEmail = false;
                        }
                        // Closing alert: everything succeeded gives "saved"; an email failure
                        // gives "saved, email not sent" whether or not SMS worked; an SMS failure
                        // alone gives "SMS not triggered". Every branch returns to the list page.
                        // Because it is registered under the shared "Alert" key, an alert already
                        // registered under that key in this request is the one shown.
                        string strMessage2 = string.Empty;

                        if (checkEmail == true && blnCheckSMS == true)
                        {
                            strMessage2 += "<script language='javascript'>";
                            strMessage2 += "alert('" + rm.GetString("Alert_PermissionApplicationsaved", ci) + "');";
                            strMessage2 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                            strMessage2 += "</script>";
                        }
                        else if (checkEmail == false && blnCheckSMS == true)
                        {
                            strMessage2 += "<script language='javascript'>";
                            strMessage2 += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent", ci) + "');";
                            strMessage2 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                            strMessage2 += "</script>";
                        }
                        else if (checkEmail == true && blnCheckSMS == false)
                        {
                            strMessage2 += "<script language='javascript'>";
                            strMessage2 += "alert('" + rm.GetString("Alert_PermissionApplicationSavedbutSMSisnottriggered", ci) + "');";
                            strMessage2 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                            strMessage2 += "</script>";
                        }
                        else
                        {
                            strMessage2 += "<script language='javascript'>";
                            strMessage2 += "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsent", ci) + "');";
                            strMessage2 += "location.replace('TA_UI_Transactions_LeavePermission.aspx');";
                            strMessage2 += "</script>";
                        }
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage2, false);

                    }
                    else
                    {
                        // A nonzero count from CheckPermissionHours means a permission already
                        // exists for this employee and time, so nothing is saved.
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_permissionAppliedforDay", ci) + "');", true);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // After a validator failure, the remaining hours held in the hidden field are
                // copied back into the label so the page shows them again.
                lblRemainNoOfHours.Text = hdnRemainNoOfHours.Value;
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_AvailableHourscouldnotbeempty", ci) + "');", true);
        }
    }
    /// <summary>
    /// Converts "H:mm" text to total minutes using only the first two colon-separated parts. For
    /// example, "05:30" gives 5 * 60 + 30 = 330. A value without a colon, or a part outside the
    /// short range, throws.
    /// </summary>
    public int ConvertHoursMinsToMinutes(string inHoursMins)
    {
        try
        {
            int minuteCount = 0;
            int hourCount = 0;
            int minCount = 0;
            string[] sHoursMins;
            sHoursMins = inHoursMins.Split(':');
            hourCount = short.Parse(sHoursMins[0]);
            minCount = short.Parse(sHoursMins[1]);
            minuteCount = hourCount * 60 + minCount;
            return minuteCount;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Formats minutes as zero-padded "HH:mm" without wrapping at 24, so 1500 gives "25:00".
    /// Convert.ToInt32 rounds fractional minutes, and the &gt;= 60 branch carries a rounded 60 into
    /// the hours: 119.6 gives 1 hour and 59.6 minutes, which rounds to 60 and becomes "02:00".
    /// </summary>
    public string ConvertMinutesToHoursMins(double inTotalMinutes)
    {
        string HoursMinCount = "00:00";
        try
        {
            double Hours = Math.Floor(inTotalMinutes / 60);
            double Minutes = inTotalMinutes % 60;
            int iHours = Convert.ToInt32(Hours);
            int iMins = Convert.ToInt32(Minutes);
            if (Convert.ToInt32(Minutes) >= 60)
            {
                iMins = Convert.ToInt32(Minutes) % 60;
                iHours = iHours + (Convert.ToInt32(Minutes) / 60);
            }
            HoursMinCount = iHours.ToString("00") + ":" + iMins.ToString("00");
        }

        catch (Exception ex)
        {
            throw ex;
        }
        return HoursMinCount;
    }
}
