/*
 * Lets an approver change the sanction status of one on-duty application, picked by the ODID query
 * string. On the first request it checks the edition, the year setting and view rights, builds the
 * side menu if the session has none, fills the labels from the stored entry, and enables status
 * radio buttons by the viewer's place in the applicant's reporting chain. On every request it
 * rebuilds the conversation table. Save reads the chosen status from a hidden field, checks it,
 * reloads the entry and mail addresses into page fields, then calls UpdatedManualTimeEntryStatus,
 * which writes the status, sends mail through SendMail and registers a redirect script. It then
 * sends SMS notices when that licence is present.
 */
#region NameSpaces
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using System.Data.SqlClient;
    using Microsoft.SqlServer.Server;
    using System.Net.Mail;
    using System.Text;
    using System.Drawing;
#endregion

public partial class Transactions_TA_UI_Transactions_OnDutySanctionModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
     #region Variables

    /// <summary>
    /// Data-access object used for every read and write of the on-duty entry and its conversation
    /// rows.
    /// </summary>
    private ManualEntryEventData objManualTimeEntry = new ManualEntryEventData();
    private PermissionEventData objPermissionEventData = new PermissionEventData();
    private SMSNotification objsms = new SMSNotification();
    /// <summary>
    /// Holds the result of the most recent SendSMSNotifications call in btn_Save_Click.
    /// </summary>
    private bool blnCheckSMS = true;
    private CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    /// <summary>
    /// Filled from the entry record in SanctionViewDetails and btn_Save_Click; SendMail reloads it
    /// from ViewState because page fields start empty on every postback.
    /// </summary>
    private DataTable dtSanctionView = new DataTable();
    private cls_Common objCommon = new cls_Common();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    private DataSet dsYear = new DataSet();
    private DataSet dsOnDutyConversation = new DataSet();
    private DataSet dsLeavePrivateNotes = new DataSet();
    /// <summary>
    /// Set on every request from the session ITimeFormat: a 24-hour or a 12-hour AM/PM .NET
    /// pattern.
    /// </summary>
    private string NewTimeFormat = string.Empty;
    /// <summary>
    /// Filled from GetEmployeeDetails in btn_Save_Click and passed to SendMail, where it becomes
    /// the LevelId in the approval link.
    /// </summary>
    private int LevelID = 0;
    /// <summary>
    /// Assigned inside SendMail from the session time format; the SMS text built later in
    /// btn_Save_Click reuses whatever value SendMail left here.
    /// </summary>
    private string TimeFormatMail = string.Empty;
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// On-duty entry id parsed from the ODID query string on every request; all reads and writes of
    /// the entry use it.
    /// </summary>
    private long gintManualTimeEntryId;
    private long gintUserId;
    private DataSet dsManualTimeEntry;
    private string LeaveApplicationIDs;
    private int LeaveApplication_Id;
    private int Employee_Id;
    private int LeaveTypeId;
    private int intCount;
    private int EmployeeCategory;
    private int EmployeeType;
    private string strEmpFirstName;
    private string strEmpLastName;
    private string strEmployeeCodeId;
    private string strEmployeeName;
    private string strlevelName;
    /// <summary>
    /// The three address fields are filled from GetEmployeeDetails in btn_Save_Click during the
    /// same postback, before SendMail reads them.
    /// </summary>
    private string strEmployeeEmailId;
    private string strEmailIdSanctioningAuthority;
    private string strEmailIdReportingTo;
    private bool Isprocessedrecord;
    private bool CheckGrid = false;
    private bool statusProcess = false;
    private string strInDate;
    private string strOutDate;
    private string strEntryDate;
    private string strHtml = string.Empty;
    private string strHtmlPrivateNotes = string.Empty;
    private string strHtmlLeaveDetails = string.Empty;
    private string strCrossdate = string.Empty;
    private string strMonthValue = string.Empty;
    private int intFirstLevelAuthorityId;
    private int intSecondLevelAuthorityId;
    private int intInsertCount;
    private string Status;
    private string Remarks;
    private bool checkEmail = true;
    private string strEmailIdSanctionAuthority;
    private string EmployeeName;
    private string EmployeeEamilId;
    private string Employee_Code_Id;
    /// <summary>
    /// Stays true unless SendMail hits an exception; UpdatedManualTimeEntryStatus reads it to
    /// choose between the saved alert and the saved-but-mail-not-sent alert.
    /// </summary>
    private bool blnCheckEmail = true;
    private string strOnDutyApplicationDate;
    private string reportingToEmployee;
    private string sanctioningEmployee;
    private string levelName;
    private bool blnPrivateNotes = false;
    private string strYearSettingsFromdate;
    private string strYearSettingsTodate;
    /// <summary>
    /// Declared with a zero start value for each request.
    /// </summary>
    private int intApproval=0, intAuthorityLevel=0, intLoginEmpId=0, intAuditEmpId=0;
    private string gstrDateFormat = string.Empty;
    private string Fromdatettime;
    private string Todatettime;

    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Static, so one value is shared by every request in the application rather than kept per
    /// user.
    /// </summary>
    static string prevPage = String.Empty;
    /// <summary>
    /// Instance field, so it resets to 0 on every request; only the first-load branch of Page_Load
    /// sets it from the licence check.
    /// </summary>
    int payrollConfig = 0;
    #endregion

    #region PAGE LOAD
    /// <summary>
    /// Runs setup needed on every request, and on first load only does rights checks, menu building
    /// and the loading of the entry and its status controls; ControlCreation runs last on every
    /// request.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page runs first, before any session values are read here.
        base.Page_Load(sender, e);

        // Edition "1" sessions are sent to the landing page; Response.Redirect(url) ends the
        // response, so nothing below runs for them.
        if (Convert.ToString(Session["Edition"]) == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        string Theme;
        Theme = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session language; every rm.GetString call on the
        // page depends on this line running first.
        rm = new System.Resources.ResourceManager(Theme, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Needs rm and ci from the lines above, so it can't be moved ahead of them.
        LoadStrings(ci);

        cls_Common objYearCommon = new cls_Common();
        dsYear = objYearCommon.GetYearsetting();
        // With no year-setting row, a startup script shows an alert and replaces the location with
        // the organization year-setting page; the rest of Page_Load still runs on the server.
        if (dsYear.Tables[0].Rows.Count <= 0)
        {

            string strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strScript += "</script>";

            Page.RegisterStartupScript("AlertLeavePolicyYear", strScript);
        }
        else
        {
            strYearSettingsFromdate = dsYear.Tables[0].Rows[0]["FromDate"].ToString();
            strYearSettingsTodate = dsYear.Tables[0].Rows[0]["ToDate"].ToString();
            dsYear.Dispose();

        }

        gintManualTimeEntryId = Convert.ToInt64(Request.QueryString["ODID"]);
        // int.Parse throws when EmpAutoID is missing from the session, so the page requires a
        // logged-in session.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());

        btn_Modify.Focus();

        Session["SanctionSelected"] = "3";

        // The session format "%H:%M" maps to "HH:mm:ss"; any other value, including an empty one,
        // gives "hh:mm:ss tt".
        if (Session["ITimeFormat"].ToString() == "%H:%M")
        {
            NewTimeFormat = "HH:mm:ss";
        }
        else
        {
            NewTimeFormat = "hh:mm:ss tt";
        }

        if (!Page.IsPostBack)
        {
            // Page 185 in the licence decides which approval page id (248 or 174) is used for
            // rights and the menu; it has to be set before UserRights reads payrollConfig.
            payrollConfig = objCommon.CheckPageExistsInLicense(185);

            // parentLevelId is only set once per session from the LevelId query value; SendMail
            // later puts it into the approval link as ParentID.
            if (Session["parentLevelId"] == null)
            {
                if (Request.QueryString["LevelId"] != null)
                    Session["parentLevelId"] = Request.QueryString["LevelId"];
            }

            if (Session["SanctionUrl"] != null)
                Session["SanctionUrl"] = null;

            // UserRights may redirect, which ends the request before the entry is loaded.
            UserRights();
            // The menu, year label and cache entry are only rebuilt when the session has no stored
            // menu, so this work happens once per session.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            
            if (payrollConfig == 0)
                objCommon.menu("Approvals", "248");
            else
                objCommon.menu("Approvals", "174");

            // Both calls read the entry by id: the first fills the labels and the session copy,
            // the second sets the status controls and the ViewState copy.
            GetManualEntryDetails();
            SanctionViewDetails();
        }

        // Dynamic controls are not kept between requests, so the conversation table is rebuilt on
        // postbacks as well as on the first load.
        ControlCreation();
    }
    #endregion

    #region Get User Details

    /// <summary>
    /// Reads the entry by gintManualTimeEntryId, copies the columns of its first row into the
    /// display labels, and keeps Table 0 in session for UpdatedManualTimeEntryStatus.
    /// </summary>
    private void GetManualEntryDetails()
    {

        dsManualTimeEntry = new DataSet();
        DataTable dtManualtimeEntry = new DataTable();

        dsManualTimeEntry = objManualTimeEntry.SelectODEntryById(gintManualTimeEntryId);

        dtManualtimeEntry = dsManualTimeEntry.Tables[0];

        // UpdatedManualTimeEntryStatus reads this session copy on the save postback, so this
        // method must have run on the first load.
        Session["DataManualEntrySanction"] = dtManualtimeEntry;

        if (dtManualtimeEntry.Rows.Count > 0)
        {
            // Each column is checked for DBNull and an empty string, so a label keeps its markup
            // default when the column has no value.
            if (dtManualtimeEntry.Rows[0]["Employee_Code_Id"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Employee_Code_Id"].ToString() != string.Empty)
                {
                    lbl_EmpId.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Employee_Code_Id"]);
                    Employee_Code_Id = Convert.ToString(dtManualtimeEntry.Rows[0]["Employee_Code_Id"]);
                }

            }
            if (dtManualtimeEntry.Rows[0]["Employee_Name"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Employee_Name"].ToString() != string.Empty)
                    lbl_EmpName.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Employee_Name"]);

            }
            if (dtManualtimeEntry.Rows[0]["Onduty_EntryDate"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_EntryDate"].ToString() != string.Empty)
                    lbl_EntryDate.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_EntryDate"]);

            }
            if (dtManualtimeEntry.Rows[0]["Onduty_FromDate"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_FromDate"].ToString() != string.Empty)
                    lbl_InDate.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_FromDate"]);

            }
            if (dtManualtimeEntry.Rows[0]["Onduty_FromTime"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_FromTime"].ToString() != string.Empty)
                {
                    lbl_InTime.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_FromTime"]);
                }

            }
            if (dtManualtimeEntry.Rows[0]["Onduty_ToDate"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_ToDate"].ToString() != string.Empty)
                    lbl_OutDate.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_ToDate"]);

            }
            if (dtManualtimeEntry.Rows[0]["Onduty_ToTime"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_ToTime"].ToString() != string.Empty)
                {
                    lbl_OutTime.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_ToTime"]);
                }

            }

            if (dtManualtimeEntry.Rows[0]["Onduty_Reason"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_Reason"].ToString() != string.Empty)
                {
                    // The label shows the HTML-encoded reason while the tooltip gets the stored
                    // text; SendMail copies lbl_Reason.Text, so the mail body receives the encoded
                    // form.
                    lbl_Reason.Text = HttpUtility.HtmlEncode(Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_Reason"]));
                    lbl_Reason.ToolTip = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_Reason"]);
                }
            }
            if (dtManualtimeEntry.Rows[0]["Onduty_Status"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_Status"].ToString() != string.Empty)
                    lbl_Status.Text = Convert.ToString(dtManualtimeEntry.Rows[0]["Onduty_Status"]);

            }

            // The entry type caption is fixed text, not a resource string.
            lbl_EntryType.Text = "On Duty";

              if (dtManualtimeEntry.Rows[0]["Onduty_Type"] != System.DBNull.Value)
            {
                if (dtManualtimeEntry.Rows[0]["Onduty_Type"].ToString() != string.Empty)
                {
                    // Type 1 shows the single-day panel; any other value shows the multi-day
                    // panel. btn_Save_Click later chooses its dates by the text "Single Day" or
                    // "Multiple Days" set here.
                    int intShiftOverwritten = Convert.ToInt32(dtManualtimeEntry.Rows[0]["Onduty_Type"]);
                    if (intShiftOverwritten == 1)
                    {
                        divSingle.Visible = true;
                        divMulti.Visible = false;
                        lblOnDutyTypeName.Text = "Single Day";
                    }
                    else
                    {
                        divSingle.Visible = false;
                        divMulti.Visible = true;
                        lblOnDutyTypeName.Text = "Multiple Days";

                        // These two columns are not checked for DBNull; a DBNull value converts to
                        // an empty string through ToString.
                        lblFromDate.Text = dtManualtimeEntry.Rows[0]["Onduty_FromDate"].ToString();
                        lblToDate.Text = dtManualtimeEntry.Rows[0]["Onduty_ToDate"].ToString();

                       

                        if (dtManualtimeEntry.Rows[0]["From_Session"] != System.DBNull.Value)
                        {
                            if (dtManualtimeEntry.Rows[0]["From_Session"].ToString() != string.Empty)
                                lblFromSession.Text = dtManualtimeEntry.Rows[0]["From_Session"].ToString();

                        }
                        if (dtManualtimeEntry.Rows[0]["To_Session"] != System.DBNull.Value)
                        {
                            if (dtManualtimeEntry.Rows[0]["To_Session"].ToString() != string.Empty)
                                lblTosession.Text = dtManualtimeEntry.Rows[0]["To_Session"].ToString();

                        }
                    }
                }
            }


        }

        // The dataset must hold a second table; the first comment row there, if any, pre-fills the
        // remarks box.
        if (dsManualTimeEntry.Tables[1].Rows.Count > 0)
        {
            txtRemarks.Text = Convert.ToString(dsManualTimeEntry.Tables[1].Rows[0]["Comments"]);
        }
    }
    #endregion

    #region LoadStrings - for Login Culture
    /// <summary>
    /// Sets the captions of labels, buttons and radio buttons from the resource set for the given
    /// culture; rm must already exist. Save and Back get two non-breaking spaces before their text.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("OnDutyApproval_Header", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_InDate1.Text = rm.GetString("ManualTimeEntry_InDate", ci);
        lbl_InTime1.Text = rm.GetString("ManualTimeEntry_InTime", ci);
        lbl_InPunchType1.Text = rm.GetString("ManualTimeEntry_InPunchType", ci);
        lbl_ManualTimeEntryDate.Text = rm.GetString("ODEntry_ODEntryDate", ci);
        lbl_OutDate1.Text = rm.GetString("ManualTimeEntry_OutDate", ci);
        lbl_OutTime1.Text = rm.GetString("ManualTimeEntry_OutTime", ci);
        lbl_OutPunchType1.Text = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        lbl_Reason1.Text = rm.GetString("email_Reason", ci);
        lbl_Status1.Text = rm.GetString("email_Status", ci);
        lblEntryType.Text = rm.GetString("ManualTimeEntryType", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lbl_Shiftname1.Text = rm.GetString("ShiftTiming_ShiftShortName", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lbl_OnDutyType.Text = rm.GetString("lbl_SingleDay", ci);
        lblFromDate1.Text = rm.GetString("OnDuty_InDate", ci);
        lblToDate1.Text = rm.GetString("OnDuty_OutDate", ci);
        lblFromSession1.Text = rm.GetString("lbl_FromSession", ci);
        lblTosession1.Text = rm.GetString("lbl_ToSession", ci);

        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);
        rbApproved.Text = rm.GetString("btn_Approved", ci);
        rbForwarded.Text = rm.GetString("btn_Forwarded", ci);
        rbPending.Text = rm.GetString("btn_Pending", ci);
        rbRejected.Text = rm.GetString("btn_Reject", ci);
    }



    #endregion

    /// <summary>
    /// Loads the year setting into session values and keeps a display label of the active year in
    /// the application cache, where LoadYear reads it.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objPageCommon = new cls_Common();
        DataSet dsYear = new DataSet();
        string Year = string.Empty;
        string StartMonth = string.Empty;
        string StartYear = string.Empty;
        string EndYear = string.Empty;
        string EndMonth = string.Empty;
        dsYear = objPageCommon.GetYearsetting();

        // Only the first year-setting row is used.
        if (dsYear.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(dsYear.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsYear.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsYear.Tables[0].Rows[0]["YearSettingToDate"]);

            StartYear = dsYear.Tables[0].Rows[0]["StartYear"].ToString();
            StartMonth = dsYear.Tables[0].Rows[0]["StartMonth"].ToString();
            EndYear = dsYear.Tables[0].Rows[0]["EndYear"].ToString();
            EndMonth = dsYear.Tables[0].Rows[0]["EndMonth"].ToString();
            Session["SearchFromDate"] = Convert.ToDateTime(dsYear.Tables[0].Rows[0]["FromDate"]);
            // Builds the label from month names and years, for example StartMonth April and
            // StartYear Y with EndMonth March and EndYear Y+1 gives "April Y - March Y+1".
            Year = StartMonth + " " + StartYear + " - " + EndMonth + " " + EndYear;

            string strActiveYear;
            // The application cache is shared by all sessions, so one entry holds the active year
            // for every user.
            strActiveYear = Convert.ToString(base.Cache["ActiveYearSetting"]);
            if ((strActiveYear == null) || (strActiveYear == string.Empty))
            {
                //To manage user defined value
                TimeSpan objTimeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                // Absolute expiry is DateTime.MaxValue and the sliding expiry equals the session
                // timeout in minutes, so the entry lives while it keeps being read within that
                // span; NotRemovable keeps it from being dropped under memory pressure.
                System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", Year, null, DateTime.MaxValue, objTimeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The cached label is replaced only when the year-setting row now gives a
                // different text.
                if (Year != strActiveYear)
                {
                    TimeSpan objTimeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", Year, null, DateTime.MaxValue, objTimeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }

        }
        else
        {
            // With no year setting the cache holds an empty label, so LoadYear clears the year
            // text.
            TimeSpan objTimeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
            System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
            System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, DateTime.MaxValue, objTimeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            // In this branch SearchFromDate becomes today's date as a string in the session date
            // format, while the other branch stores a DateTime.
            Session["SearchFromDate"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
    }

    /// <summary>
    /// Copies the cached year label into two labels found on the master page and shortens full
    /// month names to three letters, e.g. "January Y - December Y" becomes "Jan Y - Dec Y".
    /// </summary>
    private void LoadYear()
    {
        System.Web.UI.WebControls.Label lblyear = (System.Web.UI.WebControls.Label)Master.FindControl("lblYear");
        System.Web.UI.WebControls.Label ltrlyear = (System.Web.UI.WebControls.Label)Master.FindControl("lblYearData");
        string strActiveYear;
        strActiveYear = Convert.ToString(base.Cache["ActiveYearSetting"]);

        if ((strActiveYear != null) && (strActiveYear != ""))
        {
            lblyear.Text = rm.GetString("Year", ci);
            ltrlyear.Text = strActiveYear;

            if (ltrlyear.Text.Contains("January" + "")) ltrlyear.Text = ltrlyear.Text.Replace("January", "Jan");
            if (ltrlyear.Text.Contains("February" + "")) ltrlyear.Text = ltrlyear.Text.Replace("February", "Feb");
            if (ltrlyear.Text.Contains("March" + "")) ltrlyear.Text = ltrlyear.Text.Replace("March", "Mar");
            if (ltrlyear.Text.Contains("April" + "")) ltrlyear.Text = ltrlyear.Text.Replace("April", "Apr");
            // May already has three letters, so this replacement leaves the text as it is.
            if (ltrlyear.Text.Contains("May" + "")) ltrlyear.Text = ltrlyear.Text.Replace("May", "May");
            if (ltrlyear.Text.Contains("June" + "")) ltrlyear.Text = ltrlyear.Text.Replace("June", "Jun");
            if (ltrlyear.Text.Contains("July" + "")) ltrlyear.Text = ltrlyear.Text.Replace("July", "Jul");
            if (ltrlyear.Text.Contains("August" + "")) ltrlyear.Text = ltrlyear.Text.Replace("August", "Aug");
            if (ltrlyear.Text.Contains("September" + "")) ltrlyear.Text = ltrlyear.Text.Replace("September", "Sep");
            if (ltrlyear.Text.Contains("October" + "")) ltrlyear.Text = ltrlyear.Text.Replace("October", "Oct");
            if (ltrlyear.Text.Contains("November" + "")) ltrlyear.Text = ltrlyear.Text.Replace("November", "Nov");
            if (ltrlyear.Text.Contains("December" + "")) ltrlyear.Text = ltrlyear.Text.Replace("December", "Dec");

        }
        else ltrlyear.Text = string.Empty;
    }

    /// <summary>
    /// Builds the side-menu HTML for the user group in session and stores it in the session; the
    /// shape of the markup depends on whether the active resource set is Resources.Resource_AR.
    /// </summary>
    private void loadMenu()
    {
         string Theme;
        System.Globalization.CultureInfo ci;

        Theme = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(Theme, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        string edition = string.Empty;

        // The Demo session value narrows the menu to the Standard or Express edition; any other
        // value passes an empty edition to getUserMenu.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
                edition = "Standard";
            else if (Session["Demo"].ToString() == "Express")
                edition = "Express";
        }
        cls_Common objCommon = new cls_Common();

        DataSet dsQns = new DataSet();
        DataSet ds_SubMenu = new DataSet();
        DataSet ds_SubSubMenu = new DataSet();
        DataSet dsChild = new DataSet();
        int cnt = 1;
        string strmenu = string.Empty;
        if (Theme == "Resources.Resource_AR")
        {
            strmenu += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";
        
            strmenu = "<ul class='treeview-menu'>";

            // A user group id of 0 gets no menu items, only the outer markup.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                // Parent id 0 returns the top-level pages; each top-level pageid is then passed
                // back in to get its sub-pages.
                dsQns = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), edition);
                for (int i = 0; i < dsQns.Tables[0].Rows.Count; i++)
                {
                    string strText = dsQns.Tables[0].Rows[i]["displayName"].ToString();
                    // Menu captions and titles are resource lookups keyed by the displayName
                    // column.
                    strmenu += "<li class='hasmore'><a href='" + dsQns.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(strText, ci) + " '><span>" + rm.GetString(strText, ci) + "</span> </a>";

                    ds_SubMenu = objCommon.getUserMenu(Convert.ToInt32(dsQns.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), edition);
                    strmenu += "<ul class='treeview-menu'>";

                    for (int j1 = 0; j1 < ds_SubMenu.Tables[0].Rows.Count; j1++)
                    {
                        string menutext = ds_SubMenu.Tables[0].Rows[j1]["displayName"].ToString();

                        // A sub-item with a path becomes a link; one without a path becomes a
                        // caption with an arrow span.
                        if (ds_SubMenu.Tables[0].Rows[j1]["path"].ToString() != "")
                        {
                            strmenu += "<li class='hasmore'><a href='" + ds_SubMenu.Tables[0].Rows[j1]["path"] + "' title='" + rm.GetString(menutext, ci) + " '>" + rm.GetString(menutext, ci) + " </a>";
                        }
                        else
                        {
                            strmenu += "<li class='hasmore'><a title='" + rm.GetString(menutext, ci) + " '><span class='nav-arrow'>" + rm.GetString(menutext, ci) + " </span></a>";
                        }

                        // For each sub-item, report-menu rows whose ParentIdForSubMenu equals the
                        // sub-item's pageId add a dropdown list whose entries come from
                        // getReportMenu called with that parent id.
                        ds_SubSubMenu = objCommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int j2 = 0; j2 < ds_SubSubMenu.Tables[0].Rows.Count; j2++)
                        {
                            if (ds_SubMenu.Tables[0].Rows[j1]["pageId"].ToString() == ds_SubSubMenu.Tables[0].Rows[j2]["ParentIdForSubMenu"].ToString())
                            {
                                strmenu += "<ul class='dropdown'>";
                                DataSet ds_SubsubMenu = objCommon.getReportMenu(ds_SubSubMenu.Tables[0].Rows[j2]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));

                                for (int k2 = 0; k2 < ds_SubsubMenu.Tables[0].Rows.Count; k2++)
                                {
                                    string menutext1 = ds_SubsubMenu.Tables[0].Rows[k2]["displayName"].ToString();
                                    strmenu += "<li class='hasmore'><a href='" + ds_SubsubMenu.Tables[0].Rows[k2]["path"] + "' title='" + rm.GetString(menutext1, ci) + " '>" + rm.GetString(menutext1, ci) + "</a></li>";
                                }
                                strmenu += "</ul>";
                            }
                        }

                        strmenu += "</li>";
                    }
                    strmenu += "</ul>";
                    strmenu += "</li>";

                    ds_SubMenu.Dispose();
                    cnt = cnt + 1;
                }
            }
            strmenu += "</ul>";
            strmenu += "</div>";
        }
        else
        {
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                dsQns = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), edition);
                for (int i = 0; i < dsQns.Tables[0].Rows.Count; i++)
                {
                    string menuName;
                    // Resource keys are built from displayName, e.g. a displayName of "Approvals"
                    // looks up "Approvals", "Approvals_Title" and "Approvals_Icon", the last being
                    // the image file name under dist/img/.
                    menuName = System.Convert.ToString(dsQns.Tables[0].Rows[i]["displayName"]);
                    string menuTitle = menuName + "_Title";
                    string menuImage = menuName + "_Icon";
                    ds_SubMenu = objCommon.getUserMenu(Convert.ToInt32(dsQns.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), edition);
                    // A top-level item with sub-pages gets an arrow icon and an opening list; the
                    // closing tag is added after the loop under the same row-count test, so the
                    // tags stay balanced.
                    if (ds_SubMenu.Tables[0].Rows.Count > 0)
                    {

                        strmenu += "<li id='" + System.Convert.ToString(dsQns.Tables[0].Rows[i]["displayName"]) + "'><a class='menu-hed' href='" + dsQns.Tables[0].Rows[i]["path"] + "' id='" + System.Convert.ToString(dsQns.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(menuTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(menuImage, ci) + "'><span>" + rm.GetString(menuName, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                        strmenu += "<ul class='treeview-menu'>";


                    }
                    else
                    {
                        strmenu += "<li id='" + System.Convert.ToString(dsQns.Tables[0].Rows[i]["displayName"]) + "'><a class='menu-hed' href='" + dsQns.Tables[0].Rows[i]["path"] + "' id='" + System.Convert.ToString(dsQns.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(menuTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(menuImage, ci) + "'><span>" + rm.GetString(menuName, ci) + "</span></a>";
                    }

                    for (int j = 0; j < ds_SubMenu.Tables[0].Rows.Count; j++)
                    {

                        string childName = System.Convert.ToString(ds_SubMenu.Tables[0].Rows[j]["displayName"]);
                        string childTitle = childName + "_Title";
                        if (ds_SubMenu.Tables[0].Rows[j]["path"].ToString() != "")
                        {
                            strmenu += "<li id='" + System.Convert.ToString(ds_SubMenu.Tables[0].Rows[j]["displayName"]) + "'><a href='" + ds_SubMenu.Tables[0].Rows[j]["path"] + "' id='" + System.Convert.ToString(ds_SubMenu.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(childTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(childName, ci) + " </a>";
                        }
                        else
                        {
                            strmenu += "<li id='" + System.Convert.ToString(ds_SubMenu.Tables[0].Rows[j]["displayName"]) + "'><a id='" + System.Convert.ToString(ds_SubMenu.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(childTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(childName, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                        }

                        // Each sub-page's pageId is queried once more for a third level of pages,
                        // shown as a nested list under the sub-page.
                        dsChild = objCommon.getUserMenu(Convert.ToInt32(ds_SubMenu.Tables[0].Rows[j]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), edition);
                        if (dsChild.Tables[0].Rows.Count > 0)
                        {
                            strmenu = strmenu + "<ul class='treeview-menu' id='" + ds_SubMenu.Tables[0].Rows[j]["displayname"].ToString() + "' style='padding:10px'>";
                            for (int k = 0; k < dsChild.Tables[0].Rows.Count; k++)
                            {
                                string chileMenuName = System.Convert.ToString(dsChild.Tables[0].Rows[k]["displayName"]);
                                string childKeyValueName = chileMenuName + "_Title";
                                strmenu += "<li class='active' id='" + System.Convert.ToString(dsChild.Tables[0].Rows[k]["displayName"]) + "' style='padding-left:8px'><a href='" + dsChild.Tables[0].Rows[k]["path"] + "' id='" + System.Convert.ToString(dsChild.Tables[0].Rows[k]["pageid"]) + "' title='" + rm.GetString(childKeyValueName, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(chileMenuName, ci) + "</a></li>";
                            }
                            // A separator line is added only when the third level has exactly two
                            // entries.
                            if (dsChild.Tables[0].Rows.Count == 2)
                                strmenu += "<li class='line-spec'></li>";
                            strmenu += "</ul>";
                        }

                            strmenu += "</li>";
                        
                    }
                    if (ds_SubMenu.Tables[0].Rows.Count > 0)
                        strmenu += "</ul>";
                    strmenu += "</li>";

                    ds_SubMenu.Dispose();
                    cnt = cnt + 1;
                }
            }
        }
        dsQns.Clear();
        dsQns.Dispose();
        // Page_Load skips menu building while TopMenuPrevious is non-empty, so this string is
        // reused for the rest of the session.
        Session["TopMenu"] = strmenu;
        Session["TopMenuPrevious"] = strmenu;
    }
    /// <summary>
    /// Checks the view right for the approval page; a user without it is redirected, and a group
    /// with no rights row gets the menu built and is sent to the landing page.
    /// </summary>
    private void UserRights()
    {
        int pageId = 0;
        // payrollConfig must be set before this runs; Page_Load does that just ahead of the call.
        if (payrollConfig == 0)
        {
            pageId = 248;
        }

        else
        {
            pageId = 174;
        }

        ds_Checkuser = objCheckUser.checkRights(pageId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull or any value other than 1 in viewPrv counts as no view right.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1))
            {
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");
            }
        }
        else
        {
            // The menu is built here before the redirect, so the landing page finds it in the
            // session.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            if (payrollConfig == 0)
                objCommon.menu("Approvals", "248");
            else
                objCommon.menu("Approvals", "174");
            Response.Redirect("TransactionLandingPage.aspx");
        }

    }

    #region SanctionViewDetails

    /// <summary>
    /// Works out the login user's sanction level for the applicant and sets which status radio
    /// buttons are enabled and checked, plus Save visibility; it also stores the entry row in
    /// ViewState for SendMail.
    /// </summary>
    private void SanctionViewDetails()
    {
        DataSet ds = new DataSet();
        DataSet dsManualTimeEntry = new DataSet();
        // The logged-in employee's group name; it is read at the end of this method to decide Save
        // visibility and needs at least one row there.
        ds = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        DataTable dtManualtimeEntry = new DataTable();
        int LoginSanctionLevel = 0;
        int empId = 0;
        int ReportingTo = 0;
        int SanctionAthority = 0;
        int LoginUserEmployeeId = 0;

        // The entry is kept in ViewState so SendMail can read levelid and DesignationID on the
        // save postback.
        dsManualTimeEntry = objManualTimeEntry.SelectODEntryById(gintManualTimeEntryId);
        dtSanctionView = dsManualTimeEntry.Tables[0];
        this.ViewState["dtSanctionView"] = dtSanctionView;
        int vSEmployeeId = 0;

        if (dtSanctionView.Rows[0]["Employee_Id"] != System.DBNull.Value)
        {
            vSEmployeeId = int.Parse(dtSanctionView.Rows[0]["Employee_Id"].ToString());
            this.ViewState["vSEmployeeId"] = vSEmployeeId;
        }

        LoginUserEmployeeId = Convert.ToInt32(Session["EmpAutoId"]);

        // An applicant who opens their own entry is sent to the landing page and can't change its
        // status.
        if (vSEmployeeId == LoginUserEmployeeId)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

        DataTable dtAuthority = new DataTable();
      
        dtAuthority = objLeaveApplicationEventData.GetApprovalAuthorityIds(vSEmployeeId);

        if (dtAuthority.Rows.Count > 0)
        {
            if (dtAuthority.Rows[0]["Reporting_To"] != System.DBNull.Value)
                if (dtAuthority.Rows[0]["Reporting_To"].ToString() != string.Empty)
                {
                    ReportingTo = int.Parse(dtAuthority.Rows[0]["Reporting_To"].ToString());
                    reportingToEmployee = dtAuthority.Rows[0]["ReportingToEmployee"].ToString();
                    this.ViewState["reportingToEmployee"] = dtAuthority.Rows[0]["ReportingToEmployee"].ToString();
                }
            if (dtAuthority.Rows[0]["Leave_Sanc_Authority"] != System.DBNull.Value)
                if (dtAuthority.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                {
                    SanctionAthority = int.Parse(dtAuthority.Rows[0]["Leave_Sanc_Authority"].ToString());
                    sanctioningEmployee = dtAuthority.Rows[0]["SanctioningEmployee"].ToString();
                    this.ViewState["sanctioningEmployee"] = dtAuthority.Rows[0]["SanctioningEmployee"].ToString();
                }
        }

        // Level 1 means the login user is the reporting-to in a two-person chain, level 2 the
        // sanctioning authority, and 3 anyone else when both ids match. E.g. ReportingTo 10 and
        // SanctionAthority 20: login 10 gives 1, login 20 gives 2, login 30 stays 0. Both 15:
        // login 15 gives 2, login 30 gives 3.
        if (ReportingTo != SanctionAthority)
        {
            if (LoginUserEmployeeId == ReportingTo)
                LoginSanctionLevel = 1;
            else if (LoginUserEmployeeId == SanctionAthority)
                LoginSanctionLevel = 2;
        }
        else
        {
            // With no authority row both ids stay 0 and are equal, so a login user with a non-zero
            // id ends up at level 3.
            if (ReportingTo == SanctionAthority)
            {
                if (LoginUserEmployeeId == SanctionAthority)
                    LoginSanctionLevel = 2;
                else
                    LoginSanctionLevel = 3;
            }
            else
            {
                LoginSanctionLevel = 3;
            }
        }

        // vsCommentsBy keeps the computed level in ViewState across postbacks.
        this.ViewState["vsCommentsBy"] = LoginSanctionLevel;

        if (LoginSanctionLevel == 1)
        {

            if (empId == 1)
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;

            }
            else
            {
                rbApproved.Enabled = false;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
            }


        }
        else if (LoginSanctionLevel == 2)
        {
            if (empId == 1)
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = false;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
            }
            else
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = false;
                rbPending.Enabled = false;
                rbRejected.Enabled = true;
            }

        }
        else if (LoginSanctionLevel == 3)
        {
            rbApproved.Enabled = true;
            rbForwarded.Enabled = false;
            rbPending.Enabled = true;
            rbRejected.Enabled = true;
        }

        // SuperAdmin and users with special rights can also edit the remarks.
        if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
        {

            rbApproved.Enabled = true;
            rbForwarded.Enabled = true;
            rbPending.Enabled = true;
            rbRejected.Enabled = true;
            txtRemarks.ReadOnly = false;

        }

        // All four main status buttons are enabled again here, so the final enabled state comes
        // from the stored status and level checks below.
        rbApproved.Enabled = true;
        rbForwarded.Enabled = true;
        rbPending.Enabled = true;
        rbRejected.Enabled = true;

        Boolean onduty = false;
        Boolean reject = false;

        // Kept in ViewState so btn_Save_Click can refuse a save that leaves the status unchanged.
        ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Onduty_Status"].ToString();

        // The radio button matching the stored status is checked; for every status but Pending the
        // remarks box is made editable.
        if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Pending")
        {

            rbPending.Checked = true;
        }
        else if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Forwarded")
        {
            onduty = true;
            rbForwarded.Checked = true;
            txtRemarks.ReadOnly = false;
        }
        else if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Rejected")
        {
            rbRejected.Checked = true;
            txtRemarks.ReadOnly = false;
        }
        else if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Approved")
        {
            rbApproved.Checked = true;
            txtRemarks.ReadOnly = false;

        }
        else if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Resend")
        {
            rbResend.Checked = true;
            txtRemarks.ReadOnly = false;
        }
        else if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Reply")
        {
            rbReply.Checked = true;
            txtRemarks.ReadOnly = false;
        }

        // The button of the current status is disabled so it can't be chosen again, except
        // Rejected, which stays enabled. These Enabled values are kept in view state and are what
        // IsStatusAllowed checks on the save postback.
        if (rbApproved.Checked == true)
            rbApproved.Enabled = false;
        if (rbForwarded.Checked == true)
            rbForwarded.Enabled = false;
        if (rbPending.Checked == true)
            rbPending.Enabled = false;
        if (rbRejected.Checked == true)
            rbRejected.Enabled = true;
        if (rbReply.Checked == true)
            rbReply.Enabled = false;
        if (rbResend.Checked == true)
            rbResend.Enabled = false;
        if (LoginSanctionLevel == 2)
            rbForwarded.Enabled = false;
        if (reject == true)
            rbRejected.Enabled = true;
        // A level 1 user can't approve, and can't forward an entry that is already Forwarded.
        if (LoginSanctionLevel == 1)
        {
            rbApproved.Enabled = false;
            rbRejected.Enabled = true;

            if (onduty == true)
                rbForwarded.Enabled = false;
        }
        // For a level 2 user on a pending entry, hidden fields carry the status and level 2 to the
        // client page.
        if (LoginSanctionLevel == 2)
        {
            if (dtSanctionView.Rows[0]["Onduty_Status"].ToString() == "Pending")
            {
                hdnStatusofApplication.Value = "Pending";
                hdnAutorityLevel.Value = "2";
            }
        }

        // For non-SuperAdmin users, ReportsBasedOn "False" shows Save; otherwise Save is hidden
        // when the login user is neither the reporting-to nor the sanctioning authority and their
        // group is not SuperAdmin.
        if ((Convert.ToString(Session["UserGroupName"]) != "SuperAdmin"))
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                btn_Save.Visible = true;
            else if ((LoginUserEmployeeId != ReportingTo) && (LoginUserEmployeeId != SanctionAthority) && (ds.Tables[0].Rows[0]["GroupName"].ToString() != "SuperAdmin"))
                btn_Save.Visible = false;
        }


    }

    #endregion

    #region UpdatedManualTimeEntryStatus

    /// <summary>
    /// Writes the new status and remarks for the entry, adds a conversation row, sends mail and
    /// registers an alert-and-redirect script; an already approved entry can only be changed by
    /// SuperAdmin.
    /// </summary>
    protected void UpdatedManualTimeEntryStatus(string Status)
    {
        intInsertCount = 0;

        Isprocessedrecord = false;

        DataTable dtUpdatedManualTimeEntryStatus = new DataTable();
        // The session copy stored by GetManualEntryDetails on the first load; it only decides
        // whether there is a row to update.
        dtUpdatedManualTimeEntryStatus = (DataTable)Session["DataManualEntrySanction"];


        // Single quotes are doubled, e.g. "it's" becomes "it''s", and this text is what the update
        // and conversation calls receive.
        string Reason = txtRemarks.Text.Trim().Replace("'", "''");

        intCount = dtUpdatedManualTimeEntryStatus.Rows.Count;

        Int32 CheckPageExistsInLicense = 0;
        // Licence page 185 decides which list page the script returns to.
        CheckPageExistsInLicense = objCommon.CheckPageExistsInLicense(185);

        if (dtUpdatedManualTimeEntryStatus.Rows.Count > 0)
        {
            DataTable dtActDeactSelected = new DataTable();
            // Copies the rows through the default view into a new table before counting them.
            dtActDeactSelected = dtUpdatedManualTimeEntryStatus.DefaultView.ToTable();
            if (dtActDeactSelected.Rows.Count > 0)
            {
                CheckGrid = true;

                // lbl_Status keeps the status text from the first load through view state, so an
                // entry that was Approved then takes the else branch.
                if (lbl_Status.Text != "Approved")
                {
                    // The order is update, conversation row, mail, then script; a mail failure
                    // only switches the alert text because SendMail catches its own exceptions.
                    objManualTimeEntry.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));

                    statusProcess = true;
                    //conversation 
                    objManualTimeEntry.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));


                    intInsertCount = 1;


                    // Addresses, dates and names come from fields btn_Save_Click filled earlier in
                    // the same postback; the remarks are quote-doubled again from the text box.
                    SendMail(Convert.ToInt32(gintManualTimeEntryId), LevelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strInDate, lbl_InTime.Text, strOutDate, lbl_OutTime.Text, strEntryDate, strEmployeeName, strEmployeeCodeId, txtRemarks.Text.Trim().Replace("'", "''"), strlevelName, Status, strlevelName);
                    // Without licence page 185 the script returns to the general sanctions list
                    // filtered by Type=Onduty; with it, to the on-duty sanction page.
                    // location.replace keeps this page out of the browser history.
                    if (CheckPageExistsInLicense == 0)
                    {
                        string strScript = "<script language=\"javascript\">";
                        if (blnCheckEmail == true)
                            strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";
                        else
                            strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanctionButemailnotsend", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("alert", strScript);

                    }
                    else
                    {
                        string strScript = "<script language=\"javascript\">";
                        if (blnCheckEmail == true)
                            strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                        else
                            strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanctionButemailnotsend", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("alert", strScript);
                    }

                }
                else
                {
                    // Only SuperAdmin can change an entry that was already Approved; the steps
                    // match the branch above.
                    if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
                    {
                        objManualTimeEntry.UpdateOndutyEntrySanction_Approvel(Convert.ToInt32(gintManualTimeEntryId), Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));

                        statusProcess = true;
                        //conversation 
                        objManualTimeEntry.UpdateOnDutyApplicationConversation(gintManualTimeEntryId, Status, Reason, Convert.ToInt32(Session["EmpAutoId"]));
                        

                        intInsertCount = 1;


                        SendMail(Convert.ToInt32(gintManualTimeEntryId), LevelID, strEmployeeEmailId, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strInDate, lbl_InTime.Text, strOutDate, lbl_OutTime.Text, strEntryDate, strEmployeeName, strEmployeeCodeId, txtRemarks.Text.Trim().Replace("'", "''"), strlevelName, Status, strlevelName);
                        if (CheckPageExistsInLicense == 0)
                        {
                            string strScript = "<script language=\"javascript\">";
                            if (blnCheckEmail == true)
                                strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";
                            else
                                strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanctionButemailnotsend", ci) + "');location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Onduty');";
                            strScript += "</script>";
                            this.Page.RegisterStartupScript("alert", strScript);

                        }
                        else
                        {
                            string strScript = "<script language=\"javascript\">";
                            if (blnCheckEmail == true)
                                strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanction", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                            else
                                strScript = strScript + "alert('" + rm.GetString("Alert_OndutyApplicationsavedSanctionButemailnotsend", ci) + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                            strScript += "</script>";
                            this.Page.RegisterStartupScript("alert", strScript);
                        }

                    }
                    else
                    {
                        // For other users nothing is written and no mail is sent; only an alert is
                        // shown and the page stays.
                        string strScript = "<script language=\"javascript\">";
                        strScript = strScript + "alert('" + rm.GetString("Alert_ApprovedOnDutyEntryCannotbeModified", ci) + "');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("alert", strScript);

                    }
                }

            }
        }
    }

    #endregion

    #region Split

    /// <summary>
    /// Splits a semicolon-separated list, e.g. "a;b;" gives "a", "b" and an empty last entry.
    /// </summary>
    private string[] SplitCCTo(string CCTo)
    {
        string strValue = CCTo;
        string[] arrTemp;

        arrTemp = strValue.Split(';');

        return arrTemp;
    }

    /// <summary>
    /// Maps status text to the Enabled state of its radio button, so a status whose button is
    /// disabled is refused; unknown text returns false.
    /// </summary>
    private bool IsStatusAllowed(string status)
    {
        switch (status)
        {
            case "Approved": return rbApproved.Enabled;
            case "Forwarded": return rbForwarded.Enabled;
            case "Pending": return rbPending.Enabled;
            case "Rejected": return rbRejected.Enabled;
            case "Reply": return rbReply.Enabled;
            case "Resend": return rbResend.Enabled;
            default: return false;
        }
    }

    #endregion

    /// <summary>
    /// Rebuilds the conversation table for the entry on every request and keeps a parallel
    /// DataTable of the same rows, which buildPage turns into an HTML string stored in strHtml.
    /// </summary>
    private void ControlCreation()
    {

        //Code to create grid for Leave Replied/Resend



        DataTable dtReplyResend = new DataTable();
        dtReplyResend.TableName = "dtReplyResend";

        DataColumn dcDate = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Comments By");
        DataColumn dcComments = new DataColumn("Comments");

        dtReplyResend.Columns.Add(dcDate);

        dtReplyResend.Columns.Add(dcCommentsBy);

        dtReplyResend.Columns.Add(dcComments);

        // Clearing first keeps the table from being added twice to the container.
        divLeaveConversation.Controls.Clear();

        DataRow dr;

        DataSet dsOnDutyConversation = new DataSet();
        dsOnDutyConversation = objManualTimeEntry.GetOndutyConversation(gintManualTimeEntryId);

        // When there are no conversation rows, no table is added to the page.
        if (dsOnDutyConversation != null && dsOnDutyConversation.Tables[0].Rows.Count > 0)
        {
            //For Implementation of Conversation in Leave Levels
            Table tblLeaveConversation = new Table();
            tblLeaveConversation.BorderWidth = 1;
            tblLeaveConversation.CellPadding = 5;
            tblLeaveConversation.CellSpacing = 0;
            tblLeaveConversation.CssClass = "table das-table1";
            tblLeaveConversation.Attributes.Add("border", "1");

            TableHeaderRow trHeaderRow = new TableHeaderRow();
            trHeaderRow.CssClass = "empheader";

            TableHeaderCell trHeaderCell1 = new TableHeaderCell();
            trHeaderCell1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            trHeaderCell1.HorizontalAlign = HorizontalAlign.Left;
            trHeaderRow.Cells.Add(trHeaderCell1);

            TableHeaderCell trHeaderCell2 = new TableHeaderCell();
            trHeaderCell2.Text = rm.GetString("leaveConversationHeading1", ci);
            trHeaderCell2.HorizontalAlign = HorizontalAlign.Left;
            trHeaderRow.Cells.Add(trHeaderCell2);

            TableHeaderCell trHeaderCell3 = new TableHeaderCell();
            trHeaderCell3.Text = rm.GetString("leaveConversationHeading2", ci);
            trHeaderCell3.HorizontalAlign = HorizontalAlign.Left;
            trHeaderRow.Cells.Add(trHeaderCell3);

            tblLeaveConversation.Rows.Add(trHeaderRow);           

            if (dsOnDutyConversation.Tables[0].Rows.Count > 0)
            {
                int i = 0;

                foreach (DataRow dr1 in dsOnDutyConversation.Tables[0].Rows)
                {
                    dr = dtReplyResend.NewRow();

                    TableRow tr1 = new TableRow();
                    TableCell trCell1 = new TableCell();
                    Label lblLeaveConversationRepliedOn = new Label();

                    trCell1.BorderWidth = 1;
                    trCell1.Width = 200;
                    trCell1.BorderColor = Color.White;

                    // Each dynamic label gets an index suffix so the IDs stay unique across rows.
                    lblLeaveConversationRepliedOn.ID = "lblLeaveConversationRepliedOn" + i;
                    // Date and time use the session MDateFormat and MTimeFormat patterns, joined
                    // by a space.
                    lblLeaveConversationRepliedOn.Text = Convert.ToDateTime(dr1["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr1["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());


                    dr["Date"] = Convert.ToDateTime(dr1["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr1["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());

                    trCell1.Controls.Add(lblLeaveConversationRepliedOn);

                    tr1.Cells.Add(trCell1);

                    TableCell trCell2 = new TableCell();
                    Label lblLeaveConversationCommentsBy = new Label();

                    trCell2.Width = 200;

                    lblLeaveConversationCommentsBy.ID = "lblLeaveConversationCommentsBy" + i;
                    // The employee name is looked up for the label and again for the DataTable
                    // row, one lookup each.
                    lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr1["Emp_Id"].ToString()));

                    dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr1["Emp_Id"].ToString()));

                    trCell2.Controls.Add(lblLeaveConversationCommentsBy);

                    tr1.Cells.Add(trCell2);

                    TableCell trCell3 = new TableCell();
                    Label lblLeaveConversationComments = new Label();
                    lblLeaveConversationComments.ID = "lblLeaveConversationComments" + i;
                    // The on-screen label gets the HTML-encoded comment, while the DataTable row
                    // keeps the text as stored.
                    lblLeaveConversationComments.Text = HttpUtility.HtmlEncode(dr1["Comments"].ToString());

                    dr["Comments"] = dr1["Comments"].ToString();

                    trCell3.Controls.Add(lblLeaveConversationComments);

                    tr1.Cells.Add(trCell3);

                    tblLeaveConversation.Rows.Add(tr1);

                    i++;

                    dtReplyResend.Rows.Add(dr);
                }
            }

            divLeaveConversation.Controls.Add(tblLeaveConversation);
        }


        if (dsOnDutyConversation.Tables[0].Rows.Count > 0)
        {
            // The page title passed is the fixed text "Test".
            strHtml = buildPage("Test", dtReplyResend);
        }


    }

    /// <summary>
    /// Returns a complete HTML document with one table: a header cell per column name, then one row
    /// per DataRow with cell values inserted as they are, without encoding.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        // Create a new stringbuilder instance
        StringBuilder myStringBuilder = new StringBuilder();

        myStringBuilder.Append("<html>");
        myStringBuilder.Append("<head>");
        myStringBuilder.Append("<title>");
        myStringBuilder.Append(strPageTitle);
        myStringBuilder.Append("</title>");
        myStringBuilder.Append("<style type='text/css'>");
        myStringBuilder.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        myStringBuilder.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        myStringBuilder.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        myStringBuilder.Append("</style>");
        myStringBuilder.Append("</head>");
        myStringBuilder.Append("<body>");
        myStringBuilder.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        myStringBuilder.Append("  <tr bgcolor='#003466'>");



        // Build our header based on the column headings
        foreach (DataColumn dc in myDT.Columns)
        {
            // Header captions are the DataTable column names, so the ones built in ControlCreation
            // appear as "Date", "Comments By" and "Comments".
            myStringBuilder.Append("<td><span class='Header'>" + dc.ColumnName.ToString() + "</span></td>");
        }
        // Close the header row - start a new row
        myStringBuilder.Append("  </tr>");

        // Create the columns needed per row
        int i = 0;
        int j = 0;
        foreach (DataRow dr in myDT.Rows)
        {
            i = 0;
            if (j % 2 == 0)
            {
                // Append a new row for each new item
                myStringBuilder.Append("  <tr>");
            }
            else
            {
                // Append a new row for each new item
                myStringBuilder.Append("  <tr>");
            }
            // Loop through the columns and add them 
            foreach (DataColumn dc in myDT.Columns)
            {
                // The third column (index 2), the comments in ControlCreation's table, gets 60
                // percent of the width.
                if (i == 2)
                {
                    myStringBuilder.Append("<td width='60%'><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                }
                else
                {
                    myStringBuilder.Append("<td><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                }
                i++;
            }
            // Close the current row
            myStringBuilder.Append("  </tr>");
            j++;
        }

        // Close the table and HTML
        myStringBuilder.Append("</table>");
        myStringBuilder.Append("</body>");
        myStringBuilder.Append("</html>");

        return myStringBuilder.ToString();
    }


    /// <summary>
    /// Restores list filters in session and returns to the list page chosen by licence page 185.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Convert.ToString of a string returns it unchanged, so a missing LevelId stays null and
        // this test skips it.
        if (Convert.ToString(Request.QueryString["LevelId"]) != null)
        {
            // A LevelId already in the session is not overwritten.
            if (Convert.ToString(Session["LevelId"]) == string.Empty)
            {
                Session["LevelId"] = Request.QueryString["LevelId"].ToString();
            }
        }

        // An empty OndutyStatus filter defaults to All so the list page shows every status.
        if (Convert.ToString(Session["OndutyStatus"]) == string.Empty)
        {
            Session["OndutyStatus"] = "All";
        }

        int pageExists = 0;

        pageExists = objCommon.CheckPageExistsInLicense(185);
        if (pageExists == 0)
        {
            Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=Onduty");
        }
        else
        {
            Response.Redirect("../Transactions/TA_UI_Transactions_OnDutySanction.aspx");
        }
    }
    /// <summary>
    /// Checks the remarks length, the chosen status and that it differs from the loaded one, then
    /// gathers entry and employee data into page fields, updates the status, and sends SMS notices
    /// when that licence exists.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // The length check runs after quote doubling, so each apostrophe counts twice: 249
        // characters with two apostrophes become 251 and are refused.
        string Reason = txtRemarks.Text.Trim().Replace("'", "''");

        if (Reason.Length > 250)
        {
            base.Message("Maximum character for Reason is 250");
        }
        else
        {
            // The chosen status arrives in a hidden field filled on the client, not from the radio
            // buttons themselves.
            Status = hfstatus.Value;

            // An empty status or one whose radio button was disabled on load is refused through
            // IsStatusAllowed.
            if (Status == string.Empty || !IsStatusAllowed(Status))
            {
                base.Message(rm.GetString("Alert_SelectAnyOtherOption", ci));
            }
            else
            {



                // StatusOnLoad was saved in ViewState on the first load; saving the same status
                // again is refused.
                if (ViewState["StatusOnLoad"].ToString() == Status)
                {
                    base.Message("Please change the status");
                }
                else
                {


                    DataSet dtOnDutyEntry = new DataSet();
                    string strType = string.Empty;
                    // The entry is read again so the mail and SMS use the stored values, not only
                    // the labels.
                    dtOnDutyEntry = objManualTimeEntry.SelectODEntryById(gintManualTimeEntryId);
                    dtSanctionView = dtOnDutyEntry.Tables[0];

                    ViewState["vwReason"] = dtSanctionView.Rows[0]["Onduty_Reason"].ToString();

                    EmployeeName = dtSanctionView.Rows[0]["Employee_Name"].ToString();
                    Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);

                    // SendMail reads this field as the applicant's address for To or CC.
                    EmployeeEamilId = dtSanctionView.Rows[0]["Emailid"].ToString();

                    Fromdatettime = dtSanctionView.Rows[0]["Onduty_FromDate"].ToString() + " " + dtSanctionView.Rows[0]["Onduty_FromTime"].ToString();
                    Todatettime = dtSanctionView.Rows[0]["Onduty_ToDate"].ToString() + " " + dtSanctionView.Rows[0]["Onduty_ToTime"].ToString();


                    levelName = dtSanctionView.Rows[0]["LevelName"].ToString();


                    // Type 1 and 2 pick resource captions; Convert.ToInt32 throws if the column is
                    // empty.
                    if (Convert.ToInt32(dtSanctionView.Rows[0]["Onduty_Type"].ToString()) == 1)
                    {
                        strType = rm.GetString("rbSingleDayYes", ci);
                    }
                    else if (Convert.ToInt32(dtSanctionView.Rows[0]["Onduty_Type"].ToString()) == 2)
                    {
                        strType = rm.GetString("rbSingleDayNo", ci);
                    }

                    Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();

                    //code to send mail to reporting authorties and finally to return applicant

                    DataSet dsGetMailIds = new DataSet();

                    // Supplies names, employee code, level, mail addresses and LevelID; when it
                    // returns no row these fields keep their defaults for SendMail.
                    dsGetMailIds = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(Employee_Id));

                    if (dsGetMailIds.Tables[0].Rows.Count > 0)
                    {
                        strEmpFirstName = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["Employee_FirstName"]);
                        strEmpLastName = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["Employee_LastName"]);
                        strEmployeeCodeId = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["Employee_Code_Id"]);
                        strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                        strlevelName = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["levelName"]);
                        strEmployeeEmailId = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["EmailID"]);
                        strEmailIdSanctioningAuthority = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);

                        strEmailIdReportingTo = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["ReportingToEmailID"]);
                        LevelID = Convert.ToInt32(dsGetMailIds.Tables[0].Rows[0]["LevelID"]);

                    }

                    // A single-day entry uses the in date for both ends; a multi-day entry uses
                    // its from and to dates. The labels keep the first-load text through view
                    // state.
                    if (lblOnDutyTypeName.Text == "Single Day")
                    {
                        strInDate = lbl_InDate.Text;
                        strOutDate = lbl_InDate.Text;
                    }
                    else if (lblOnDutyTypeName.Text == "Multiple Days")
                    {
                        strInDate = lblFromDate.Text;
                        strOutDate = lblToDate.Text;
                    }


                    strEntryDate = lbl_EntryDate.Text;

                    if (Convert.ToString(Session["OndutyStatus"]) == string.Empty)
                        Session["OndutyStatus"] = "All";

                    // Must run after the fields above are set, since it passes them to SendMail.
                    UpdatedManualTimeEntryStatus(Status);

                    try
                    {
                        //code to check sms plugin is checked or unchecked.
                        int CheckPageExistsInLicense = 0;

                        // SMS notices go out only when licence page 244 exists.
                        CheckPageExistsInLicense = objCommon.CheckPageExistsInLicense(244);
                        if (CheckPageExistsInLicense > 0)
                        {
                            DataSet dsSMSSetup = new DataSet();
                            DataSet dsStatus = new DataSet();
                            Boolean toEmployee = false;
                            string strApiID = string.Empty;
                            string strSendURL = string.Empty;
                            string strUserName = string.Empty;
                            string strPassword = string.Empty;
                            string strSenderId = string.Empty;
                            string Transaction = string.Empty;
                            bool SendFlag = false;

                            // Pending, Forwarded, Approved and Rejected map to SMS template names;
                            // any other status leaves the template name empty.
                            if (Status == "Pending")
                                Transaction = "OnDuty - Apply";
                            else if (Status == "Forwarded")
                                Transaction = "OnDuty - Forward";
                            else if (Status == "Approved")
                                Transaction = "OnDuty - Approved";
                            else if (Status == "Rejected")
                                Transaction = "OnDuty - Rejected";

                                dsStatus = objsms.GetTemplateStauts(Transaction);
                                if (dsStatus.Tables.Count > 0)
                                {
                                    // An SMS is sent only when the template row exists and its
                                    // Status flag is true.
                                    if (dsStatus.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsStatus.Tables[0].Rows[0]["Status"]) == true)
                                    {
                                        //To Get Gateway Details
                                        dsSMSSetup = objsms.SelectGatewayDetails();
                                        if (dsSMSSetup.Tables.Count > 0)
                                        {
                                            if (dsSMSSetup.Tables[0].Rows.Count > 0)
                                            {
                                                // The gateway row supplies the service URL,
                                                // destination key and message key, passed as URL,
                                                // API id and password to SendSMSNotifications.
                                                if (dsSMSSetup.Tables[0].Rows[0]["ServiceUrl"] != null)
                                                {
                                                    strSendURL = Convert.ToString(dsSMSSetup.Tables[0].Rows[0]["ServiceUrl"]);
                                                }

                                                if (dsSMSSetup.Tables[0].Rows[0]["DestinationKey"] != null)
                                                {
                                                    strApiID = Convert.ToString(dsSMSSetup.Tables[0].Rows[0]["DestinationKey"]);
                                                }

                                                if (dsSMSSetup.Tables[0].Rows[0]["MessageKey"] != null)
                                                {
                                                    strPassword = Convert.ToString(dsSMSSetup.Tables[0].Rows[0]["MessageKey"]);
                                                }

                                                // ToEmployee decides whether the applicant also
                                                // receives the SMS.
                                                if (dsStatus.Tables[0].Rows[0]["ToEmployee"] != null)
                                                {
                                                    toEmployee = Convert.ToBoolean(dsStatus.Tables[0].Rows[0]["ToEmployee"]);
                                                }

                                                if (toEmployee == true)
                                                {
                                                    if (dsGetMailIds.Tables.Count > 0)
                                                    {
                                                        if (dsGetMailIds.Tables[0].Rows.Count > 0)
                                                        {
                                                            // strUserName holds the applicant's mobile number
                                                            // here, used as the recipient number further down.
                                                            strUserName = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["Mobile_Number"]);
                                                        }
                                                    }
                                                }
                                                if (dsGetMailIds.Tables.Count > 0)
                                                {
                                                    if (dsGetMailIds.Tables[0].Rows.Count > 0)
                                                    {
                                                        // EmployeeName is overwritten with the first name
                                                        // only, used as the receiver name for the
                                                        // applicant's own SMS.
                                                        EmployeeName = Convert.ToString(dsGetMailIds.Tables[0].Rows[0]["Employee_FirstName"]);
                                                    }
                                                }

                                                DataSet dsMSgDetails = new DataSet();
                                                // Table 0 of the result holds the message text and
                                                // Table 1 the receivers. The period text reads in
                                                // date and time, "To", then out date and time, with
                                                // times formatted by TimeFormatMail.
                                                dsMSgDetails = objsms.GetReceiversDetails(Transaction, strEmployeeCodeId, strEmpFirstName, strInDate + " " + Convert.ToDateTime(lbl_InTime.Text).ToString(TimeFormatMail) + " To " + strOutDate + " " + Convert.ToDateTime(lbl_OutTime.Text).ToString(TimeFormatMail), "", Convert.ToString(""));
                                                if (dsMSgDetails.Tables.Count > 0)
                                                {
                                                    if (dsMSgDetails.Tables[1].Rows.Count > 0)
                                                    {
                                                        foreach (DataRow dr in dsMSgDetails.Tables[1].Rows)
                                                        {
                                                            // A receiver with a mobile number gets the SMS; one
                                                            // without gets a failure entry in the SMS log with
                                                            // the reason.
                                                            if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                            {
                                                                blnCheckSMS = objsms.SendSMSNotifications(strSendURL, strApiID, strPassword, Convert.ToString(dr["Receivers"]), Convert.ToString(dsMSgDetails.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), strEmployeeCodeId, Transaction, Convert.ToString(dr["SwipeCardNo"]));
                                                                if (toEmployee == true)
                                                                {
                                                                    // When a receiver's SwipeCardNo equals the
                                                                    // applicant's code, the applicant has already been
                                                                    // texted, so the direct send below is skipped.
                                                                    if (Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                                    {
                                                                        SendFlag = true;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                objsms.InsertLogDetails(Transaction, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsMSgDetails.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No receiver rows means no user group is set up for
                                                        // this template; a single failure log entry records
                                                        // it.
                                                        objsms.InsertLogDetails(Transaction, "", Employee_Code_Id, false, Convert.ToString(dsMSgDetails.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                                    }
                                                }
                                                if (toEmployee == true)
                                                {
                                                    // If the applicant was not among the receivers, they
                                                    // are texted directly when a mobile number is known,
                                                    // or a failure is logged when it isn't.
                                                    if (strUserName != string.Empty && SendFlag != true)
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(strSendURL, strApiID, strPassword, EmployeeName, Convert.ToString(dsMSgDetails.Tables[0].Rows[0]["Message"]), Convert.ToString(strUserName), strEmployeeCodeId, Transaction, Convert.ToString(strEmployeeCodeId));
                                                    }
                                                    else if (strUserName == string.Empty && SendFlag != true)
                                                    {
                                                        objsms.InsertLogDetails(Transaction, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsMSgDetails.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the SMS steps reaches the caller; the status update
                        // before the try has already been written.
                        throw exc;
                    } 
                }
            }
        }
    }


    /// <summary>
    /// Composes and sends the notice mail for the status change: the sender and recipients depend
    /// on the status and on who is logged in, and the body is a stored template whose placeholders
    /// are replaced. Any exception sets blnCheckEmail to false.
    /// </summary>
    private void SendMail(int OnDutyID, int LevelID, string strEmployeeEmailId, string ToMailId, string SanctionMailId, string FromDate, string FromTime, string ToDate, string ToTime, string ApplicationDate, string EmployeeName, string Employee_Code_Id, string strReason, string strlevelName, string OndutyStatus, string Levelname)
    {
        string tempMailId = string.Empty;
        System.Net.Mail.MailMessage Msg = new System.Net.Mail.MailMessage();


        System.Net.Mime.ContentType htmlType = new System.Net.Mime.ContentType("text/plain");
        System.Net.Mime.ContentType plainType = new System.Net.Mime.ContentType("text/html");
        string stralerdtMessage = string.Empty;

        System.Net.Mail.AlternateView mailView = null;

        try
        {
            string strBody;
            DataTable dtable = new DataTable();

            string strScriptName = "Onduty Application Modify";

            // The body template is the first row of the "Onduty Application Modify" script; with
            // no row, the index throws and the catch marks the mail as not sent.
            dtable = objLeaveApplicationEventData.GetEmailScripts(strScriptName);
            strBody = Convert.ToString(dtable.Rows[0]["ScriptText"]);

            // The logged-in user's address is the sender; without one, the FromId app setting is
            // the sender and the reporting-to address is copied.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                Msg.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
                tempMailId = Convert.ToString(Session["loginEmailId"]);

            }
            else
            {
                Msg.From = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                tempMailId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
                // MailAddress throws on an empty or malformed address, which the catch turns into
                // blnCheckEmail = false.
                Msg.CC.Add(new System.Net.Mail.MailAddress(ToMailId));
            }
            string sanctionstatus = string.Empty;
            if (ToMailId != SanctionMailId)
            {
                sanctionstatus = rm.GetString("btn_Pending", ci);
            }
            else
            {
                sanctionstatus = rm.GetString("btn_Forwarded", ci);
            }

            // A Forwarded status goes To the sanctioning authority with the applicant copied.
            if (OndutyStatus == "Forwarded")
            {
                if (SanctionMailId != string.Empty)
                {
                    Msg.To.Add(new System.Net.Mail.MailAddress(SanctionMailId));
                }

                if (EmployeeEamilId != string.Empty)
                {
                    Msg.CC.Add(new System.Net.Mail.MailAddress(EmployeeEamilId));
                }
            }


            // For other statuses, when the reporting-to and sanctioning addresses differ, the
            // sanctioning authority's login sends To the applicant with the reporting-to copied,
            // and the reporting-to's login sends To the applicant. When they match, or there is no
            // login address, the mail goes To the applicant.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {

                if (SanctionMailId != strEmailIdReportingTo)
                {
                    if ((OndutyStatus != "Forwarded"))
                    {
                        if ((Session["loginEmailId"].ToString() == SanctionMailId))
                        {

                            if ((EmployeeEamilId != string.Empty))
                            {
                                Msg.To.Add(new System.Net.Mail.MailAddress(EmployeeEamilId));
                            }
                            if ((strEmailIdReportingTo != string.Empty))
                            {
                                Msg.CC.Add(new System.Net.Mail.MailAddress(strEmailIdReportingTo));
                            }

                        }
                        if ((Session["loginEmailId"].ToString() == strEmailIdReportingTo))
                        {
                            if ((EmployeeEamilId != string.Empty))
                            {
                                Msg.To.Add(new System.Net.Mail.MailAddress(EmployeeEamilId));
                            }
                        }
                    }

                }
                else
                {
                    if (OndutyStatus != "Forwarded")
                    {

                        if ((EmployeeEamilId != string.Empty))
                        {
                            Msg.To.Add(new System.Net.Mail.MailAddress(EmployeeEamilId));
                        }
                    }
                }
            }
            else
            {
                if (OndutyStatus != "Forwarded")
                {

                    if ((EmployeeEamilId != string.Empty))
                    {
                        Msg.To.Add(new System.Net.Mail.MailAddress(EmployeeEamilId));
                    }
                }


            }



            DataSet dsEmpCC = new DataSet();
            // The entry row comes from ViewState, saved by SanctionViewDetails on the first load,
            // because page fields are empty on the postback.
            dtSanctionView = (DataTable)ViewState["dtSanctionView"];
            // The level and designation of the entry pick the extra copy list for type "O"; each
            // non-empty EmailId is added to CC.
            dsEmpCC = objCCGroup.GetCCEmailIds((Int16)Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()), (Int16)Convert.ToInt16(dtSanctionView.Rows[0]["DesignationID"].ToString()), "O");

            if (dsEmpCC != null)
            {
                if (dsEmpCC.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drCC in dsEmpCC.Tables[0].Rows)
                    {
                        System.Net.Mail.MailAddressCollection CopyId = Msg.CC;

                        if (drCC["EmailId"].ToString() != string.Empty)
                        {
                            System.Net.Mail.MailAddress CCId = new System.Net.Mail.MailAddress(drCC["EmailId"].ToString());
                            CopyId.Add(CCId);
                        }

                    }
                }


            }

            // A session format of exactly "HH:mm" is kept; every other value gives the 12-hour
            // "hh:mm tt".
            TimeFormatMail = this.Session["ITimeFormat"].ToString();
            if (TimeFormatMail == "HH:mm")
            {
                TimeFormatMail = "HH:mm";
            }
            else
            {
                TimeFormatMail = "hh:mm tt";

            }
            // The subject joins the entry date, code and name, and level and status, for example
            // "title - entry date | code - name | level - Approved".
            Msg.Subject = rm.GetString("email_YourOndutyApplicationFor", ci) + " - " + ApplicationDate + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + strlevelName + " - " + OndutyStatus;


            // Each <<name>> placeholder in the template is replaced in turn; a placeholder missing
            // from the template is just skipped.
            Msg.Body = strBody.Replace("<<lblOndutyForm>>", rm.GetString("email_OndutyApplicationForm", ci));
            Msg.Body = Msg.Body.Replace("<<ltr_rtl>>", rm.GetString("Direction", ci));
            Msg.Body = Msg.Body.Replace("<<lblEmployeeID>>", rm.GetString("email_EmployeeId", ci));
            Msg.Body = Msg.Body.Replace("<<EmployeeID>>", Employee_Code_Id);
            Msg.Body = Msg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            Msg.Body = Msg.Body.Replace("<<EmployeeName>>", EmployeeName);
            Msg.Body = Msg.Body.Replace("<<lbldepartment>>", "Department");
            Msg.Body = Msg.Body.Replace("<<department>>", Levelname);
            Msg.Body = Msg.Body.Replace("<<lblApplicationDate>>", rm.GetString("ODEntry_ODEntryDate", ci));
            Msg.Body = Msg.Body.Replace("<<ApplicationDate>>", ApplicationDate);
            Msg.Body = Msg.Body.Replace("<<lblODDate>>", rm.GetString("OnDutyDate", ci));
            Msg.Body = Msg.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            // The time strings are parsed with Convert.ToDateTime and reformatted; a parse failure
            // lands in the catch.
            Msg.Body = Msg.Body.Replace("<<FromDate>>", FromDate + " " + Convert.ToDateTime(FromTime).ToString(TimeFormatMail));
            Msg.Body = Msg.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            Msg.Body = Msg.Body.Replace("<<ToDate>>", ToDate + " " + Convert.ToDateTime(ToTime).ToString(TimeFormatMail));
            Msg.Body = Msg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            Msg.Body = Msg.Body.Replace("<<Status>>", OndutyStatus);
            Msg.Body = Msg.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            Msg.Body = Msg.Body.Replace("<<Reason>>", lbl_Reason.Text);
            Msg.Body = Msg.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            Msg.Body = Msg.Body.Replace("<<Remarks>>", strReason);
            //url to be added
            if (OndutyStatus == "Forwarded" || OndutyStatus == "Pending")
            {
                // Only Forwarded and Pending mails get an approval link, built as HostServerURL
                // with ODID, LevelId, Status, ApprovalType=Onduty and ParentID query values.
                Msg.Body = Msg.Body.Replace("<<LinkData>>", Convert.ToString(this.Session["HostServerURL"]) + "?ODID=" + Convert.ToString(OnDutyID) + "&LevelId=" + LevelID + "&Status=" + OndutyStatus + "&ApprovalType=Onduty" + "&ParentID=" + Convert.ToString(Session["parentLevelId"]));
            }
            else
            {
                // For other statuses the exact anchor markup is removed; a template whose link
                // markup differs from this text keeps its placeholder.
                string bodytext = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval </a></font>";
                Msg.Body = Msg.Body.Replace(bodytext, string.Empty);
            }
            objCommon.SendMail(Msg);

        }
        catch (Exception ex)
        {
            // Exceptions are not rethrown, so a mail failure never undoes the status update; it
            // only changes the alert shown to the user.
            blnCheckEmail = false;
        }



    }

}
