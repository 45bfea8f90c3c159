/*
 * Shows one exemption request for an approver and saves the approver's new status for it. On first
 * load, Page_Load checks the edition and year settings, runs the page-248 rights check and builds
 * the side menu once per session. It then fills the labels from the request row and keeps the
 * loaded status and process date in ViewState. On save, btn_Save_Click checks the remarks and the
 * new status, updates the request, resets the employee's processed-data flag and builds a mail
 * from a stored template. SendMail sends that mail before the page redirects back to the
 * late-entry sanctions list.
 */
using System;
using System.Data;
using Base;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Configuration;

public partial class Transactions_TA_UI_Transactions_ExemptionRequestApproval : BasePage
{
    #region Variables
    /// <summary>
    /// Page-level fields are rebuilt on every request; only values put in Session, ViewState or
    /// Cache survive between the first load and the Save postback.
    /// </summary>
    private ManualEntryEventData objManualTimeEntry = new ManualEntryEventData();
    DataTable dtSanctionView = new DataTable();
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet dsYear = new DataSet();

    /// <summary>
    /// .NET time format string chosen in Page_Load from the session's time format setting.
    /// </summary>
    string NewTimeFormat = string.Empty;

    string gstrDateFormat = string.Empty;

    /// <summary>
    /// Resource manager and culture used for every localized label and message; Page_Load sets both
    /// before LoadStrings runs.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    /// <summary>
    /// Request id read from the Process_Rec_ID query string on every request, including postbacks,
    /// so Save updates the same record that was loaded.
    /// </summary>
    long gintProcess_Rec_ID;
    long gintUserId;

    DataSet dsManualTimeEntry;
    int intApproval;
    int intAuthorityLevel;
    int intFirstLevelAuthorityId;
    int intSecondLevelAuthorityId;
    int intInsertCount;
    int intLoginEmpId;
    int intAuditEmpId;
    /// <summary>
    /// New status taken from the hidden field in btn_Save_Click and passed on to the update, the
    /// mail recipients and the mail subject.
    /// </summary>
    string Status;
    string Remarks;
    string strEmailIdSanctionAuthority;
    string EmployeeName;
    string EmployeeEamilId;
    string empAutoID;
    string strOnDutyApplicationDate;
    string reportingToEmployee;
    string sanctioningEmployee;
    string levelName;
    /// <summary>
    /// First-row FromDate and ToDate of the year settings, stored in Page_Load when a year setting
    /// exists.
    /// </summary>
    string strYearSettingsFromdate;
    string strYearSettingsTodate;
    string Fromdatettime, Todatettime;
    GetReports objgetReports = new GetReports();
    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // Session["Edition"] must be set, since ToString is called on it directly; edition "1" is
        // sent to the landing page.
        if (Session["Edition"].ToString() == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

        //Common session variable

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        string sessionLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The active language session value is the base name of the resource set, loaded from the
        // App_GlobalResources assembly.
        rm = new ResourceManager(sessionLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        #region YearSettingCheck

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings reads rm and ci, so it must run after both are assigned.
        LoadStrings(ci);

        // A local instance, separate from the objCommon field used later in this method.
        cls_Common objCommon = new cls_Common();
        dsYear = objCommon.GetYearsetting();



        // Without a year-setting row the user is sent to the organization year-setting page; the
        // year dates are read only when a row exists.
        if (dsYear.Tables[0].Rows.Count <= 0)
        {
            MessageWithReplace(rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci), "../Organization Settings/Organization_YearSetting.aspx");
        }
        else
        {
            strYearSettingsFromdate = (dsYear.Tables[0].Rows[0]["FromDate"].ToString());
            strYearSettingsTodate = (dsYear.Tables[0].Rows[0]["ToDate"].ToString());
            dsYear.Dispose();

        }
        #endregion

        // A missing query-string value converts to 0, and a Session["EmpAutoID"] that is not a
        // whole number makes int.Parse throw.
        gintProcess_Rec_ID = Convert.ToInt64(Request.QueryString["Process_Rec_ID"]);
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());

        // Marks which sanction view is active; btn_Save_Click sets the same value again before
        // leaving.
        Session["SanctionSelected"] = "4";

        // The "%H:%M" setting maps to the 24-hour "HH:mm:ss"; any other value gets the 12-hour
        // form with an AM/PM designator.
        if (Convert.ToString(Session["ITimeFormat"]) == "%H:%M")
        {
            NewTimeFormat = "HH:mm:ss";
        }
        else
        {
            NewTimeFormat = "hh:mm:ss tt";
        }

        // Checking for Page Authentication
        if (!Page.IsPostBack)
        {

            // The parent level is taken from the query string only when the session has none yet,
            // so an earlier value is kept.
            if (Session["parentLevelId"] == null && Request.QueryString["LevelId"] != null)
                Session["parentLevelId"] = Request.QueryString["LevelId"];

            if (Session["SanctionUrl"] != null)
                Session["SanctionUrl"] = null;

            // UserRights may redirect, and Response.Redirect ends the request, so the steps after
            // it run only for users with view rights.
            UserRights();

            // TopMenuPrevious is filled by loadMenu, so the year settings and menu HTML are built
            // only once per session.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            objCommon.menu("Approvals", "248");

            // Runs only on first load; on postback the labels keep their values through view
            // state.
            GetExemptionRequestDetails();

        }
    }
    /// <summary>
    /// Fills the read-only labels from the first row returned for gintProcess_Rec_ID. If no row
    /// comes back, the labels stay empty, and btn_Save_Click parses lblEmpAutoID as an integer, so
    /// saving depends on the row being found.
    /// </summary>
    private void GetExemptionRequestDetails()
    {
        DataSet dsCommentDetails = new DataSet();

        dsCommentDetails = (objgetReports.GetExemptionRequestUsingID(gintProcess_Rec_ID));
        if (dsCommentDetails.Tables.Count > 0 && dsCommentDetails.Tables[0].Rows.Count > 0)
        {
            lbl_EmpId.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
            lblEmpAutoID.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Employee_Id"]);
            lbl_EmpName.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Employee_Name"]);
            lblDatevalue.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Proc_Date"]);
            lblInTimevalue.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["InTime"]);
            lbl_Reason.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Reason"]);
            lbllatebyvalue.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["LateIn"]);
            // The Process value is kept apart from the displayed date and is later passed as both
            // date arguments of UpdateProcessedDataFlag.
            ViewState["ProcessDateOnLoad"] = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["Process"]);

            #region Status
            lbl_Status.Text = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["status"]);
            // The loaded status is kept so Save can refuse a status that has not changed.
            ViewState["StatusOnLoad"] = Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["status"]);
            // Preselects the radio button that matches the stored status; any status not listed,
            // including an empty one, selects Pending.
            switch (Convert.ToString(dsCommentDetails.Tables[0].Rows[0]["status"]))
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
            #endregion
        }
    }
    #region strings
    /// <summary>
    /// Sets the control captions. The header text is fixed English, and the Save and Back captions
    /// are prefixed with two non-breaking spaces.
    /// </summary>
    protected void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = "Exemption Request - Approval";
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);
        rbApproved.Text = rm.GetString("btn_Approved", ci);
        rbForwarded.Text = rm.GetString("btn_Forwarded", ci);
        lbl_Status1.Text = rm.GetString("email_Status", ci);
        lbl_Reason1.Text = rm.GetString("email_Reason", ci);
        rbPending.Text = rm.GetString("btn_Pending", ci);
        rbRejected.Text = rm.GetString("btn_Reject", ci);
    }
    #endregion
    #region Menu

    /// <summary>
    /// Reads the year settings into Session and keeps a display string such as "StartMonth
    /// StartYear - EndMonth EndYear" in the application Cache under ActiveYearSetting. LoadYear
    /// then reads it for the master page.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objCommon = new cls_Common();
        DataSet dsYeardata = new DataSet();

        string activeYearSetting = string.Empty;
        string endYear = string.Empty;
        string startYear = string.Empty;
        string endMonth = string.Empty;
        string startMonth = string.Empty;

        dsYeardata = objCommon.GetYearsetting();
        if (dsYeardata.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(dsYeardata.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsYeardata.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsYeardata.Tables[0].Rows[0]["YearSettingToDate"]);
            // The local names are crossed: endYear and endMonth hold the start columns and
            // startYear and startMonth hold the end columns. activeYearSetting below therefore
            // reads start first, then end.
            endYear = dsYeardata.Tables[0].Rows[0]["StartYear"].ToString();
            endMonth = dsYeardata.Tables[0].Rows[0]["StartMonth"].ToString();
            startYear = dsYeardata.Tables[0].Rows[0]["EndYear"].ToString();
            startMonth = dsYeardata.Tables[0].Rows[0]["EndMonth"].ToString();

            Session["SearchFromDate"] = Convert.ToDateTime(dsYeardata.Tables[0].Rows[0]["FromDate"]);


            activeYearSetting = endMonth + " " + endYear + " - " + startMonth + " " + startYear;

            // Convert.ToString turns a missing cache entry into an empty string, so the empty test
            // is the one that matches the first call.
            String cacheValue = Convert.ToString(Cache["ActiveYearSetting"]);
            if (cacheValue == null || cacheValue == string.Empty)
            {
                // The entry slides for the session timeout in minutes; with DateTime.MaxValue as
                // the absolute time, only that sliding window ends it, and NotRemovable keeps
                // memory pressure from evicting it.
                TimeSpan timeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", activeYearSetting, null, System.DateTime.MaxValue, timeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The cache is shared across users, so the entry is replaced only when the
                // computed string differs, for example after the year setting changes.
                if (activeYearSetting != cacheValue)
                {
                    TimeSpan timeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", activeYearSetting, null, System.DateTime.MaxValue, timeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else
        {
            // With no year setting, an empty string is cached, so LoadYear blanks the year label.
            // SearchFromDate becomes today's date formatted with the session date format.
            TimeSpan timeSpan = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
            System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
            System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, System.DateTime.MaxValue, timeSpan, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            Session["SearchFromDate"] = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
    }
    /// <summary>
    /// Copies the cached year string into the master page labels and shortens full month names to
    /// three letters. For example, "September" becomes "Sep" and "August" becomes "Aug". Each month
    /// is checked on its own, so both halves of the range are shortened.
    /// </summary>
    private void LoadYear()
    {
        Label year = (Label)Master.FindControl("lblYear");
        Label yeardata = (Label)Master.FindControl("lblYearData");
        String cacheValue = Convert.ToString(Cache["ActiveYearSetting"]);
        // The "Year" caption is set only when a cached value exists; otherwise only the data label
        // is cleared.
        if (cacheValue != null && cacheValue != "")
        {
            year.Text = rm.GetString("Year", ci);
            yeardata.Text = cacheValue;
            // Contains and Replace here are case-sensitive, so only month names with a leading
            // capital are shortened.
            if (yeardata.Text.Contains("January"))
            {
                yeardata.Text = yeardata.Text.Replace("January", "Jan");
            }
            if (yeardata.Text.Contains("February"))
            {
                yeardata.Text = yeardata.Text.Replace("February", "Feb");
            }
            if (yeardata.Text.Contains("March"))
            {
                yeardata.Text = yeardata.Text.Replace("March", "Mar");
            }
            if (yeardata.Text.Contains("April"))
            {
                yeardata.Text = yeardata.Text.Replace("April", "Apr");
            }
            if (yeardata.Text.Contains("May"))
            {
                yeardata.Text = yeardata.Text.Replace("May", "May");
            }
            if (yeardata.Text.Contains("June"))
            {
                yeardata.Text = yeardata.Text.Replace("June", "Jun");
            }
            if (yeardata.Text.Contains("July"))
            {
                yeardata.Text = yeardata.Text.Replace("July", "Jul");
            }
            if (yeardata.Text.Contains("August"))
            {
                yeardata.Text = yeardata.Text.Replace("August", "Aug");
            }
            if (yeardata.Text.Contains("September"))
            {
                yeardata.Text = yeardata.Text.Replace("September", "Sep");
            }
            if (yeardata.Text.Contains("October"))
            {
                yeardata.Text = yeardata.Text.Replace("October", "Oct");
            }
            if (yeardata.Text.Contains("November"))
            {
                yeardata.Text = yeardata.Text.Replace("November", "Nov");
            }
            if (yeardata.Text.Contains("December"))
            {
                yeardata.Text = yeardata.Text.Replace("December", "Dec");
            }
        }
        else
        {
            yeardata.Text = string.Empty;
        }


    }
    /// <summary>
    /// Builds the side-menu HTML from the user-group menu tables and stores it in
    /// Session["TopMenu"] and Session["TopMenuPrevious"]. The Arabic resource set gets a two-level
    /// menu with report submenus; every other language gets up to three levels with icons.
    /// </summary>
    private void loadMenu()
    {
        CultureInfo ci;
        string sessionLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sessionLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        string menuForAdmin = string.Empty;
        // Demo sessions of type Standard or Express pass that name to getUserMenu; every other
        // case passes an empty string.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                menuForAdmin = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                menuForAdmin = "Express";
            }
        }
        cls_Common objCommon = new cls_Common();
        DataSet ds = new DataSet();
        DataSet dsl2 = new DataSet();
        DataSet dsl3;
        DataSet dsReportsMenu = new DataSet();
        DataSet dsReportSubMenu = new DataSet();
        int intcolor = 0;
        int subcolor = 0;
        int intsno = 1;
        string defaultPath;
        string strMenu = string.Empty;
        // The branch is chosen by the resource base name, not by the thread culture.
        if (sessionLanguage == "Resources.Resource_AR")
        {
            strMenu += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";
            strMenu = "<ul class='treeview-menu'>";
            // A user group of 0 (or none set) adds no menu items, only the surrounding markup.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {

                // getUserMenu with parent id 0 returns the top-level entries; each entry's pageid
                // is then passed back to fetch its children.
                ds = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), menuForAdmin);
                for (int intmenu = 0; intmenu <= ds.Tables[0].Rows.Count - 1; intmenu++)
                {
                    string strMenuName;
                    strMenuName = ds.Tables[0].Rows[intmenu]["displayName"].ToString();
                    strMenu += "<li class='hasmore'><a href='";
                    // displayName is used as the resource key for both the tooltip and the visible
                    // text.
                    strMenu += ds.Tables[0].Rows[intmenu]["path"] + "' title='" + rm.GetString(strMenuName, ci) + " '>";
                    strMenu += "<span>" + rm.GetString(strMenuName, ci) + "</span>";
                    strMenu += " </a>";
                    dsl2 = objCommon.getUserMenu(Convert.ToInt32(ds.Tables[0].Rows[intmenu]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), menuForAdmin);
                    strMenu += "<ul class='treeview-menu'>";
                    for (int intl2 = 0; intl2 <= dsl2.Tables[0].Rows.Count - 1; intl2++)
                    {
                        string strMenuNameL2;
                        strMenuNameL2 = dsl2.Tables[0].Rows[intl2]["displayName"].ToString();

                        string[] urlsplit1;
                        urlsplit1 = ds.Tables[0].Rows[intmenu]["path"].ToString().Split("/".ToCharArray());
                        if (dsl2.Tables[0].Rows[intl2]["path"].ToString() != string.Empty)
                        {
                            strMenu += "<li class='hasmore'><a href='";
                            strMenu = strMenu + dsl2.Tables[0].Rows[intl2]["path"] + "' title='" + rm.GetString(strMenuNameL2, ci) + " '>";
                            strMenu = strMenu + rm.GetString(strMenuNameL2, ci) + " </a>";
                        }
                        else
                        {
                            strMenu += "<li class='hasmore'><a title='" + rm.GetString(strMenuNameL2, ci) + " '>";
                            strMenu = strMenu + "<span class='nav-arrow'>" + rm.GetString(strMenuNameL2, ci) + " </span></a>";
                        }
                        // The report menu is read again for every second-level item, and a report
                        // submenu is added when the item's pageId equals a report row's
                        // ParentIdForSubMenu.
                        dsReportsMenu = objCommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));

                        for (int inti = 0; inti <= dsReportsMenu.Tables[0].Rows.Count - 1; inti++)
                        {
                            if (dsl2.Tables[0].Rows[intl2]["pageId"].ToString() == dsReportsMenu.Tables[0].Rows[inti]["ParentIdForSubMenu"].ToString())
                            {
                                dsReportSubMenu = objCommon.getReportMenu(dsReportsMenu.Tables[0].Rows[inti]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                strMenu += "<ul class='dropdown'>";
                                for (int intReport = 0; intReport <= dsReportSubMenu.Tables[0].Rows.Count - 1; intReport++)
                                {
                                    string strMenuReportName;
                                    strMenuReportName = dsReportSubMenu.Tables[0].Rows[intReport]["displayName"].ToString();
                                    strMenu += "<li class='hasmore'><a href='";
                                    strMenu += dsReportSubMenu.Tables[0].Rows[intReport]["path"] + "' title='" + rm.GetString(strMenuReportName, ci) + " '>";
                                    strMenu += rm.GetString(strMenuReportName, ci) + "</a></li>";
                                }
                                strMenu += "</ul>";

                            }
                        }
                        strMenu += "</li>";
                    }

                    strMenu += "</ul>";
                    strMenu += "</li>";
                    dsl2.Dispose();
                    intsno++;

                }
            }
            strMenu += "</ul>";
            strMenu += "</div>";
        }
        else
        {
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                string strMenuHeader;
                string strMenuHeaderTitle;
                string strMenuHeaderIcon;
                // Resource keys are derived from displayName. For example, a header named
                // Approvals uses Approvals, Approvals_Title for the tooltip and Approvals_Icon for
                // the image file under dist/img.
                ds = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), menuForAdmin);
                for (int intmenu = 0; intmenu <= ds.Tables[0].Rows.Count - 1; intmenu++)
                {
                    strMenuHeader = Convert.ToString(ds.Tables[0].Rows[intmenu]["displayName"]);
                    strMenuHeaderTitle = strMenuHeader + "_Title";
                    strMenuHeaderIcon = strMenuHeader + "_Icon";
                    dsl2 = objCommon.getUserMenu(Convert.ToInt32(ds.Tables[0].Rows[intmenu]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), menuForAdmin);

                    // A header with children gets a right-angle icon and opens a nested list. The
                    // matching close near the end of the loop uses the same Count > 0 test, so the
                    // two must stay paired.
                    if (dsl2.Tables[0].Rows.Count > 0)
                    {
                        strMenu += "<li id='" + Convert.ToString(ds.Tables[0].Rows[intmenu]["displayName"]) + "'><a class='menu-hed' href='";
                        strMenu += ds.Tables[0].Rows[intmenu]["path"] + "' id='" + Convert.ToString(ds.Tables[0].Rows[intmenu]["pageid"]) + "' title='" + rm.GetString(strMenuHeaderTitle, ci) + " '>";
                        strMenu += "<img class='icon' src='dist/img/" + rm.GetString(strMenuHeaderIcon, ci) + "'>" + "<span>" + rm.GetString(strMenuHeader, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>"; ;
                        strMenu += "<ul class='treeview-menu'>";
                    }
                    else
                    {
                        strMenu += "<li id='" + Convert.ToString(ds.Tables[0].Rows[intmenu]["displayName"]) + "'><a class='menu-hed' href='";
                        strMenu += ds.Tables[0].Rows[intmenu]["path"] + "' id='" + Convert.ToString(ds.Tables[0].Rows[intmenu]["pageid"]) + "' title='" + rm.GetString(strMenuHeaderTitle, ci) + " '>";
                        strMenu += "<img class='icon' src='dist/img/" + rm.GetString(strMenuHeaderIcon, ci) + "'>" + "<span>" + rm.GetString(strMenuHeader, ci) + "</span></a>"; ;
                    }

                    for (int intl2 = 0; intl2 <= dsl2.Tables[0].Rows.Count - 1; intl2++)
                    {
                        string strMenuNameL2;
                        string strMenuNameL2Title;
                        strMenuNameL2 = Convert.ToString(dsl2.Tables[0].Rows[intl2]["displayName"]);
                        strMenuNameL2Title = strMenuNameL2 + "_Title";
                        string[] urlsplit1;
                        urlsplit1 = ds.Tables[0].Rows[intmenu]["path"].ToString().Split("/".ToCharArray());
                        // Items with an empty path are rendered without href and with an arrow, as
                        // expanders for their third-level children.
                        if (dsl2.Tables[0].Rows[intl2]["path"].ToString() != string.Empty)
                        {
                            strMenu += "<li id='" + Convert.ToString(dsl2.Tables[0].Rows[intl2]["displayName"]) + "'><a href='";
                            strMenu = strMenu + dsl2.Tables[0].Rows[intl2]["path"] + "' id='" + Convert.ToString(dsl2.Tables[0].Rows[intl2]["pageid"]) + "' title='" + rm.GetString(strMenuNameL2Title, ci) + " '>";
                            strMenu = strMenu + "<i class='fa fa-circle-o'></i>" + rm.GetString(strMenuNameL2, ci) + " </a>";
                        }
                        else
                        {
                            strMenu += "<li id='" + Convert.ToString(dsl2.Tables[0].Rows[intl2]["displayName"]) + "'><a id='" + Convert.ToString(dsl2.Tables[0].Rows[intl2]["pageid"]) + "' title='" + rm.GetString(strMenuNameL2Title, ci) + " '>";
                            strMenu = strMenu + "<i class='fa fa-circle-o'></i>" + rm.GetString(strMenuNameL2, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                        }
                        // Third-level items are fetched with the second-level pageId as parent; an
                        // empty result adds no nested list.
                        dsl3 = objCommon.getUserMenu(Convert.ToInt32(dsl2.Tables[0].Rows[intl2]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), menuForAdmin);

                        if (dsl3.Tables[0].Rows.Count > 0)
                        {
                            strMenu += "<ul class='treeview-menu' id='" + dsl2.Tables[0].Rows[intl2]["displayname"].ToString() + "' style='padding:10px'>";
                            for (int intReport = 0; intReport <= dsl3.Tables[0].Rows.Count - 1; intReport++)
                            {
                                string strMenuReportName;
                                string strMenuReportNameTitle;

                                strMenuReportName = Convert.ToString(dsl3.Tables[0].Rows[intReport]["displayName"]);
                                strMenuReportNameTitle = strMenuReportName + "_Title";
                                strMenu += "<li class='active' id='" + Convert.ToString(dsl3.Tables[0].Rows[intReport]["displayName"]) + "' style='padding-left:8px'><a href='";
                                strMenu += dsl3.Tables[0].Rows[intReport]["path"] + "' id='" + Convert.ToString(dsl3.Tables[0].Rows[intReport]["pageid"]) + "' title='" + rm.GetString(strMenuReportNameTitle, ci) + " '>";
                                strMenu += "<i class='fa fa-circle-o'></i>" + rm.GetString(strMenuReportName, ci) + "</a></li>";
                            }
                            // A separator item is appended only when the third level has exactly
                            // two entries.
                            if (dsl3.Tables[0].Rows.Count == 2)
                            {
                                strMenu += "<li class='line-spec'></li>";
                            }
                            strMenu += "</ul>";
                        }
                        strMenu += "</li>";
                    }
                    if (dsl2.Tables[0].Rows.Count > 0)
                    {
                        strMenu += "</ul>";
                    }

                    strMenu += "</li>";
                    dsl2.Dispose();
                    intsno++;

                }
            }
        }
        ds.Clear();
        ds.Dispose();
        // Both keys get the same HTML; TopMenuPrevious is the one Page_Load and UserRights test to
        // skip rebuilding.
        Session["TopMenu"] = strMenu;
        Session["TopMenuPrevious"] = strMenu;
    }
    #endregion
    #region User Rights
    /// <summary>
    /// Checks view rights for page id 248 in the user's group. A row whose viewPrv is null or not 1
    /// sends the user to the manual time-entry page. No row at all builds the menu if needed and
    /// sends the user to the transaction landing page.
    /// </summary>
    private void UserRights()
    {
        int intPageId = 0;
        intPageId = Convert.ToInt32("248");
        ds_Checkuser = objCheckUser.checkRights(intPageId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // The DBNull test comes first so Convert.ToInt32 never sees a database null.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");

        }
        else
        {
            // The menu is built before leaving so the landing page has it in Session.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            objCommon.menu("Approvals", "248");
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion

    #region Events

    /// <summary>
    /// Returns to the late-entry sanctions list. Before that it restores LevelId from the query
    /// string when the session has none and defaults the on-duty filter to "All".
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Convert.ToString of a string keeps a missing query value as null, while a missing
        // session value becomes an empty string, so both tests work on absent keys.
        if (Convert.ToString(Request.QueryString["LevelId"]) != null && Convert.ToString(Session["LevelId"]) == string.Empty)
        {
            Session["LevelId"] = Request.QueryString["LevelId"].ToString();
        }

        if (Convert.ToString(Session["OndutyStatus"]) == string.Empty)
        {
            Session["OndutyStatus"] = "All";
        }
        Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
    }
    #endregion

    /// <summary>
    /// Validates the new status, saves it with the approver's remarks, resets the employee's
    /// processed-data flag for the request's process date, mails the result and redirects to the
    /// late-entry sanctions list. The save and the flag update happen before the mail, so a mail
    /// failure only changes the final message.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Quotes are doubled before the length test, so each apostrophe counts twice. For example,
        // 249 characters with one apostrophe measure 250 and pass, while 249 characters with two
        // apostrophes fail. The update and the mail receive the unescaped text box value.
        string strremarks = txtRemarks.Text.Trim().Replace("\'", "''");
        if (strremarks.Length > 250)
        {
            Message("Maximum character for Reason is 250");
            return;
        }
        Status = hfstatus.Value;

        // An empty hidden field means no status was picked.
        if (Status == string.Empty)
        {
            Message(rm.GetString("Alert_SelectAnyOtherOption", ci));
            return;
        }
        // Saving the status that was loaded is refused, so each save records a change.
        if (Convert.ToString(ViewState["StatusOnLoad"]) == Status)
        {
            Message("Please change the status");
            return;
        }

        LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
        DataSet dsLeaveApplicationDetails = new DataSet();
        bool isEmailSend = false;
        string ReportToEmployees = "";
        string AAEmailID = "";
        string LevelWiseEmailID = "";


        DataSet dsEmployeeDetails = new DataSet();
        // lblEmpAutoID must hold the numeric employee id filled by GetExemptionRequestDetails; an
        // empty label makes Convert.ToInt32 throw.
        dsEmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(lblEmpAutoID.Text));


        if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
        {
            string LevelName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
            AAEmailID = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EmailID"]);
            LevelWiseEmailID = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
            ReportToEmployees = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
            int LevelID = Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["LevelID"]);

            // The approver recorded is the logged-in employee from Session["EmpAutoId"]; the
            // request id is narrowed from long to int.
            objgetReports.UpdateStatus_ExemptionRequest(Convert.ToInt32(gintProcess_Rec_ID)
                                                , Status
                                                , Convert.ToString(txtRemarks.Text)
                                                , Convert.ToInt32(Session["EmpAutoId"]));

            // Passes the loaded process date as both range ends with flag 0, covering the single
            // day of the request.
            objLeaveApplicationEventData.UpdateProcessedDataFlag(Convert.ToInt32(lblEmpAutoID.Text), (Convert.ToString(ViewState["ProcessDateOnLoad"])),Convert.ToString(ViewState["ProcessDateOnLoad"]), 0);

            // Empty remarks are sent as "Ok" in the mail body; the stored remarks stay as typed.
            string bodymsg = PrepareMailBody(Convert.ToString(lbl_EmpId.Text), Convert.ToString(lbl_EmpName.Text)
                                                , Convert.ToString(lblDatevalue.Text)
                                                , Convert.ToString(lblInTimevalue.Text)
                                                , Convert.ToString(lbllatebyvalue.Text)
                                                , Convert.ToString(lbl_Reason.Text)
                                                , Convert.ToString(txtRemarks.Text) == "" ? "Ok" : Convert.ToString(txtRemarks.Text));
            // An empty body means no template was found, so no mail is sent and the "email not
            // send" message follows.
            if (bodymsg != "")
            {
                // Recipients by status: Forwarded mails the level-wise approval authority and
                // copies the employee's EmailID. Approved, Rejected or any other status mails the
                // employee's EmailID and copies the reporting-to address.
                isEmailSend = SendMail(Status == "Forwarded" ? LevelWiseEmailID : Status == "Approved" || Status == "Rejected" ? AAEmailID : AAEmailID
                                        , Status == "Forwarded" ? AAEmailID : Status == "Approved" || Status == "Rejected" ? ReportToEmployees : ReportToEmployees
                                        , bodymsg
                                        , Convert.ToString(lbl_EmpId.Text), Convert.ToString(lbl_EmpName.Text), Convert.ToString(lblDatevalue.Text), Status);
            }
            if (isEmailSend)
            {
                // Clearing the cached sanction table makes the list page reload it, so the changed
                // status shows there.
                Session["dtSanctionView_LateEntry"] = null;
                Session["SanctionSelected"] = "4";
                MessageWithReplace("Exemption request application saved Successfully", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
            }
            else
            {
                Session["dtSanctionView_LateEntry"] = null;
                Session["SanctionSelected"] = "4";
                MessageWithReplace("Exemption request application saved Successfully, but email not send", "TA_UI_Transaction_Sanctions.aspx?Type=LateEntry");
            }
        }
        else
        {
            Message("Employee details is not getting from database");
        }

    }
    /// <summary>
    /// Sends one mail through objCommon.SendMail and reports success as true. Any exception, such
    /// as an empty or malformed address rejected by MailAddress, returns false instead of
    /// propagating.
    /// </summary>
    private bool SendMail(string toMail, string ccmail, string mailbody, string employeeid, string employeeName, string date,string status)
    {
        try
        {
            System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();

            // The sender is the logged-in user's email when the session has one, otherwise the
            // FromId app setting.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
                mail.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
            else
                mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));

            mail.To.Add(new MailAddress(toMail));
            // For example, an approval for employee E1 named Sam on date D gets the subject
            // "Exemption Request Form - D | E1 - Sam - Approved".
            mail.Subject = "Exemption Request Form - " + date + " | " + employeeid + " - " + employeeName+ " - " +status;
            mail.Body = mailbody;

            // The copy is skipped when it is empty or equal to the sender's text form, so the
            // sender is not copied on its own mail.
            if (Convert.ToString(mail.From) != ccmail && ccmail != string.Empty)
                mail.CC.Add(new MailAddress(ccmail));

            objCommon.SendMail(mail);
            return true;
        }
        catch
        {
            return false;
        }

    }
    /// <summary>
    /// Loads the "ExemptionRequest" template's ScriptText and replaces its &lt;&lt;...&gt;&gt;
    /// tokens. Label tokens come from resources or fixed English text, and value tokens come from
    /// the arguments. It returns an empty string when no template row exists, which the caller
    /// treats as "do not send".
    /// </summary>
    private string PrepareMailBody(string Employee_Code_Id, string EmployeeName, string ApplicationDate, string intime, string lateby, string strReason, string remarks)
    {
        string Mailbody = "";

        DataTable MailScriptsTable = new DataTable();
        LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
        MailScriptsTable = objLeaveApplicationEventData.GetEmailScripts("ExemptionRequest");
        if (MailScriptsTable.Rows.Count > 0)
        {
            Mailbody = Convert.ToString(MailScriptsTable.Rows[0]["ScriptText"]);

            // Replace changes every occurrence, so a token used more than once in the template is
            // filled everywhere.
            Mailbody = Mailbody.Replace("<<lblemployeeid>>", rm.GetString("email_EmployeeId", ci));
            Mailbody = Mailbody.Replace("<<employeeid>>", Employee_Code_Id);
            Mailbody = Mailbody.Replace("<<lblemployeename>>", rm.GetString("email_EmployeeName", ci));
            Mailbody = Mailbody.Replace("<<employeename>>", EmployeeName);
            Mailbody = Mailbody.Replace("<<lblapplicationdate>>", "Date");
            Mailbody = Mailbody.Replace("<<applicationdate>>", ApplicationDate);
            Mailbody = Mailbody.Replace("<<lblintime>>", "In Time");
            Mailbody = Mailbody.Replace("<<intime>>", intime);
            Mailbody = Mailbody.Replace("<<lbllateby>>", "Late By");
            Mailbody = Mailbody.Replace("<<lateby>>", lateby);
            Mailbody = Mailbody.Replace("<<reason>>", strReason);
            Mailbody = Mailbody.Replace("<<lblreason>>", rm.GetString("email_Reason", ci));
            Mailbody = Mailbody.Replace("<<lblremarks>>", rm.GetString("email_Remarks", ci));
            Mailbody = Mailbody.Replace("<<remarks>>", remarks);
        }
        return Mailbody;
    }

}
