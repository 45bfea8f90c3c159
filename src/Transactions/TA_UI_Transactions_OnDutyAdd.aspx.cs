/*
 * Records on-duty (OD) entries for the chosen employees. An entry covers either one day with typed
 * in and out times, or a date range whose times come from each day's shift halves. btn_Add_Click
 * checks the dates against the year settings, the payroll closure and the past-date rule, and
 * pre-checks every employee's shift window. It then calls AddManualEntryDetails_ODEntry for each
 * employee, which runs Validation over every day before it writes one header row and one row per
 * day. The gstrDOJValidation, gstrShiftValidation and gstrEmployeeIds lists, gintInsertCount,
 * IntOndutyID, daysCount and chkHolidayOnduty live for one request and are shared across
 * employees, while ViewState keeps DayType, YearSettings_Id and ODInsertStatus between postbacks.
 * txt_ShiftIn and txt_ShiftOut are rewritten day by day as working values, and once the rows are
 * written a mail, SMS notices and one summary alert follow.
 */
#region NameSpaces

using System;
using System.Threading;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Text;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using System.Net.Mail;
using System.Net.Mime;

using BusinessAccessLayer;
using Resources;

#endregion

public partial class Transactions_TA_UI_Transactions_OnDutyAdd : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Object Creation

    /// <summary>
    /// The data-access helpers below are created with each page instance. ASP.NET builds a new page
    /// instance for every request, so neither these objects nor the plain fields that follow carry
    /// anything from one postback to the next. Whatever has to survive a round trip is kept in
    /// ViewState or Session instead, for example DayType, YearSettings_Id, ODInsertStatus and
    /// OndutyStatus.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights with the result of the add-right check; an empty first table means the
    /// user's group lacks the right and the page redirects away.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Used for every OD-specific call: the header and day inserts, the leave, permission and
    /// existing-entry checks, the shift lookup used by the pre-check in btn_Add_Click, and the
    /// payroll closure date.
    /// </summary>
    ManualEntryEventData objManualEntry = new ManualEntryEventData();
    /// <summary>
    /// Gateway details, message templates, receivers, sending and log rows for the SMS notices sent
    /// after the inserts.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Supplies the entrance list and the in and out terminals of an entrance for the drop-downs.
    /// </summary>
    EntranceEventData objEntrance = new EntranceEventData();
    /// <summary>
    /// Only DeleteEmpShiftDetails is called on it, always with gintUserId, to clear the employee
    /// details staged for this user on first load, after saving and on Back.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    /// <summary>
    /// Reads an employee's date of joining for the per-day check and the reporting-to and
    /// sanctioning-authority ids used to work out the initial status.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Master_Transportation objRoute = new cls_Master_Transportation();
    /// <summary>
    /// Gives the shift id allocated to an employee for one day; the day loops treat 0 as no shift
    /// allocated and -1 as a weekly off.
    /// </summary>
    ShiftExchangeEventData objShiftExchange = new ShiftExchangeEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Loads a shift row by id, with its start, end and half-day boundary times, and reads the
    /// company's approval settings and the approval status.
    /// </summary>
    ShiftEvenData objShift = new ShiftEvenData();
    DiscrepancyEventData objDis = new DiscrepancyEventData();
    LeaveApplicationEventData objLeave = new LeaveApplicationEventData();
    PunchTypesEventdata objPunchTypes = new PunchTypesEventdata();
    /// <summary>
    /// Tells whether a date is a holiday for the employee; the result only counts when weekly offs
    /// are excluded.
    /// </summary>
    HolidayEventData objHolidayEventData = new HolidayEventData();
    /// <summary>
    /// Used only by CheckAdditionalWeekOff to read the employee's additional weekly-off rules.
    /// </summary>
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    DataSet ds = new DataSet();

    /// <summary>
    /// Set by btn_Add_Click during its pre-check. They first hold the bare typed times, which
    /// DateTime.Parse places on the current day, and are moved one day on for overnight shifts.
    /// Later they hold the start date joined to the in time and the end date joined to the out time
    /// for the duration test.
    /// </summary>
    DateTime dttShiftIn = new DateTime();
    DateTime dttShiftOut = new DateTime();
    bool blnCheckOndutyHoliday = false;
    /// <summary>
    /// Receives the result of each SendSMSNotifications call; every send overwrites the value left
    /// by the one before it.
    /// </summary>
    bool blnCheckSMS = true;

    string strEmployeeEmailId = string.Empty;
    /// <summary>
    /// Copied from Session["ITimeFormat"] in Page_Load to choose between the two hiddenTime values.
    /// </summary>
    string TimeFormat = string.Empty;
    string TimeFormatMail = string.Empty;
    /// <summary>
    /// Comma-separated list of "EmployeeId(date)" items for days that already have an OD entry.
    /// Validation and AddManualEntryDetails_ODEntry append to it, and btn_Add_Click reads it for
    /// the final message. It starts empty on every request because the page is rebuilt.
    /// </summary>
    string gstrEmployeeIds = string.Empty;
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Same "EmployeeId(date)" list format, collecting days that fall before the employee's date of
    /// joining. Validation copies it on entry and compares it afterwards, so only the current
    /// employee's additions count against that employee.
    /// </summary>
    string gstrDOJValidation = string.Empty;
    string gstrPermissionValidation = string.Empty;
    /// <summary>
    /// Same list format, for days on which SelectShiftId returned 0, which the page reports as
    /// shift not allocated.
    /// </summary>
    string gstrShiftValidation = string.Empty;
    string strEmployeeIds = string.Empty;
    /// <summary>
    /// Addresses of the sanctioning authority and the reporting person, read from
    /// GetEmployeeDetails after the inserts; the mail is sent when either of them is not empty.
    /// </summary>
    string strEmailIdSanctioningAuthority = string.Empty;
    string strEmailIdReportingTo = string.Empty;
    string strEmployeeName = string.Empty;
    /// <summary>
    /// Counts day rows written through InsertOnDutyEntry across all employees in this request.
    /// btn_Add_Click resets it to 0 before the employee loop. When it is 1 or more, the alerts add
    /// a jump to the OD list page, and the summary chooses between its success, nothing-written and
    /// partial-success texts by its value.
    /// </summary>
    int gintInsertCount = 0;
    /// <summary>
    /// Holds the last shift-window or shift-allocation message shown by btn_Add_Click's pre-check.
    /// When it is not empty, Validation and the summary fall back to the in-time and out-time
    /// message.
    /// </summary>
    string onDuty = string.Empty;
    /// <summary>
    /// Set in Page_Load from CheckPageExistsInLicense. When it is 1, the approval settings take
    /// part in the status; otherwise both the header and the day rows are stored as Approved.
    /// </summary>
    int manualEntryExists = 0;
    /// <summary>
    /// Turned false by SendMail when any step of building or sending the mail throws; the exception
    /// itself is swallowed and does not reach the user.
    /// </summary>
    bool blnCheckEmail = true;
    /// <summary>
    /// Second license flag. The company's approval settings are read only when both this and
    /// manualEntryExists are 1.
    /// </summary>
    int approvalSettingsPageExists = 0;
    /// <summary>
    /// Id of the header row returned by InsertOnDutyEntryForTable. It is written into every day row
    /// of that employee and into the approval link of the mail. It is overwritten for each
    /// employee, so after the loop it holds the last header written in the request; 0 means no
    /// header was written, and then no mail or SMS is sent.
    /// </summary>
    int IntOndutyID = 0;
    /// <summary>
    /// Scratch values for the duration test in btn_Add_Click. The in and out moments are built as
    /// strings, parsed and subtracted so the difference can be read in hours.
    /// </summary>
    DateTime dtmIn = new DateTime();
    DateTime dtmOut = new DateTime();
    string strIn = string.Empty;
    string strOut = string.Empty;
    /// <summary>
    /// Set by Validation when a day lands in its weekly-off branch, that is a weekly off while
    /// weekly offs are excluded. AddManualEntryDetails_ODEntry then writes no header row for a
    /// one-day request. Only true is ever assigned after the initial false, so once set it stays
    /// true for the employees processed later in the same request.
    /// </summary>
    bool chkHolidayOnduty = false;
    #endregion

    #region Variable Declartion

    /// <summary>
    /// Resource manager for the active language, rebuilt in Page_Load on every request. Every
    /// label, button text and alert message is read through it, mostly with the culture held in ci.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Employee details read after the inserts from GetEmployeeDetails for the employee in
    /// hdnEmployeeId, and passed to SendMail and to the SMS receivers lookup.
    /// </summary>
    private string strEmpFirstName;
    private string strEmpLastName;
    private string strEmployeeCodeId;
    private string strlevelName;
    /// <summary>
    /// Localized single-day or multi-day label, filled just before the mail is built and passed to
    /// SendMail.
    /// </summary>
    string OndutyType;
    /// <summary>
    /// Level id of the employee; it goes into the approval link of the mail as the LevelId query
    /// value.
    /// </summary>
    private int LevelID;
    /// <summary>
    /// Number of days that Validation walked through to the end of the loop body.
    /// AddManualEntryDetails_ODEntry compares it with 1 to tell a one-day request from a longer
    /// range.
    /// </summary>
    int daysCount;

    /// <summary>
    /// Localized yes or no text for the weekly-off option, filled before the mail is sent.
    /// </summary>
    string strIncludeWeekOff;
    private int count;
    /// <summary>
    /// Auto id of the logged-in user from Session["EmpAutoID"]. It is stored as the creator of
    /// every inserted row and is the owner key passed to DeleteEmpShiftDetails.
    /// </summary>
    int gintUserId;
    /// <summary>
    /// Date format from Session["MDateFormat"], re-read at the start of each method that converts
    /// dates. DateConvertion turns a typed date in this format into a string that the later
    /// Convert.ToDateTime and DateTime.Parse calls read.
    /// </summary>
    string gstrDateFormat;

    #endregion

    #region EventHandlers
    /// <summary>
    /// Runs on every request before the click handlers. It loads the texts and the client alert
    /// strings, checks the add right and fixes the employee fields for individual users. On the
    /// first request only, it fills the entrance, terminal and punch-type lists and clears the
    /// employee selection staged for this user. It also forces the group and on-duty options on
    /// every request.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {
            // Menu setup runs on the first request only. The same id 173 is passed to checkRights
            // in UserRights.
            objCommon.menu("OnDuty", "173");
        }

        String strPath;
        // The session holds the base name of the resource set for the active language.
        // ResourceManager loads that set from the App_GlobalResources assembly, and texts are then
        // looked up for the thread's current culture kept in ci.
        strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strPath, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings reads rm and ci, so it must come after both are set.
        LoadStrings(ci);
        string Script;
        Script = "";
        // Builds one script block that hands localized alert texts to the client functions
        // MaxLengthh, SetAlertCheckDate and SetAlertMessages. The texts are passed by position,
        // each between single quotes, so their order must match the parameter order of those
        // client functions. Adding or removing a text here means changing the client function as
        // well.
        Script += "<script language='javascript'>";
        Script += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "','" + rm.GetString("Select", ci) + "');";
        Script += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidyearentry", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidmonthentry", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invaliddateentry", ci) + "'";
        Script += ",'" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Entertime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidtimeformat1", ci) + "'";
        Script += ",'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "'";
        Script += ",'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "'";
        Script += ",'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "'";
        Script += ");";
        Script += "SetAlertMessages('" + rm.GetString("Alert_InValidTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_InValidTimeFormat", ci) + "'";
        Script += ",'" + rm.GetString("Alert_InvalidTimeMoreThan24", ci) + "'";
        Script += ",'" + rm.GetString("Alert_InvalidTimeMoreThan59", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectInTerminal", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectPunchType", ci) + "'";
        Script += ",'" + rm.GetString("Alert_FillInDate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_FillInTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectOutTerminal", ci) + "'";
        Script += ",'" + rm.GetString("Alert_RouteName", ci) + "'";
        Script += ",'" + rm.GetString("Alert_InTimeCorrectFormat", ci) + "'";
        Script += ",'" + rm.GetString("Alert_InTimeCorrectFormat", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "'";
        Script += ",'" + rm.GetString("Alert_OutDate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_OutTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectInDate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelecttheRouteName", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Norecordsfound", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Errorinretrivingdetails", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectEntranceID", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectOutPunchType", ci) + "'";
        Script += ",'" + rm.GetString("Alert_EntertheEmployeeID", ci) + "'";
        Script += ",'" + rm.GetString("Alert_Selectshiftdate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectStartTime", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectEndTime", ci) + "'";
        Script += ",'" + rm.GetString("Validator_ManualTimeEntry_Reason", ci) + "'";

        // The four session and date texts go last, after the reason text of the manual entry
        // validator, so the client function receives them as its final arguments.
        Script += ",'" + rm.GetString("Alert_SelectFromDate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_FromSession", ci) + "'";
        Script += ",'" + rm.GetString("Alert_SelectToDate", ci) + "'";
        Script += ",'" + rm.GetString("Alert_ToSession", ci) + "'";

        Script += ");";
        Script += "</script>";

        // Page.RegisterStartupScript writes the block near the end of the form, after the controls
        // it refers to. A second registration under the same key and type is ignored.
        Page.RegisterStartupScript("SetAlertMessages", Script);
        // The hidden fields pass the display date and time formats to client script.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        // Unlike Convert.ToString above, ToString() here throws a NullReferenceException when the
        // session has no ITimeFormat, so that value must be set before the page is opened.
        Hidden2.Value = Session["ITimeFormat"].ToString();
        // This default is overwritten just below in both branches; the final value depends only on
        // the session time format.
        hiddenTime.Value = "HH:mm";

        // UserRights may call Response.Redirect, which ends the response, so nothing after this
        // point runs for a user without the add right.
        UserRights();
        TimeFormat = Session["ITimeFormat"].ToString();
        // hiddenTime tells client script which time display to use: "HH:mm" for 24-hour sessions
        // and "LT" for any other format. Both branches set the same two label texts.
        if (TimeFormat == "HH:mm")
        {
            hiddenTime.Value = "HH:mm";
            lbl_InTime.Text = rm.GetString("OnDuty_InTime", ci);
            lbl_OutTime.Text = rm.GetString("OnDuty_OutTime", ci);

        }
        else
        {
            hiddenTime.Value = "LT";
            lbl_InTime.Text = rm.GetString("OnDuty_InTime", ci);
            lbl_OutTime.Text = rm.GetString("OnDuty_OutTime", ci);
        }

        // int.Parse throws when EmpAutoID is missing or not numeric. The value becomes the creator
        // id of every insert and the key for the staged employee details.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // SuperAdmins and users not flagged as individual keep the employee row and choose
        // employees themselves. An individual user is tied to their own code, name and auto id
        // from the session, and the row for choosing an employee is hidden.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["IndividualUsers"]) != "True")
        {

        }
        else
        {
            trEmployeeID.Visible = false;
            this.txt_EmployeeId.Text = Session["EmployeeCodeId"].ToString();
            this.txt_Name.Text = Convert.ToString(Session["user"]);
            this.hdnEmployeeId.Value = Convert.ToString(Session["EmpAutoId"]);
        }

        // A missing fl parameter converts to 0, while a non-numeric one throws. The result goes to
        // a local that hides the count field.
        int count = Convert.ToInt16(Request.QueryString["fl"]);

        // The entry date shown on the page is read back later and converted with the same format
        // to become the application date of every insert and of the mail.
        lbl_EntryDate.Text = DateTime.Now.ToString(Session["MDateFormat"].ToString());

        // Both license flags are read again on every request because fields do not survive
        // postbacks. The numbers are page ids passed to CheckPageExistsInLicense as they stand.
        manualEntryExists = objCommon.CheckPageExistsInLicense(98);
        approvalSettingsPageExists = objCommon.CheckPageExistsInLicense(228);

        // First-request setup: the single-day layout, the entrance and terminal lists, DayType "1"
        // to match that layout, and the default radio selections.
        if (!Page.IsPostBack)
        {
            LoadSingleDayControls();
            FillEntranceDropDown();
            ViewState["DayType"] = "1";

            rbtGroup.Checked = true;
            rbtOnDuty.Checked = true;
            Page.RegisterStartupScript("Show", "<script> show()</script>");
            // The flag marks a return from the employee pop-up. In that case the staged employee
            // details are kept and the flag is cleared. Otherwise DeleteEmpShiftDetails removes
            // whatever is stored under this user's id and Session["EmpDetails"] is emptied, so a
            // fresh visit starts with no employees.
            if (Session["CheckRecordsAddInPopUP"] != null)
            {
                Session["CheckRecordsAddInPopUP"] = null;
            }
            else
            {
                objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
                Session["EmpDetails"] = null;
            }
        }
        // These options are forced on every request after view state is restored. btn_Add_Click
        // runs after Page_Load, so it always takes its group on-duty path whatever the client
        // posted.
        rbtGroup.Checked = true;
        rbtOnDuty.Checked = true;

        if (rbtGroup.Checked == true && rbtOnDuty.Checked == true)
        {
            rbtSingle.Checked = false;
            rbtBusLate.Checked = false;
            // On the first request "Show" is already registered above, so this adds nothing. On
            // postbacks it is the only registration of that key.
            Page.RegisterStartupScript("Show", "<script> show()</script>");
            // Because this test also runs on postbacks, the pop-up flag is cleared on the next
            // request whatever kind it is; it survives at most one round trip.
            if (Session["CheckRecordsAddInPopUP"] != null)
            {
                Session["CheckRecordsAddInPopUP"] = null;
            }
            else
            {
            }
        }
        // EmpName is asked on every response to refresh the employee name in 'Onduty' mode.
        Page.RegisterStartupScript("EmployeeName", "<script> EmpName('Onduty')</script>");
    }
    #endregion

    #region FillControls
    /// <summary>
    /// Binds the entrance list and, when at least one entrance exists, selects the first entrance
    /// and loads its terminals. With no entrances, the entrance and terminal lists keep whatever
    /// items they already held.
    /// </summary>
    public void FillEntranceDropDown()
    {

        DataSet dsEntrance = new DataSet();
        dsEntrance = objEntrance.SelectEntranceDetailsForManualTimeEntry();
        string strEntranceId = string.Empty;


        // Tables[0] must exist. The first row's Entrance_Id is saved before binding so it can be
        // selected and handed to FillTerminals.
        if (dsEntrance.Tables[0].Rows.Count > 0)
        {
            strEntranceId = dsEntrance.Tables[0].Rows[0]["Entrance_Id"].ToString();
            ddlEntranceName.DataSource = dsEntrance;
            ddlEntranceName.DataTextField = "Entrance_Name";
            ddlEntranceName.DataValueField = "Entrance_Id";
            ddlEntranceName.DataBind();
            ddlEntranceName.SelectedValue = strEntranceId;
            FillTerminals(strEntranceId);
        }
        dsEntrance.Dispose();
    }
    /// <summary>
    /// Loads the in and out terminals of one entrance into their lists and stores the selected
    /// reader ids in hdn_InTerminal and hdn_OutTerminal. AddManualEntryDetails_ODEntry later reads
    /// those fields as the in and out readers. Each half also calls FillPunchTypes, so the
    /// punch-type lists end up bound for the first out reader, the later of the two calls.
    /// </summary>
    public void FillTerminals(string strEntranceId)
    {
        //InTerminals
        DataSet dsEntranceIn = new DataSet();
        // Convert.ToInt32 throws on an empty or non-numeric id. The caller passes the Entrance_Id
        // of the first entrance row.
        dsEntranceIn = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "In");
        dsEntranceIn.Tables[0].TableName = "InTerminals";
        string strInTerminalId = string.Empty;

        if (dsEntranceIn.Tables["InTerminals"].Rows.Count > 0)
        {
            strInTerminalId = dsEntranceIn.Tables["InTerminals"].Rows[0]["Reader_Id"].ToString();
            ddlInTerminals.DataSource = dsEntranceIn;
            ddlInTerminals.DataTextField = "Terminal_Name";
            ddlInTerminals.DataValueField = "Reader_Id";
            ddlInTerminals.DataBind();
            // FillPunchTypes receives the first in reader's id and changes the selected index of
            // ddlInTerminals, so the hidden field below is read only after that call and takes the
            // value of the entry selected there.
            FillPunchTypes(strInTerminalId);
            hdn_InTerminal.Value = ddlInTerminals.SelectedItem.Value;
        }
        dsEntranceIn.Dispose();

        //OutTerminals

        DataSet dsEntranceOut = new DataSet();
        // Out terminals are loaded the same way, with the direction "Out".
        dsEntranceOut = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "Out");
        dsEntranceOut.Tables[0].TableName = "OutTerminals";
        string strOutTerminalId = string.Empty;


        if (dsEntranceOut.Tables[0].Rows.Count > 0)
        {
            strOutTerminalId = dsEntranceOut.Tables["OutTerminals"].Rows[0]["Reader_Id"].ToString();
            ddlOutTerminals.DataSource = dsEntranceOut;
            ddlOutTerminals.DataTextField = "Terminal_Name";
            ddlOutTerminals.DataValueField = "Reader_Id";
            ddlOutTerminals.DataBind();
            // This second call rebinds both punch-type lists, now for the first out reader, and
            // replaces what the in-terminal call bound moments earlier.
            FillPunchTypes(strOutTerminalId);
            hdn_OutTerminal.Value = ddlOutTerminals.SelectedItem.Value;
        }

        dsEntranceOut.Dispose();

    }
    /// <summary>
    /// Binds both punch-type lists for one terminal, whose reader id arrives in the parameter
    /// despite its name. Rows for "I" go to the in list and rows for "O" to the out list. The text
    /// of each list's selected item is copied into hdn_InPunchType and hdn_OutPunchType, so those
    /// hidden fields carry punch-type names, not ids, into InsertOnDutyEntry.
    /// </summary>
    public void FillPunchTypes(string strEntranceId)
    {
        DataSet dsPunchTypesIn = new DataSet();
        dsPunchTypesIn = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "I");
        dsPunchTypesIn.Tables[0].TableName = "InPunchTypes";

        if (dsPunchTypesIn.Tables["InPunchTypes"].Rows.Count > 0)
        {
            ddlInPunchTypes.DataSource = dsPunchTypesIn;
            ddlInPunchTypes.DataTextField = "PunchType";
            ddlInPunchTypes.DataValueField = "PunchType_Id";
            ddlInPunchTypes.DataBind();
            // Selects the second entry of the in-terminal list, so the list needs at least two
            // items once it is bound. FillTerminals reads this selection back after the call.
            ddlInTerminals.SelectedIndex = 1;
            hdn_InPunchType.Value = ddlInPunchTypes.SelectedItem.Text;
        }
        DataSet dsPunchTypesOut = new DataSet();
        dsPunchTypesOut = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "O");
        dsPunchTypesOut.Tables[0].TableName = "OutPunchTypes";

        // The out punch types are bound only when the terminal has rows for "O"; otherwise the
        // list and hdn_OutPunchType keep their earlier contents.
        if (dsPunchTypesOut.Tables["OutPunchTypes"].Rows.Count > 0)
        {
            ddlOutPunchTypes.DataSource = dsPunchTypesOut;
            ddlOutPunchTypes.DataTextField = "PunchType";
            ddlOutPunchTypes.DataValueField = "PunchType_Id";
            ddlOutPunchTypes.DataBind();
            // Same selection on the out-terminal list. When this runs from the in half of
            // FillTerminals, the out list has not yet been bound during that call.
            ddlOutTerminals.SelectedIndex = 1;
            hdn_OutPunchType.Value = ddlOutPunchTypes.SelectedItem.Text;
        }

    }
    #endregion

    #region Methods
    /// <summary>
    /// Writes the OD entries of one employee for the requested day or range. Validation walks the
    /// whole range first; only when it returns true are the header row and the per-day loop
    /// reached. Each day then resolves the shift, reshapes the times for leave and sessions, checks
    /// permissions, holidays, leave, existing OD entries and the shift window, and inserts one row.
    /// A return inside the loop stops this employee only, and btn_Add_Click carries on with the
    /// next one.
    /// </summary>
    public void AddManualEntryDetails_ODEntry(string EmployeeId, string Type, int EmployeeAutoId)
    {
        DataSet dsEntrance = new DataSet();
        int intInReader = 0;
        int intOutReader = 0;
        int intInPunchType = 0;
        int intOutPunchType = 0;
        int intLoopCounter = 0;
        int intWeekOffFlag = 0;
        string strStartDate = string.Empty;
        string strEndDate = string.Empty;
        string strStatus = string.Empty;
        string strLevelName = string.Empty;
        string strTodaysDate = string.Empty;
        // The format is read again here because fields keep no value between requests.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        bool blnValidation=false;
        // Validation also sets daysCount and chkHolidayOnduty and may rewrite txt_ShiftIn and
        // txt_ShiftOut, so it must run before anything below reads them.
        blnValidation=Validation(EmployeeId, Type, EmployeeAutoId);
        if(blnValidation==true)
        {
        // No header row is written for a one-day request that Validation found on a weekly off
        // while weekly offs are excluded. The day loop below still runs and shows the weekly-off
        // alert for that day.
        if ((chkHolidayOnduty == true) && (rbExcludingWeeklyOff.Checked == true) && daysCount == 1)
        {


        }
        else if (daysCount != 1 || chkHolidayOnduty == false)
        {
            // Single-day mode uses txt_ShiftDate as both ends of the range; multi-day mode uses
            // txt_InDate and txt_OutDate.
            if (rbSingleDayYes.Checked == true)
            {
                strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
                strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
            }
            else if (rbSingleDayNo.Checked == true)
            {
                strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
            }
            strTodaysDate = objCommon.DateConvertion(gstrDateFormat, lbl_EntryDate.Text);
            // Starting status from the reporting and sanctioning authorities; the approval block
            // below may replace it.
            strStatus = GetManualTimeEntryStatus(EmployeeId);

            // The header stores the weekly-off option as 1 for including and 2 for excluding.
            int intIncludeWeeklyOff = 0;
            if (rbIncludingWeeklyOff.Checked)
                intIncludeWeeklyOff = 1;
            else
                intIncludeWeeklyOff = 2;

            if (manualEntryExists == 1)
            {
                #region Approval
                // When approval is switched off for the company the header is Approved at once.
                // When approval is on, GetApprovalStatus for the logged-in user and the selected
                // employee may replace the starting status, and an empty or null answer keeps it.
                // A company with no approval-settings row gets an alert, and the whole method
                // returns before any row is written for this employee.
                if (approvalSettingsPageExists == 1)
                {
                    int intCompanyId = GetCompanyId(EmployeeAutoId);
                    DataSet dsApprovalSettings = new DataSet();
                    dsApprovalSettings = objShift.SelectApprovalSettings(intCompanyId);
                    if (dsApprovalSettings != null)
                    {
                        if (dsApprovalSettings.Tables.Count > 0)
                        {
                            if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]) == false)
                                {
                                    strStatus = "Approved";
                                }
                                else
                                {
                                    String strApprovalStatus = objShift.GetApprovalStatus(Convert.ToInt32(Session["EmpAutoID"]), Convert.ToString(hdnEmployeeId.Value),
                                        Convert.ToBoolean(Session["ReportsBasedOn"]));
                                    if (strApprovalStatus != string.Empty && strApprovalStatus != null)
                                    {
                                        strStatus = strApprovalStatus;
                                    }
                                }
                            }
                            else
                            {
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                return;
                            }
                        }
                    }

                }
                #endregion
            }
            else
            {
                // Without the manual-entry license flag every header is stored as Approved.
                strStatus = "Approved";
            }
            // Session["OndutyStatus"] is read by btn_Add_Click for the mail. With several
            // employees it ends up holding the status of the last header written.
            Session["OndutyStatus"] = strStatus;

            DataSet dsOnduty = new DataSet();
            // The times are copied into hidden fields before the day loop reformats and rewrites
            // the text boxes. SendMail later reads these copies as the From and To times.
            hdfStartTime.Value = txt_ShiftIn.Text;
            hdfStartEnd.Value = txt_ShiftOut.Text;
            // Operation "I" with id 0 adds a new header. DayType comes from ViewState, "1" for
            // single-day and "2" for multi-day, as set by the radio handlers. The times passed are
            // the text-box values at this moment, which Validation may already have rewritten.
            dsOnduty = objManualEntry.InsertOnDutyEntryForTable("I", 0, EmployeeId, DateTime.Parse(strTodaysDate), Convert.ToInt32(ViewState["DayType"]),
                intIncludeWeeklyOff, strStartDate, txt_ShiftIn.Text, strEndDate, txt_ShiftOut.Text, txt_Reason.Text.Trim().Replace("'", "''"), strStatus, gintUserId, ddl_SessionFrom.SelectedValue.ToString(), ddl_SessionTo.SelectedValue.ToString());
            // The first cell of the first row becomes the new header id. With no rows IntOndutyID
            // keeps its earlier value, which is 0 for the first employee of the request.
            if (dsOnduty.Tables[0].Rows.Count > 0)
            {
                IntOndutyID = Convert.ToInt32(dsOnduty.Tables[0].Rows[0][0]);
            }
        }
        }
        else
        {
            // Validation has already shown its alert or recorded the problem, so nothing more is
            // done for this employee.
            return;
        }
        // The dates are worked out again because the header block above may have been skipped.
        if (rbSingleDayYes.Checked == true)
        {
            strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
            strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
        }
        else if (rbSingleDayNo.Checked == true)
        {
            strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
            strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
        }
        // One pass per calendar day from start to end inclusive. Example: an in date of the 5th
        // and an out date of the 7th give three passes, and a single-day request gives one.
        for (DateTime dtmDate = Convert.ToDateTime(strStartDate); dtmDate <= Convert.ToDateTime(strEndDate); dtmDate = dtmDate.AddDays(1))
        {
            string strDateOfJoining = string.Empty;
            string blnValidDate = "Y";
            DataSet dsDateOfJoining = new DataSet();
            // The date of joining is read again for every day. A day before it is marked invalid
            // and added to gstrDOJValidation as "EmployeeId(date)", but the checks below still run
            // for it; only its insert is skipped.
            dsDateOfJoining = objEmployee.GetEmployeeDateOfJoining(EmployeeId, "", "", "S");
            if (dsDateOfJoining.Tables[0].Rows.Count > 0)
            {
                if (dsDateOfJoining.Tables[0].Rows[0]["DateOfJoining"] != System.DBNull.Value)
                {
                    strDateOfJoining = dsDateOfJoining.Tables[0].Rows[0]["DateOfJoining"].ToString();
                }
            }
            if (strDateOfJoining != string.Empty)
            {
                DateTime dttDateOfJoining = DateTime.Parse(strDateOfJoining);
                if (dtmDate < dttDateOfJoining)
                {
                    blnValidDate = "N";
                    if (gstrDOJValidation == string.Empty)
                    {
                        gstrDOJValidation = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                    }
                    else
                    {
                        gstrDOJValidation = gstrDOJValidation + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                    }
                }
            }
            #region Shift
            DataSet dsShiftView = new DataSet();
            // SelectShiftId gives the shift allocated for the day: 0 is handled as no shift
            // allocated and -1 as a weekly off. An additional weekly off found by
            // CheckAdditionalWeekOff is forced to -1 whatever the allocation says.
            intLoopCounter = objShiftExchange.SelectShiftId(EmployeeId, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());
            int blnIsAdditionalWeekOff = 0;
            blnIsAdditionalWeekOff = CheckAdditionalWeekOff(dtmDate, EmployeeId);
            if (blnIsAdditionalWeekOff == 1)
            {
                intLoopCounter = -1;
            }
            // A day with no shift is listed in gstrShiftValidation and gets no row, because the
            // gate below requires a non-zero shift id.
            if (intLoopCounter == 0)
            {
                blnValidDate = "N";
                if (gstrShiftValidation == string.Empty)
                {
                    gstrShiftValidation = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                }
                else
                {
                    gstrShiftValidation = gstrShiftValidation + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                }
            }
            else
                if (intLoopCounter == -1)
                {
                    // With weekly offs included, the weekly off borrows the shift of the nearest
                    // earlier day that has one. The walk starts on the day itself and steps back
                    // one day at a time while the id is -1; for an additional weekly off the first
                    // step is forced to -1, so that day's allocation is not used. An id of 0 also
                    // ends the walk. Example: a Sunday weekly off after a Saturday on shift 5
                    // loads shift 5.
                    if (rbIncludingWeeklyOff.Checked == true)
                    {
                        DateTime dtmLoopDate = new DateTime();
                        dtmLoopDate = dtmDate;
                        do
                        {
                            if (blnIsAdditionalWeekOff == 1)
                            {
                                intLoopCounter = -1;
                                blnIsAdditionalWeekOff = 0;
                            }
                            else
                            {
                                intLoopCounter = objShiftExchange.SelectShiftId(EmployeeId, dtmLoopDate.Year.ToString(), dtmLoopDate.Month.ToString(), dtmLoopDate.Day.ToString());
                            }
                            dtmLoopDate = dtmLoopDate.AddDays(-1);
                        } while (intLoopCounter == -1);

                        dsShiftView = objShift.SelectShiftById(intLoopCounter);
                    }
                    else
                    {
                        // With weekly offs excluded the day is only flagged. The flag is applied
                        // just before the gate, which then routes the day to the weekly-off alert.
                        intWeekOffFlag = 1;
                    }
                }
                else
                {
                    dsShiftView = objShift.SelectShiftById(intLoopCounter);
                }
            #endregion

            #region Session

            // getcount records how the day clashes with a leave. A value of 2 blocks the day at
            // the gate below; 0 and 1 both let it through.
            int getcount = 0;

            // Single-day requests keep their typed times here; their overlap with leave is checked
            // in the Time region.
            if (rbSingleDayYes.Checked == true)
            {

            }
            else
            {
                // In multi-day mode the times come from the shift halves, shaped by any leave on
                // the day and by the selected start and end sessions. A first-half leave generally
                // moves the entry to the second half (Shift_SecondHalf_StartTime to
                // Shift_EndTime). A second-half leave keeps it to the first half (Shift_StartTime
                // to Shift_FirstHalf_EndTime). A session choice that falls inside the leave sets
                // getcount to 2.
                if (rbSingleDayNo.Checked == true && intLoopCounter != -1 && intLoopCounter != 0)
                {
                    dsShiftView = objShift.SelectShiftById(intLoopCounter);
                    // A row whose first two cells read "NoLeave" is treated as no leave; otherwise
                    // Leave_SessionFrom and Leave_SessionTo give the half or halves on leave.
                    DataTable dtblLeave = objManualEntry.CheckLeaveForOnDuty(dtmDate.ToShortDateString(), Convert.ToString(EmployeeId));
                    // A start equal to the end means a one-day range entered in multi-day mode, so
                    // the start and end sessions both apply to that day.
                    if (strStartDate == strEndDate)
                    {
                        if (dtblLeave.Rows.Count > 0)
                        {
                            // A leave that is neither wholly first half nor wholly second half,
                            // for example First half to Second half, falls to the final else and
                            // blocks the day with 2.
                            if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                            {
                                if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                {
                                    // First-half leave on a one-day range: First half to First
                                    // half overlaps it and blocks the day, while Second half to
                                    // Second half and First half to Second half both become the
                                    // second-half shift times.
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        getcount = 2;
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                }
                                else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                {
                                    // Second-half leave on a one-day range: First half to First
                                    // half and First half to Second half become the first-half
                                    // times, while Second half to Second half blocks the day.
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        getcount = 2;
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                }
                                else
                                {
                                    getcount = 2;
                                }
                            }
                            else
                            {
                                // Without leave the sessions alone pick the times: first to first
                                // gives the first half, second to second the second half, and
                                // first to second the whole shift. Second half to First half
                                // matches none of these, so the times already in the boxes stay.
                                if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                }
                                else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                }
                                if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // In a longer range, the first day uses the start-session rules, the
                        // middle days the whole-shift rules, and the end date, handled in the
                        // final else, the end-session rules. When CheckLeaveForOnDuty returns no
                        // row at all, none of the branches set the times, and the values from the
                        // previous pass stay.
                        if (dtmDate < Convert.ToDateTime(strEndDate))
                        {
                            // First day of the range. A first-half leave moves every session
                            // choice to the second half. A second-half leave keeps choices that
                            // start in the first half to the first half and blocks those that
                            // start in the second half.
                            if (dtmDate == Convert.ToDateTime(strStartDate))
                            {
                                if (dtblLeave.Rows.Count > 0)
                                {
                                    if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                    {
                                        if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                        }
                                        else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                getcount = 2;
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                getcount = 2;
                                            }
                                        }
                                        else
                                        {
                                            getcount = 2;
                                        }
                                    }
                                    else
                                    {
                                        // First day without leave: choices starting in the first
                                        // half get the whole shift, and choices starting in the
                                        // second half get the second half.
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Middle days follow the same leave rules as the first day;
                                // without leave the whole shift is used whatever sessions are
                                // selected.
                                if (dtblLeave.Rows.Count > 0)
                                {
                                    if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                    {
                                        if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                        }
                                        else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                getcount = 2;
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                getcount = 2;
                                            }
                                        }
                                        else
                                        {
                                            getcount = 2;
                                        }
                                    }
                                    else
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // End date of the range with a first-half leave: First half to First
                            // half is blocked, and choices ending in the second half move to the
                            // second half.
                            if (dtblLeave.Rows.Count > 0)
                            {
                                if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                {
                                    if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                    {
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            getcount = 2;
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                    }
                                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                    {
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            getcount = 2;
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        getcount = 2;
                                    }
                                }
                                else
                                {
                                    // End date without leave: choices ending in the first half run
                                    // from Shift_StartTime to Shift_FirstHalf_EndTime, and choices
                                    // ending in the second half get the whole shift.
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region Time

            int intPermissionCount = 0;
            int intTimeCount = 0;
            int intSessionCheckCount = 0;
            DateTime dtmShift = dtmDate;
            // Permission clash check, run only for days with a real shift. A shift counts as
            // overnight when its stored start text contains PM and its end text contains AM; the
            // dates passed are then moved so that an AM time lands on the next day. Example: with
            // shift 10:00 PM to 06:00 AM, 11:00 PM to 02:00 AM on the first day is checked from
            // 11:00 PM that day to 02:00 AM the next day, and 01:00 AM to 04:00 AM is checked
            // wholly on the next day.
            if (intLoopCounter != 0 && intLoopCounter != -1)
            {
                if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                {
                    // Start date: the typed in and out times. End date: the shift start up to the
                    // typed out time. Any other day: the whole shift. A one-day range always
                    // matches the first case.
                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                        }
                    }
                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                        }
                    }
                    else
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                    }
                }
                else
                {

                    // Daytime shifts use the same three cases without moving any date.
                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                    }
                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                    }
                    else
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                    }
                }
            }
            // A holiday counts against the day only when weekly offs are excluded; with them
            // included the holiday is not treated as a clash.
            int CheckHoliday = 0;
            DataTable dtblHolidayEvent = new DataTable();
            dtblHolidayEvent = objHolidayEventData.CheckDateForHoliday(dtmDate.ToShortDateString(), EmployeeId);
            if (dtblHolidayEvent.Rows.Count > 0)
            {
                if (rbExcludingWeeklyOff.Checked)
                {
                    CheckHoliday = 1;
                }
            }
            // Single-day mode checks the typed times against any leave on the day. DateTime.Parse
            // on a bare time puts it on the current date, so every comparison here is by time of
            // day. Only a leave from First half to Second half sets 2 and blocks the day; the
            // half-day overlaps below set 1, which passes the gate the same way 0 does.
            if (rbSingleDayYes.Checked == true && intLoopCounter != -1 && intLoopCounter != 0)
            {
                DataTable dtblLeave = objManualEntry.CheckLeaveForOnDuty(dtmDate.ToShortDateString(), Convert.ToString(EmployeeId));
                if (dtblLeave.Rows.Count > 0)
                {
                    if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                    {
                        if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                        else
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString()) && DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                    }
                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                    {
                        if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                        else
                        {
                            if (DateTime.Parse(txt_ShiftOut.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString()) && DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                    }
                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                    {
                        getcount = 2;
                    }
                }
            }
            // The weekly-off flag from the shift lookup is applied only now. The permission and
            // leave checks above were skipped for id -1 anyway.
            if (intWeekOffFlag == 1)
            {
                intLoopCounter = -1;
            }
            // Gate for the day. Days with no shift (0) get no row and no alert here. The order of
            // the tests decides which alert is raised: holiday, then leave (getcount 2), then
            // permission, then weekly off, then an existing OD entry and the shift window.
            if (intLoopCounter != 0)
            {
                if (CheckHoliday == 0)
                {
                    if (getcount < 2)
                    {
                        if (intPermissionCount != 0)
                        {
                            // When at least one row has already been written in this request, the
                            // alert also sends the browser to the OD list page; otherwise the user
                            // stays on the form. All alerts share the key "Alert" and this page's
                            // type, and on a normal postback a second registration with the same
                            // key and type is ignored, so the first alert of the request is the
                            // one shown.
                            if (gintInsertCount >= 1)
                            {
                                string strPermissionMessage = "Permission entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strPermissionMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                            }
                            else
                            {
                                string strPermissionMessage = "Permission entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strPermissionMessage + "');", true);
                            }

                        }
                        else
                        {
                            if (intLoopCounter != -1)
                            {
                                if (intLoopCounter != 0)
                                {
                                    // Looks for an existing OD entry over the same span, moving
                                    // dates the same way as the permission check. On the first day
                                    // of a longer range on an overnight shift, the typed out time
                                    // is used only when the range ends on the next day; otherwise
                                    // the shift end is used. Night-shift detection here formats
                                    // the parsed shift times with "hh:mm:ss tt", so it relies on
                                    // the current culture writing AM and PM designators.
                                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat))
                                        && strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                    else if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                    }
                                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"]).ToString("hh:mm:ss tt"), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                    else
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"]).ToString("hh:mm:ss tt"), dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                }
                                // Shift-window check. All four values are parsed from bare times,
                                // so they lie on the current date and are compared by time of day.
                                string strShiftStartTime = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                string strShiftEndTime = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                DateTime dtShiftStartTime = DateTime.Parse(strShiftStartTime);
                                DateTime dtShiftEndTime = DateTime.Parse(strShiftEndTime);
                                DateTime dtShiftIN = DateTime.Parse(txt_ShiftIn.Text);
                                DateTime dtShiftOut = DateTime.Parse(txt_ShiftOut.Text);
                                // Example: shift 09:00 AM to 06:00 PM with 10:00 AM to 01:00 PM
                                // typed passes. With a 10:00 PM to 06:00 AM shift, 11:00 PM to
                                // 02:00 AM also passes this first test, because 11:00 PM is after
                                // 10:00 PM and 02:00 AM before 06:00 AM on the same day.
                                if (dtShiftIN >= dtShiftStartTime && dtShiftOut <= dtShiftEndTime)
                                {
                                    // Inside the window, two AM times whose out time is earlier
                                    // than the in time are still rejected, for example 11:00 AM to
                                    // 09:00 AM.
                                    if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                    {
                                        if (dtShiftOut < dtShiftIN)
                                        {
                                            string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                            DisplayShiftTimingMessage(strMsg);
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // Outside the plain window only overnight shifts get a second
                                    // test. Two AM times are then compared with the shift start
                                    // moved back one day, so 01:00 AM to 04:00 AM in a 10:00 PM to
                                    // 06:00 AM shift passes.
                                    if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                      .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                      .ToString("hh:mm:ss tt").Contains("AM"))
                                    {
                                        if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (dtShiftIN >= dtShiftStartTime.AddDays(-1) && dtShiftOut <= dtShiftEndTime)
                                            {
                                                if (dtShiftOut < dtShiftIN)
                                                {
                                                    string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                    DisplayShiftTimingMessage(strMsg);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                DisplayShiftTimingMessage(strMsg);
                                                return;
                                            }
                                        }
                                        else if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (dtShiftIN >= dtShiftStartTime && dtShiftOut.AddDays(1) <= dtShiftEndTime)
                                            {

                                            }
                                            else
                                            {
                                                string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                DisplayShiftTimingMessage(strMsg);
                                                return;
                                            }
                                        }
                                        else
                                        {

                                        }
                                    }
                                    else
                                    {
                                        // A daytime shift with times outside its window is
                                        // refused. The return ends this employee's remaining days,
                                        // and btn_Add_Click moves on to the next employee.
                                        string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                        DisplayShiftTimingMessage(strMsg);
                                        return;
                                    }
                                }

                                // 0 from CheckManualODEntry means no existing OD entry overlaps.
                                // Any other value lists the day in gstrEmployeeIds instead of
                                // inserting it.
                                if (intSessionCheckCount == 0)//to check shift already inserted for the day or not
                                {

                                    // Days before the date of joining reach this point but are not
                                    // written.
                                    if (blnValidDate == "Y")
                                    {
                                        // The in and out punch-type names from the hidden fields
                                        // go into the terminal-id parameters, and the reader ids
                                        // come from hdn_InTerminal and hdn_OutTerminal, with an
                                        // empty field read as 0.
                                        string strTerminalInId = hdn_InPunchType.Value;
                                        string strTerminalOutId = hdn_OutPunchType.Value;
                                        if (hdn_InTerminal.Value != "")
                                        {
                                            intInReader = Convert.ToInt32(hdn_InTerminal.Value);
                                        }
                                        else
                                        {
                                            intInReader = 0;
                                        }
                                        if (hdn_OutTerminal.Value != "")
                                        {
                                            intOutReader = Convert.ToInt32(hdn_OutTerminal.Value);
                                        }
                                        else
                                        {
                                            intOutReader = 0;
                                        }
                                        strTodaysDate = objCommon.DateConvertion(gstrDateFormat, lbl_EntryDate.Text);
                                        // The day's status starts from GetManualTimeEntryStatus.
                                        // It becomes Approved when manualEntryExists is not 1 or
                                        // when the company's approval is switched off;
                                        // GetApprovalStatus is not asked on this path.
                                        strStatus = GetManualTimeEntryStatus(EmployeeId);
                                        if (txt_ShiftIn.Text != string.Empty)
                                        {
                                            // Both times are normalised to "hh:mm:ss tt" before
                                            // the insert. Since the text boxes themselves are
                                            // rewritten, the next day and the next employee start
                                            // from these formatted values.
                                            txt_ShiftIn.Text = Convert.ToDateTime(txt_ShiftIn.Text).ToString("hh:mm:ss tt");
                                        }

                                        if (txt_ShiftOut.Text != string.Empty)
                                        {
                                            txt_ShiftOut.Text = Convert.ToDateTime(txt_ShiftOut.Text).ToString("hh:mm:ss tt");
                                        }


                                        if (manualEntryExists == 1)
                                        {
                                            #region Approval
                                            if (approvalSettingsPageExists == 1)
                                            {
                                                int intCompanyId = GetCompanyId(EmployeeAutoId);
                                                DataSet dsApprovalSettings = new DataSet();
                                                dsApprovalSettings = objShift.SelectApprovalSettings(intCompanyId);
                                                if (dsApprovalSettings != null)
                                                {
                                                    if (dsApprovalSettings.Tables.Count > 0)
                                                    {
                                                        if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                                                        {
                                                            if (Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]) == false)
                                                            {
                                                                strStatus = "Approved";
                                                            }
                                                            
                                                        }
                                                        else
                                                        {
                                                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                                            return;
                                                        }
                                                    }
                                                }

                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            strStatus = "Approved";
                                        }
                                        // Overnight shifts place the dates by the AM or PM of the
                                        // typed times. PM to AM stores the in time on the day and
                                        // the out time on the next day, AM to AM stores both on
                                        // the next day, and anything else keeps both on the day.
                                        // The three date cases pass the same values, and each adds
                                        // one to gintInsertCount before inserting.
                                        if ((dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM")))
                                        {
                                            if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat))
                                        && strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                            {
                                                gintInsertCount = gintInsertCount + 1;
                                                if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    // After the reason and status come: the creator id,
                                                    // the year-settings id from ViewState, which
                                                    // btn_Add_Click sets before any insert (ToString()
                                                    // throws if it was never set), the fixed value 1,
                                                    // the shift id actually used, the day itself, and
                                                    // the header id that ties the day row to its header.
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                            }
                                            else if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                            {
                                                gintInsertCount = gintInsertCount + 1;
                                                if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                            }
                                            else
                                            {
                                                gintInsertCount = gintInsertCount + 1;
                                                if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                                else
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                    intInPunchType, strStatus, gintUserId, ViewState["YearSettings_Id"].ToString(), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Daytime shifts store both times on the day itself,
                                            // with Convert.ToString reading the year-settings id,
                                            // so a missing value does not throw here.
                                            gintInsertCount = gintInsertCount + 1;
                                            if (rbIncludingWeeklyOff.Checked == false)
                                            {
                                                if (intLoopCounter != -1)
                                                {
                                                    objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                                      intInPunchType, strStatus, gintUserId, Convert.ToString(ViewState["YearSettings_Id"]), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                                }
                                            }
                                            else
                                            {
                                                objManualEntry.InsertOnDutyEntry(EmployeeId, DateTime.Parse(strTodaysDate), dtmDate.ToShortDateString(), txt_ShiftIn.Text, strTerminalInId, dtmDate.ToShortDateString(), txt_ShiftOut.Text, strTerminalOutId, intInReader, intOutReader, txt_Reason.Text.Trim().Replace("'", "''"),
                                                               intInPunchType, strStatus, gintUserId, Convert.ToString(ViewState["YearSettings_Id"]), 1, Convert.ToString(intLoopCounter), dtmDate.ToShortDateString(), IntOndutyID);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Builds the already-exists list; two clashing days of
                                    // employee E1 give "E1(date1),E1(date2)".
                                    if (gstrEmployeeIds == string.Empty)
                                    {
                                        gstrEmployeeIds = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                                    }
                                    else
                                    {
                                        gstrEmployeeIds = gstrEmployeeIds + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                                    }

                                }
                            }
                            else
                            {
                                // Weekly off with weekly offs excluded: the flags are cleared and
                                // an alert names the date. ODInsertStatus in ViewState, not this
                                // request's count, decides whether the alert also moves to the
                                // list page.
                                intWeekOffFlag = 0;
                                if (CheckHoliday == 1)
                                {
                                    CheckHoliday = 0;
                                }
                                if (Convert.ToInt32(ViewState["ODInsertStatus"]) >= 1)
                                {
                                    string strOnduty = "No OnDuty Entry added on WeeklyOff/Holiday " + dtmDate.ToString(gstrDateFormat);
                                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strOnduty + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                                }
                                else
                                {
                                    string strOnduty = "No OnDuty Entry added on WeeklyOff/Holiday " + dtmDate.ToString(gstrDateFormat);
                                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strOnduty + "');", true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Leave clash with getcount 2: the alert names the day and no row is
                        // written. The loop still goes on with the next day.
                        if (gintInsertCount >= 1)
                        {
                            string strLeaveMessage = "Leave entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strLeaveMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                        }
                        else
                        {
                            string strLeaveMessage = "Leave entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strLeaveMessage + "');", true);
                        }
                    }


                }
                else
                {
                    // Holiday with weekly offs excluded: no row is written, and ODInsertStatus
                    // again decides the redirect.
                    if (Convert.ToInt32(ViewState["ODInsertStatus"]) >= 1)
                    {
                        string strOnduty = "Holiday is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strOnduty + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                    }
                    else
                    {
                        string strOnduty = "Holiday is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strOnduty + "');", true);
                    }
                }
            }

            // While ODInsertStatus is 0 or missing (Convert.ToInt32 reads null as 0), it is
            // overwritten with the current gintInsertCount after each day. Once it is non-zero it
            // stays, across later postbacks too, because it lives in ViewState.
            if (Convert.ToInt32(ViewState["ODInsertStatus"]) == 0)
            {
                ViewState["ODInsertStatus"] = gintInsertCount;
            }
            #endregion


           
        }
    }
    /// <summary>
    /// Dry run of the same day loop that decides whether AddManualEntryDetails_ODEntry may write
    /// anything for this employee. It shows an alert and returns false at the first permission,
    /// leave, holiday, shift-window or approval-settings problem, and returns false without an
    /// alert for an existing entry. Date-of-joining and missing-shift days are only listed, and
    /// judged after the loop. It has side effects: it rewrites txt_ShiftIn and txt_ShiftOut,
    /// appends to the shared lists, and sets daysCount and chkHolidayOnduty.
    /// </summary>
    public bool Validation(string EmployeeId, string Type, int EmployeeAutoId)
    {
        // daysCount restarts for each employee and grows by one for every day that reaches the end
        // of the loop body.
        daysCount = 0;
        // The shared lists may already hold items from earlier employees in this request, so
        // copies are taken here and compared after the loop to see only what this employee added.
        string strDOJValidationBefore = gstrDOJValidation;
        string strShiftValidationBefore = gstrShiftValidation;
        string strEmployeeIdsBefore = gstrEmployeeIds;
        DataSet dsEntrance = new DataSet();
        int intInReader = 0;
        int intOutReader = 0;
        int intInPunchType = 0;
        int intOutPunchType = 0;
        int intLoopCounter = 0;
        int intWeekOffFlag = 0;
        string strStartDate = string.Empty;
        string strEndDate = string.Empty;
        string strStatus = string.Empty;
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        if (rbSingleDayYes.Checked == true)
        {
            strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
            strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
        }
        else if (rbSingleDayNo.Checked == true)
        {
            strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
            strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
        }
        // The day walk, the shift lookup and the weekly-off handling match the insert path; only
        // the outcomes differ, as this method returns false or records a flag instead of writing
        // rows.
        for (DateTime dtmDate = Convert.ToDateTime(strStartDate); dtmDate <= Convert.ToDateTime(strEndDate); dtmDate = dtmDate.AddDays(1))
        {
            string strDateOfJoining = string.Empty;
            string blnValidDate = "Y";
            DataSet dsDateOfJoining = new DataSet();
            dsDateOfJoining = objEmployee.GetEmployeeDateOfJoining(EmployeeId, "", "", "S");
            if (dsDateOfJoining.Tables[0].Rows.Count > 0)
            {
                if (dsDateOfJoining.Tables[0].Rows[0]["DateOfJoining"] != System.DBNull.Value)
                {
                    strDateOfJoining = dsDateOfJoining.Tables[0].Rows[0]["DateOfJoining"].ToString();
                }
            }
            if (strDateOfJoining != string.Empty)
            {
                DateTime dttDateOfJoining = DateTime.Parse(strDateOfJoining);
                // A day before joining is listed and marked, but the walk continues; the list
                // comparison after the loop turns it into a failure.
                if (dtmDate < dttDateOfJoining)
                {
                    blnValidDate = "N";
                    if (gstrDOJValidation == string.Empty)
                    {
                        gstrDOJValidation = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                    }
                    else
                    {
                        gstrDOJValidation = gstrDOJValidation + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                    }
                }
            }
            #region Shift
            DataSet dsShiftView = new DataSet();
            intLoopCounter = objShiftExchange.SelectShiftId(EmployeeId, dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());
            int blnIsAdditionalWeekOff = 0;
            blnIsAdditionalWeekOff = CheckAdditionalWeekOff(dtmDate, EmployeeId);
            if (blnIsAdditionalWeekOff == 1)
            {
                intLoopCounter = -1;
            }
            // A day without a shift is listed only; the comparison after the loop reports it as
            // shift not allocated.
            if (intLoopCounter == 0)
            {
                blnValidDate = "N";
                if (gstrShiftValidation == string.Empty)
                {
                    gstrShiftValidation = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                }
                else
                {
                    gstrShiftValidation = gstrShiftValidation + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                }
            }
            else
                if (intLoopCounter == -1)
                {
                    // The weekly-off walk ends at the first earlier day whose id is not -1,
                    // including an id of 0.
                    if (rbIncludingWeeklyOff.Checked == true)
                    {
                        DateTime dtmLoopDate = new DateTime();
                        dtmLoopDate = dtmDate;
                        do
                        {
                            if (blnIsAdditionalWeekOff == 1)
                            {
                                intLoopCounter = -1;
                                blnIsAdditionalWeekOff = 0;
                            }
                            else
                            {
                                intLoopCounter = objShiftExchange.SelectShiftId(EmployeeId, dtmLoopDate.Year.ToString(), dtmLoopDate.Month.ToString(), dtmLoopDate.Day.ToString());
                            }
                            dtmLoopDate = dtmLoopDate.AddDays(-1);
                        } while (intLoopCounter == -1);

                        dsShiftView = objShift.SelectShiftById(intLoopCounter);
                    }
                    else
                    {
                        intWeekOffFlag = 1;
                    }
                }
                else
                {
                    dsShiftView = objShift.SelectShiftById(intLoopCounter);
                }
            #endregion

            #region Session

            int getcount = 0;

            if (rbSingleDayYes.Checked == true)
            {

            }
            else
            {
                // The multi-day times are derived by the same leave and session rules as in the
                // insert path, and the boxes keep these values for that path to start from.
                if (rbSingleDayNo.Checked == true && intLoopCounter != -1 && intLoopCounter != 0)
                {
                    dsShiftView = objShift.SelectShiftById(intLoopCounter);
                    DataTable dtblLeave = objManualEntry.CheckLeaveForOnDuty(dtmDate.ToShortDateString(), Convert.ToString(EmployeeId));
                    if (strStartDate == strEndDate)
                    {
                        if (dtblLeave.Rows.Count > 0)
                        {
                            if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                            {
                                if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                {
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        getcount = 2;
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                }
                                else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                {
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        getcount = 2;
                                    }
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                }
                                else
                                {
                                    getcount = 2;
                                }
                            }
                            else
                            {
                                if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                }
                                else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                }
                                if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                {
                                    txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                    txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (dtmDate < Convert.ToDateTime(strEndDate))
                        {
                            if (dtmDate == Convert.ToDateTime(strStartDate))
                            {
                                if (dtblLeave.Rows.Count > 0)
                                {
                                    if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                    {
                                        if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                        }
                                        else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                getcount = 2;
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                getcount = 2;
                                            }
                                        }
                                        else
                                        {
                                            getcount = 2;
                                        }
                                    }
                                    else
                                    {
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (dtblLeave.Rows.Count > 0)
                                {
                                    if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                    {
                                        if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                            }
                                        }
                                        else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                        {
                                            if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                getcount = 2;
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                            {
                                                txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                                txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                            }
                                            else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                            {
                                                getcount = 2;
                                            }
                                        }
                                        else
                                        {
                                            getcount = 2;
                                        }
                                    }
                                    else
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (dtblLeave.Rows.Count > 0)
                            {
                                if (dtblLeave.Rows[0][0].ToString() != "NoLeave" && dtblLeave.Rows[0][1].ToString() != "NoLeave")
                                {
                                    if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                                    {
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            getcount = 2;
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                    }
                                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                                    {
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                        }
                                        else if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            getcount = 2;
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "First half" && ddl_SessionTo.SelectedItem.Text == "Second half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                        }
                                        if (ddl_SessionFrom.SelectedItem.Text == "Second half" && ddl_SessionTo.SelectedItem.Text == "First half")
                                        {
                                            txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                            txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        getcount = 2;
                                    }
                                }
                                else
                                {
                                    // End date without leave: the in time follows SessionFrom and
                                    // the out time follows SessionTo independently. Second half to
                                    // First half, for instance, runs from
                                    // Shift_SecondHalf_StartTime to Shift_FirstHalf_EndTime.
                                    if (ddl_SessionFrom.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                    }
                                    else if (ddl_SessionFrom.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftIn.Text = dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                    }
                                    if (ddl_SessionTo.SelectedItem.Text == "First half")
                                    {
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                    }
                                    else if (ddl_SessionTo.SelectedItem.Text == "Second half")
                                    {
                                        txt_ShiftOut.Text = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region Time

            // The permission spans are built exactly as in the insert path, but a clash here ends
            // validation for this employee at once.
            int intPermissionCount = 0;
            int intSessionCheckCount = 0;
            DateTime dtmShift = dtmDate;
            if (intLoopCounter != 0 && intLoopCounter != -1)
            {
                if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                {
                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                        }
                    }
                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                        }
                    }
                    else
                    {
                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.AddDays(1).ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                        else
                        {
                            intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                        }
                    }
                }
                else
                {

                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                    }
                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                    }
                    else
                    {
                        intPermissionCount = objManualEntry.CheckPermissionForOnDuty(EmployeeId, dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString(), dtmDate.ToShortDateString(), dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString());
                    }
                }
            }
            // With weekly offs excluded a holiday stops validation; the alert for it further down
            // never adds a redirect.
            int CheckHoliday = 0;
            DataTable dtblHolidayEvent = new DataTable();
            dtblHolidayEvent = objHolidayEventData.CheckDateForHoliday(dtmDate.ToShortDateString(), EmployeeId);
            if (dtblHolidayEvent.Rows.Count > 0)
            {
                if (rbExcludingWeeklyOff.Checked)
                {
                    CheckHoliday = 1;
                }
            }
            // Same single-day leave test as in the insert path: only a First half to Second half
            // leave sets 2 and stops the employee.
            if (rbSingleDayYes.Checked == true && intLoopCounter != -1 && intLoopCounter != 0)
            {
                DataTable dtblLeave = objManualEntry.CheckLeaveForOnDuty(dtmDate.ToShortDateString(), Convert.ToString(EmployeeId));
                if (dtblLeave.Rows.Count > 0)
                {
                    if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "First half")
                    {
                        if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                        else
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString()) && DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_FirstHalf_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                    }
                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "Second half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                    {
                        if (dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString().Contains("PM") && dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString().Contains("AM"))
                        {
                            if (DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                        else
                        {
                            if (DateTime.Parse(txt_ShiftOut.Text.ToString()) >= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_SecondHalf_StartTime"].ToString()) && DateTime.Parse(txt_ShiftIn.Text.ToString()) <= DateTime.Parse(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString()))
                            {
                                getcount = 1;
                            }
                        }
                    }
                    else if (dtblLeave.Rows[0]["Leave_SessionFrom"].ToString() == "First half" && dtblLeave.Rows[0]["Leave_SessionTo"].ToString() == "Second half")
                    {
                        getcount = 2;
                    }
                }
            }
            if (intWeekOffFlag == 1)
            {
                intLoopCounter = -1;
            }
            if (intLoopCounter != 0)
            {
                if (CheckHoliday == 0)
                {
                    if (getcount < 2)
                    {
                        // Any permission clash returns false after the alert; the gintInsertCount
                        // test only decides whether the alert also moves to the list page.
                        if (intPermissionCount != 0)
                        {
                            if (gintInsertCount >= 1)
                            {
                                string strPermissionMessage = "Permission entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strPermissionMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                                return false;
                            }
                            else
                            {
                                string strPermissionMessage = "Permission entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strPermissionMessage + "');", true);
                                return false;
                            }

                        }
                        else
                        {
                            if (intLoopCounter != -1)
                            {
                                if (intLoopCounter != 0)
                                {
                                    // The existing-entry lookup uses the same date moving as the
                                    // insert path, so both see the same span for the same day.
                                    if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat))
                                        && strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                    else if (strStartDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                    }
                                    else if (strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.ToString(gstrDateFormat)))
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"]).ToString("hh:mm:ss tt"), dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                    else
                                    {
                                        if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"]).ToString("hh:mm:ss tt"), dtmDate.AddDays(1).ToShortDateString(), strEndDate == objCommon.DateConvertion(gstrDateFormat, dtmDate.AddDays(1).ToString(gstrDateFormat)) ? txt_ShiftOut.Text : Convert.ToString(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"]));
                                        }
                                        else if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                                .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                                .ToString("hh:mm:ss tt").Contains("AM"))
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftIn.Text, dtmDate.AddDays(1).ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                            else
                                            {
                                                intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                            }
                                        }
                                        else
                                        {
                                            intSessionCheckCount = objManualEntry.CheckManualODEntry(EmployeeId, dtmDate.ToShortDateString(), txt_ShiftIn.Text, dtmDate.ToShortDateString(), txt_ShiftOut.Text);
                                        }
                                    }
                                }
                                // The shift-window test matches the insert path; every refusal
                                // shows the message and returns false.
                                string strShiftStartTime = dsShiftView.Tables[0].Rows[0]["Shift_StartTime"].ToString();
                                string strShiftEndTime = dsShiftView.Tables[0].Rows[0]["Shift_EndTime"].ToString();
                                DateTime dtShiftStartTime = DateTime.Parse(strShiftStartTime);
                                DateTime dtShiftEndTime = DateTime.Parse(strShiftEndTime);
                                DateTime dtShiftIN = DateTime.Parse(txt_ShiftIn.Text);
                                DateTime dtShiftOut = DateTime.Parse(txt_ShiftOut.Text);
                                if (dtShiftIN >= dtShiftStartTime && dtShiftOut <= dtShiftEndTime)
                                {
                                    if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                    {
                                        if (dtShiftOut < dtShiftIN)
                                        {
                                            string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                            DisplayShiftTimingMessage(strMsg);
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_StartTime"])
                                      .ToString("hh:mm:ss tt").Contains("PM") && Convert.ToDateTime(dsShiftView.Tables[0].Rows[0]["Shift_EndTime"])
                                      .ToString("hh:mm:ss tt").Contains("AM"))
                                    {
                                        if (txt_ShiftIn.Text.Contains("AM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (dtShiftIN >= dtShiftStartTime.AddDays(-1) && dtShiftOut <= dtShiftEndTime)
                                            {
                                                if (dtShiftOut < dtShiftIN)
                                                {
                                                    string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                    DisplayShiftTimingMessage(strMsg);
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                DisplayShiftTimingMessage(strMsg);
                                                return false;
                                            }
                                        }
                                        else if (txt_ShiftIn.Text.Contains("PM") && txt_ShiftOut.Text.Contains("AM"))
                                        {
                                            if (dtShiftIN >= dtShiftStartTime && dtShiftOut.AddDays(1) <= dtShiftEndTime)
                                            {

                                            }
                                            else
                                            {
                                                string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                                DisplayShiftTimingMessage(strMsg);
                                                return false;
                                            }
                                        }
                                        else
                                        {

                                        }
                                    }
                                    else
                                    {
                                        string strMsg = rm.GetString("AlertSelectedintimeandouttime");
                                        DisplayShiftTimingMessage(strMsg);
                                        return false;
                                    }
                                }

                                // For a free day, the times are converted and the approval
                                // settings read as in the insert path. The lasting effects are the
                                // reformatted text boxes and, for a company without approval
                                // settings, an alert with false.
                                if (intSessionCheckCount == 0)//to check shift already inserted for the day or not
                                {

                                    if (blnValidDate == "Y")
                                    {
                                        string strTerminalInId = hdn_InPunchType.Value;
                                        string strTerminalOutId = hdn_OutPunchType.Value;
                                        if (hdn_InTerminal.Value != "")
                                        {
                                            intInReader = Convert.ToInt32(hdn_InTerminal.Value);
                                        }
                                        else
                                        {
                                            intInReader = 0;
                                        }
                                        if (hdn_OutTerminal.Value != "")
                                        {
                                            intOutReader = Convert.ToInt32(hdn_OutTerminal.Value);
                                        }
                                        else
                                        {
                                            intOutReader = 0;
                                        }
                                        string strTodaysDate = objCommon.DateConvertion(gstrDateFormat, lbl_EntryDate.Text);
                                        strStatus = GetManualTimeEntryStatus(EmployeeId);
                                        // The boxes are reformatted here, so the insert path later
                                        // receives "hh:mm:ss tt" values.
                                        if (txt_ShiftIn.Text != string.Empty)
                                        {
                                            txt_ShiftIn.Text = Convert.ToDateTime(txt_ShiftIn.Text).ToString("hh:mm:ss tt");
                                        }

                                        if (txt_ShiftOut.Text != string.Empty)
                                        {
                                            txt_ShiftOut.Text = Convert.ToDateTime(txt_ShiftOut.Text).ToString("hh:mm:ss tt");
                                        }


                                        if (manualEntryExists == 1)
                                        {
                                            #region Approval
                                            if (approvalSettingsPageExists == 1)
                                            {
                                                int intCompanyId = GetCompanyId(EmployeeAutoId);
                                                DataSet dsApprovalSettings = new DataSet();
                                                dsApprovalSettings = objShift.SelectApprovalSettings(intCompanyId);
                                                if (dsApprovalSettings != null)
                                                {
                                                    if (dsApprovalSettings.Tables.Count > 0)
                                                    {
                                                        if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                                                        {
                                                            if (Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]) == false)
                                                            {
                                                                strStatus = "Approved";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ApprovalSettings", ci) + "');", true);
                                                            return false;
                                                        }
                                                    }
                                                }

                                            }
                                            #endregion
                                        }

                                    }
                                }
                                else
                                {
                                    // An existing OD entry lists the day and returns false without
                                    // an alert of its own; btn_Add_Click reports the list in its
                                    // summary.
                                    if (gstrEmployeeIds == string.Empty)
                                    {
                                        gstrEmployeeIds = EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                                    }
                                    else
                                    {
                                        gstrEmployeeIds = gstrEmployeeIds + "," + EmployeeId + "(" + dtmDate.ToString(gstrDateFormat) + ")";
                                    }
                                    return false;
                                }
                            }
                            else
                            {
                                // Weekly off with weekly offs excluded: the day passes validation
                                // and chkHolidayOnduty is set, so AddManualEntryDetails_ODEntry
                                // can skip the header for a one-day request.
                                intWeekOffFlag = 0;
                                if (CheckHoliday == 1)
                                {
                                    CheckHoliday = 0;
                                }
                                if (gintInsertCount >= 1)
                                {
                                    chkHolidayOnduty = true;
                                }
                                else
                                {
                                    chkHolidayOnduty = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Leave clash with getcount 2: an alert and false. The jump to the list
                        // page is added only when rows were already written for earlier employees.
                        if (gintInsertCount >= 1)
                        {
                            string strLeaveMessage = "Leave entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strLeaveMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                            return false;
                        }
                        else
                        {
                            string strLeaveMessage = "Leave entry is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strLeaveMessage + "');", true);
                            return false;
                        }
                    }


                }
                else
                {
                    // Holiday with weekly offs excluded: an alert without a redirect, and false.
                    string strOnduty = "Holiday is already availed For this Duration " + dtmDate.ToString(gstrDateFormat);
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strOnduty + "');", true);
                    return false;
                }
            }
            // Reached only by days that did not return early, so after a full walk daysCount
            // equals the number of days in the range.
            daysCount = daysCount + 1;
            #endregion
        }
        string strErrorMsg = string.Empty;

        // Only one kind of problem is reported, in this order: date of joining, missing shift,
        // existing entry, then a shift-window message left in onDuty by btn_Add_Click's pre-check.
        if (gstrDOJValidation != strDOJValidationBefore)
        {
            strErrorMsg = rm.GetString("Msg_MannualODDateOFJoining");
        }
        else if (gstrShiftValidation != strShiftValidationBefore)
        {
            strErrorMsg = rm.GetString("Manual_ShiftNotAllocated");
        }
        else if (gstrEmployeeIds != strEmployeeIdsBefore)
        {
            strErrorMsg = rm.GetString("Manual_AlreadyExists") + " " + gstrEmployeeIds;
        }
        else if (onDuty != string.Empty)
        {
            strErrorMsg = rm.GetString("AlertSelectedintimeandouttime");
        }
        // Any message that is not empty gives an alert and false; otherwise the whole range is
        // valid for this employee.
        if (strErrorMsg != "" || strErrorMsg != string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strErrorMsg + "');", true);
            return false;
        }
        else
            return true;
    }
    /// <summary>
    /// Works out the starting status of an entry from the employee's reporting-to and
    /// sanctioning-authority ids, looked up by employee code. A missing or empty value counts as 0.
    /// The result is "Pending" only when both ids are set and differ; every other combination,
    /// including both missing, gives "Forwarded". Example: 12 and 12 give Forwarded, 12 and 15 give
    /// Pending, 0 and 15 give Forwarded.
    /// </summary>
    public string GetManualTimeEntryStatus(string inEmployeeCodeId)
    {
        String strStatus = string.Empty;
        DataSet dsEmployeeDetails = new DataSet();
        DataTable dtblEmployeeDetails = new DataTable();


        long lngReporting_To = 0;
        long lngLeave_Sanc_Authority = 0;


        // Tables[0] must exist; only its first row is read, and with no rows both ids stay 0.
        dsEmployeeDetails = objEmployee.GetReportingToSanctionAuthorityByCodeID(inEmployeeCodeId);
        dtblEmployeeDetails = dsEmployeeDetails.Tables[0];




        if (dtblEmployeeDetails.Rows.Count > 0)
        {
            if (dtblEmployeeDetails.Rows[0]["Reporting_To"] != DBNull.Value && dtblEmployeeDetails.Rows[0]["Reporting_To"].ToString() != string.Empty)
            {
                // long.Parse throws when a stored id is not numeric.
                lngReporting_To = long.Parse(dtblEmployeeDetails.Rows[0]["Reporting_To"].ToString());
            }
            if (dtblEmployeeDetails.Rows[0]["Leave_Sanc_Authority"] != DBNull.Value && dtblEmployeeDetails.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
            {
                lngLeave_Sanc_Authority = long.Parse(dtblEmployeeDetails.Rows[0]["Leave_Sanc_Authority"].ToString());
            }

        }


        if (lngReporting_To != 0 && lngLeave_Sanc_Authority != 0 && lngReporting_To == lngLeave_Sanc_Authority)
        {
            strStatus = "Forwarded";
        }
        else if (lngReporting_To == 0 && lngLeave_Sanc_Authority != 0)
        {
            strStatus = "Forwarded";
        }
        else if (lngReporting_To != 0 && lngLeave_Sanc_Authority == 0)
        {
            strStatus = "Forwarded";
        }
        else if (lngReporting_To == 0 && lngLeave_Sanc_Authority == 0)
        {
            strStatus = "Forwarded";
        }
        else
        {
            strStatus = "Pending";
        }
        return strStatus;
    }
    /// <summary>
    /// Shows an alert with the given text. The script brings its own tags, so addScriptTags is
    /// false. The text goes between single quotes unchanged, so it must not contain a single quote
    /// or line break. It shares the key "Alert" with the other alerts, so only the first alert
    /// registered in a request is kept.
    /// </summary>
    private void DisplayMessage(string Message)
    {
        string script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + Message + "');";
        script += " </script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
    }
    /// <summary>
    /// Same script as DisplayMessage; used for the shift-window and shift-allocation messages.
    /// </summary>
    private void DisplayShiftTimingMessage(string Message)
    {
        string script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + Message + "');";
        script += " </script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
    }
    #endregion

    #region Custom Validators

    /// <summary>
    /// Server check for the in date, active only when the on-duty option is not checked. Page_Load
    /// checks that option on every request before validation runs, so on this page the method
    /// returns without touching IsValid.
    /// </summary>
    public void CheckInDate(Object s, ServerValidateEventArgs e)
    {
        if (!rbtOnDuty.Checked)
        {
            string strStartDate = "";

            if (txt_InDate.Text != "")
            {
                gstrDateFormat = Session["MDateFormat"].ToString();
                strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                DateTime dtmStart = System.DateTime.Now;
                DateTime dtmEndDate = DateTime.Parse(strStartDate);
                // The typed date parses to midnight, so it is valid when it lies before now.
                // Today's date is valid once midnight has passed, and a future date is refused
                // with an alert and focus on the field. An empty field is valid.
                Int32 count = dtmStart.CompareTo(dtmEndDate);
                if (count > 0)
                {
                    e.IsValid = true;
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_InDate", ci) + "');", true);
                    txt_InDate.Focus();
                    e.IsValid = false;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
    }
    /// <summary>
    /// Same rule as CheckInDate, applied to the out date with its own message.
    /// </summary>
    public void CheckOutDate(Object s, ServerValidateEventArgs e)
    {
        if (!rbtOnDuty.Checked)
        {
            string strStartDate = "";

            if (txt_OutDate.Text != "")
            {
                gstrDateFormat = Session["MDateFormat"].ToString();
                strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
                DateTime dtmStart = System.DateTime.Now;
                DateTime dtmEndDate = DateTime.Parse(strStartDate);
                Int32 count = dtmStart.CompareTo(dtmEndDate);
                if (count > 0)
                {
                    e.IsValid = true;
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_OutDate", ci) + "');", true);
                    txt_OutDate.Focus();
                    e.IsValid = false;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
    }
    /// <summary>
    /// Valid only when the out time is strictly later than the in time on the same day, because
    /// both bare times are parsed onto the current date. 10:00 PM to 02:00 AM therefore fails, and
    /// so does 09:00 AM to 09:00 AM. With either box empty, IsValid keeps the value it came with.
    /// </summary>
    public void CheckTime(Object s, ServerValidateEventArgs e)
    {
        if (txt_ShiftIn.Text != "" && txt_ShiftOut.Text != "")
        {
            DateTime dtmStart = DateTime.Parse(txt_ShiftIn.Text);
            DateTime dtmEndDate = DateTime.Parse(txt_ShiftOut.Text);
            Int32 count = dtmEndDate.CompareTo(dtmStart);
            if (count > 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
    }

    #endregion

    #region Button Events
    #endregion

    #region Load Strings

    /// <summary>
    /// Sets every label, button and radio text from the resources for culture ci. Page_Load calls
    /// it on every request, right after rm is built.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OttHoliday.Text = rm.GetString("lbl_Include_WeekOff", ci);
        lbl_Header.Text = rm.GetString("UserGroups_ManualODEntry", ci);
        lbl_GroupEntryType.Text = rm.GetString("ManualTimeEntry_GroupEntryType", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EntranceName.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_InDate.Text = rm.GetString("OnDuty_InDate", ci);
        lbl_InTime.Text = rm.GetString("OnDuty_InTime", ci);
        lbl_InTerminal.Text = rm.GetString("Label_InTerminals", ci);
        lbl_InPunchType.Text = rm.GetString("ManualTimeEntry_InPunchType", ci);
        lbl_ManualTimeEntryDate.Text = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        lbl_OutDate.Text = rm.GetString("OnDuty_OutDate", ci);
        lbl_OutTime.Text = rm.GetString("OnDuty_OutTime", ci);
        lbl_OutTerminal.Text = rm.GetString("Label_OutTerminals", ci);
        lbl_OutPunchType.Text = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_RouteName.Text = rm.GetString("Transportation_Route_RouteName", ci);
        lbl_TypeOfManualEntry.Text = rm.GetString("ManualTimeEntry_TypeOfManualEntry", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Validator_ManualTimeEntry_InDate", ci);
        CustomValidator3.ErrorMessage = rm.GetString("Validator_ManualTimeEntry_OutDate", ci);
        rbtSingle.Text = rm.GetString("rbtn_EmployeeMaster_Single", ci);
        rbtGroup.Text = rm.GetString("rbtn_ManualTimeEntry_Group", ci);
        rbtBusLate.Text = rm.GetString("rbtn_ManualTimeEntry_BusLate", ci);
        rbtOnDuty.Text = rm.GetString("Dash_OnDuty", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_View.Text = rm.GetString("btn_View", ci);
        lbl_Employees.Text = rm.GetString("ManualTimeEntry_EmployeesAdd", ci);
        btn_ViewEmployees.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        // Items[0] must exist when this runs, which on the first request is before
        // FillEntranceDropDown binds the entrance list, so both lists must already hold at least
        // one item.
        ddlRouteName.Items[0].Text = rm.GetString("Select", ci);
        ddlEntranceName.Items[0].Text = rm.GetString("Select", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        // The weekly-off radios read No for excluding and Yes for including; the day loops test
        // rbIncludingWeeklyOff and rbExcludingWeeklyOff by these names.
        rbExcludingWeeklyOff.Text = rm.GetString("ShiftSetting_No", ci);
        rbIncludingWeeklyOff.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbSingleDayNo.Text = rm.GetString("rbSingleDayNo", ci);
        rbSingleDayYes.Text = rm.GetString("rbSingleDayYes", ci);
        lbl_SingleDay.Text = rm.GetString("lbl_SingleDay", ci);
        lblSelectEmployee.Text = rm.GetString("lblSelectEmployee", ci);
        lbl_ShiftDate.Text = rm.GetString("OnDutyDate", ci);
        lblSessionstart.Text = rm.GetString("lbl_FromSession", ci);
        lblSessionEnd.Text = rm.GetString("lbl_ToSession", ci);
    }
    #endregion

    #region UserRight
    /// <summary>
    /// Checks the add right for id 173 for the user's group. With no rows, Response.Redirect sends
    /// the user to the transactions landing page and ends the response.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(173, Convert.ToInt32(Session["userGroup_Id"]), "addPrv"); //Manual OD Entry

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        else
        {

        }
    }

    #endregion

    #region Functions For Displaying Controls

    /// <summary>
    /// Single-day layout: one date plus typed in and out times; the range dates and session pickers
    /// are hidden.
    /// </summary>
    public void LoadSingleDayControls()
    {
        tr_ShiftDate.Visible = true;
        tr_InTime.Visible = true;
        tr_OutTime.Visible = true;

        tr_InDate.Visible = false;
        tr_Start_Session.Visible = false;
        tr_OutDate.Visible = false;
        tr_End_Session.Visible = false;
    }

    /// <summary>
    /// Multi-day layout: the typed times are hidden, so each day's times come from the shift halves
    /// chosen through the session pickers.
    /// </summary>
    public void LoadMultipleDayControls()
    {
        tr_ShiftDate.Visible = false;
        tr_InTime.Visible = false;
        tr_OutTime.Visible = false;

        tr_InDate.Visible = true;
        tr_Start_Session.Visible = true;
        tr_OutDate.Visible = true;
        tr_End_Session.Visible = true;
    }

    /// <summary>
    /// DayType "1" means single-day and "2" multi-day. It is kept in ViewState so it survives
    /// postbacks, and it is stored in the header row.
    /// </summary>
    protected void rbSingleDayYes_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["DayType"] = "1";
        LoadSingleDayControls();
    }

    protected void rbSingleDayNo_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["DayType"] = "2";
        LoadMultipleDayControls();
    }
    #endregion

    /// <summary>
    /// Returns 1 when the date is an additional weekly off of the employee, otherwise 0. Each rule
    /// row's weekday and week of the month are turned into a date in the given date's month and
    /// compared with it; any matching row is enough.
    /// </summary>
    public int CheckAdditionalWeekOff(DateTime dtmDate, string EmployeeId)
    {
        DateTime dtmStartOfMonth;
        string strTemp;
        int intOffSet;
        int intWeekOfMonth = 0;
        int intWeekDay = 0;
        string blnValid = "NE";
        try
        {
            DataTable dtblAWO = new DataTable();

            dtblAWO = objMonthClosure.GetAdditionalWeekOff(EmployeeId, dtmDate.ToShortDateString());

            if (dtblAWO.Rows.Count > 0)
            {
                foreach (DataRow drAWO in dtblAWO.Rows)
                {
                    if (drAWO["Addl_WeekOff_Day"] != System.DBNull.Value && drAWO["Addl_WeekOff_Day"].ToString() != string.Empty)
                    {
                        intWeekDay = GetWeekDay(drAWO["Addl_WeekOff_Day"].ToString());
                    }
                    if (drAWO["Addl_WeekOff_Week"] != System.DBNull.Value && drAWO["Addl_WeekOff_Week"].ToString() != string.Empty)
                    {
                        string strWeek = drAWO["Addl_WeekOff_Week"].ToString();
                        // The week text must match one of these five phrases exactly; any other
                        // text leaves the week number as it was.
                        if (strWeek == "First Week")
                        {
                            intWeekOfMonth = 1;
                        }
                        else if (strWeek == "Second Week")
                        {
                            intWeekOfMonth = 2;
                        }
                        else if (strWeek == "Third Week")
                        {
                            intWeekOfMonth = 3;
                        }
                        else if (strWeek == "Fourth Week")
                        {
                            intWeekOfMonth = 4;
                        }
                        else if (strWeek == "Fifth Week")
                        {
                            intWeekOfMonth = 5;
                        }
                    }
                    if (intWeekOfMonth != 0 && intWeekDay != 0)
                    {
                        // The first of the month is built as month/01/year and parsed with the
                        // current culture, so this relies on a culture that reads the month first.
                        strTemp = dtmDate.Month + "/01/" + dtmDate.Year;
                        dtmStartOfMonth = DateTime.Parse(strTemp);
                        strTemp = dtmStartOfMonth.DayOfWeek.ToString();
                        int intCurDayofWeek = GetWeekDay(strTemp);
                        // Offset in days from the first of the month to the first wanted weekday,
                        // kept in 0 to 6; the C# % operator can return a negative value, hence the
                        // +7 and the second %. Example: the 1st is a Wednesday (4) and Friday (6)
                        // is wanted: 7-(4+1)=2, so the first Friday is the 3rd and the second
                        // Friday the 10th. For Monday (2): 7-(4+5)=-2, and -2%7=-2, +7=5, so the
                        // first Monday is the 6th.
                        intOffSet = (((7 - (intCurDayofWeek + (7 - intWeekDay))) % 7) + 7) % 7;
                        // A fifth week that runs past the month end lands in the next month, so it
                        // cannot equal the given date.
                        DateTime dtmNewDt = dtmStartOfMonth.AddDays(intOffSet + ((intWeekOfMonth - 1) * 7));
                        // Equality also needs the given date to have no time part; the callers
                        // pass dates parsed from date-only strings.
                        if (dtmNewDt == dtmDate)
                        {
                            blnValid = "E";
                        }
                    }
                }
            }
            if (blnValid == "E")
            {
                return 1;
            }
            else
            {
                return 0;
            }


        }
        catch (Exception err)
        {
            throw (err);
        }
    }
    /// <summary>
    /// Maps English day names to 1 for Sunday through 7 for Saturday. DayOfWeek.ToString() always
    /// returns these English names, whatever the culture. Any other text, including a different
    /// letter case, gives 0, which CheckAdditionalWeekOff treats as no weekday.
    /// </summary>
    public int GetWeekDay(string WeekDayName)
    {
        int intWeekDay = 0;
        switch (WeekDayName)
        {
            case "Sunday":
                intWeekDay = 1;
                break;
            case "Monday":
                intWeekDay = 2;
                break;
            case "Tuesday":
                intWeekDay = 3;
                break;
            case "Wednesday":
                intWeekDay = 4;
                break;
            case "Thursday":
                intWeekDay = 5;
                break;
            case "Friday":
                intWeekDay = 6;
                break;
            case "Saturday":
                intWeekDay = 7;
                break;
        }
        return intWeekDay;
    }

    /// <summary>
    /// Handles Save. It validates the dates, loads the year settings, pre-checks every employee's
    /// shift window and the overall duration, and then calls AddManualEntryDetails_ODEntry for each
    /// employee. Afterwards it sends the mail and SMS for the last header written and shows one
    /// summary alert. Because Page_Load forces the group and on-duty options, the group path is the
    /// one that runs.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {


        lbl_Error.Text = string.Empty;
        string strStartDate = "", strEndDate = "";
        gstrDateFormat = Session["MDateFormat"].ToString();
        DateTime dttCurrentDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());

        DateTime strStartYearDate = new DateTime();
        DateTime strEndYearDate = new DateTime();
        DataSet dsYearsetting = new DataSet();
        // The year settings give the allowed date range and the YearSettings_Id that every day row
        // needs. A missing FromDate or ToDate leaves DateTime's default, its minimum value; a
        // missing ToDate then makes every date fail the range tests below.
        dsYearsetting = objCommon.GetYearsetting();

        if (dsYearsetting != null)
        {
            if (dsYearsetting.Tables[0].Rows.Count > 0 && dsYearsetting.Tables[0].Rows[0]["FromDate"] != System.DBNull.Value)
            {
                strStartYearDate = DateTime.Parse(dsYearsetting.Tables[0].Rows[0]["FromDate"].ToString());
            }
            if (dsYearsetting.Tables[0].Rows.Count > 0 && dsYearsetting.Tables[0].Rows[0]["ToDate"] != System.DBNull.Value)
            {
                strEndYearDate = DateTime.Parse(dsYearsetting.Tables[0].Rows[0]["ToDate"].ToString());
            }
            if (dsYearsetting.Tables[0].Rows.Count > 0)
            {
                // Must be set before AddManualEntryDetails_ODEntry runs, since its overnight-shift
                // inserts call ToString() on this ViewState value.
                ViewState["YearSettings_Id"] = dsYearsetting.Tables[0].Rows[0]["YearSettings_Id"].ToString();
            }
        }

        // The closure date is tested below only when it is not empty.
        string strPayrollClosureDate = objManualEntry.SelectMaxPayrollClosureDate();

        if (rbtOnDuty.Checked == true) // if its onduty entry.
        {


            // Single-day mode: the date is required, then the in and out times are joined to that
            // date and their difference is checked. Example: 10:00 to 09:00 gives -1 hour and is
            // refused, so an overnight single-day entry cannot pass here. In this mode the
            // year-setting and payroll-closure tests below are not applied.
            if (rbSingleDayYes.Checked == true) // Single Day.
            {
                if (txt_ShiftDate.Text == "")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Enter ShiftDate, InTime, OutTime and Reason')", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_InDate.Focus();
                    return;
                }
                if (txt_ShiftDate.Text != "" && txt_ShiftDate.Text != string.Empty)
                {
                    strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
                    strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_ShiftDate.Text);
                }
                if (txt_ShiftDate.Text != "" && txt_ShiftIn.Text != "" && txt_ShiftOut.Text != "")
                {
                    strIn = strStartDate + " " + txt_ShiftIn.Text;
                    strOut = strStartDate + " " + txt_ShiftOut.Text;
                    dtmIn = DateTime.Parse(strIn);
                    dtmOut = DateTime.Parse(strOut);
                    TimeSpan t = dtmOut.Subtract(dtmIn);
                    double totaltime = t.TotalHours;
                    if (totaltime > 24)
                    {

                    }
                    else if (totaltime < 0)
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_StartTimeEndTime", ci) + "');", true);
                        String csname = "a";
                        String scriptText = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript(csname, scriptText);
                        txt_InDate.Focus();
                        return;
                    }
                }

            }
            else if (rbSingleDayNo.Checked == true) // Multi day.
            {
                // Multi-day mode: this first test fires only when every field is empty. The tests
                // after it catch a date without its session and a session without its date, one
                // side at a time.
                if (txt_InDate.Text == "" && ddl_SessionFrom.SelectedIndex == 0 && txt_OutDate.Text == "" && ddl_SessionTo.SelectedIndex == 0 && txt_Reason.Text == "")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Enter InDate, SessionFrom, OutDate, SessionTo and Reason')", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_InDate.Focus();
                    return;
                }
                if (txt_InDate.Text != "" && ddl_SessionFrom.SelectedIndex == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_IntimeEmpty", ci) + "');", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_ShiftIn.Focus();
                    return;
                }
                // A session counts as chosen when its text is not "-Select-"; it is tested by text
                // here and by index 0 above.
                if (txt_InDate.Text == string.Empty && ddl_SessionFrom.SelectedItem.Text != "-Select-")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_InDate", ci) + "');", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_InDate.Focus();
                    return;
                }
                if (txt_OutDate.Text != "" && ddl_SessionTo.SelectedIndex == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_OutTimeEmpty", ci) + "');", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_ShiftOut.Focus();
                    return;
                }
                if (txt_OutDate.Text == "" && ddl_SessionTo.SelectedItem.Text != "-Select-")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_OutDateEmpty", ci) + "');", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_OutDate.Focus();
                    return;
                }
                // Both dates are converted only when both are filled; otherwise the strings stay
                // as they were.
                if (txt_InDate.Text != string.Empty && txt_InDate.Text != "" && txt_OutDate.Text != string.Empty && txt_OutDate.Text != "")
                {
                    strStartDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                    strEndDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
                }

                // In Date Validation Yearsettings and payrollcloser

                if (txt_InDate.Text != string.Empty)
                {

                    // The in date must lie within the active year. Users other than SuperAdmin
                    // without special rights also may not use a date on or before the last payroll
                    // closure.
                    DateTime dtinDate = DateTime.Parse(strStartDate);
                    if (strStartYearDate <= dtinDate && dtinDate <= strEndYearDate)
                    {

                    }
                    else
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_ActiveYear", ci) + "');", true);
                        String csname = "a";
                        String scriptText = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript(csname, scriptText);
                        txt_InDate.Focus();
                        return;
                    }

                    if (gstrUserGroupName != "SuperAdmin")
                    {
                        if (Convert.ToString(Session["HasSpecialRights"]) != "True")
                        {
                            if (strPayrollClosureDate != "")
                            {
                                DateTime dtmPayrollClosureDate = DateTime.Parse(strPayrollClosureDate);
                                if (dtinDate <= dtmPayrollClosureDate)
                                {
                                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_InDateProcessed", ci) + "');", true);
                                    String csname = "a";
                                    String scriptText = "<script>ManualTimeEntry()</script>";
                                    Page.RegisterStartupScript(csname, scriptText);
                                    txt_InDate.Focus();
                                    return;
                                }
                            }
                        }
                    }
                }

                // The same two rules for the out date, each with its own message.
                if (txt_OutDate.Text != "")
                {
                    DateTime dtOutDate = DateTime.Parse(strEndDate);

                    if (strStartYearDate <= dtOutDate && dtOutDate <= strEndYearDate)
                    {

                    }
                    else
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_OutdateSetting", ci) + "');", true);
                        String csname = "a";
                        String scriptText = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript(csname, scriptText);
                        txt_OutDate.Focus();
                        return;
                    }
                    if (gstrUserGroupName != "SuperAdmin")
                    {
                        if (Convert.ToString(Session["HasSpecialRights"]) != "True")
                        {
                            if (strPayrollClosureDate != "")
                            {
                                DateTime dtmPayrollClosureDate = DateTime.Parse(strPayrollClosureDate);
                                if (dtOutDate <= dtmPayrollClosureDate)
                                {
                                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_InvalidPayroll", ci) + "');", true);
                                    String csname = "a";
                                    String scriptText = "<script>ManualTimeEntry()</script>";
                                    Page.RegisterStartupScript(csname, scriptText);
                                    txt_OutDate.Focus();
                                    return;
                                }
                            }
                        }
                    }
                } 
            }
            

        }

        // Both strings must hold parseable dates by this point. An end before the start only shows
        // an alert, and the else branch keeps anything from being written.
        if (Convert.ToDateTime(strEndDate).Date < Convert.ToDateTime(strStartDate).Date)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_FromDateShouldLesser", ci) + "');", true);
        }
        else
        {
            // Users other than SuperAdmin without special rights may not enter past dates: a start
            // or end before today stops the request. Today's date goes through the same format and
            // DateConvertion as the typed dates, so the comparison is like for like.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
            {
                if (Convert.ToString(Session["HasSpecialRights"]) != "True")
                {
                    string gstrCurrentDate = DateTime.Now.ToString(Session["MDateFormat"].ToString());
                    gstrCurrentDate = objCommon.DateConvertion(gstrDateFormat, gstrCurrentDate);
                    if ((Convert.ToDateTime(strStartDate) < Convert.ToDateTime(gstrCurrentDate)) || (Convert.ToDateTime(strEndDate) < Convert.ToDateTime(gstrCurrentDate)))
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_OnDutyentryisnotallowedforpastdate", ci) + "');", true);
                        return;
                    }
                }
            }



            if (rbtSingle.Checked == true)
            {
                //single and On duty.
                if (txt_EmployeeId.Text == "")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_FillEmployee", ci) + "');", true);
                    String csname = "a";
                    String scriptText = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript(csname, scriptText);
                    txt_EmployeeId.Focus();
                }
                else
                {
                    DataSet dsEmployee = new DataSet();
                    dsEmployee = objCommon.getEmployeeAutoId(txt_EmployeeId.Text);
                    int EmployeeId = Convert.ToInt32(dsEmployee.Tables[0].Rows[0]["Employee_Id"]);
                }

            }
            else if (rbtGroup.Checked == true)
            {
                //Group only.
                if (rbtOnDuty.Checked == true)
                {
                    DataSet dsEmployee = new DataSet();
                    DataTable dsEmployeetable = new DataTable();
                    // getEmployeeAutoId returns the employees to process, one row each, with the
                    // Employee_code_Id and Employee_Id columns read below.
                    dsEmployee = objCommon.getEmployeeAutoId(txt_EmployeeId.Text);
                    dsEmployeetable = dsEmployee.Tables[0];
                    // The insert count restarts for this request's employees; the redirects and
                    // the summary read it after the loop.
                    gintInsertCount = 0;
                    int loopCounter = 0;
                    if (dsEmployeetable.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsEmployeetable.Rows)
                        {
                            // Pre-check before anything is written: every day of every employee
                            // must have a shift, and the times must fit in it. The first failure
                            // shows a message and ends the whole request, so no employee is
                            // written.
                            for (DateTime dtmDate = Convert.ToDateTime(strStartDate); dtmDate <= Convert.ToDateTime(strEndDate); dtmDate = dtmDate.AddDays(1))
                            {
                                DataSet dsShiftView = new DataSet();
                                DataTable dsShiftViewTable = new DataTable();
                                dsShiftView = objManualEntry.SelectShiftIdforOnduty(Convert.ToString(dr["Employee_code_Id"]), dtmDate.Year.ToString(), dtmDate.Month.ToString(), dtmDate.Day.ToString());
                                if (dsShiftView.Tables.Count > 0)
                                {
                                    dsShiftViewTable = dsShiftView.Tables[0];
                                    // A row with ShiftId -1, a weekly off, skips the window test.
                                    // No row, or no table at all, means no shift and stops the
                                    // request.
                                    if (dsShiftViewTable.Rows.Count > 0 && Convert.ToInt64(dsShiftViewTable.Rows[0]["ShiftId"]) != -1)
                                    {
                                        #region Session

                                        if (rbSingleDayYes.Checked == true)
                                        {

                                        }
                                        else
                                        {
                                            // In multi-day mode the start session picks the in
                                            // time and the end session the out time from this
                                            // shift, overwriting the text boxes for each day and
                                            // employee in turn.
                                            if (rbSingleDayNo.Checked == true)
                                            {
                                                if (ddl_SessionFrom.SelectedItem.Text == "First half")
                                                {
                                                    txt_ShiftIn.Text = dsShiftViewTable.Rows[0]["Shift_StartTime"].ToString();
                                                }
                                                else if (ddl_SessionFrom.SelectedItem.Text == "Second half")
                                                {
                                                    txt_ShiftIn.Text = dsShiftViewTable.Rows[0]["Shift_SecondHalf_StartTime"].ToString();
                                                }
                                                if (ddl_SessionTo.SelectedItem.Text == "First half")
                                                {
                                                    txt_ShiftOut.Text = dsShiftViewTable.Rows[0]["Shift_FirstHalf_EndTime"].ToString();
                                                }
                                                else if (ddl_SessionTo.SelectedItem.Text == "Second half")
                                                {
                                                    txt_ShiftOut.Text = dsShiftViewTable.Rows[0]["Shift_EndTime"].ToString();
                                                }
                                            }
                                        }
                                        // Window test with overnight handling. For a shift that
                                        // starts in the PM, an AM end moves to the next day, and
                                        // an AM in time moves to the next day, taking an AM out
                                        // time with it. Example: shift 10:00 PM to 06:00 AM, typed
                                        // 01:00 AM to 04:00 AM: both move a day on and fit; 11:00
                                        // PM to 03:00 AM fits without moving. A day shift of 09:00
                                        // AM to 06:00 PM with an 08:30 AM in time fails.
                                        string strStartTime = dsShiftViewTable.Rows[0]["Shift_StartTime"].ToString();
                                        string strEndTime = dsShiftViewTable.Rows[0]["Shift_EndTime"].ToString();
                                        DateTime dtShiftStart = DateTime.Parse(strStartTime);
                                        DateTime dtShiftEnd = DateTime.Parse(strEndTime);
                                        dttShiftIn = DateTime.Parse(txt_ShiftIn.Text);
                                        dttShiftOut = DateTime.Parse(txt_ShiftOut.Text);
                                        int blnSingleDayYes = 0;
                                        if (dsShiftViewTable.Rows[0]["Shift_StartTime"].ToString().Contains("PM"))
                                        {
                                            if (strEndTime.Contains("AM"))
                                            {
                                                dtShiftEnd = DateTime.Parse(strEndTime).AddDays(1);
                                            }
                                            if (txt_ShiftIn.Text.Contains("AM"))
                                            {
                                                dttShiftIn = dttShiftIn.AddDays(1);
                                                if (txt_ShiftOut.Text.Contains("AM"))
                                                {
                                                    dttShiftOut = dttShiftOut.AddDays(1);
                                                }
                                            }
                                        }
                                        if (dttShiftIn >= dtShiftStart && dttShiftOut <= dtShiftEnd)
                                        {

                                        }
                                        else
                                        {
                                            gintInsertCount = 0;
                                            if (dsEmployeetable.Rows.Count > 1)
                                            {
                                                // The message depends on whether one or several
                                                // employees are processed. onDuty keeps it for
                                                // Validation and the summary, and the request ends
                                                // here.
                                                onDuty = rm.GetString("AlertCheckalltheEmployeeswithinshifttiming");
                                            }
                                            else
                                            {
                                                onDuty = rm.GetString("AlertSelectedintimeandouttime");
                                            }
                                            DisplayShiftTimingMessage(onDuty);
                                            return;

                                        }
                                    }
                                    else if (dsShiftViewTable.Rows.Count == 0)
                                    {
                                        // A day with no shift row stops the whole request with the
                                        // shift-not-allocated message, before any employee is
                                        // written.
                                        gintInsertCount = 0;
                                        onDuty = rm.GetString("AlertShiftnotallocated");
                                        DisplayShiftTimingMessage(onDuty);
                                        return;
                                    }
                                    #endregion
                                }
                                else
                                {
                                    gintInsertCount = 0;
                                    onDuty = rm.GetString("AlertShiftnotallocated");
                                    DisplayShiftTimingMessage(onDuty);
                                    return;
                                }
                            }
                            // Duration test, run once per employee after its days: the start date
                            // with the in time against the end date with the out time. Example:
                            // the 5th at 09:00 AM to the 7th at 06:00 PM gives 57 hours and
                            // passes, while a negative difference stops the request with an alert.
                            dttShiftIn = DateTime.Parse(strStartDate + " " + txt_ShiftIn.Text);
                            dttShiftOut = DateTime.Parse(strEndDate + " " + txt_ShiftOut.Text);

                            if (txt_ShiftIn.Text != "" && txt_ShiftOut.Text != "")
                            {
                                strIn = Convert.ToString(dttShiftIn);
                                strOut = Convert.ToString(dttShiftOut);
                                dtmIn = DateTime.Parse(strIn);
                                dtmOut = DateTime.Parse(strOut);
                                TimeSpan t = dtmOut.Subtract(dtmIn);
                                double totaltime = t.TotalHours;
                                if (totaltime > 24)
                                {

                                }
                                else if (totaltime < 0)
                                {
                                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectvalidfromsessionandtosession", ci) + "');", true);
                                    String csname = "a";
                                    String scriptText = "<script>ManualTimeEntry()</script>";
                                    Page.RegisterStartupScript(csname, scriptText);
                                    txt_InDate.Focus();
                                    return;
                                }
                            }

                        }
                        // Writing pass: each employee with an Employee_Id gets its own validation
                        // and inserts, and a problem with one employee does not stop the others.
                        // "GB" is passed through as the Type argument.
                        foreach (DataRow dr in dsEmployeetable.Rows)
                        {
                            if (!(dr["Employee_Id"] == System.DBNull.Value))
                            {
                                AddManualEntryDetails_ODEntry(Convert.ToString(dr["Employee_code_Id"]), "GB", Convert.ToInt32(dr["Employee_Id"]));
                            }
                        }
                        //Here to Get Details for the Email
                        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
                        // The mail and SMS go out only when a header row was written in this
                        // request. They describe the employee in hdnEmployeeId, together with the
                        // last header id written.
                        if (IntOndutyID != 0)
                        {
                            DataSet dsSearch = new DataSet();
                            // Convert.ToInt32 throws when hdnEmployeeId is empty.
                            dsSearch = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(hdnEmployeeId.Value));


                            if (dsSearch.Tables[0].Rows.Count > 0)
                            {
                                strEmpFirstName = Convert.ToString(dsSearch.Tables[0].Rows[0]["Employee_FirstName"]);
                                strEmpLastName = Convert.ToString(dsSearch.Tables[0].Rows[0]["Employee_LastName"]);
                                strEmployeeCodeId = Convert.ToString(dsSearch.Tables[0].Rows[0]["Employee_Code_Id"]);
                                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                                strlevelName = Convert.ToString(dsSearch.Tables[0].Rows[0]["levelName"]);
                                strEmployeeEmailId = Convert.ToString(dsSearch.Tables[0].Rows[0]["EmailID"]);
                                strEmailIdSanctioningAuthority = Convert.ToString(dsSearch.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                                strEmailIdReportingTo = Convert.ToString(dsSearch.Tables[0].Rows[0]["ReportingToEmailID"]);
                                LevelID = Convert.ToInt32(dsSearch.Tables[0].Rows[0]["LevelID"]);
                            }
                            string strDepartment = string.Empty;
                            // A mail is sent when the sanctioning authority or the reporting
                            // person has an address. The dates are the texts as typed, the times
                            // are the copies saved in hdfStartTime and hdfStartEnd, and the status
                            // is the one left in Session["OndutyStatus"].
                            if (strEmailIdSanctioningAuthority != "" || strEmailIdReportingTo != "")
                            {
                                if (rbSingleDayYes.Checked == true)
                                {
                                    OndutyType = rm.GetString("rbSingleDayYes", ci);
                                    strStartDate = txt_ShiftDate.Text;
                                    strEndDate = txt_ShiftDate.Text;
                                }
                                else if (rbSingleDayNo.Checked == true)
                                {
                                    strStartDate = txt_InDate.Text;
                                    strEndDate = txt_OutDate.Text;
                                    OndutyType = rm.GetString("rbSingleDayNo", ci);
                                }
                                if (rbIncludingWeeklyOff.Checked == true)
                                    strIncludeWeekOff = rm.GetString("ShiftSetting_Yes", ci);
                                else
                                    strIncludeWeekOff = rm.GetString("ShiftSetting_No", ci);
                                string strApplicationDate = lbl_EntryDate.Text;
                                string strStatus = GetManualTimeEntryStatus(Convert.ToString(hdnEmployeeId.Value));
                                SendMail(IntOndutyID, LevelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority,
                                    OndutyType, strStartDate, hdfStartTime.Value, strEndDate, hdfStartEnd.Value, strApplicationDate,
                                    strEmployeeName, strEmployeeCodeId, txt_Reason.Text.Trim().Replace("'", "''"), strlevelName, Convert.ToString(Session["OndutyStatus"]), strlevelName);
                            }
                            #region TWILIO_SMS

                            // SMS notices are sent only when the license check returns a positive
                            // value. The template name follows the status from
                            // GetManualTimeEntryStatus, and nothing is sent unless that template's
                            // Status is true and gateway details exist. Any error here is thrown
                            // on and ends the request after the rows are written.
                            try
                            {
                                int blnExists = 0;
                                blnExists = objCommon.CheckPageExistsInLicense(244);
                                if (blnExists > 0)
                                {
                                    DataSet dsGatewayDetails = new DataSet();
                                    DataSet dsTwilioTemplates = new DataSet();
                                    bool blnToEmployee = false;
                                    string strDestinationKey = string.Empty;
                                    string strMessageKey = string.Empty;
                                    string strMobileNos = string.Empty;
                                    string strServiceUrl = string.Empty;
                                    string strSms = string.Empty;
                                    string strTemplateCode = string.Empty;
                                    string strEmployeeName1 = string.Empty;

                                    strTemplateCode = GetManualTimeEntryStatus(strEmployeeCodeId);
                                    if (strTemplateCode == "Pending")
                                        strSms = "OnDuty - Apply";
                                    else if (strTemplateCode == "Forwarded")
                                        strSms = "OnDuty - Forward";
                                    else if (strTemplateCode == "Approved")
                                        strSms = "OnDuty - Approved";
                                    bool blnIsEmpCC = false;
                                    dsTwilioTemplates = objsms.GetTemplateStauts(strSms);
                                    string strFinalMessage = string.Empty;
                                    if (dsTwilioTemplates.Tables.Count > 0)
                                    {
                                        if (dsTwilioTemplates.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTwilioTemplates.Tables[0].Rows[0]["Status"]) == true)
                                        {
                                            dsGatewayDetails = objsms.SelectGatewayDetails();
                                            if (dsGatewayDetails.Tables.Count > 0)
                                            {
                                                if (dsGatewayDetails.Tables[0].Rows.Count > 0)
                                                {
                                                    // A database null is not null, so these tests pass
                                                    // for it; Convert.ToString then turns it into an
                                                    // empty string.
                                                    if (dsGatewayDetails.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                    {
                                                        strServiceUrl = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["ServiceUrl"]);
                                                    }

                                                    if (dsGatewayDetails.Tables[0].Rows[0]["DestinationKey"] != null)
                                                    {
                                                        strDestinationKey = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["DestinationKey"]);
                                                    }

                                                    if (dsGatewayDetails.Tables[0].Rows[0]["MessageKey"] != null)
                                                    {
                                                        strMessageKey = Convert.ToString(dsGatewayDetails.Tables[0].Rows[0]["MessageKey"]);
                                                    }

                                                    // ToEmployee decides whether the employee's own
                                                    // mobile number is used.
                                                    if (dsTwilioTemplates.Tables[0].Rows[0]["ToEmployee"] != null)
                                                    {
                                                        blnToEmployee = Convert.ToBoolean(dsTwilioTemplates.Tables[0].Rows[0]["ToEmployee"]);
                                                    }

                                                    if (blnToEmployee == true)
                                                    {
                                                        if (dsSearch.Tables.Count > 0)
                                                        {
                                                            if (dsSearch.Tables[0].Rows.Count > 0)
                                                            {
                                                                strMobileNos = Convert.ToString(dsSearch.Tables[0].Rows[0]["Mobile_Number"]);
                                                            }
                                                        }
                                                    }
                                                    if (dsSearch.Tables.Count > 0)
                                                    {
                                                        if (dsSearch.Tables[0].Rows.Count > 0)
                                                        {
                                                            strEmployeeName1 = Convert.ToString(dsSearch.Tables[0].Rows[0]["Employee_FirstName"]);
                                                        }
                                                    }
                                                    DataSet dsReceivers = new DataSet();
                                                    // GetReceiversDetails is read as giving the message
                                                    // text in Tables[0] and one row per receiver in
                                                    // Tables[1]. The period text is built from the start
                                                    // and end dates and the current text-box times.
                                                    dsReceivers = objsms.GetReceiversDetails(strSms, strEmployeeCodeId, strEmpFirstName, strStartDate + " " + txt_ShiftIn.Text + " To " + strEndDate + " " + txt_ShiftOut.Text, "", Convert.ToString(""));
                                                    if (dsReceivers.Tables.Count > 0)
                                                    {

                                                        if (dsReceivers.Tables[1].Rows.Count > 0)
                                                        {
                                                            foreach (DataRow drReport in dsReceivers.Tables[1].Rows)
                                                            {
                                                                // Receivers with a mobile number get the message;
                                                                // when one of them is the employee (SwipeCardNo
                                                                // equals the employee code), the employee counts as
                                                                // already covered. Receivers without a number get a
                                                                // not-sent log row, with {User Name} replaced by the
                                                                // receiver's name when the message contains that
                                                                // token.
                                                                if (Convert.ToString(drReport["Mobile_Number"]) != "")
                                                                {
                                                                    blnCheckSMS = objsms.SendSMSNotifications(strServiceUrl, strDestinationKey, strMessageKey, Convert.ToString(drReport["Receivers"]),
                                                                        Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), Convert.ToString(drReport["Mobile_Number"]), strEmployeeCodeId, strSms, Convert.ToString(drReport["SwipeCardNo"]));
                                                                    if (Convert.ToString(drReport["SwipeCardNo"]) == strEmployeeCodeId)
                                                                    {
                                                                        blnIsEmpCC = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if ((Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]).Contains("{User Name}")))
                                                                    {
                                                                        strFinalMessage = Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]).Replace("{User Name}", Convert.ToString(drReport["Receivers"]));
                                                                    }
                                                                    objsms.InsertLogDetails(strSms, Convert.ToString(drReport["SwipeCardNo"]), strEmployeeCodeId, false, Convert.ToString(strFinalMessage), "Mobile Number is not configured in employee master");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // The employee gets a separate message only when not
                                                    // covered above. With no number, and only when
                                                    // ToEmployee is set, a not-sent log row is written
                                                    // instead.
                                                    if (strMobileNos != string.Empty && blnIsEmpCC == false)
                                                        blnCheckSMS = objsms.SendSMSNotifications(strServiceUrl, strDestinationKey, strMessageKey, strEmployeeName1, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]),
                                                            Convert.ToString(strMobileNos), strEmployeeCodeId, strSms, Convert.ToString(strEmployeeCodeId));
                                                    else if (strMobileNos == string.Empty && blnIsEmpCC == false)
                                                    {
                                                        if (blnToEmployee == true)
                                                        {
                                                            objsms.InsertLogDetails(strSms, Convert.ToString(strEmployeeCodeId), strEmployeeCodeId, false, Convert.ToString(dsReceivers.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                        // Clears the session copy of the staged employees after the writing pass.
                        Session["EmpDetails"] = null;
                    }
                    string strMessage = string.Empty;
                    // rbtOnDuty is forced checked by Page_Load, so the on-duty summary in the else
                    // branch is the one that runs.
                    if (rbtOnDuty.Checked == false)
                    {
                        if (strEmployeeIds == string.Empty)
                        {

                            DisplayMessage(rm.GetString("Msg_groupManual"));
                        }
                        else
                        {
                            strMessage = rm.GetString("Msg_groupMannual") + " " + strEmployeeIds;
                            DisplayMessage(strMessage);
                        }
                    }
                    else
                    {
                        // No day was listed: success message, with a jump to the list page when at
                        // least one row was written.
                        if (gstrShiftValidation == string.Empty && gstrDOJValidation == string.Empty && gstrEmployeeIds == string.Empty)
                        {
                            strMessage = rm.GetString("Msg_MannualODEntryAdded");
                            if (gintInsertCount >= 1)
                            {
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                            }
                            else
                            {
                                DisplayMessage(strMessage);
                            }
                        }
                        else if (gintInsertCount == 0)
                        {
                            if (gstrDOJValidation != string.Empty)
                            {
                                strMessage = rm.GetString("Msg_MannualODDateOFJoining");
                            }
                            else if (gstrShiftValidation != string.Empty)
                            {
                                strMessage = rm.GetString("Manual_ShiftNotAllocated");
                            }
                            else if (gstrEmployeeIds != string.Empty)
                            {
                                strMessage = rm.GetString("Manual_AlreadyExists") + " " + gstrEmployeeIds;
                            }
                            else if (onDuty != string.Empty)
                            {
                                strMessage = rm.GetString("AlertSelectedintimeandouttime");
                            }
                            if (gintInsertCount >= 1)
                            {
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                            }
                            else
                            {
                                DisplayMessage(strMessage);
                            }
                        }
                        else
                        {
                            // Some rows were written and some days refused: the message names the
                            // refused days. Example: with only E2 before its joining date, the
                            // text reads "...except for E2(date) as entry date is before date of
                            // joining"; with several kinds of problem, the lists are joined with
                            // spaces.
                            if (gstrShiftValidation == string.Empty && gstrDOJValidation != string.Empty && gstrEmployeeIds == string.Empty)
                            {
                                strMessage = "Manual OD entry added successfully except for " + gstrDOJValidation + " as entry date is before date of joining";
                            }
                            else if (gstrShiftValidation != string.Empty && gstrDOJValidation == string.Empty && gstrEmployeeIds == string.Empty)
                            {
                                strMessage = "Manual OD entry added successfully except for " + gstrShiftValidation + " as shift is not allocated";
                            }
                            else if (gstrShiftValidation == string.Empty && gstrDOJValidation == string.Empty && gstrEmployeeIds != string.Empty)
                            {
                                strMessage = "Manual OD entry added successfully except for " + gstrEmployeeIds + " as OD entry is already added";
                            }
                            else
                            {
                                strMessage = "Manual OD entry added successfully except for " + gstrShiftValidation + " "
                                    + gstrDOJValidation + " " + gstrEmployeeIds;
                            }
                            if (gintInsertCount >= 1)
                            {
                                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + strMessage + "'); location.replace('TA_UI_Transactions_OnDutyList.aspx');", true);
                            }
                            else
                            {
                                DisplayMessage(strMessage);
                            }
                        }
                    }




                }

            }

        }
    }
    /// <summary>
    /// Back: clears the employee details staged for this user and their session copy, then goes to
    /// the OD list page.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);
        Session["EmpDetails"] = null;
        Response.Redirect("../Transactions/TA_UI_Transactions_OnDutyList.aspx");
    }


    /// <summary>
    /// Shows an alert and then moves the browser to ToPage through location.href, which keeps this
    /// page in the browser history, unlike the location.replace calls used by the other alerts.
    /// </summary>
    private void MessageWithRedirect(string messageContent, string ToPage)
    {
        string script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + messageContent + "');";
        script += "location.href='" + ToPage + "';";
        script += " </script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
    }
    /// <summary>
    /// Mail to Reporting Authority.
    /// </summary>
    private void SendMail(int OnDutyID, int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, string OndutyType, string FromDate, string FromTime,
                                                    string ToDate, string ToTime, string ApplicationDate, string EmployeeName,
                                                    string Employee_Code_Id, string strReason, string strlevelName, string OndutyStatus, string Levelname)
    {
        // Builds the OD application mail from the "Onduty Application From" script template and
        // sends it through objCommon.SendMail. Any failure, whether a missing template row, a bad
        // address or an unparseable time, is caught and only sets blnCheckEmail to false, so the
        // rows already written stay.
        string strFrom = string.Empty;

        System.Net.Mail.MailMessage myMail = new System.Net.Mail.MailMessage();

        ContentType mimeType = new System.Net.Mime.ContentType("text/plain");

        ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");

        string strEmailStatusText = string.Empty;

        AlternateView final = null;

        try
        {

            string strText;
            DataTable dtblMessage = new DataTable();
            string strScriptTitle = "Onduty Application From";

            dtblMessage = objLeaveApplicationEventData.GetEmailScripts(strScriptTitle);
            // Rows[0] must exist; an empty template table throws and ends in the catch.
            strText = Convert.ToString(dtblMessage.Rows[0]["ScriptText"]);

            // The sender is the logged-in user's address when the session has one, otherwise the
            // FromId app setting.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                myMail.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
                strFrom = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                myMail.From = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                strFrom = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
            }

            // The reporting person is the main recipient, and the sanctioning authority receives
            // the mail only when there is no reporting address. The employee is copied in when an
            // address exists.
            if (ToMailId != string.Empty)
            {
                myMail.To.Add(new System.Net.Mail.MailAddress(ToMailId));
            }
            else if (SanctionMailId != string.Empty)
            {
                myMail.To.Add(new System.Net.Mail.MailAddress(SanctionMailId));
            }
            if (ToMailId != SanctionMailId)
            {
                strEmailStatusText = rm.GetString("btn_Pending", ci);
            }
            else
            {
                strEmailStatusText = rm.GetString("btn_Forwarded", ci);
            }
            if (strEmployeeEmailId != string.Empty)
            {
                myMail.CC.Add(new System.Net.Mail.MailAddress(strEmployeeEmailId));
            }

            // Times in the mail use 24-hour HH:mm when the session does, and hh:mm tt for every
            // other format.
            TimeFormatMail = Session["ITimeFormat"].ToString();
            if (TimeFormatMail == "HH:mm")
            {
                TimeFormatMail = "HH:mm";
            }
            else
            {
                TimeFormatMail = "hh:mm tt";
            }
            // Subject: the localized title, application date, employee code and name, level name
            // and status, separated by " - " and " | ".
            myMail.Subject = rm.GetString("email_OndutyApplicationForm", ci) + " - " + ApplicationDate + " | "
                + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + OndutyStatus;

            // The placeholders in << >> are replaced one at a time. Values that come from employee
            // data or the reason are HTML-encoded, while resource texts, the application date and
            // the status are inserted as they are.
            myMail.Body = strText.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            myMail.Body = myMail.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            myMail.Body = myMail.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            myMail.Body = myMail.Body.Replace("<<EmployeeID>>", HttpUtility.HtmlEncode(Employee_Code_Id));
            myMail.Body = myMail.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            myMail.Body = myMail.Body.Replace("<<EmployeeName>>", HttpUtility.HtmlEncode(EmployeeName));
            myMail.Body = myMail.Body.Replace("<<lbldepartment>>", "Department");
            myMail.Body = myMail.Body.Replace("<<department>>", HttpUtility.HtmlEncode(Levelname));
            myMail.Body = myMail.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            myMail.Body = myMail.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            myMail.Body = myMail.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            myMail.Body = myMail.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            // FromTime and ToTime come from the hidden copies saved before the day loop.
            // Convert.ToDateTime throws on an unparseable value, and the catch absorbs it.
            myMail.Body = myMail.Body.Replace("<<FromDate>>", HttpUtility.HtmlEncode(FromDate + " " + System.Convert.ToDateTime(FromTime).ToString(TimeFormatMail)));
            myMail.Body = myMail.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            myMail.Body = myMail.Body.Replace("<<ToDate>>", HttpUtility.HtmlEncode(ToDate + " " + System.Convert.ToDateTime(ToTime).ToString(TimeFormatMail)));


            myMail.Body = myMail.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            myMail.Body = myMail.Body.Replace("<<Status>>", OndutyStatus);

            myMail.Body = myMail.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            myMail.Body = myMail.Body.Replace("<<Reason>>", HttpUtility.HtmlEncode(strReason));



            // For a Forwarded or Pending entry, the <<LinkData>> token becomes the address from
            // Session["HostServerURL"], with the header id, level, status, approval type and
            // parent level as query values. For any other status the whole anchor is removed,
            // which works only when the template contains exactly the snippet below.
            if (OndutyStatus == "Forwarded" || OndutyStatus == "Pending")
            {
                myMail.Body = myMail.Body.Replace("<<LinkData>>",
                Convert.ToString(Session["HostServerURL"]) + "?ODID=" + Convert.ToString(OnDutyID) + "&LevelId=" + LevelID + "&Status=" + OndutyStatus + "&ApprovalType=Onduty&ParentID=" + Convert.ToString(Session["parentLevelId"]));
            }
            else
            {
                string strString = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval </a></font>";
                myMail.Body = myMail.Body.Replace(strString, string.Empty);
            }

            // Sending is left to objCommon.SendMail; anything it throws is caught below like every
            // other mail failure.
            objCommon.SendMail(myMail);

        }
        catch
        {
            blnCheckEmail = false;
        }
    }
}
