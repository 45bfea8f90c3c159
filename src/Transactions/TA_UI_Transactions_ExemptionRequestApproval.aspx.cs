/*
 * Shows one exemption request, looked up by the Process_Rec_ID query-string value, and lets an
 * approver change its status, save remarks and notify the people involved by email. Page_Load sets
 * up the resource manager and culture, reads year settings, checks view rights and builds the
 * session menu once. On the first request it fills the labels and keeps the loaded status and
 * process date in ViewState. On Save, the status from hfstatus is checked against that stored
 * status, written back, the employee's processed-data flag for that day is reset, and a templated
 * HTML mail goes out before the page returns to the late-entry sanctions list. rm and ci must be
 * set before any label or mail text is looked up.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using DataAccessLayer;
using ClsLeaveData;
using System.Web.Mail;
using System.Net.Mail;

/// <summary>
/// Approval page for a single exemption request; Message and MessageWithReplace used below come
/// from Base.BasePage.
/// </summary>
public class Transactions_TA_UI_Transactions_ExemptionRequestApproval : Base.BasePage
{
    #region Controls
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_Man;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_EmployeeId;
    protected Label lbl_EmpId;
    protected Label lblEmpAutoID;
    protected Label lbl_EmployeeName;
    protected Label lbl_EmpName;
    protected Label lblDate;
    protected Label lblDatevalue;
    protected Label lblInTime;
    protected Label lblInTimevalue;
    protected Label lbllateby;
    protected Label lbllatebyvalue;
    protected Label lbl_Status1;
    protected Label lbl_Status;
    protected Label lbl_Reason1;
    protected Label lbl_Reason;
    protected Label lbl_Remarks;
    protected TextBox txtRemarks;
    protected Label lblStatus;
    protected RadioButton rbApproved;
    protected RadioButton rbForwarded;
    protected RadioButton rbPending;
    protected RadioButton rbRejected;
    protected RadioButton rbResend;
    protected RadioButton rbReply;
    protected HiddenField hfstatus;
    protected Label lbl_Error;
    protected HtmlGenericControl divStatus;
    protected LinkButton btn_Save;
    protected LinkButton btn_Cancel;
    protected ValidationSummary ValidationSummary1;
    #endregion
    #region Variable Declarations
    /// <summary>
    /// Created on every request in Page_Load, and again in loadMenu, with the session's active
    /// language name as the resource base name; every localized label and mail caption depends on
    /// it.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture passed to every rm.GetString call; taken from the current thread, so it follows
    /// whatever culture the request thread carries.
    /// </summary>
    private CultureInfo ci;
    /// <summary>
    /// Record id from the Process_Rec_ID query string; Convert.ToInt64 yields 0 when the parameter
    /// is absent, so the lookup then simply finds no row.
    /// </summary>
    private long gintProcess_Rec_ID;
    /// <summary>
    /// Parsed from Session["EmpAutoID"]; the session value must exist, or ToString throws before
    /// the page renders.
    /// </summary>
    private long gintUserId;
    private DataSet dsManualTimeEntry;
    private int intFirstLevelAuthorityId;
    private int intSecondLevelAuthorityId;
    private int intInsertCount;
    private string Status;
    private string Remarks;
    private string strEmailIdSanctionAuthority;
    private string EmployeeName;
    private string EmployeeEamilId;
    private string empAutoID;
    private string strOnDutyApplicationDate;
    private string reportingToEmployee;
    private string sanctioningEmployee;
    private string levelName;
    private string strYearSettingsFromdate;
    private string strYearSettingsTodate;
    private string Fromdatettime;
    private string Todatettime;
    private ManualEntryEventData objManualTimeEntry = new ManualEntryEventData();
    private DataTable dtSanctionView = new DataTable();
    private cls_Common objCommon = new cls_Common();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    private DataSet dsYear = new DataSet();
    /// <summary>
    /// Display time pattern chosen in Page_Load from the session time format.
    /// </summary>
    private string NewTimeFormat = string.Empty;
    private int intApproval = 0;
    private int intAuthorityLevel = 0;
    private int intLoginEmpId = 0;
    private int intAuditEmpId = 0;
    private string gstrDateFormat = string.Empty;
    #endregion
    public Transactions_TA_UI_Transactions_ExemptionRequestApproval()
    {
    }
    /// <summary>
    /// Report/data helper shared by the detail lookup on load and the status update on save.
    /// </summary>
    private GetReports objgetReports = new GetReports();
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first so its session handling is done before this page reads
        // session values.
        base.Page_Load(sender, e);
        // Sessions whose Edition is "1" are sent to the landing page; Response.Redirect ends the
        // response, so nothing below runs for them.
        if (Convert.ToString(Session["Edition"]) == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        string strlang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the resource base name, for example
        // "Resources.Resource_AR" as tested in loadMenu.
        rm = new ResourceManager(strlang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Label captions need rm and ci, so this call must stay after both are assigned.
        LoadStrings(ci);
        cls_Common objYear = new cls_Common();
        dsYear = objYear.GetYearsetting();
        // Without a year-settings row the user is pointed to the year-setting page, and the year
        // range fields stay unset.
        if (dsYear.Tables[0].Rows.Count <= 0)
            base.MessageWithReplace(rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci), "../Organization Settings/Organization_YearSetting.aspx");
        else
        { 
        strYearSettingsFromdate = dsYear.Tables[0].Rows[0]["FromDate"].ToString();
        strYearSettingsTodate = dsYear.Tables[0].Rows[0]["ToDate"].ToString();
        dsYear.Dispose();
        }


        // A missing or empty parameter becomes 0 here rather than throwing.
        gintProcess_Rec_ID = Convert.ToInt64(Request.QueryString["Process_Rec_ID"]);
        gintUserId = Int32.Parse(Session["EmpAutoID"].ToString());
        // Set on every request and again after a save, so the sanctions list is reopened with the
        // same selection value.
        Session["SanctionSelected"] = "4";
        // "%H:%M" selects the 24-hour pattern HH:mm:ss; any other or missing setting selects
        // 12-hour hh:mm:ss tt with AM/PM.
        if (Convert.ToString(Session["ITimeFormat"]) == "%H:%M")
            NewTimeFormat = "HH:mm:ss";
        else
            NewTimeFormat = "hh:mm:ss tt";
        // Setup and data loading happen only on the first GET; labels and ViewState carry the
        // values through later postbacks such as Save.
        if (!this.Page.IsPostBack)
        {
            // The LevelId from the query string is remembered only when no level is already in
            // session, so an earlier value wins.
            if (this.Session["parentLevelId"] == null)
            {
                if (Request.QueryString["LevelId"] != null)
                    this.Session["parentLevelId"] = Request.QueryString["LevelId"];
            }
            if (this.Session["SanctionUrl"] != null)
                this.Session["SanctionUrl"] = null;

            // Rights are checked before any data is shown; both failure paths redirect, ending the
            // request before the details load.
            UserRights();
            // The menu is generated once per session; loadMenu fills TopMenuPrevious, so later
            // pages skip this rebuild.
            if (Convert.ToString(this.Session["TopMenuPrevious"]) == "")
            {                
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            // "248" is the same page id UserRights checks, tying the active menu entry to this
            // page's rights.
            objCommon.menu("Approvals", "248");
            // Must run only on the first request, because it sets StatusOnLoad and
            // ProcessDateOnLoad, which Save relies on.
            GetExemptionRequestDetails();
        }
    }
    /// <summary>
    /// To get the exemption request details
    /// </summary>
    private void GetExemptionRequestDetails()
    {
        // Loads the single exemption row for gintProcess_Rec_ID into the read-only labels and
        // ViewState.
        DataSet dsOnDuty = new DataSet();
        dsOnDuty = objgetReports.GetExemptionRequestUsingID(gintProcess_Rec_ID);
        // With no table or no row, the labels stay blank and ViewState is left unset, so Save
        // later compares the chosen status against an empty string.
        if (dsOnDuty.Tables.Count > 0)
        {
            if (dsOnDuty.Tables[0].Rows.Count > 0)
            {
                lbl_EmpId.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Employee_Code_Id"]);
                lblEmpAutoID.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Employee_Id"]);
                lbl_EmpName.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Employee_Name"]);
                lblDatevalue.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Proc_Date"]);
                lblInTimevalue.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["InTime"]);
                lbl_Reason.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Reason"]);
                lbllatebyvalue.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["LateIn"]);
                // The process date is kept so Save can reset the processed-data flag for exactly
                // that day.
                this.ViewState["ProcessDateOnLoad"] = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["Process"]);
                // The loaded status is both shown and stored; Save refuses when the chosen status
                // equals this value.
                this.ViewState["StatusOnLoad"] = lbl_Status.Text = Convert.ToString(dsOnDuty.Tables[0].Rows[0]["status"]);
                // Only the four listed statuses select their own radio button; any other value,
                // such as "Resend", falls back to Pending while the label still shows the raw
                // text. Save reads hfstatus, not these radio buttons.
                switch (Convert.ToString(dsOnDuty.Tables[0].Rows[0]["status"]))
                {
                    case "Pending":
                        rbPending.Checked = true;
                        break;
                    case "Forwarded":
                        rbForwarded.Checked = true;
                        break;
                    case "Approved":
                        rbApproved.Checked = true;
                        break;
                    case "Rejected":
                        rbRejected.Checked = true;
                        break;
                    default:
                        rbPending.Checked = true;
                        break;
                }
                
            }
        }
    }
    /// <summary>
    /// To load Localized languages 
    /// </summary>
    /// <param name="ci"> culture </param>
    private void LoadStrings(CultureInfo ci)
    {
        // The header is fixed English text; every other caption here comes from the resource file.
        lbl_Header.Text = "Exemption Request - Approval";
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        // Two non-breaking spaces give the button text a gap from the button's icon or edge.
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);
        rbApproved.Text = rm.GetString("btn_Approved", ci);
        rbForwarded.Text = rm.GetString("btn_Forwarded", ci);
        rbPending.Text = rm.GetString("btn_Pending", ci);
        rbRejected.Text = rm.GetString("btn_Reject", ci);
        lbl_Reason1.Text = rm.GetString("email_Reason", ci);
        lbl_Status1.Text = rm.GetString("email_Status", ci);
    }
    /// <summary>
    /// To load the active year settings into session and cache
    /// </summary>
    protected void GenerateMenu()
    {
        // Reads the active year setting into session and publishes a display string in the
        // application cache for the master page's year label.
        cls_Common objYear = new cls_Common();
        DataSet dsYear = new DataSet();
        string year = string.Empty;
        string fromyear = string.Empty;
        string toyear = string.Empty;
        string yearStartMonth = string.Empty;
        string yearEndMonth = string.Empty;
        dsYear = objYear.GetYearsetting();
        // With a row, session gets the year id and range, and the display string takes the form
        // "StartMonth StartYear - EndMonth EndYear".
        if (dsYear.Tables[0].Rows.Count > 0)
        {
            this.Session["YearSettingsId"] = Convert.ToInt32(dsYear.Tables[0].Rows[0]["YearSettings_Id"]);
            this.Session["YearSettingFromDate"] = Convert.ToString(dsYear.Tables[0].Rows[0]["YearSettingFromDate"]);
            this.Session["YearSettingToDate"] = Convert.ToString(dsYear.Tables[0].Rows[0]["YearSettingToDate"]);
            fromyear = dsYear.Tables[0].Rows[0]["StartYear"].ToString();
            yearStartMonth = dsYear.Tables[0].Rows[0]["StartMonth"].ToString();
            toyear = dsYear.Tables[0].Rows[0]["EndYear"].ToString();
            yearEndMonth = dsYear.Tables[0].Rows[0]["EndMonth"].ToString();
            this.Session["SearchFromDate"] = Convert.ToDateTime(dsYear.Tables[0].Rows[0]["FromDate"]);
            year = yearStartMonth + " " + fromyear + " - " + yearEndMonth + " " + toyear;
            // Convert.ToString turns a missing cache entry into an empty string, so the empty test
            // covers the first insert.
            string cachedYear = Convert.ToString(Cache["ActiveYearSetting"]);
            if (cachedYear == null || cachedYear == string.Empty)
            {
                // Sliding expiry equals the session timeout in minutes, e.g. Timeout 20 gives
                // TimeSpan(0,0,20,0,0), 20 minutes; absolute expiry is disabled with
                // DateTime.MaxValue.
                System.TimeSpan SessionStayTimeOut = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Insert("ActiveYearSetting", year, null, DateTime.MaxValue, SessionStayTimeOut, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The cache entry is application-wide, so it is replaced only when the database
                // year differs from what is cached.
                if (year != cachedYear)
                {
                    System.TimeSpan SessionStayTimeOut = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", year, null, DateTime.MaxValue, SessionStayTimeOut, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else 
        {
            // With no year row, the cache holds an empty string so LoadYear blanks the label.
            // SearchFromDate is stored as today's formatted date string here, but as a DateTime in
            // the branch above.
            System.TimeSpan SessionStayTimeOutOnUpdate = new System.TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            HttpContext.Current.Cache.Remove("ActiveYearSetting");
            HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, DateTime.MaxValue, SessionStayTimeOutOnUpdate, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            this.Session["SearchFromDate"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
            
    }
    private void LoadYear()
    {
        // The year labels live on the master page and are found by id; this depends on the cache
        // entry written by GenerateMenu.
        Label lblYear = ((Label)Master.FindControl("lblYear"));
        Label lblYearData = ((Label)Master.FindControl("lblYearData"));
        string cachedYear = Convert.ToString(Cache["ActiveYearSetting"]);
        if (cachedYear != null && cachedYear != "")
        {
            lblYear.Text = rm.GetString("Year",ci);
            lblYearData.Text = cachedYear;
            // Full month names are shortened to three letters, so "September X - August Y" is
            // shown as "Sep X - Aug Y".
            if (lblYearData.Text.Contains("January"))
                lblYearData.Text = lblYearData.Text.Replace("January", "Jan");
            if (lblYearData.Text.Contains("February"))
                lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            if (lblYearData.Text.Contains("March"))
                lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            if (lblYearData.Text.Contains("April"))
                lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            if (lblYearData.Text.Contains("May"))
               lblYearData.Text = lblYearData.Text.Replace("May", "May");
            if (lblYearData.Text.Contains("June"))
                lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            if (lblYearData.Text.Contains("July"))
                lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            if (lblYearData.Text.Contains("August"))
                lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            if (lblYearData.Text.Contains("September"))
                lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            if (lblYearData.Text.Contains("October"))
                lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            if (lblYearData.Text.Contains("November"))
                lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            if (lblYearData.Text.Contains("December"))
                lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
        }
        else
            lblYearData.Text = string.Empty;
    }
    #region Top Menu
    /// <summary>
    /// Builds the side-menu HTML for the user's group from the menu tables, localizing captions
    /// through rm, and stores it in session as TopMenu and TopMenuPrevious.
    /// </summary>
    private void loadMenu()
    {

        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        string strlang = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strlang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        string strDemo = string.Empty;
        // Demo mode "Standard" or "Express" is passed to getUserMenu; any other value passes an
        // empty string.
        if (this.Session["Demo"] != null)
        {
            if (this.Session["Demo"].ToString() == "Standard")
            {
                strDemo = "Standard";
            }
            else if (this.Session["Demo"].ToString() == "Express")
            {
                strDemo = "Express";
            }
        }
        cls_Common objMenuCommon = new cls_Common();
        DataSet dsStaffName = new DataSet();
        DataSet dsUserRights = new DataSet();
        DataSet dsReportMenu = new DataSet();
        DataSet dsRMenu = new DataSet();
        int i, j, k;
        string str;
        i = 0;
        j = 0;
        k = 1;
        str = string.Empty;

        // Arabic uses a separate layout with report submenus; all other languages use the
        // icon-based tree below.
        if (strlang == "Resources.Resource_AR")
        {
            str += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";
            str = "<ul class='treeview-menu'>";

            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                // Parent id 0 returns the top-level entries for the group; each entry's pageid
                // then fetches its children.
                dsStaffName = objMenuCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strDemo);
                for (int ul1 = 0; ul1 < dsStaffName.Tables[0].Rows.Count; ul1++)
                {
                    string displayName = dsStaffName.Tables[0].Rows[ul1]["displayName"].ToString();
                    // displayName is used as a resource key, so each menu caption needs a matching
                    // entry in the active resource file.
                    str += "<li class='hasmore'><a href='" + dsStaffName.Tables[0].Rows[ul1]["path"] + "' title='" + rm.GetString(displayName, ci) + " '><span>" + rm.GetString(displayName, ci) + "</span> </a>";
                    dsUserRights = objMenuCommon.getUserMenu(Convert.ToInt32(dsStaffName.Tables[0].Rows[ul1]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);
                    str += "<ul class='treeview-menu'>";
                    for (int ul2 = 0; ul2 < dsUserRights.Tables[0].Rows.Count; ul2++)
                    {
                        string strdisplayName = dsUserRights.Tables[0].Rows[ul2]["displayName"].ToString();
                        string[] strpath = dsStaffName.Tables[0].Rows[ul1]["path"].ToString().Split("/".ToCharArray());


                        if (dsUserRights.Tables[0].Rows[ul2]["path"].ToString() != string.Empty)
                        {
                            str += "<li class='hasmore'><a href='" + dsUserRights.Tables[0].Rows[ul2]["path"] + "' title='" + rm.GetString(strdisplayName, ci) + " '>" + rm.GetString(strdisplayName, ci) + " </a>";
                        }
                        else
                        {
                            str += "<li class='hasmore'><a title='" + rm.GetString(strdisplayName, ci) + " '><span class='nav-arrow'>" + rm.GetString(strdisplayName, ci) + " </span></a>";
                        }
                       
                        // A child gets a report dropdown when its pageId equals a report row's
                        // ParentIdForSubMenu; the dropdown's items are fetched by that parent id.
                        dsReportMenu = objMenuCommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int ul4 = 0; ul4 < dsReportMenu.Tables[0].Rows.Count; ul4++)
                        {
                            if (dsUserRights.Tables[0].Rows[ul2]["pageId"].ToString() == dsReportMenu.Tables[0].Rows[ul4]["ParentIdForSubMenu"].ToString())
                            {
                                dsRMenu = objMenuCommon.getReportMenu(dsReportMenu.Tables[0].Rows[ul4]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                str += "<ul class='dropdown'>";
                                for (int rul1 = 0; rul1 < dsRMenu.Tables[0].Rows.Count; rul1++)
                                {
                                    string strdisplayNameDrop = dsRMenu.Tables[0].Rows[rul1]["displayName"].ToString();
                                    str += "<li class='hasmore'><a href='" + dsRMenu.Tables[0].Rows[rul1]["path"] + "' title='" + rm.GetString(strdisplayNameDrop, ci) + " '>" + rm.GetString(strdisplayNameDrop, ci) + "</a></li>";
                                    i = i + 1;
                                }
                                str += "</ul>";
                            }
                        }
                        str += "</li>";
                        j = j + 1;
                    }
                    str += "</ul>";
                    str += "</li>";
                    dsUserRights.Dispose();
                    k = k + 1;
                }
        
            }
            str += "</ul>";
            str += "</div>";
        }
        else
        {
            // A user group of 0 gets no menu items, only an empty string.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                dsStaffName = objMenuCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strDemo);
                for (int ul1 = 0; ul1 < dsStaffName.Tables[0].Rows.Count; ul1++)
                {
                    // Resource keys are derived from displayName, e.g. "Approvals" gives the
                    // caption key "Approvals", the tooltip key "Approvals_Title" and the icon key
                    // "Approvals_Icon".
                    string dispname = Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["displayName"]);
                    string displayName = dispname;
                    string displayNameTitle = dispname + "_Title";
                    string displayNameIcon = dispname + "_Icon";
                    dsUserRights = objMenuCommon.getUserMenu(Convert.ToInt32(dsStaffName.Tables[0].Rows[ul1]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);
                    // Entries with children get an arrow and open a nested list; entries without
                    // children are a plain link.
                    if (dsUserRights.Tables[0].Rows.Count > 0)
                    {
                        str += "<li id='" + Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["displayName"]) + "'><a class='menu-hed' href='" + dsStaffName.Tables[0].Rows[ul1]["path"] + "' id='" + Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["pageid"]) + "' title='" + rm.GetString(displayNameTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(displayNameIcon, ci) +"'><span>" + rm.GetString(displayName, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                        str += "<ul class='treeview-menu'>";
                    }
                    else
                        str += "<li id='" + Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["displayName"]) + "'><a class='menu-hed' href='" + dsStaffName.Tables[0].Rows[ul1]["path"] + "' id='" + Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["pageid"]) + "' title='" + rm.GetString(displayNameTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(displayNameIcon, ci) + "'><span>" + rm.GetString(displayName, ci) + "</span></a>";

                    for (int ul2 = 0; ul2 < dsUserRights.Tables[0].Rows.Count; ul2++)
                    {
                        string strdisplayName = Convert.ToString(dsUserRights.Tables[0].Rows[ul2]["displayName"]);
                        string strdisplayNameTitle = strdisplayName + "_Title";
                        string[] strpath = Convert.ToString(dsStaffName.Tables[0].Rows[ul1]["path"]).Split("/".ToCharArray());


                        // A child with an empty path is rendered without href, as a header with an
                        // arrow for its own submenu.
                        if (dsUserRights.Tables[0].Rows[ul2]["path"].ToString() != string.Empty)
                        {

                            str += "<li id='" + Convert.ToString(dsUserRights.Tables[0].Rows[ul2]["displayName"]) + "'><a href='" + dsUserRights.Tables[0].Rows[ul2]["path"] + "' id='" + Convert.ToString(dsUserRights.Tables[0].Rows[ul2]["pageid"]) + "' title='" + rm.GetString(strdisplayNameTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strdisplayName, ci) + " </a>";
                        }
                        else
                        {
                            str += "<li id='" + Convert.ToString(dsUserRights.Tables[0].Rows[ul2]["displayName"]) + "'><a id='" + Convert.ToString(dsUserRights.Tables[0].Rows[ul2]["pageid"]) + "' title='" + rm.GetString(strdisplayNameTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strdisplayName, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                        }

                        // Third-level items are fetched with the child's pageId, just as children
                        // were fetched with the parent's pageid.
                        dsRMenu = objMenuCommon.getUserMenu(Convert.ToInt32(dsUserRights.Tables[0].Rows[ul2]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);
                        if (dsRMenu.Tables[0].Rows.Count > 0)
                        {
                            str += "<ul class='treeview-menu' id='" + dsUserRights.Tables[0].Rows[ul2]["displayname"].ToString() + "' style='padding:10px'>";
                            for (int rul1 = 0; rul1 < dsRMenu.Tables[0].Rows.Count; rul1++)
                            {
                                string strdisplayNameDrop = Convert.ToString(dsRMenu.Tables[0].Rows[rul1]["displayName"]);
                                string strdisplayNameDropTitle = strdisplayNameDrop + "_Title";

                                str += "<li class='active' id='" + Convert.ToString(dsRMenu.Tables[0].Rows[rul1]["displayName"]) + "' style='padding-left:8px'><a href='" + dsRMenu.Tables[0].Rows[rul1]["path"] + "' id='" + Convert.ToString(dsRMenu.Tables[0].Rows[rul1]["pageid"]) + "' title='" + rm.GetString(strdisplayNameDropTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strdisplayNameDrop, ci) + "</a></li>";
                            }
                            // A separator item is added only when a submenu has exactly two
                            // entries.
                            if(dsRMenu.Tables[0].Rows.Count == 2)
                                str += "<li class='line-spec'></li>";
                            str += "</ul>";
                        }
                        str += "</li>";
                        j = j + 1;
                    }
                    // Closes the nested list only when the matching branch at the top-level entry
                    // opened it.
                    if(dsUserRights.Tables[0].Rows.Count > 0)
                    str += "</ul>";
                    str += "</li>";
                    dsUserRights.Dispose();
                    k = k + 1;
                }

            }

        }
        dsStaffName.Clear();
        dsStaffName.Dispose();

        // TopMenuPrevious being non-empty is what stops Page_Load and UserRights from rebuilding
        // the menu.
        this.Session["TopMenu"] = str.ToString();
        this.Session["TopMenuPrevious"] = str.ToString();
    }
   

    #endregion
    /// <summary>
    /// Checks the view privilege for page id 248 for the session's user group and redirects away
    /// when it is missing.
    /// </summary>
    private void UserRights()
    {
        int intUserId = 0;
        intUserId = 248;
        ds_Checkuser = objCheckUser.checkRights(intUserId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null or any value other than 1 denies viewing and redirects to the manual time
            // entry page.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");
            }
        }
        else
        {
                // No rights row at all: the menu is still built for the session before redirecting
                // to the landing page.
                if (Convert.ToString(this.Session["TopMenuPrevious"]) == "")
                {
                    GenerateMenu();
                    loadMenu();
                    LoadYear();
                }
                objCommon.menu("Approvals", "248");
            Response.Redirect("TransactionLandingPage.aspx");

        }
    }
    /// <summary>
    /// Returns to the late-entry sanctions list, first filling in the session filters that list
    /// reads when they are empty.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Convert.ToString on a string returns null for a missing parameter, so this test really
        // checks presence.
        if (Convert.ToString(Request.QueryString["LevelId"]) != null)
        {
            if (Convert.ToString(Session["LevelId"]) == string.Empty)
                this.Session["LevelId"] = Request.QueryString["LevelId"].ToString();
        }
        // Defaults the on-duty status filter to "All" only when none is stored.
        if (Convert.ToString(Session["OndutyStatus"]) == string.Empty)
            this.Session["OndutyStatus"] = "All";
        Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
    }
    
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // The quote-doubled copy is used only for the length check, so each apostrophe counts
        // twice: 245 characters with 5 apostrophes pass at 250, while 6 apostrophes give 251 and
        // fail. The raw text is what gets saved and mailed.
        string strEditReason = txtRemarks.Text.Trim().Replace("'", "''");
        if (strEditReason.Length > 250)
        {
            Message("Maximum character for Reason is 250");
        }
        else
        {
            // The chosen status comes from the hidden field, not from the radio buttons directly.
            Status = hfstatus.Value;
            if (Status == string.Empty)
            {
                base.Message(rm.GetString("Alert_SelectAnyOtherOption", ci));
            }
            else if (Convert.ToString(this.ViewState["StatusOnLoad"]) == Status)
            {
                // Saving the status the record already had is refused, compared against the value
                // kept at first load.
                base.Message("Please change the status");
            }
            else
            {
                LeaveApplicationEventData objLManager = new LeaveApplicationEventData();
                DataSet dsApproved = new DataSet();
                bool resultMail = false;
                string sMailCcAddress = "";
                string authorityEmailId = "";
                string strTimeStatus = "";
                DataSet dsEmp = new DataSet();
                // Employee details are fetched with the internal employee id held in the
                // hidden-value label from first load; a non-numeric label makes Convert.ToInt32
                // throw.
                dsEmp = objLManager.GetEmployeeDetails(Convert.ToInt32(lblEmpAutoID.Text));
                if (dsEmp.Tables[0].Rows.Count > 0)
                {
                    strTimeStatus = Convert.ToString(dsEmp.Tables[0].Rows[0]["levelName"]);                    
                    // EmailID is the employee's own address; ApprovalAuthorityEmailID and
                    // ReportingToEmailID feed the recipient choice below.
                    sMailCcAddress = Convert.ToString(dsEmp.Tables[0].Rows[0]["EmailID"]);
                    authorityEmailId = Convert.ToString(dsEmp.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                    strEmailIdSanctionAuthority = Convert.ToString(dsEmp.Tables[0].Rows[0]["ReportingToEmailID"]);
                    int intLevelID = Convert.ToInt32(dsEmp.Tables[0].Rows[0]["LevelID"]);
                    // The status and remarks are written before any mail is attempted, so a mail
                    // failure does not undo the update; the acting employee id comes from session.
                    objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(gintProcess_Rec_ID), Status, Convert.ToString(txtRemarks.Text), Convert.ToInt32(Session["EmpAutoId"]));
                    
                    // The process date is passed as both start and end, so only that one day's
                    // processed-data flag is reset to 0.
                    objLManager.UpdateProcessedDataFlag(Convert.ToInt32(lblEmpAutoID.Text), Convert.ToString(this.ViewState["ProcessDateOnLoad"]), Convert.ToString(this.ViewState["ProcessDateOnLoad"]), 0);
                    // Empty remarks appear as "Ok" in the mail, while the database keeps the empty
                    // text.
                    string prepareHTMLBody = PrepareMailBody(Convert.ToString(lbl_EmpId.Text), Convert.ToString(lbl_EmpName.Text), Convert.ToString(lblDatevalue.Text), Convert.ToString(lblInTimevalue.Text), Convert.ToString(lbllatebyvalue.Text), Convert.ToString(lbl_Reason.Text), Convert.ToString(txtRemarks.Text) == "" ? "Ok" : Convert.ToString(txtRemarks.Text));
                    // An empty body means no template was found; no mail is sent and resultMail
                    // stays false, giving the "email not send" message.
                    if (prepareHTMLBody != "")
                    {
                        // Forwarded mails go to the approval authority with the employee in CC;
                        // every other status goes to the employee with the reporting-to person in
                        // CC.
                        resultMail = SendMail((Status == "Forwarded" ? authorityEmailId :
                            ((Status == "Approved" || Status == "Rejected") ?
                                sMailCcAddress : sMailCcAddress))
                                , ((Status == "Forwarded" ? sMailCcAddress :
                                ((Status == "Approved" || Status == "Rejected") ? strEmailIdSanctionAuthority : strEmailIdSanctionAuthority))), prepareHTMLBody, Convert.ToString(lbl_EmpId.Text), Convert.ToString(lbl_EmpName.Text), Convert.ToString(lblDatevalue.Text), Status);
                    }
                    // Both outcomes clear the cached sanction list so it reloads, then return to
                    // the list; only the message text differs.
                    if (resultMail)
                    {
                        this.Session["dtSanctionView_LateEntry"] = null;
                        this.Session["SanctionSelected"] = "4";
                        base.MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
                    }
                    else
                    {
                        this.Session["dtSanctionView_LateEntry"] = null;
                        this.Session["SanctionSelected"] = "4";
                        base.MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry"); 

                    }
                }
                else
                    base.Message("Employee details is not getting from database");
               
            }
        }
    }
    /// <summary>
    /// Returns true once the message has been handed to objCommon.SendMail, and false on any
    /// exception, including an unparsable or empty address.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date, string status)
    {
        try
        {
            System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
            if (this.Session["loginEmailId"] != null && Convert.ToString(this.Session["loginEmailId"]) != string.Empty)
            {
                // The logged-in user's address is the sender when present; otherwise the FromId
                // app setting is used.
                mailMessage.From = new System.Net.Mail.MailAddress(Convert.ToString(this.Session["loginEmailId"]));
            }
            else
            {
                mailMessage.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // MailAddress throws on an empty or malformed address, which lands in the catch and
            // returns false.
            mailMessage.To.Add(new System.Net.Mail.MailAddress(toMail));
            // The subject puts the date, employee code, name and new status in one line, e.g.
            // "Exemption Request Form - D | E001 - Name - Approved".
            mailMessage.Subject = "Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName + " - " + status;
            mailMessage.Body = mailbody;
            // CC is skipped when it is empty or exactly matches the sender string; the comparison
            // is case-sensitive.
            if (Convert.ToString(mailMessage.From) != ccmail)
            {
                if (ccmail != string.Empty)
                    mailMessage.CC.Add(new System.Net.Mail.MailAddress(ccmail));
            }
            objCommon.SendMail(mailMessage);
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// To prepare Mail body and send it to the respective users
    /// </summary>
    /// <returns></returns>
    private string PrepareMailBody(string Employee_Code_Id,string EmployeeName, string ApplicationDate, string intime, string lateby, string strReason, string remarks)
    {
        // Builds the mail body from the "ExemptionRequest" script template by replacing its
        // <<token>> placeholders; returns an empty string when no template row exists.
        string strBody = "";
        DataTable dtScriptsText = new DataTable();
        LeaveApplicationEventData objGetScript = new LeaveApplicationEventData();
        dtScriptsText = objGetScript.GetEmailScripts("ExemptionRequest");
        if (dtScriptsText.Rows.Count > 0)
        {
            strBody = Convert.ToString(dtScriptsText.Rows[0]["ScriptText"]);
            // Each token is distinct, so the replacement order does not matter; captions for id,
            // name, reason and remarks come from resources, while Date, In Time and Late By are
            // fixed English.
            strBody = strBody.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            strBody = strBody.Replace("<<employeeid>>", Employee_Code_Id);
            strBody = strBody.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            strBody = strBody.Replace("<<employeename>>", EmployeeName);
            strBody = strBody.Replace("<<lblapplicationdate>>", "Date");
            strBody = strBody.Replace("<<applicationdate>>", ApplicationDate);
            strBody = strBody.Replace("<<lblintime>>", "In Time");
            strBody = strBody.Replace("<<intime>>", intime);
            strBody = strBody.Replace("<<lbllateby>>", "Late By");
            strBody = strBody.Replace("<<lateby>>", lateby);
            strBody = strBody.Replace("<<reason>>", strReason);
            strBody = strBody.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            strBody = strBody.Replace("<<lblremarks>>", rm.GetString("email_Remarks", ci));
            strBody = strBody.Replace("<<remarks>>", remarks);
        }
        return strBody;
    }
}
