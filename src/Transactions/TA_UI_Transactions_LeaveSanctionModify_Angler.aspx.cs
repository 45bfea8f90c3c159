/*
 * Shows one leave application to an approver, lets them change its status or send a private note,
 * records the change and mails the people involved. Every request runs Page_Load, which loads
 * resource strings and rebuilds the private-notes and conversation tables from the database. On
 * the first visit only, it builds the menu and works out from the applicant's reporting-to and
 * sanctioning IDs which status options the current user may pick. btn_Save_Click re-reads the
 * application, checks the remarks, dates and borrow-leave rules, writes the new status and a
 * conversation entry, and then calls SendMail or SendPrivateNotes. State that must survive a
 * postback is kept in ViewState and Session. Instance fields such as checkEmail, strHtml and
 * strCrossdate are filled and read within one request, so the order of those calls matters.
 */
#region NameSpaces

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
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Net.Mail;
using System.Net.Mime;
using System.Collections.Generic;
using BusinessAccessLayer;


#endregion NameSpaces

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage
{

    #region Classes

    /// <summary>
    /// Data-access helpers shared by all methods of the page; like every field here they are
    /// created again with each new page instance, so nothing in them survives a postback.
    /// </summary>
    PermissionEventData_Angler objPermissionEventData = new PermissionEventData_Angler();
    LeaveApplicationEventData_Angler objLeaveApplicationEventData = new LeaveApplicationEventData_Angler();
    LeaveSettingsEventData_Angler objLeaveSettingsEventData = new LeaveSettingsEventData_Angler();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    /// <summary>
    /// Filled by UserRights with the result of the rights check; an empty first table means the
    /// user group lacks view rights.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Rows of the current leave application, one per leave line; filled in SanctionViewDetails on
    /// first load and again in btn_Save_Click, and a copy is kept in ViewState so SendMail can read
    /// level and designation IDs on the postback.
    /// </summary>
    DataTable dtSanctionView = new DataTable();

    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsLeaveConversation = new DataSet();
    DataSet dsLeavePrivateNotes = new DataSet();
    DataSet dsRecordsCount = new DataSet();
    DataSet dsYear = new DataSet();
    DataTable dtLeaveavailedinMonth = new DataTable();

    /// <summary>
    /// HTML table of the public conversation, built by ControlCreation through buildPage and put
    /// into the mail template at &lt;&lt;divMailThread&gt;&gt;; stays empty when the application
    /// has no conversation rows.
    /// </summary>
    string strHtml = string.Empty;
    /// <summary>
    /// HTML table of the private notes, built by PrivateNotesControlCreation and used only by
    /// SendPrivateNotes.
    /// </summary>
    string strHtmlPrivateNotes = string.Empty;
    /// <summary>
    /// HTML table of the leave lines, built in btn_Save_Click just before either mail method is
    /// called.
    /// </summary>
    string strHtmlLeaveDetails = string.Empty;
    /// <summary>
    /// Starts true on every request; set false when no recipient address is known or when any mail
    /// method throws, and then the final alert says the email was not sent.
    /// </summary>
    bool checkEmail = true;
    /// <summary>
    /// Read by buildPage to decide whether cells get width attributes; callers set it true only
    /// around their buildPage call and reset it straight after.
    /// </summary>
    bool blnPrivateNotes = false;
    /// <summary>
    /// True when the current user wrote the first private note or is among its To or CC addresses;
    /// this lets such a user in even without a sanctioning role, so it must be computed before
    /// UserRights, SanctionViewDetails and btn_Save_Click read it.
    /// </summary>
    bool blnCheckPrivateNotes = false;
    /// <summary>
    /// Set to "Yes" in btn_Save_Click when the leave lines start in different months; SendMail and
    /// SendPrivateNotes then pick the cross-date template and fill two month counts instead of one.
    /// </summary>
    string strCrossdate = string.Empty;
    /// <summary>
    /// Month number of the first leave line's From date, used as the reference when checking the
    /// other lines for a different month.
    /// </summary>
    string strMonthValue = string.Empty;
    /// <summary>
    /// Leave-availed counts and month names taken from LoadEmployeeLeaveAvailedinMonth; the second
    /// pair is filled only for cross-date applications.
    /// </summary>
    string strLeaveavailedinFirstMonth = string.Empty;
    string strLeaveavailedinSecondMonth = string.Empty;
    string strLeaveavailedinFirstMonthName = string.Empty;
    string strLeaveavailedinSecondMonthName = string.Empty;
    string ScriptType = string.Empty;
    int commentsBy = 0;
    /// <summary>
    /// Session date format, passed to cls_Common.DateConvertion when the leave lines are
    /// reformatted for the mail table.
    /// </summary>
    string gstrDateFormat = string.Empty;

    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Resource manager and culture used for every GetString call; Page_Load sets both before
    /// LoadStrings runs, and loadMenu replaces rm with an equal instance.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Taken from the LeaveApplication_Id query string on every request; Convert.ToInt32 turns a
    /// missing value into 0.
    /// </summary>
    private int LeaveApplication_Id;
    private int Employee_Id;
    private int LeaveTypeId;
    private string Status;
    private string Remarks;
    private string strEmailIdReportingTo;
    private string strEmailIdSanctionAuthority;
    private string EmployeeName;
    private string EmployeeEamilId;
    private string Employee_Code_Id;
    private string strLeaveApplicationDate;
    private string strNoOfDays;
    private string Leave_FromDate;
    private string Leave_ToDate;
    private string reportingToEmployee;
    private string sanctioningEmployee;
    private string levelName;
    private string strYearSettingsFromdate;
    private string strYearSettingsTodate;
    /// <summary>
    /// Comma-joined CheckedIDs of all leave lines, built in SanctionViewDetails and stored in
    /// Session.
    /// </summary>
    private string LeaveApplicationIDs;
    private double NumberOfDays;
    /// <summary>
    /// Top-level organisation ID found from the applicant's level; also kept in ViewState under
    /// CompanyId.
    /// </summary>
    private int gintCompanyId;
    #endregion Classes

   

    #region EventHandlers

    protected override void  Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

       
        // Sessions with Edition "1" are sent to the landing page; Response.Redirect ends the
        // response here, so none of the code below runs for them.
        if (Convert.ToString(Session["Edition"]) == "1")
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

        string strCookieName;
        // The active-language session value is used directly as the resource base name; loadMenu
        // compares the same value with "Resources.Resource_AR" to pick the right-to-left menu
        // markup.
        strCookieName = (String)Session["Session_ActiveLanguage"];


        //Read the ResourceManager instance about CurrentUICulture of the executing thread.
        rm = new ResourceManager(strCookieName, System.Reflection.Assembly.Load("App_GlobalResources"));
        // The thread culture, not the resource name, decides which localized strings GetString
        // returns.
        ci = Thread.CurrentThread.CurrentCulture;

        // Needs rm and ci, so it has to stay after the two assignments above.
        LoadStrings(ci);

        LeaveApplication_Id = Convert.ToInt32(Request.QueryString["LeaveApplication_Id"]);
        // Kept in ViewState so the borrow-leave checks in btn_Save_Click can pass the same ID to
        // GetRemainingNumberOfLeaves.
        this.ViewState["vsLeaveApplication_Id"] = LeaveApplication_Id;

        // Runs before the first-visit block because it sets blnCheckPrivateNotes, which UserRights
        // and SanctionViewDetails read. On a postback it runs before btn_Save_Click, so the flag
        // is fresh for the save-time access check.
        PrivateNotesControlCreation();
        //Loading Current Year fromdate and todate.

        cls_Common objCommon = new cls_Common();
        // Only the first row of the year setting is used; its FromDate and ToDate are kept as
        // text.
        dsYear = objCommon.GetYearsetting();
        if (dsYear.Tables[0].Rows.Count > 0)
        {
            strYearSettingsFromdate = dsYear.Tables[0].Rows[0]["FromDate"].ToString();
            strYearSettingsTodate = dsYear.Tables[0].Rows[0]["ToDate"].ToString();
            dsYear.Dispose();
        }
        else
        {
            // Without a year setting the page registers an alert that sends the browser to the
            // year-setting page; the server code below still runs for this request.
            string strScript;
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('Define Year Setting in Organization Settings');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strScript);
        }

    

        if (!IsPostBack)
        {
             // The menu HTML is built once per session: when TopMenuPrevious already holds markup,
             // GenerateMenu, loadMenu and LoadYear are all skipped, so the year label is filled
             // only on the request that builds the menu.
             if (Convert.ToString(Session["TopMenuPrevious"]) != "")
            {
               
            }
             else
             {
                 //loading menus with dynamic content from db
                 GenerateMenu();
                 loadMenu();
                 LoadYear();
             }



             // Uses the same page number, 260, that UserRights passes to checkRights.
             objCommon.menu("LeaveTransaction", "260");

            // Each comma-separated code is compared as text with the session's EmployeeCodeId; a
            // missing session value makes ToString throw.
            string strUserCode = "2,7,18000000";
            string[] strEmployeeCodeUserCode = strUserCode.Split(',');
            Boolean blnCheckUserRights = false;
            for (int i = 0; i < strEmployeeCodeUserCode.Length; i++)
            {
                if (strEmployeeCodeUserCode[i].ToString() == Session["EmployeeCodeId"].ToString())
                {
                    blnCheckUserRights = true;
                }
            }

            if (blnCheckUserRights == true)
            {
            }

            // UserRights may redirect before any data is loaded; SanctionViewDetails then fills
            // the labels, the grid and the ViewState entries that later postbacks depend on.
            UserRights();
            SanctionViewDetails();
            // On the first visit the private-notes area starts hidden; on postbacks the client
            // script decides whether to show or hide it.
            Page.RegisterStartupScript("HidePrivateNotes", "<script>hidedivPrivateNotes();</script>");
        }

        if (IsPostBack)
        {
            Page.RegisterStartupScript("ShowHidePrivateNotes", "<script>showhidedivPrivateNotes();</script>");
        }

       
        // Runs on every request because controls added in code are not kept across postbacks, and
        // because it refreshes strHtml, which SendMail puts into the mail body.
        ControlCreation();

        // SuperAdmin users and users whose HasSpecialRights is the string "True" keep the
        // intimation radios. Others keep them only when the first load stored role 1 or 2 in
        // vsCommentsBy, and nothing is disabled when that ViewState entry is missing.
        if (Session["UserGroupName"].ToString() == "SuperAdmin" || Session["HasSpecialRights"].ToString() == "True")
        {
        }
        else
        {
            if (this.ViewState["vsCommentsBy"] != null)
            {
                if (Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 1 || Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 2)
                {
                }
                else
                {
                    rbtnP.Enabled = false;
                    rbtnUPWI.Enabled = false;
                    rbtnUPWOI.Enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Loads the active year setting into Session and keeps a display label for it in the
    /// application Cache, which is shared by all users.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objLeaveTransactions = new cls_Common();
        DataSet dsyearSetting = new DataSet();

        string strActiveYearSetting = string.Empty;
        string strActiveYearSettingStartYear = string.Empty;
        string strActiveYearSettingStartMonth = string.Empty;
        string strActiveYearSettingEndYear = string.Empty;
        string strActiveYearSettingEndMonth = string.Empty;

        dsyearSetting = objLeaveTransactions.GetYearsetting();
        if (dsyearSetting.Tables[0].Rows.Count > 0)
        {
            // These session values are read by other pages; SearchFromDate is stored as a DateTime
            // here but as a formatted string in the no-setting branch below.
            Session["YearSettingsId"] = Convert.ToInt32(dsyearSetting.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsyearSetting.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsyearSetting.Tables[0].Rows[0]["YearSettingToDate"]);
            strActiveYearSettingStartYear = dsyearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            strActiveYearSettingStartMonth = dsyearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            strActiveYearSettingEndYear = dsyearSetting.Tables[0].Rows[0]["EndYear"].ToString();
            strActiveYearSettingEndMonth = dsyearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            Session["SearchFromDate"] = Convert.ToDateTime(dsyearSetting.Tables[0].Rows[0]["FromDate"]);
            // Joins month and year parts, for example StartMonth "April" and EndMonth "March" give
            // "April <StartYear> - March <EndYear>".
            strActiveYearSetting = strActiveYearSettingStartMonth + " " + strActiveYearSettingStartYear + " - " + strActiveYearSettingEndMonth + " " + strActiveYearSettingEndYear;
            // Because the Cache is shared across sessions, an existing label is replaced only when
            // the active year setting has changed.
            string strYearFromCache = Convert.ToString(Cache["ActiveYearSetting"]);
            if (strYearFromCache == null || strYearFromCache == string.Empty)
            {
                // TimeSpan(days, hours, minutes, seconds, ms) gives a sliding expiry equal to the
                // session timeout in minutes; DateTime.MaxValue is the value ASP.NET uses for no
                // absolute expiry.
                System.TimeSpan slidingExpireTime = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYearSetting, null, System.DateTime.MaxValue, slidingExpireTime, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                if (strActiveYearSetting != strYearFromCache)
                {
                    System.TimeSpan slidingExpireTime = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYearSetting, null, System.DateTime.MaxValue, slidingExpireTime, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else
        {
            // With no active setting, an empty label is cached so LoadYear blanks the year
            // display, and the search start date becomes today's date in the session format.
            System.TimeSpan slidingExpireTime = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            HttpContext.Current.Cache.Remove("ActiveYearSetting");
            HttpContext.Current.Cache.Insert("ActiveYearSetting", string.Empty, null, System.DateTime.MaxValue, slidingExpireTime, System.Web.Caching.CacheItemPriority.NotRemovable, null);

            Session["SearchFromDate"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString()); ;
        }
    }

    /// <summary>
    /// Copies the cached year label into the master page's labels; both labels must exist in the
    /// master page, or the casts yield null and the assignments throw.
    /// </summary>
    private void LoadYear()
    {

        Label lblYear = (Label)Master.FindControl("lblYear");
        Label lblYearData = (Label)Master.FindControl("lblYearData");
        string strYearFromCache = Convert.ToString(Cache["ActiveYearSetting"]);
        if (strYearFromCache != null && strYearFromCache != "")
        {
            lblYear.Text = rm.GetString("Year", ci);
            lblYearData.Text = strYearFromCache;

            // Each full month name is shortened with an ordinal, case-sensitive Replace, so
            // "September ... - August ..." becomes "Sep ... - Aug ..."; "May" is replaced by
            // itself and stays unchanged.
            if (lblYearData.Text.Contains("January"))
            {
                lblYearData.Text = lblYearData.Text.Replace("January", "Jan");
            }
            if (lblYearData.Text.Contains("February"))
            {
                lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            }
            if (lblYearData.Text.Contains("March"))
            {
                lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            }
            if (lblYearData.Text.Contains("April"))
            {
                lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            }
            if (lblYearData.Text.Contains("May"))
            {
                lblYearData.Text = lblYearData.Text.Replace("May", "May");
            }
            if (lblYearData.Text.Contains("June"))
            {
                lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            }
            if (lblYearData.Text.Contains("July"))
            {
                lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            }
            if (lblYearData.Text.Contains("August"))
            {
                lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            }
            if (lblYearData.Text.Contains("September"))
            {
                lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            }
            if (lblYearData.Text.Contains("October"))
            {
                lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            }
            if (lblYearData.Text.Contains("November"))
            {
                lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            }
            if (lblYearData.Text.Contains("December"))
            {
                lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
            }
        }
        else
        {

            // When the cache is empty only the data label is cleared; lblYear keeps whatever text
            // it had.
            lblYearData.Text = string.Empty;
        }

    }

    /// <summary>
    /// Builds the sidebar menu HTML for the user's group and edition and stores it in Session for
    /// the master page to render.
    /// </summary>
    private void loadMenu()
    {
        CultureInfo ci;
        String strCookieName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCookieName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

      

        // The Demo session value selects the edition filter passed to getUserMenu; any value other
        // than "Standard" or "Express" passes an empty edition.
        string strEdition = string.Empty;
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                strEdition = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                strEdition = "Express";
            }
        }

        cls_Common objcommon = new cls_Common();
        DataSet dsMenu = new DataSet();
        DataSet dsSubMenu = new DataSet();
        DataSet dsReportMainGroup = new DataSet();
        DataSet dsReportSubGroup = new DataSet();

        int i = 0;
        int j = 0;
        int count = 1;

        String strMenu = string.Empty;

        // The Arabic resource set gets a different markup in which report groups are nested under
        // submenu items; every other language gets the three-level tree built in the else branch.
        if (strCookieName == "Resources.Resource_AR")
        {
           
            //loading menu
            strMenu += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";

            strMenu = "<ul class='treeview-menu'>";
            // A userGroup_Id of 0 skips all database calls, leaving only the wrapper tags.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
                {
                    dsMenu = objcommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strEdition);
                    for (int mm = 0; mm < dsMenu.Tables[0].Rows.Count; mm++)
                    {
                        string strDisplayName = dsMenu.Tables[0].Rows[mm]["displayName"].ToString();
                        // displayName is a resource key, not display text; GetString returns the
                        // localized caption used for both the title and the visible text.
                        strMenu = strMenu + "<li class='hasmore'><a href='" + dsMenu.Tables[0].Rows[mm]["path"] + "' title='" + rm.GetString(strDisplayName, ci) + " '><span>" + rm.GetString(strDisplayName, ci) + "</span> </a>";
                        dsSubMenu = objcommon.getUserMenu(Convert.ToInt32(dsMenu.Tables[0].Rows[mm]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strEdition);
                        strMenu += "<ul class='treeview-menu'>";
                        for (int j1 = 0; j1 < dsSubMenu.Tables[0].Rows.Count; j1++)
                        {
                            string strDisplayNameSub = dsSubMenu.Tables[0].Rows[j1]["displayName"].ToString();

                            string[] link = dsMenu.Tables[0].Rows[mm]["path"].ToString().Split("/".ToCharArray());

                            if (dsSubMenu.Tables[0].Rows[j1]["path"].ToString() != string.Empty)
                            {

                                strMenu = strMenu + "<li class='hasmore'><a href='" + dsSubMenu.Tables[0].Rows[j1]["path"] + "' title='" + rm.GetString(strDisplayNameSub, ci) + " '>" + rm.GetString(strDisplayNameSub, ci) + " </a>";

                            }
                            else
                            {
                                strMenu = strMenu + "<li class='hasmore'><a title='" + rm.GetString(strDisplayNameSub, ci) + " '><span class='nav-arrow'>" + rm.GetString(strDisplayNameSub, ci) + " </span></a>";
                            }

                            // Report groups are fetched again for every submenu item; a submenu
                            // whose pageId equals a group's ParentIdForSubMenu receives a nested
                            // dropdown of that group's reports.
                            dsReportMainGroup = objcommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                            for (int kk = 0; kk < dsReportMainGroup.Tables[0].Rows.Count; kk++)
                            {
                                //If Main Group is Report, then a submenu group will be  created  any report in 
                                //that particular group will be appended in this submenu group.
                                if (dsSubMenu.Tables[0].Rows[j1]["pageId"].ToString() == dsReportMainGroup.Tables[0].Rows[kk]["ParentIdForSubMenu"].ToString())
                                {
                                    dsReportSubGroup = objcommon.getReportMenu(dsReportMainGroup.Tables[0].Rows[kk]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                    strMenu = strMenu + "<ul class='dropdown'>";
                                    for (j = 0; j <= dsReportSubGroup.Tables[0].Rows.Count - 1; j++)
                                    {
                                        string strDisplayReportName = dsReportSubGroup.Tables[0].Rows[j]["displayName"].ToString();
                                        strMenu = strMenu + "<li class='hasmore'><a href='" + dsReportSubGroup.Tables[0].Rows[j]["path"] + "' title='" + rm.GetString(strDisplayReportName, ci) + " '>" + rm.GetString(strDisplayReportName, ci) + "</a></li>";
                                    }
                                    strMenu = strMenu + "</ul>";
                                }
                            }
                            strMenu = strMenu + "</li>";
                        }
                        strMenu = strMenu + "</ul>";
                        strMenu = strMenu + "</li>";

                        dsSubMenu.Dispose();
                        count = count + 1;
                    }
                }
                strMenu = strMenu + "</ul>";
                strMenu += "</div>";

            }
            else
            {
                // Top-level items come from getUserMenu with parent 0; each item's pageid is then
                // used as the parent for its children.
                if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
                {
                    dsMenu = objcommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strEdition);
                    for (int mm = 0; mm < dsMenu.Tables[0].Rows.Count; mm++)
                    {
                      
                        string strDisplayName = Convert.ToString(dsMenu.Tables[0].Rows[mm]["displayName"]);
                        // Resource keys are derived by suffix: displayName_Title supplies the
                        // tooltip and displayName_Icon supplies the image file name under
                        // dist/img/.
                        string strDisplayTitle = strDisplayName + "_Title";
                        string strDisplayIcon = strDisplayName + "_Icon";
                        dsSubMenu = objcommon.getUserMenu(Convert.ToInt32(dsMenu.Tables[0].Rows[mm]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strEdition);

                        // Items with children get a chevron and open a nested list, which is
                        // closed after the child loop only under the same row-count condition, so
                        // the tags stay balanced.
                        if (dsSubMenu.Tables[0].Rows.Count > 0)
                        {
                            strMenu += "<li id='" + Convert.ToString(dsMenu.Tables[0].Rows[mm]["displayName"]) + "'><a class='menu-hed' href='" + dsMenu.Tables[0].Rows[mm]["path"] + "' id='" + Convert.ToString(dsMenu.Tables[0].Rows[mm]["pageid"]) + "' title='" + rm.GetString(strDisplayTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strDisplayIcon, ci) + "'><span>" + rm.GetString(strDisplayName, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                            strMenu = strMenu + "<ul class='treeview-menu'>";
                        }

                        else
                        {
                            strMenu += "<li id='" + Convert.ToString(dsMenu.Tables[0].Rows[mm]["displayName"]) + "'><a class='menu-hed' href='" + dsMenu.Tables[0].Rows[mm]["path"] + "' id='" + Convert.ToString(dsMenu.Tables[0].Rows[mm]["pageid"]) + "' title='" + rm.GetString(strDisplayTitle, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strDisplayIcon, ci) + "'><span>" + rm.GetString(strDisplayName, ci) + "</span></a>";
                        }
                        for (int j1 = 0; j1 < dsSubMenu.Tables[0].Rows.Count; j1++)
                        {
                            string strDisplayNameSub = Convert.ToString(dsSubMenu.Tables[0].Rows[j1]["displayName"]);
                            string strDisplaySubTitle = strDisplayNameSub + "_Title";
                            string[] link = Convert.ToString(dsMenu.Tables[0].Rows[mm]["path"]).Split("/".ToCharArray());
                            // A child without a path renders as a non-navigating anchor with a
                            // chevron, because it only opens its own third-level list.
                            if (dsSubMenu.Tables[0].Rows[j1]["path"].ToString() != string.Empty)
                            {

                                strMenu += "<li id='" + Convert.ToString(dsSubMenu.Tables[0].Rows[j1]["displayName"]) + "'><a href='" + dsSubMenu.Tables[0].Rows[j1]["path"] + "' id='" + Convert.ToString(dsSubMenu.Tables[0].Rows[j1]["pageid"]) + "' title='" + rm.GetString(strDisplaySubTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strDisplayNameSub, ci) + " </a>";
                            }
                            else
                            {
                                strMenu += "<li id='" + Convert.ToString(dsSubMenu.Tables[0].Rows[j1]["displayName"]) + "'><a id='" + Convert.ToString(dsSubMenu.Tables[0].Rows[j1]["pageid"]) + "' title='" + rm.GetString(strDisplaySubTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strDisplayNameSub, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                            }
                            // The third level is read with the child's pageId as parent; an empty
                            // result adds no nested list.
                            dsReportMainGroup = objcommon.getUserMenu(Convert.ToInt32(dsSubMenu.Tables[0].Rows[j1]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), strEdition);
                            if (dsReportMainGroup.Tables[0].Rows.Count > 0)
                            {
                                strMenu += "<ul class='treeview-menu' id='" + dsSubMenu.Tables[0].Rows[j1]["displayname"].ToString() + "' style='padding:10px'>";
                                for (int k = 0; k < dsReportMainGroup.Tables[0].Rows.Count; k++)
                                {
                                    string strChildDisplayName = Convert.ToString(dsReportMainGroup.Tables[0].Rows[k]["displayName"]);
                                    string strChildDisplayTitle = strChildDisplayName + "_Title";
                                        strMenu += "<li class='active' id='" + Convert.ToString(dsReportMainGroup.Tables[0].Rows[k]["displayName"]) + "' style='padding-left:8px'><a href='" + dsReportMainGroup.Tables[0].Rows[k]["path"] + "' id='" + Convert.ToString(dsReportMainGroup.Tables[0].Rows[k]["pageid"]) + "' title='" + rm.GetString(strChildDisplayTitle, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strChildDisplayName, ci) + "</a></li>";
                                }
                                // A separator item is added only when a child has exactly two
                                // third-level entries.
                                if( dsReportMainGroup.Tables[0].Rows.Count == 2)
                                {
                                    strMenu += "<li class='line-spec'></li>";
                                }
                                strMenu += "</ul>";
                            }
                            strMenu += "</li>";
                        }
                        if (dsSubMenu.Tables[0].Rows.Count > 0)
                        {
                            strMenu += "</ul>";
                        }
                        strMenu += "</li>";

                        dsSubMenu.Dispose();
                        count = count + 1;

                       
                    }
                }
            }
            // TopMenu is what gets rendered; TopMenuPrevious is what Page_Load checks to skip
            // rebuilding the menu on later requests in this session.
            dsMenu.Clear();
            dsMenu.Dispose();
            this.Session["TopMenu"] = strMenu;
            this.Session["TopMenuPrevious"] = strMenu;
    }

    /// <summary>
    /// Builds the on-page conversation table and a parallel DataTable whose HTML version, strHtml,
    /// goes into the status mail.
    /// </summary>
    private void ControlCreation()
    {
        // The column names of this table become the header cells of the mailed table, because
        // buildPage writes ColumnName as header text.
        DataTable dtReplyResend = new DataTable();
        dtReplyResend.TableName = "dtReplyResend";
        DataColumn dcDate = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Comments By");
        DataColumn dcComments = new DataColumn("Comments");
        dtReplyResend.Columns.Add(dcDate);
        dtReplyResend.Columns.Add(dcCommentsBy);
        dtReplyResend.Columns.Add(dcComments);

        dsLeaveConversation = objLeaveApplicationEventData.GetLeaveConversation(LeaveApplication_Id);

        DataRow drTr;
        // With no conversation rows the div is hidden and strHtml stays empty, so SendMail
        // replaces <<divMailThread>> with an empty string.
        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            Table newTable = new Table();
            //Adding properties to controls like labels textboxes through code.
            newTable.BorderWidth = 1;
            newTable.BorderColor = System.Drawing.Color.White;
            newTable.CellPadding = 5;
            newTable.CellSpacing = 0;
            newTable.CssClass = "table das-table1";
            newTable.Attributes.Add("border", "1");

            TableHeaderRow HeaderTableRow = new TableHeaderRow();
            HeaderTableRow.CssClass = "empheader";
            TableHeaderCell newHeaderTableCell;

            newHeaderTableCell = new TableHeaderCell();
             newHeaderTableCell.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newHeaderTableCell = new TableHeaderCell();
            newHeaderTableCell.Text = rm.GetString("leaveConversationHeading1", ci);
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newHeaderTableCell = new TableHeaderCell();
            newHeaderTableCell.Text = rm.GetString("leaveConversationHeading2", ci);
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newTable.Rows.Add(HeaderTableRow);

            if (dsLeaveConversation != null && dsLeaveConversation.Tables.Count > 0)
            {
                if (dsLeaveConversation.Tables[0].Rows.Count > 0)
                {
                    int iRow = 0;
                    foreach (DataRow dr in dsLeaveConversation.Tables[0].Rows)
                    {

                        drTr = dtReplyResend.NewRow();
                        TableRow newTableRow = new TableRow();
                        TableCell newTableCell;
                        Label lblLeaveConversationDateTime;

                        newTableCell = new TableCell();
                        lblLeaveConversationDateTime = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        newTableCell.Width = 200;
                        // Date and time are formatted separately with the session formats and
                        // joined by a space, e.g. formats "dd/MM/yyyy" and "HH:mm" give text
                        // shaped like "dd/MM/yyyy HH:mm"; the same text goes into the mail table.
                        lblLeaveConversationDateTime.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        drTr["Date"] = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());

                        newTableCell.Controls.Add(lblLeaveConversationDateTime);
                        newTableRow.Cells.Add(newTableCell);

                        newTableCell = new TableCell();
                        Label lblLeaveConversationCommentBy;
                        lblLeaveConversationCommentBy = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        newTableCell.Width = 200;
                        // All four CommentsBy codes 0 to 3 resolve the name the same way, through
                        // Emp_Id; any other code leaves the cell blank. Each branch calls
                        // GetEmployeeName twice, once for the label and once for the mail row.
                        if (dr["CommentsBy"].ToString() == "0")
                        {
                            lblLeaveConversationCommentBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drTr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        else if (dr["CommentsBy"].ToString() == "1")
                        {
                            lblLeaveConversationCommentBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drTr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        else if (dr["CommentsBy"].ToString() == "2")
                        {
                            lblLeaveConversationCommentBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drTr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }
                        else if (dr["CommentsBy"].ToString() == "3")
                        {
                            lblLeaveConversationCommentBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drTr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                        }

                        newTableCell.Controls.Add(lblLeaveConversationCommentBy);
                        newTableRow.Cells.Add(newTableCell);

                        newTableCell = new TableCell();

                        Label lblLeaveConversationNotes;
                        lblLeaveConversationNotes = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        // Comment text is HTML-encoded before it is put into the on-page label.
                        lblLeaveConversationNotes.Text = HttpUtility.HtmlEncode(dr["Comments"].ToString());
                        drTr["Comments"] = dr["Comments"].ToString();
                        newTableCell.Controls.Add(lblLeaveConversationNotes);
                        newTableRow.Cells.Add(newTableCell);

                        newTable.Rows.Add(newTableRow);


                        iRow++;
                        dtReplyResend.Rows.Add(drTr);
                    }
                }

            }
            divLeaveConversation.Controls.Add(newTable);
        }
        else
        {
            divLeaveConversation.Visible = false;
        }

        // The flag makes buildPage give the three columns widths of 20%, 20% and 60%; it is reset
        // so the leave-details table built later gets no widths.
        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            blnPrivateNotes = true;
            strHtml = buildPage("ReplyResend", dtReplyResend);
            blnPrivateNotes = false;
        }
     }

    /// <summary>
    /// Builds the private-notes table and decides blnCheckPrivateNotes; its HTML version,
    /// strHtmlPrivateNotes, is used by SendPrivateNotes.
    /// </summary>
    private void PrivateNotesControlCreation()
    {
        DataTable dtReplyResend = new DataTable();
        dtReplyResend.TableName = "dtPrivateNotes";
        DataColumn dcDate = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Notes By");
        DataColumn dcComments = new DataColumn("Notes");
        dtReplyResend.Columns.Add(dcDate);
        dtReplyResend.Columns.Add(dcCommentsBy);
        dtReplyResend.Columns.Add(dcComments);


        dsLeavePrivateNotes = objLeaveApplicationEventData.GetLeavePrivateNotes(LeaveApplication_Id);

        DataRow drTr;
        if (dsLeavePrivateNotes.Tables[0].Rows.Count > 0)
        {
            Table newTable = new Table();
            //Adding properties to controls like labels textboxes through code.
            newTable.BorderWidth = 1;
            newTable.BorderColor = System.Drawing.Color.White;
            newTable.CellPadding = 5;
            newTable.CellSpacing = 0;
            newTable.CssClass = "table das-table1";
            newTable.Attributes.Add("border", "1");

            TableHeaderRow HeaderTableRow = new TableHeaderRow();
            TableHeaderCell newHeaderTableCell;

            newHeaderTableCell = new TableHeaderCell();
            newHeaderTableCell.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newHeaderTableCell = new TableHeaderCell();
            newHeaderTableCell.Text = "Notes By";
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newHeaderTableCell = new TableHeaderCell();
            newHeaderTableCell.Text = "Notes";
            newHeaderTableCell.HorizontalAlign = HorizontalAlign.Left;
            HeaderTableRow.Cells.Add(newHeaderTableCell);

            newTable.Rows.Add(HeaderTableRow);

            if (dsLeavePrivateNotes != null && dsLeavePrivateNotes.Tables.Count > 0)
            {
                if (dsLeavePrivateNotes.Tables[0].Rows.Count > 0)
                {
                    // Cleared before the rows are checked, so the flag reflects only the current
                    // data.
                    blnCheckPrivateNotes = false;
                    int iRow = 0;
                    foreach (DataRow dr in dsLeavePrivateNotes.Tables[0].Rows)
                    {

                        // The loop stops after the first row, so only the first note returned is
                        // shown, mailed and used to grant access.
                        if (iRow == 1)
                        {
                            break;
                        }
                        drTr = dtReplyResend.NewRow();
                        TableRow newTableRow = new TableRow();
                        TableCell newTableCell;
                        Label lblNotesConversationRepliedOn;

                        newTableCell = new TableCell();
                        lblNotesConversationRepliedOn = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        newTableCell.Width = 200;
                        // Row-suffixed IDs keep the generated labels unique inside the page's
                        // naming container.
                        lblNotesConversationRepliedOn.ID = "lblNotesConversationRepliedOn" + iRow;
                        lblNotesConversationRepliedOn.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        drTr["Date"] = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                        newTableCell.Controls.Add(lblNotesConversationRepliedOn);
                        newTableRow.Cells.Add(newTableCell);

                        // NotesBy is compared as text with the current user's EmpAutoId; the same
                        // raw value is shown in the Notes By column.
                        if (dr["NotesBy"].ToString() == Session["EmpAutoId"].ToString())
                        {
                            blnCheckPrivateNotes = true;
                        }
                       
                        // ContainsMailId splits the stored list on ';' and compares trimmed
                        // addresses without regard to case; a DBNull cell becomes an empty string
                        // and never matches.
                        if (ContainsMailId(dr["ToMailIds"].ToString(), this.Session["loginEmailId"].ToString()))
                        {
                            blnCheckPrivateNotes = true;
                        }

                        if (ContainsMailId(dr["CcMailIds"].ToString(), this.Session["loginEmailId"].ToString()))
                        {
                            blnCheckPrivateNotes = true;
                        }
                        

                        newTableCell = new TableCell();

                        Label lblLeaveConversationNotesBy;
                        lblLeaveConversationNotesBy = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        newTableCell.Width = 200;
                        lblLeaveConversationNotesBy.ID = "lblLeaveConversationNotesBy" + iRow;
                        lblLeaveConversationNotesBy.Text = dr["NotesBy"].ToString();
                        drTr["Notes By"] = dr["NotesBy"].ToString();
                        newTableCell.Controls.Add(lblLeaveConversationNotesBy);
                        newTableRow.Cells.Add(newTableCell);

                        newTableCell = new TableCell();

                        Label lblLeaveConversationNotes;
                        lblLeaveConversationNotes = new Label();
                        newTableCell.BorderWidth = 1;
                        newTableCell.BorderColor = System.Drawing.Color.White;
                        newTableCell.ColumnSpan = 1;
                        lblLeaveConversationNotes.ID = "lblLeaveConversationNotes" + iRow;
                        lblLeaveConversationNotes.Text = HttpUtility.HtmlEncode(dr["Notes"].ToString());
                        drTr["Notes"] = dr["Notes"].ToString();
                        newTableCell.Controls.Add(lblLeaveConversationNotes);
                        newTableRow.Cells.Add(newTableCell);

                        newTable.Rows.Add(newTableRow);


                        iRow++;
                        dtReplyResend.Rows.Add(drTr);
                    }
                }

            }
            divNotesConversation.Controls.Add(newTable);
        }
        else
        {
            divNotesConversation.Visible = false;
        }

        // Built only when at least one note exists; otherwise strHtmlPrivateNotes stays empty and
        // SendPrivateNotes puts nothing at <<divMailPrivateNotesThread>>.
        if (dsLeavePrivateNotes.Tables[0].Rows.Count > 0)
        {
            blnPrivateNotes = true;
            strHtmlPrivateNotes = buildPage("PrivateNotes", dtReplyResend);
            blnPrivateNotes = false;
        }
    }

    

    /// <summary>

    /// This function is used to viw all details of Leave that to be changed

    /// </summary>

    private void SanctionViewDetails()
    {
        // The current user's group name is read here so that a SuperAdmin group can override the
        // role-based radio rules further down.
        DataSet dsGroupName = new DataSet();
        dsGroupName = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));

        DataSet ds_Company = new DataSet();
        DataTable dtSanctioningAuthority = new DataTable();
        DataTable dtReportingTo = new DataTable();
        int currentEmployeeID = 0;
        int iApplicantId = 0;
        string strCCMailId = string.Empty;
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);

        //Code snippet to add all the leave applications into a session variable to saction them
        if (dtSanctionView.Rows.Count > 0)
        {
            // Each row's CheckedIDs is appended with a comma, so two rows holding "a" and "b" give
            // "a,b"; the list is kept in Session and cleared after a successful save.
            for (int m = 0; m < dtSanctionView.Rows.Count; m++)
            {
                if (LeaveApplicationIDs == string.Empty || LeaveApplicationIDs == null)
                {
                    LeaveApplicationIDs = dtSanctionView.Rows[m]["CheckedIDs"].ToString();
                }
                else
                {
                    LeaveApplicationIDs = LeaveApplicationIDs + ',' + dtSanctionView.Rows[m]["CheckedIDs"].ToString();
                }
            }
            Session["LeaveApplicationIDs"] = LeaveApplicationIDs;
        }

        // With no rows an alert and a client-side redirect to the sanction list are registered;
        // the method then returns without filling any controls.
        if (dtSanctionView.Rows.Count == 0)
        {
            string strScript = string.Empty;
            strScript += "<script language='javascript'>";
            strScript += "alert('No records found');";
            strScript += "location.replace('TA_UI_Transactions_LeaveSanction.aspx')";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertPA5dd3674", strScript);
        }

        else
        {
            // To hold applicant Employee Ids, Sanctioning Authority Ids and Reporting To Ids in ViewState
            this.ViewState["dtSanctionView"] = dtSanctionView;

            // Blank availed-month or availed-year values are shown as "0.0".
            if (dtSanctionView.Rows[0]["LeaveAvailedMonth"].ToString() != string.Empty)
            {
                lblLeaveAvailedMonthData.Text = dtSanctionView.Rows[0]["LeaveAvailedMonth"].ToString();
            }
            else
            {
                lblLeaveAvailedMonthData.Text = "0.0";
            }

            if (dtSanctionView.Rows[0]["LeaveAvailedYear"].ToString() != string.Empty)
            {
                lblLeaveAvailedYearData.Text = dtSanctionView.Rows[0]["LeaveAvailedYear"].ToString();
            }
            else
            {
                lblLeaveAvailedYearData.Text = "0.0";
            }

            grv_LeaveApplication.DataSource = dtSanctionView;
            grv_LeaveApplication.DataBind();
            // Kept in Session so btn_Save_Click can compare column counts before reshaping its own
            // copy of the table.
            this.Session["vSLeaveDetails"] = (DataTable)grv_LeaveApplication.DataSource;

            int iAppicantEmployee_Id_In_View = 0;
            // A DBNull Employee_Id leaves the value at 0, and vSEmployeeId is then not written to
            // ViewState.
            if (dtSanctionView.Rows[0]["Employee_Id"] != System.DBNull.Value)
            {
                iAppicantEmployee_Id_In_View = int.Parse(dtSanctionView.Rows[0]["Employee_Id"].ToString());
                this.ViewState["vSEmployeeId"] = iAppicantEmployee_Id_In_View;
            }

            /*If applicant tries to view his leave the he has applied in his account no action should be allowed, no buttons must be available to apply
            for the leave, no buttons are available to update/delete the leave. So he will be redirected to the transaction landing page*/

            currentEmployeeID = Convert.ToInt32(Session["EmpAutoId"]);
            // Applicants may not act on their own application; Response.Redirect ends the response
            // here.
            if (iAppicantEmployee_Id_In_View == currentEmployeeID)
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }

            // Applicant Employee Ids, Sanctioning Authority Ids and Reporting To Ids are assigned in variables

            if (dtSanctionView.Rows[0]["Emp_Id"] != System.DBNull.Value)
            {
                iApplicantId = int.Parse(dtSanctionView.Rows[0]["Emp_Id"].ToString());
            }
            // The reason is kept for the <<Reason>> placeholder of both mail templates.
            this.ViewState["vwReason"] = dtSanctionView.Rows[0]["Reason"].ToString();
            int iApproval = 0;
            int iLevelOfStaff = 0;
            int iReportingToEmployeeId = 0;
            int iSanctioningEmployeeId = 0;
            org_levelsEventData objEmployeeData = new org_levelsEventData();
            DataSet dds = new DataSet();

            DataSet dsDeptMails = new DataSet();
            // Department To and CC addresses are read from the first row of the result, so at
            // least one row is expected for the level.
            dsDeptMails = objLeaveSettingsEventData.GetDepartmentMailIds(Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
            this.ViewState["vsStrApprovalToDept"] = dsDeptMails.Tables[0].Rows[0]["ToMailIds"].ToString();
            this.ViewState["vsStrApprovalCCDept"] = dsDeptMails.Tables[0].Rows[0]["CCMailIds"].ToString();

            // The parent levels are first set up from the application's level, then fetched; the
            // first row's LevelID of that result is used as the company ID for the leave settings.
            objEmployeeData.GetOrgParentLevels_FromID(Convert.ToInt32(dtSanctionView.Rows[0]["LevelId"]));
            dds = objEmployeeData.GetOrgParentLevels();
            gintCompanyId = Convert.ToInt32(dds.Tables[0].Rows[0]["LevelID"].ToString());
            this.ViewState["CompanyId"] = gintCompanyId;
            ds_Company = objLeaveSettingsEventData.GetLeaveSettingsByComId(gintCompanyId);
            //Getting  Settings data from database


            if (ds_Company.Tables.Count > 0)
            {
                dtSanctioningAuthority = ds_Company.Tables[0];
            }

            if (dtSanctioningAuthority.Rows.Count > 0)
            {
                // Only the exact text "True" sets iApproval to 1; any other non-empty value or
                // DBNull leaves it 0.
                if (dtSanctioningAuthority.Rows[0]["Approval"] != System.DBNull.Value && dtSanctioningAuthority.Rows[0]["Approval"].ToString() != string.Empty)
                {
                    if (dtSanctioningAuthority.Rows[0]["Approval"].ToString() == "False")
                    {
                        iApproval = 0;
                    }
                    else if (dtSanctioningAuthority.Rows[0]["Approval"].ToString() == "True")
                    {
                        iApproval = 1;
                    }
                }
                // The approval CC list from leave settings is kept in ViewState and passed to
                // SendMail as ApprovalCC; without it an empty string is stored.
                if (dtSanctioningAuthority.Rows[0]["ApprovalCC"] != System.DBNull.Value && dtSanctioningAuthority.Rows[0]["ApprovalCC"].ToString() != string.Empty)
                {
                    strCCMailId = dtSanctioningAuthority.Rows[0]["ApprovalCC"].ToString();
                    this.ViewState["vsStrApprovalCC"] = strCCMailId;
                }
                else
                {
                    this.ViewState["vsStrApprovalCC"] = string.Empty;
                }

            }

            // The Reporting_To column feeds iLevelOfStaff and the Leave_Sanc_Authority column
            // feeds iReportingToEmployeeId; missing or blank values leave them at 0.
            dtReportingTo = objLeaveApplicationEventData.GetApprovalAuthorityIds(iAppicantEmployee_Id_In_View);
            if (dtReportingTo.Rows.Count > 0)
            {
                if (dtReportingTo.Rows[0]["Reporting_To"] != System.DBNull.Value && dtReportingTo.Rows[0]["Reporting_To"].ToString() != string.Empty)
                {
                    iLevelOfStaff = int.Parse(dtReportingTo.Rows[0]["Reporting_To"].ToString());
                    reportingToEmployee = dtReportingTo.Rows[0]["ReportingToEmployee"].ToString();
                    this.ViewState["reportingToEmployee"] = dtReportingTo.Rows[0]["ReportingToEmployee"].ToString();
                }
                if (dtReportingTo.Rows[0]["Leave_Sanc_Authority"] != System.DBNull.Value && dtReportingTo.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
                {
                    iReportingToEmployeeId = int.Parse(dtReportingTo.Rows[0]["Leave_Sanc_Authority"].ToString());
                    sanctioningEmployee = dtReportingTo.Rows[0]["SanctioningEmployee"].ToString();
                    this.ViewState["sanctioningEmployee"] = dtReportingTo.Rows[0]["SanctioningEmployee"].ToString();
                }

            }

            // Role codes: 1 when the user is Reporting_To and that differs from
            // Leave_Sanc_Authority, 2 when the user is Leave_Sanc_Authority, 3 when both IDs are
            // equal and the user is neither, and 0 otherwise. If both lookups are empty, both IDs
            // are 0 and the else branch gives 3 for any user except ID 0.
            if (iLevelOfStaff != iReportingToEmployeeId)
            {
                if (currentEmployeeID == iLevelOfStaff)
                {
                    iSanctioningEmployeeId = 1;
                }
                else if (currentEmployeeID == iReportingToEmployeeId)
                {
                    iSanctioningEmployeeId = 2;
                }
                else
                {
                    iSanctioningEmployeeId = 0;
                }

            }
            else
            {
                if (iLevelOfStaff == iReportingToEmployeeId)
                {
                    if (currentEmployeeID == iReportingToEmployeeId)
                    {
                        iSanctioningEmployeeId = 2;
                    }
                    else
                    {
                        iSanctioningEmployeeId = 3;
                    }
                }
                else
                {
                    iSanctioningEmployeeId = 3;
                }
            }

            // Stored for later requests: Page_Load uses it for the intimation radios, and
            // btn_Save_Click uses it for the access check and as the commenter role in the
            // conversation.
            this.ViewState["vsCommentsBy"] = iSanctioningEmployeeId;
            if (iSanctioningEmployeeId == 1)
            {
                // iApproval only changes whether Approved starts enabled for role 1 and whether
                // Pending starts enabled for role 2.
                if (iApproval == 1)  // The approval process for sanctioning authority and reporting to authority are completely different
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
                else
                {
                    rbApproved.Enabled = false;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
            }
            else if (iSanctioningEmployeeId == 2)
            {
                if (iApproval == 1)  // The approval process for sanctioning authority and reporting to authority are completely different
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = false;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
                else
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = false;
                    rbPending.Enabled = false;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                }
            }
            else if (iSanctioningEmployeeId == 3)
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = false;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
            }
            // A SuperAdmin group or HasSpecialRights "True" enables every status and makes the
            // remarks box editable.
            if (dsGroupName.Tables[0].Rows.Count > 0)
            {
                if (dsGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || this.Session["HasSpecialRights"].ToString() == "True")
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                    rbReply.Enabled = true;
                    rbResend.Enabled = true;
                    txtRemarks.ReadOnly = false;
                }
            }
            // From here every status radio starts enabled, and only the rules that follow narrow
            // them.
            rbApproved.Enabled = true;
            rbForwarded.Enabled = true;
            rbPending.Enabled = true;
            rbRejected.Enabled = true;
            rbReply.Enabled = true;
            rbResend.Enabled = true;

            // These ViewState values are read on the save postback for the access check and for
            // the mail subject and body.
            this.ViewState["Employee_code_Id"] = dtSanctionView.Rows[0]["Employee_code_Id"].ToString();
            this.ViewState["vsIntimationType"] = dtSanctionView.Rows[0]["IntimationType"].ToString();
            lblEmployeeIdData.Text = this.ViewState["Employee_code_Id"].ToString();
            hdnEmployeeId.Value = this.ViewState["Employee_code_Id"].ToString();
            lbl_EmployeeName.Text = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
            lblLevel.Text = dtSanctionView.Rows[0]["levelname"].ToString();
            // The reason is HTML-encoded for display; the unencoded text was stored in ViewState
            // above.
            lblReason.Text = HttpUtility.HtmlEncode(dtSanctionView.Rows[0]["Reason"].ToString());
            lblLeaveApplicationDateData.Text = DateTime.Parse(dtSanctionView.Rows[0]["Leave_ApplicationDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            this.ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Status"].ToString();
            string IntimationType = dtSanctionView.Rows[0]["IntimationType"].ToString();
            // The stored codes "P", "UP-WI" and "UP-WOI" map to the three intimation radios; any
            // other code leaves all three unchecked.
            if (IntimationType == "P")
            {
                rbtnP.Checked = true;
            }
            else if (IntimationType == "UP-WI")
            {
                rbtnUPWI.Checked = true;
            }
            else if (IntimationType == "UP-WOI")
            {
                rbtnUPWOI.Checked = true;
            }
            // IsBorrow is kept as text, and btn_Save_Click compares it with the exact strings
            // "False" and "True".
            this.ViewState["StatusBorrow"] = dtSanctionView.Rows[0]["IsBorrow"].ToString();
            Boolean blnApproved = false;
            Boolean blnForwarded = false;


            // The current status checks its radio, and every status except Pending makes the
            // remarks box editable.
            if (dtSanctionView.Rows[0]["Status"].ToString() == "Pending")
            {
                rbPending.Checked = true;
            }
            else if (dtSanctionView.Rows[0]["Status"].ToString() == "Forwarded")
            {
                blnForwarded = true;
                rbForwarded.Checked = true;
                txtRemarks.ReadOnly = false;

            }
            else if (dtSanctionView.Rows[0]["Status"].ToString() == "Rejected")
            {
                rbRejected.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            else if (dtSanctionView.Rows[0]["Status"].ToString() == "Approved")
            {
                rbApproved.Checked = true;
                txtRemarks.ReadOnly = false;

            }
            else if (dtSanctionView.Rows[0]["Status"].ToString() == "Resend")
            {
                rbResend.Checked = true;
                txtRemarks.ReadOnly = false;
            }
                // replying to applicant
            else if (dtSanctionView.Rows[0]["Status"].ToString() == "Reply")
            {
                rbReply.Checked = true;
                txtRemarks.ReadOnly = false;
            }
            // The radio of the current status is disabled so the same status cannot be chosen
            // again.
            if (rbApproved.Checked == true)
            {
                rbApproved.Enabled = false;
                blnApproved = true;
            }
            if (rbForwarded.Checked == true)
            {
                rbForwarded.Enabled = false;
            }
            if (rbPending.Checked == true)
            {
                rbPending.Enabled = false;
            }
            if (rbRejected.Checked == true)
            {
                rbRejected.Enabled = false;
            }
            if (rbReply.Checked == true)
            {
                rbReply.Enabled = false;
            }
            if (rbResend.Checked == true)
            {
                rbResend.Enabled = false;
                // An application already marked Resend hides the whole status area.
                divStatus.Visible = false;
            }

            // Pending and Reply are always disabled at this point, whatever the role.
            rbPending.Enabled = false;
            rbReply.Enabled = false;

            if (iSanctioningEmployeeId == 2)
            {
                rbForwarded.Enabled = false;
            }
            // Once approved, only Rejected stays selectable.
            if (blnApproved == true)
            {
                rbRejected.Enabled = true;
                rbApproved.Enabled = false;
                rbForwarded.Enabled = false;
                rbPending.Enabled = false;
                rbRejected.Enabled = true;
                rbReply.Enabled = false;
                rbResend.Enabled = false;
            }
            // Role 1 can never approve or reject; for example, role 1 on a Forwarded application
            // ends with only Resend enabled.
            if (iSanctioningEmployeeId == 1)
            {
                rbApproved.Enabled = false;
                rbRejected.Enabled = false;
                if (blnForwarded == true)
                {
                    rbForwarded.Enabled = false;
                }
            }
            // For role 2 on a Pending application, the hidden fields pass the status and authority
            // level to client script.
            if (iSanctioningEmployeeId == 2)
            {
                if (dtSanctionView.Rows[0]["Status"].ToString() == "Pending")
                {
                    hdnStatusofApplication.Value = "Pending";
                    hdnAutorityLevel.Value = "2";
                }

            }
            // Non-admin users who are not role 1 or 2 do not see the status area at all; when the
            // group lookup returns no row, only HasSpecialRights "True" keeps it visible.
            if (dsGroupName.Tables[0].Rows.Count > 0)
            {
                if (dsGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || this.Session["HasSpecialRights"].ToString() == "True")
                {
                }
                else
                {
                    if (Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 1 || Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 2)
                    {
                    }
                    else
                    {
                        divStatus.Visible = false;
                    }
                }
            }
            else
            {
                if (this.Session["HasSpecialRights"].ToString() != "True")
                {
                    if (Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 1 || Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 2)
                    {
                    }
                    else
                    {
                        divStatus.Visible = false;
                    }
                }
            }

            // Access is refused only when HasSpecialRights is exactly "False", the user is not
            // SuperAdmin, has no role and has no private-note access; the server-side redirect
            // follows the registered alert.
            if (this.Session["UserGroupName"].ToString() != "SuperAdmin" && this.Session["HasSpecialRights"].ToString() == "False")
            {
                if (iSanctioningEmployeeId == 0 && blnCheckPrivateNotes == false)
                {
                    string strScript = string.Empty;
                    strScript += "<script language='javascript'>";
                    strScript += "alert('You do not have rights to access this Leave Request!');";
                    strScript += "location.replace('TransactionLandingPage.aspx')";
                    strScript += "</script>";
                    Page.RegisterStartupScript("AlertPerA5dd365434access", strScript);
                    Response.Redirect("TransactionLandingPage.aspx");
                }
            }
        }
    }

    /// <summary>
    /// Each of these six handlers checks its own radio and clears the other five, so only one
    /// status is ever checked; btn_Save_Click relies on this because it takes the first checked
    /// radio in a fixed order.
    /// </summary>
    protected void rbRejected_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = true;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    /// <summary>
    /// Same exclusive-selection rule as the other status handlers, leaving Pending as the only
    /// checked status.
    /// </summary>
    protected void rbPending_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = true;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    /// <summary>
    /// Leaves Forwarded as the only checked status.
    /// </summary>
    protected void rbForwarded_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = true;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    /// <summary>
    /// Leaves Approved as the only checked status.
    /// </summary>
    protected void rbApproved_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = true;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    /// <summary>
    /// Leaves Resend as the only checked status.
    /// </summary>
    protected void rbResend_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = true;
    }
    /// <summary>
    /// Leaves Reply as the only checked status.
    /// </summary>
    protected void rbReply_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = true;
        rbResend.Checked = false;
    }

    /// <summary>
    /// Fills the "Leave Application Sanction By Reporting to Person" template for the applicant and
    /// sends it through cls_Common.SendMail; any exception, including a missing template row or a
    /// bad address, only clears checkEmail.
    /// </summary>
    private void SendMailToApplicant(string EmployeeEamilId, string EmployeeName, string Status,
        string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType)
    {
        try
        {
            MailMessage NotifyMailMessage = new MailMessage();
            SmtpClient NotifyMailSmtpClient = new SmtpClient();
            ContentType ct1 = new ContentType("text/plain");
            ContentType ctHtml1 = new ContentType("text/html");
            AlternateView AV1 = null;
            AlternateView AVHtml1 = null;

            string strScript;
            DataTable dtScripts = new DataTable();
            string ScriptType = "Leave Application Sanction By Reporting to Person";
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(ScriptType);
            // Only the first template row is used; an empty result throws and is caught below.
            strScript = dtScripts.Rows[0]["ScriptText"].ToString();
            string EmployeeCodeId = this.ViewState["Employee_code_Id"].ToString();

            NotifyMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            NotifyMailMessage.To.Add(new MailAddress(EmployeeEamilId));
            // Each <<lbl...>> placeholder receives a localized label and each bare placeholder
            // receives a value; the From and To session labels reuse the From and To date resource
            // strings.
            NotifyMailMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            // The application date is parsed with the current culture and written in its short
            // date form.
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<ApplicationDate>>", DateTime.Parse(LeaveApplicationDate).ToShortDateString());
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Status>>", Status);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Remarks>>", Remarks);
            objClassCommon.SendMail(NotifyMailMessage);
        }
        catch
        {
            checkEmail = false;
        }
    }




    /// <summary>
    /// Same template-filling pattern as SendMailToApplicant, but uses the forwarded-sanction
    /// template, addresses the sanctioning authority and sets a subject line.
    /// </summary>
    private void SendMailToSanctionAuthority(string EmailIdSanctionAuthority, string Status,
        int EmployeeId, string EmployeeName, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType)
    {
        try
        {
            MailMessage NotifyMailMessage = new MailMessage();
            SmtpClient NotifyMailSmtpClient = new SmtpClient();
            ContentType ct1 = new ContentType("text/plain");
            ContentType ctHtml1 = new ContentType("text/html");
            AlternateView AV1 = null;
            AlternateView AVHtml1 = null;


            string strScript;
            string EmployeeCodeId = this.ViewState["Employee_code_Id"].ToString();
            DataTable dtScripts = new DataTable();
            string ScriptType = "Forwarded Leave Application Sanction";
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(ScriptType);
            strScript = dtScripts.Rows[0]["ScriptText"].ToString();

            NotifyMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));

            NotifyMailMessage.To.Add(new MailAddress(EmailIdSanctionAuthority));
            // The subject reads ViewState LevelName; a null entry makes ToString throw, and the
            // catch then clears checkEmail.
            NotifyMailMessage.Subject = "TimeCheck : " + this.ViewState["LevelName"].ToString() + " | " + EmployeeName + " - " + EmployeeCodeId + " | Leave  - " + Status;

            NotifyMailMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeId>>", EmployeeCodeId);

            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);

            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<ApplicationDate>>", DateTime.Parse(LeaveApplicationDate).ToShortDateString());
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Status>>", Status);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Remarks>>", Remarks);
            objClassCommon.SendMail(NotifyMailMessage);
        }
        catch
        {
            checkEmail = false;
        }
    }

    /// <summary>
    /// Puts localized captions on the static labels and buttons; needs rm and ci set by Page_Load
    /// first.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // Both button captions are prefixed with two non-breaking spaces.
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    #endregion EventHandlers

    #region Methods

    /// <summary>
    /// Sends the status-change mail. Callers pass the reporting-to person as the first level and
    /// the sanctioning authority as the second level. The current user's role and the new status
    /// decide sender, To and CC; approval CC groups and the typed To and CC addresses are added,
    /// duplicates are removed, and the template is filled. Any exception clears checkEmail.
    /// </summary>
    private void SendMail(int FirstLevelAuthorityId, int SecondLevelAuthorityId, string FirstLevelAuthorityEmailId,
        string SecondLevelAuthorityEmailId, string ApplicantEmailId, string EmployeeCodeId, string EmployeeName,
        string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string levelName,
        string ApprovalCC, string IntimationType)
    {

        try
        {

            string strReferrer = (Request.UrlReferrer ?? Request.Url).ToString();
            int iPosition = strReferrer.LastIndexOf('/');
            strReferrer = strReferrer.Substring(0, iPosition - 1);
            iPosition = strReferrer.LastIndexOf('/');
            strReferrer = strReferrer.Substring(0, iPosition + 1);
            string s = strReferrer;
            string[] words = s.Split('/');
            string ServerDetails = string.Empty;
            ServerDetails = System.Configuration.ConfigurationManager.AppSettings["ServerIP"].ToString();
            strReferrer = strReferrer.Replace(words[2].ToString(), ServerDetails);

            MailMessage NotifyMailMessage = new MailMessage();
            SmtpClient NotifyMailSmtpClient = new SmtpClient();
            ContentType ct1 = new ContentType("text/plain");
            ContentType ctHtml1 = new ContentType("text/html");
            AlternateView AV1 = null;
            AlternateView AVHtml1 = null;

            string strScript;
            string strEmployeeCodeId = this.ViewState["Employee_code_Id"].ToString();
            DataTable dtScripts = new DataTable();
            // strCrossdate must be set by btn_Save_Click before this call, because it selects
            // between the cross-date and the normal forwarded template.
            if (strCrossdate == "Yes")
            {
                ScriptType = "Forwarded CrossDate Leave Application Sanction";
            }
            else
            {
                ScriptType = "Forwarded Leave Application Sanction";
            }
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(ScriptType);
            strScript = dtScripts.Rows[0]["ScriptText"].ToString();

            NotifyMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));

            //Retrieving the value of Session id whether the session is applicant or(sanctioning authority and reporting to person)
            int iCurrentEmployeeId = 0;
            // The logged-in employee is matched against the two authority IDs to choose the
            // routing below.
            iCurrentEmployeeId = Convert.ToInt32(Session["EmpAutoId"]);
            string CCTo = string.Empty;

            // The sanctioning authority mails the applicant and copies the reporting-to person; on
            // Resend it also copies itself. Other statuses leave To empty here.
            if (iCurrentEmployeeId == SecondLevelAuthorityId)
            {
                //For Second Level Employee Behaviour
                if (Status == "Pending")
                {
                    NotifyMailMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Rejected")
                {
                    NotifyMailMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Approved")
                {
                    NotifyMailMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Resend")
                {
                    NotifyMailMessage.From = new MailAddress(SecondLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = SecondLevelAuthorityEmailId + ";" + FirstLevelAuthorityEmailId;
                }
            }
            else if (iCurrentEmployeeId == FirstLevelAuthorityId)
            {
                //For First Level Employee Behaviour
                if (Status == "Forwarded")
                {
                    // The reporting-to person forwarding the request mails the sanctioning
                    // authority and copies the applicant; on Resend or Rejected it mails the
                    // applicant and copies itself.
                    NotifyMailMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(SecondLevelAuthorityEmailId));
                    CCTo = ApplicantEmailId;
                }
                else if (Status == "Resend")
                {
                    NotifyMailMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;
                }
                else if (Status == "Rejected")
                {
                    NotifyMailMessage.From = new MailAddress(FirstLevelAuthorityEmailId);
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;
                }
            }
            else
            {
                // Anyone else, such as an admin, follows the same pattern by status, and sends
                // from their own login address when one is known, otherwise from the configured
                // FromId.
                if (Status == "Pending" || Status == "Rejected")
                {
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = FirstLevelAuthorityEmailId;

                }
                else if (Status == "Forwarded")
                {
                    NotifyMailMessage.To.Add(new MailAddress(SecondLevelAuthorityEmailId));
                    CCTo = FirstLevelAuthorityEmailId + ";" + ApplicantEmailId;
                }
                else if (Status == "Approved")
                {
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = SecondLevelAuthorityEmailId + ";" + FirstLevelAuthorityEmailId;
                }

                else if (Status == "Resend")
                {
                    NotifyMailMessage.To.Add(new MailAddress(ApplicantEmailId));
                    CCTo = SecondLevelAuthorityEmailId + ";" + FirstLevelAuthorityEmailId;
                }

                if (this.Session["loginEmailId"] != null && this.Session["loginEmailId"].ToString() != string.Empty)
                {
                    NotifyMailMessage.From = new MailAddress(this.Session["loginEmailId"].ToString());
                }
                else
                {
                    NotifyMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                }
            }

            // On approval, every non-empty EmailId returned by GetCCEmailIds for the applicant's
            // level and designation with type "O" is copied; the IDs come from the ViewState copy
            // of the application.
            if (Status == "Approved")
            {
                DataSet dsAccountantEmailIds = new DataSet();
                dtSanctionView = (DataTable)this.ViewState["dtSanctionView"];
                dsAccountantEmailIds = objCCGroup.GetCCEmailIds(Convert.ToInt16(dtSanctionView.Rows[0]["levelid"].ToString()), Convert.ToInt16(dtSanctionView.Rows[0]["DesignationID"].ToString()), "O");
                if (dsAccountantEmailIds != null)
                {
                    if (dsAccountantEmailIds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsAccountantEmailIds.Tables[0].Rows)
                        {
                            MailAddressCollection mailCC1 = NotifyMailMessage.CC;
                            if (dr["EmailId"].ToString() != string.Empty)
                            {
                                MailAddress ma1 = new MailAddress(dr["EmailId"].ToString());
                                mailCC1.Add(ma1);
                            }
                        }
                    }
                }
            }
            // CCTo is split on ';' without trimming, so each piece must be a valid address. If an
            // authority address is empty, "x" + ";" + "" leaves an empty piece, new MailAddress
            // throws and the whole send is abandoned.
            if (CCTo != string.Empty)
            {
                string[] Ary = SplitCCTo(CCTo);
                MailAddressCollection mailCC = NotifyMailMessage.CC;
                for (var i = 0; i < Ary.Length; i++)
                {
                    MailAddress ma = new MailAddress(Ary[i]);
                    mailCC.Add(ma);
                }
            }
            string strDate = string.Empty;
            if (Convert.ToString(strEmployeeCodeId) != string.Empty)
            {
                DataSet dsLeaveDates = new DataSet();
                // The first cell of GetPreviousLeaveDetails for this employee with type "M" fills
                // the <<divLeaveThread>> placeholder; no table or no row gives an empty string.
                dsLeaveDates = objLeaveApplicationEventData.GetPreviousLeaveDetails(Convert.ToInt16(0), strEmployeeCodeId, "M");
                strDate = dsLeaveDates.Tables.Count > 0 ? dsLeaveDates.Tables[0].Rows.Count > 0 ? Convert.ToString(dsLeaveDates.Tables[0].Rows[0][0]) : string.Empty : string.Empty;
            }
            string strApprovalTO = txtApprovalTO.Text;
            string strApprovalCC = txtApprovalCC.Text;

            // Addresses typed in the To and CC boxes are added on top of the routing above, with
            // the same ';' splitting rule.
            if (strApprovalTO != string.Empty)
            {
                string[] strTo = SplitCCTo(strApprovalTO);
                MailAddressCollection mailTo = NotifyMailMessage.To;
                for (var i = 0; i < strTo.Length; i++)
                {
                    MailAddress ma = new MailAddress(strTo[i]);
                    mailTo.Add(ma);
                }
            }
            if (strApprovalCC != string.Empty)
            {
                string[] strCC = SplitCCTo(strApprovalCC);
                MailAddressCollection mailCC = NotifyMailMessage.CC;
                for (var i = 0; i < strCC.Length; i++)
                {
                    MailAddress ma = new MailAddress(strCC[i]);
                    mailCC.Add(ma);
                }
            }

            // Duplicates are dropped using MailAddress equality, and a CC already present in To is
            // removed, so someone in both lists is mailed once as a To recipient.
            Hashtable htTo = new Hashtable();
            Hashtable htCC = new Hashtable();

            int intToHashTableKey = 0;
            int intCCHashTableKey = 0;
            foreach (MailAddress s1 in NotifyMailMessage.To)
            {
                if (!(htTo.ContainsValue(s1)))
                {
                    htTo.Add(intToHashTableKey++, s1);
                }
            }

            foreach (MailAddress s1 in NotifyMailMessage.CC)
            {
                if (!(htCC.ContainsValue(s1)))
                {
                    if (!(htTo.ContainsValue(s1)))
                    {
                        htCC.Add(intCCHashTableKey++, s1);
                    }
                }
            }

            // Both lists are rebuilt from the Hashtables, whose enumeration order is not the
            // insertion order, so recipient order may change.
            NotifyMailMessage.To.Clear();
            NotifyMailMessage.CC.Clear();
            foreach (DictionaryEntry de in htTo)
            {
                NotifyMailMessage.To.Add(de.Value.ToString());
            }
            foreach (DictionaryEntry de in htCC)
            {
                NotifyMailMessage.CC.Add(de.Value.ToString());
            }
            
            // Only "P" is spelled out as "Planned" in the subject; other intimation codes appear
            // as they are.
            if(IntimationType == "P")
            {
                IntimationType = "Planned";
            }

            NotifyMailMessage.Subject = "TimeCheck : " + levelName + " | " + 
                                        EmployeeName + " - " + strEmployeeCodeId + 
                                        " | Leave  - " + Status + " | " + IntimationType;

            NotifyMailMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeId>>", strEmployeeCodeId);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblDepartment>>", "Department");
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Department>>", levelName);
            // Non-cross-date templates get one month count; cross-date templates get first- and
            // second-month placeholders, filled from the values btn_Save_Click read.
            if (strCrossdate != "Yes")
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedMonth>>", strLeaveavailedinFirstMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
            }
            else
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedInFirstMonth>>", strLeaveavailedinFirstMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedinFirstMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedinsecondMonth>>", strLeaveavailedinSecondMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedinsecondMonth>>", "Leave availed in " + strLeaveavailedinSecondMonthName);
            }
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));

            //Body Content Conversion by COntrol Format Date
            DateTime dtConversion = Convert.ToDateTime(LeaveApplicationDate);
            // The application date is reformatted with the session date format, unlike
            // SendMailToApplicant, which uses the short date form.
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<ApplicationDate>>", dtConversion.ToString(Session["MDateFormat"].ToString()));

            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Status>>", Status);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblReason>>", "Reason");
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Reason>>", this.ViewState["vwReason"].ToString());

            // Placeholders are filled with the leave-details table, the previous-leave text and
            // the conversation table, which ControlCreation must have refreshed after the new
            // conversation entry.
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailLeaveThread>>", strHtmlLeaveDetails);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divLeaveThread>>", strDate);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailThread>>", strHtml);
            
            // Only a forwarded request carries an approval link; it points to the HostServerURL
            // session value with this application's ID and level 1.
            if (Status == "Forwarded")
            {
                string strApprovalLevelId = "1";
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LinkData>>", System.Convert.ToString(this.Session["HostServerURL"]) + "?LeaveApplication_Id=" + LeaveApplication_Id + "&LevelId=" + strApprovalLevelId + "&ApprovalType=Leave&Status=All&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");
            }
            else
            {
                // For other statuses the approval anchor is removed by exact text match, so it
                // disappears only if the template contains exactly this markup.
                string strAvoidApproval = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";

                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace(strAvoidApproval, string.Empty);
            }

            // The filled body is attached as an HTML alternate view, so HTML-capable clients
            // render the tables.
            AVHtml1 = AlternateView.CreateAlternateViewFromString(NotifyMailMessage.Body, ctHtml1);
            NotifyMailMessage.AlternateViews.Add(AVHtml1);

            // Sent directly through the SMTP host from configuration with the process's default
            // credentials, not through cls_Common.SendMail.
            NotifyMailSmtpClient.Host = ConfigurationManager.AppSettings.Get("SMTPClientHost"); ;
            NotifyMailSmtpClient.UseDefaultCredentials = true;

            NotifyMailSmtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            NotifyMailSmtpClient.Send(NotifyMailMessage);
        }
        catch
        {
            checkEmail = false;
        }
    }
    /// <summary>
    /// Sends a private note only to the addresses typed in the To and CC boxes. The sender is the
    /// current employee when they have an email address, otherwise the configured FromId. The body
    /// is filled from the private-notes template, and any exception clears checkEmail.
    /// </summary>
    private void SendPrivateNotes(int FirstLevelAuthorityId, int SecondLevelAuthorityId, string FirstLevelAuthorityEmailId,
        string SecondLevelAuthorityEmailId, string ApplicantEmailId, string EmployeeCodeId, string EmployeeName,
        string Status, string Remarks, string LeaveApplicationDate, string NoOfDays, string strLeaveType, string levelName,
        string ApprovalCC, string IntimationType)
    {

        try
        {
            string strApprovalTO = txtApprovalTO.Text;
            string strApprovalCC = txtApprovalCC.Text;

            // Same referrer trimming as in SendMail; here ServerDetails is what the approval link
            // below starts with.
            string strReferrer = (Request.UrlReferrer ?? Request.Url).ToString();
            int iPosition = strReferrer.LastIndexOf('/');
            strReferrer = strReferrer.Substring(0, iPosition - 1);
            iPosition = strReferrer.LastIndexOf('/');
            strReferrer = strReferrer.Substring(0, iPosition + 1);
            string s = strReferrer;
            string[] words = s.Split('/');
            string ServerDetails = string.Empty;
            ServerDetails = System.Configuration.ConfigurationManager.AppSettings["ServerIP"].ToString();
            strReferrer = strReferrer.Replace(words[2].ToString(), ServerDetails);


            MailMessage NotifyMailMessage = new MailMessage();
            SmtpClient NotifyMailSmtpClient = new SmtpClient();
            ContentType ct1 = new ContentType("text/plain");
            ContentType ctHtml1 = new ContentType("text/html");
            AlternateView AV1 = null;
            AlternateView AVHtml1 = null;
            int PrivateNotesMailReceiverType = 0;
            string strScript;
            DataTable dtScripts = new DataTable();
            string strEmployeeCodeId = this.ViewState["Employee_code_Id"].ToString();
            string ScriptType = string.Empty;
            // The cross-date flag picks the private-notes template variant with two month counts.
            if (strCrossdate != "Yes")
            {
                ScriptType = "Leave Sanction Private Notes";
            }
            else
            {
                ScriptType = "Leave Sanction Cross Private Notes";
            }
            dtScripts = objLeaveApplicationEventData.GetEmailScripts(ScriptType);
            strScript = dtScripts.Rows[0]["ScriptText"].ToString();

            // Unlike SendMail, there is no routing by role; if both boxes were empty the message
            // has no recipients and Send throws, which the catch turns into checkEmail = false.
            if (strApprovalTO != string.Empty)
            {
                string[] strTo = SplitCCTo(strApprovalTO);
                MailAddressCollection mailTo = NotifyMailMessage.To;
                for (var i = 0; i < strTo.Length; i++)
                {
                    MailAddress ma = new MailAddress(strTo[i]);
                    mailTo.Add(ma);
                }
            }
            if (strApprovalCC != string.Empty)
            {
                string[] strCC = SplitCCTo(strApprovalCC);
                MailAddressCollection mailCC = NotifyMailMessage.CC;
                for (var i = 0; i < strCC.Length; i++)
                {
                    MailAddress ma = new MailAddress(strCC[i]);
                    mailCC.Add(ma);
                }
            }
            int EmpAutoId = 0;
            EmpAutoId = Convert.ToInt32(this.Session["EmpAutoId"]);
            string strPrivateNotesFrom = string.Empty;
            DataSet dsEmployeeData = new DataSet();

            Boolean blnApproved = false;
            // Uses the current employee's own address as sender when the first row has a non-empty
            // EmailId.
            dsEmployeeData = objLeaveApplicationEventData.GetEmployeeDetails(EmpAutoId);
            if (dsEmployeeData.Tables[0].Rows.Count > 0)
            {
                if (dsEmployeeData.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
                {
                    if (dsEmployeeData.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                    {
                        blnApproved = true;
                        NotifyMailMessage.From = new MailAddress(dsEmployeeData.Tables[0].Rows[0]["EmailId"].ToString());
                    }
                }
            }
            if (!blnApproved)
            {
                NotifyMailMessage.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // The subject uses the displayed employee name label and the employee code from
            // ViewState.
            NotifyMailMessage.Subject = "TimeCheck : Reg - Private Notes | " + levelName + 
                                        " |  Employee Name & Id  : " + lbl_EmployeeName.Text + 
                                        " - " + this.ViewState["Employee_code_Id"].ToString();
            NotifyMailMessage.Body = strScript.Replace("<<lblLeaveApplicationForm>>", rm.GetString("email_LeaveApplicationForm", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeId>>", strEmployeeCodeId);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<EmployeeName>>", EmployeeName);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblDepartment>>", "Department");
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Department>>", levelName);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));


            // The application-date placeholder receives today's date in the session format, not
            // the application date.
            DateTime dtConversion = Convert.ToDateTime(System.DateTime.Now.ToShortDateString());
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<ApplicationDate>>", dtConversion.ToString(Session["MDateFormat"].ToString()));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveType>>", rm.GetString("lbl_leavetype", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LeaveType>>", strLeaveType);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));

            //To link email with "Leave availed" and "this year" for cross and non cross dates

            if (strCrossdate == "Yes")
            {
                // Note that the second-month placeholder here is spelled "insecond" with a capital
                // S, unlike the SendMail template, so each template must use its own spelling.
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedinFirstMonth>>", strLeaveavailedinFirstMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedinFirstMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedinSecondMonth>>", strLeaveavailedinSecondMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedinSecondMonth>>", "Leave availed in " + strLeaveavailedinSecondMonthName);
            }
            else
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedMonth>>", strLeaveavailedinFirstMonth);
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedMonth>>", "Leave availed in " + strLeaveavailedinFirstMonthName);
            }

            // The year count comes from the label filled on first load; that value persists in the
            // label's view state across the save postback.
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<NoOfLeaveAvailedYear>>", lblLeaveAvailedYearData.Text);
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblNoOfLeaveAvailedYear>>", "Leave availed in this Year");


            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<lblReason>>", "Reason");
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<Reason>>", this.ViewState["vwReason"].ToString());

            String ApprovalLevelId;
            ApprovalLevelId = "1";
            // The link is built from the ServerIP setting plus this page's path, query string and
            // level 1.
            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<LinkData>>", ServerDetails + "Transactions/TA_UI_Transactions_LeaveSanctionModify_Angler.aspx?LeaveApplication_Id=" + LeaveApplication_Id + "&LevelId=" + ApprovalLevelId + "&ApprovalType=Leave&Status=All&From_Date=&To_Date=&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Angler=1");

            NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailLeaveThread>>", strHtmlLeaveDetails);
            // Empty thread tables still replace their placeholders, so no raw <<...>> markers are
            // left in the mail.
            if (strHtmlPrivateNotes != string.Empty)
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailPrivateNotesThread>>", strHtmlPrivateNotes);
            }
            else
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailPrivateNotesThread>>", string.Empty);
            }
            if (strHtml != string.Empty)
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailThread>>", strHtml);
            }
            else
            {
                NotifyMailMessage.Body = NotifyMailMessage.Body.Replace("<<divMailThread>>", string.Empty);
            }

            AVHtml1 = AlternateView.CreateAlternateViewFromString(NotifyMailMessage.Body, ctHtml1);
            NotifyMailMessage.AlternateViews.Add(AVHtml1);

            NotifyMailSmtpClient.Host = ConfigurationManager.AppSettings.Get("SMTPClientHost"); ;
            NotifyMailSmtpClient.UseDefaultCredentials = true;

            NotifyMailSmtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            NotifyMailSmtpClient.Send(NotifyMailMessage);
        }
        catch
        {
            checkEmail = false;
        }
    }
    /// <summary>
    /// For Splitting the to and CC addresses
    /// </summary>
    /// <param name="CCTo"></param>
    /// <returns></returns>
    private string[] SplitCCTo(string CCTo)
    {
        // Splits on ';' only and keeps empty and untrimmed pieces, e.g. "a;b;" gives "a", "b" and
        // "".
        string strData = CCTo;
        char[] delimiterChars = { ';' };
        string[] words = strData.Split(delimiterChars);
        return words;
    }

    /// <summary>
    /// Returns true when strMailId, trimmed and compared without regard to case, equals any
    /// ';'-separated entry of strMailIds.
    /// </summary>
    private bool ContainsMailId(string strMailIds, string strMailId)
    {
        // A null or blank target never matches, so a user without a login email cannot gain access
        // through the mail lists.
        if (strMailId == null || strMailId.Trim() == string.Empty)
        {
            return false;
        }
        foreach (string strId in SplitCCTo(strMailIds))
        {
            if (string.Equals(strId.Trim(), strMailId.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This function is nothing but Security only
    /// </summary>
    private void UserRights()
    {
        // Checks the "viewPrv" right on page 260 for the user's group; without it the user is
        // redirected unless the first private note gave them access.
        ds_Checkuser = objCheckUser.checkRights(260, Convert.ToInt32(this.Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            if (blnCheckPrivateNotes == false)
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
        }
    }

    /// <summary>
    /// Resolves the machine's own host name and returns the first address in its list; an empty
    /// list throws.
    /// </summary>
    public string GetIPAddress()
    {
        String hostName = System.Net.Dns.GetHostName();

        System.Net.IPHostEntry Host = System.Net.Dns.Resolve(System.Net.Dns.GetHostName());
        System.Net.IPAddress IP = Host.AddressList[0];
        return IP.ToString();
    }

    /// <summary>
    /// Renders a DataTable as a standalone HTML document with a header row of column names and one
    /// row per record, used as mail body fragments.
    /// </summary>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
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
        sb.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");
        sb.Append("  <tr bgcolor='#003466'>");
        // Column names are written as header text, so renaming columns before calling this changes
        // the mailed headers.
        foreach (DataColumn dc in myDT.Columns)
        {
            sb.Append("<td><span class='Header'>" + dc.ColumnName.ToString() + "</span></td>");
        }
        sb.Append("  </tr>");

        int i = 0;
        int j = 0;
        foreach (DataRow dr in myDT.Rows)
        {
            i = 0;
            // Both branches emit the same row tag, so rows are not striped.
            if (j % 2 == 0)
            {
                sb.Append("  <tr>");
            }
            else
            {
                sb.Append("  <tr>");
            }
            foreach (DataColumn dc in myDT.Columns)
            {
                // With blnPrivateNotes set, the third column gets 60% width and every other column
                // 20%; without it no widths are written. Cell values are written as they are.
                if (i == 2)
                {
                    if (blnPrivateNotes)
                    {
                        sb.Append("<td width='60%'><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                    }
                    else
                    {
                        sb.Append("<td><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                    }
                }
                else
                {
                    if (i != 2)
                    {
                        if (blnPrivateNotes)
                        {
                            sb.Append("<td width='20%'><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                        }
                        else
                        {
                            sb.Append("<td><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                        }
                    }
                }
                i++;
            }
            sb.Append("  </tr>");
            j++;
        }
        sb.Append("</table>");
        sb.Append("</body>");
        sb.Append("</html>");
        return sb.ToString();
    }

    #endregion Methods

    /// <summary>
    /// Reformats the From and To labels of each data row into the session date format.
    /// </summary>
    protected void grv_LeaveApplication_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblLeaveFrom = (Label)e.Row.Cells[0].FindControl("lblLeaveFrom");
            // The label text is parsed with the current culture; empty or unparseable text throws.
            lblLeaveFrom.Text = Convert.ToDateTime(lblLeaveFrom.Text).ToString(Session["MDateFormat"].ToString());

            Label lblLeaveTo = (Label)e.Row.Cells[0].FindControl("lblLeaveTo");
            lblLeaveTo.Text = Convert.ToDateTime(lblLeaveTo.Text).ToString(Session["MDateFormat"].ToString());
        }
        
           
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the sanction list without saving.
        Response.Redirect("../Transactions/TA_UI_Transactions_LeaveSanction_Angler.aspx");
    }



    /// <summary>
    /// Validates the input, re-reads the application, checks access and dates, builds the
    /// leave-details mail table, then either saves and mails a private note or applies the status
    /// change, logs the conversation and sends the status mail.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    { 
        string strFromDate = string.Empty;
        string strToDate = string.Empty;

        // Remarks are required for every save, including private notes.
        if (txtRemarks.Text.Trim() == "")
        {
            base.Message("Enter Remarks");
            return;
        }
        // Apostrophes are doubled before the length check, so 999 characters with two apostrophes
        // count as 1001 and are rejected.
        string Remarks = txtRemarks.Text.Trim().Replace("'", "''");
        if (Remarks.Length > 1000)
        {
            base.Message("Maximum character for Reason is 1000");
            return;
        }

        string strIntimationType = string.Empty;
        // Planned intimation is stored as the code "P"; the other two options store the radio's
        // display text.
        if (rbtnP.Checked == true)
        {
            strIntimationType = rbtnP.Text;
            strIntimationType = "P";
        }
        else if (rbtnUPWI.Checked == true)
        {
            strIntimationType = rbtnUPWI.Text;
        }
        else if (rbtnUPWOI.Checked == true)
        {
            strIntimationType = rbtnUPWOI.Text;
        }
        
        LeaveApplication_Id = Convert.ToInt32(Request.QueryString["LeaveApplication_Id"]);
        // The application is re-read from the database rather than trusted from ViewState, so the
        // checks below use current data.
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);
        dtLeaveavailedinMonth = objLeaveApplicationEventData.LoadEmployeeLeaveAvailedinMonth(LeaveApplication_Id);
        EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
        // Non-admin users must still have a role or private-note access, and the applicant of the
        // loaded application must be the one shown on first load.
        if (this.Session["UserGroupName"].ToString() != "SuperAdmin" && this.Session["HasSpecialRights"].ToString() == "False")
        {
            if ((Convert.ToInt32(this.ViewState["vsCommentsBy"]) == 0 && blnCheckPrivateNotes == false) || Convert.ToInt32(this.ViewState["vSEmployeeId"]) != Employee_Id)
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
        }
        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
        strLeaveApplicationDate = dtSanctionView.Rows[0]["Leave_ApplicationDate"].ToString();
        strNoOfDays = dtSanctionView.Rows[0]["NumberOfDays"].ToString();
        Leave_FromDate = dtSanctionView.Rows[0]["LeaveFrom"].ToString();
        Leave_ToDate = dtSanctionView.Rows[0]["LeaveTo"].ToString();
        string PastDate = DateTime.Now.ToString(Session["MDateFormat"].ToString());
        Leave_FromDate = DateTime.Parse(dtSanctionView.Rows[0]["LeaveFrom"].ToString()).ToString(Session["MDateFormat"].ToString());
        Leave_ToDate = DateTime.Parse(dtSanctionView.Rows[0]["LeaveTo"].ToString()).ToString(Session["MDateFormat"].ToString());
        // Planned leave with a From or To date before today cannot be sanctioned unless the user
        // is SuperAdmin or the AllowLeaveApprovalPastEntry session value is "True".
        if ((DateTime.Parse(dtSanctionView.Rows[0]["LeaveFrom"].ToString()).Date < DateTime.Now.Date || DateTime.Parse(dtSanctionView.Rows[0]["LeaveTo"].ToString()).Date < DateTime.Now.Date) && Session["UserGroupName"].ToString() != "SuperAdmin" && Session["AllowLeaveApprovalPastEntry"].ToString() != "True" && strIntimationType == "P")
        {
            base.Message("Leave Approvals should not be done for past days");
            return;
        }
        levelName = dtSanctionView.Rows[0]["LevelName"].ToString();
        string strLeaveType = dtSanctionView.Rows[0]["LeaveType"].ToString();
        string strTypes = dtSanctionView.Rows[0]["Type"].ToString();
        NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
        LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
        Remarks = txtRemarks.Text.Trim().Replace("'", "''");
        int intReportingId = 0;
        int intSanctionId = 0;
        DataSet dsMailIds = new DataSet();
        // The reporting-to person and the sanctioning authority are read only when their EmailId
        // is non-empty; otherwise their IDs stay 0 and their addresses end up as empty strings.
        dsMailIds = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
        if (dsMailIds.Tables[0].Rows.Count > 0)
        {
            if (dsMailIds.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
            {
                if (dsMailIds.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                {
                    intReportingId = int.Parse(dsMailIds.Tables[0].Rows[0]["Employee_Id"].ToString());
                    strEmailIdReportingTo = dsMailIds.Tables[0].Rows[0]["EmailId"].ToString();
                }
            }
        }

        ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
        {
            if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != System.DBNull.Value)
            {
                if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                {
                    intSanctionId = int.Parse(ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["Employee_Id"].ToString());
                    strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                }
            }

        }
        if (strEmailIdSanctionAuthority == null)
        {
            strEmailIdSanctionAuthority = string.Empty;
        }
        if (strEmailIdReportingTo == null)
        {
            strEmailIdReportingTo = string.Empty;
        }
        // With no authority address and nothing typed in either box, no status mail is attempted,
        // and the final alert reports that the email was not sent.
        if (strEmailIdSanctionAuthority == string.Empty && strEmailIdReportingTo == string.Empty && txtApprovalCC.Text == string.Empty && txtApprovalTO.Text == string.Empty)
        {
            checkEmail = false;
        }

        grv_LeaveApplication.DataSource = dtSanctionView;
        grv_LeaveApplication.DataBind();
        DataTable dt = new DataTable();
        // dt, dtViewAuth and dtSanctionView all point to the same DataTable, so the column
        // removals below also change dtSanctionView; every field this method needs was read from
        // it above.
        DataTable dtViewAuth = (DataTable)grv_LeaveApplication.DataSource;
        dt = (DataTable)grv_LeaveApplication.DataSource;
        // The table is reshaped only when its column count matches the one stored on first load;
        // otherwise the leave-details mail shows every column, the month check is skipped and
        // strCrossdate stays empty.
        if (((DataTable)this.Session["vSLeaveDetails"]).Columns.Count == dt.Columns.Count)
        {
            dt.Columns.Remove("LeaveApplication_Id");
            dt.Columns.Remove("Employee_Id");
            dt.Columns.Remove("Emp_Id");
            dt.Columns.Remove("IntimationType");
            dt.Columns.Remove("Employee_Code_Id");
            dt.Columns.Remove("emailId");
            dt.Columns.Remove("Employee_FirstName");
            dt.Columns.Remove("Leave_ApplicationDate");
            dt.Columns.Remove("LeaveType_Id");
            dt.Columns.Remove("Reason");
            dt.Columns.Remove("Status");
            dt.Columns.Remove("IsDeleted");
            dt.Columns.Remove("Remarks");
            dt.Columns.Remove("IsBorrow");
            dt.Columns.Remove("LevelName");
            dt.Columns.Remove("levelid");
            dt.Columns.Remove("CCMail");
            dt.Columns.Remove("LeaveAvailedMonth");
            dt.Columns.Remove("LeaveAvailedYear");
            dt.Columns.Remove("CheckedIDs");
            dt.Columns.Remove("DesignationID");
            dt.Columns.Remove("YearSettings_Id");
            dt.Columns.Add("From");
            dt.Columns.Add("To");

            foreach (DataRow drow in dt.Rows)
            {
                // Each line's dates are written in the session format and then passed through
                // DateConvertion with the same format to fill the new From and To columns.
                DateTime dt1 = Convert.ToDateTime(DateTime.Parse(drow["LeaveFrom"].ToString()).ToShortDateString());
                strFromDate = dt1.ToString(Session["MDateFormat"].ToString());
                strFromDate = objClassCommon.DateConvertion(gstrDateFormat, strFromDate);
                drow["From"] = strFromDate;

                DateTime dt2 = Convert.ToDateTime(DateTime.Parse(drow["LeaveTo"].ToString()).ToShortDateString());
                strToDate = dt2.ToString(Session["MDateFormat"].ToString());
                strToDate = objClassCommon.DateConvertion(gstrDateFormat, strToDate);
                drow["To"] = strToDate;

                PastDate = DateTime.Now.ToString(Session["MDateFormat"].ToString());
                //Storing values in variables to send for mail.
                if (rbApproved.Checked == true) Status = "Approved";
                else if (rbForwarded.Checked == true) Status = "Forwarded";
                else if (rbPending.Checked == true) Status = "Pending";
                else if (rbRejected.Checked == true) Status = "Rejected";
                else if (rbReply.Checked == true) Status = "Reply";
                else if (rbResend.Checked == true) Status = "Resend";
                else Status = string.Empty;


                // This runs before the private-notes branch, so a status radio must be checked
                // even when only a note is being sent.
                if (Status == string.Empty)
                { base.Message("Choose an option"); return; }

                // The first line sets the reference month, and any later line whose From date
                // falls in another month marks the request as cross-date, e.g. From months 3 and 4
                // give "Yes". A single line spanning two months does not.
                if (strMonthValue == "")
                {
                    strMonthValue = Convert.ToDateTime(strFromDate).Month.ToString();
                }
                else if (strMonthValue != "")
                {
                    if (strMonthValue != Convert.ToDateTime(strFromDate).Month.ToString())
                    {
                        strCrossdate = "Yes";
                    }
                }
            }

            if (dtLeaveavailedinMonth.Rows.Count > 0)
            {
                // Cross-date requests read the first two rows of the month breakdown, so at least
                // two rows are expected then.
                if (strCrossdate == "Yes")
                {
                    strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                    strLeaveavailedinSecondMonth = dtLeaveavailedinMonth.Rows[1]["NumberofDays"].ToString();
                    strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                    strLeaveavailedinSecondMonthName = dtLeaveavailedinMonth.Rows[1]["MonthName"].ToString();
                }
                else
                {
                    strLeaveavailedinFirstMonth = dtLeaveavailedinMonth.Rows[0]["NumberofDays"].ToString();
                    strLeaveavailedinFirstMonthName = dtLeaveavailedinMonth.Rows[0]["MonthName"].ToString();
                }
            }

            // After these removals the remaining columns are renamed and moved by position; each
            // SetOrdinal changes the positions that the next statements refer to.
            dt.Columns.Remove("LeaveFrom");
            dt.Columns.Remove("LeaveTo");
            dt.Columns.Remove("InformTo");
            dt.Columns[0].ColumnName = "Leave Category";
            dt.Columns[1].ColumnName = "Leave Type";
            dt.Columns[5].SetOrdinal(2);
            dt.Columns[6].SetOrdinal(3);
            dt.Columns[4].ColumnName = "Session From";
            dt.Columns[5].ColumnName = "Session To";
            dt.Columns[6].ColumnName = "No. of Days";
            // Lines with category LOP show "-" as their leave type in the mailed table.
            DataRow[] dtLOP = dt.Select("[Leave Category] = 'LOP'");

            foreach (DataRow row in dtLOP)
            {
                row["Leave Type"] = "-";
            }
        }
        strHtmlLeaveDetails = buildPage("LeaveDetails", dt);

        if (chkBoxPrivateNotes.Checked == true)
        {
            string strScript = string.Empty;
            // A private note needs at least one To address and may never be sent to the
            // applicant's own address, whether in To or CC.
            if (txtApprovalTO.Text.Trim() == "")
            {
                base.Message("Select To Mail Id");
                return;
            }
            if (ContainsMailId(txtApprovalCC.Text, EmployeeEamilId) || ContainsMailId(txtApprovalTO.Text, EmployeeEamilId))
            {
                base.Message("Private notes cannot be sent to the applicant");
                return;
            }
            // Private notes carry no status, and the approval CC list is cleared so it is not
            // passed on.
            Status = "";
            this.ViewState["vsStrApprovalCC"] = "";
            objLeaveApplicationEventData.UpdateLeaveApplicationPrivateNotes(LeaveApplication_Id, Status, Convert.ToInt32(this.Session["EmpAutoId"]), Remarks, Convert.ToInt32(this.Session["EmpAutoId"]), txtApprovalTO.Text, txtApprovalCC.Text);
            // Rebuilds strHtmlPrivateNotes after saving; because only the first row returned is
            // used, the mail includes the newly saved note only if the query returns it first.
            PrivateNotesControlCreation();
            SendPrivateNotes(intReportingId, intSanctionId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, this.ViewState["Employee_code_Id"].ToString(), EmployeeName, Status,
               txtRemarks.Text.Trim().Replace("'", "''"), strLeaveApplicationDate, strNoOfDays, strLeaveType, levelName,
                                    this.ViewState["vsStrApprovalCC"].ToString(), this.ViewState["vsIntimationType"].ToString());
            // The success alert is shown whether or not the private-note mail was sent.
            strScript = string.Empty;
            strScript += "<script language='javascript'>";
            strScript += "alert('Private sent successfully');";
            strScript += "RedirectionFunction();";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertPsaved36774", strScript);
        }
        else
        {
            //Storing values in variables to send for mail.
            if (rbApproved.Checked == true) Status = "Approved";
            else if (rbForwarded.Checked == true) Status = "Forwarded";
            else if (rbPending.Checked == true) Status = "Pending";
            else if (rbRejected.Checked == true) Status = "Rejected";
            else if (rbReply.Checked == true) Status = "Reply";
            else if (rbResend.Checked == true) Status = "Resend";
            else Status = string.Empty;


            if (Status == string.Empty)
            { base.Message("Choose an option"); }
            else
            {
                Boolean blnProceed = true;
               int intCntBorrowLeave = 0;
               int intCntAck = 0;

                // Saving the status the application already had is refused before any update or
                // mail.
                if (this.ViewState["StatusOnLoad"].ToString() == Status)
                {
                    blnProceed = false;
                    base.Message("Please change the status");
                }
                else
                {
                try
                {
                    // The borrow-leave rules apply only when the application's Type is "Leave".
                    if (strTypes == "Leave")
                    {
                        if (this.ViewState["StatusBorrow"].ToString() == "False")
                        {
                             if (this.ViewState["StatusOnLoad"].ToString() != Status)
                            {
                                if (Status == "Approved")
                                {

                                }
                                else if ((Status == "Rejected" || Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Approved")
                                {
                                    intCntBorrowLeave = objLeaveApplicationEventData.CheckBorrowLeaveExists(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                    if (intCntBorrowLeave > 0)
                                    {
                                        blnProceed = false;
                                        base.Message("Borrow Leaves are available to approve/reject");
                                        return;
                                    }
                                }
                                else if (Status == "Resend")
                                {

                                }
                                else if (Status == "Reply" && this.ViewState["StatusOnLoad"].ToString() == "Reply")
                                {
                                    blnProceed = false;
                                    base.Message("Cannot Reply");
                                    return;

                                }
                            }
                            else
                            {
                                blnProceed = false;
                                base.Message("Please change the status");
                                return;
                            }
                        }
                        // For Borrow Leaves

                        if (this.ViewState["StatusBorrow"].ToString() == "True")
                        {
                            DataSet ds = new DataSet();
                            double Remaining = 0;
                            if (this.ViewState["StatusOnLoad"].ToString() != Status)
                            {

                                // A borrow application coming back from Rejected, or being
                                // approved, is blocked while the current-year quota for the leave
                                // type is above zero; approval is also blocked while current-year
                                // applications exist for the same dates.
                                if ((Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Rejected")
                                {
                                    ds = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId, Convert.ToInt32(this.ViewState["vsLeaveApplication_Id"]), "01/01/1900");
                                    ds.Tables[0].TableName = "Details";
                                    if (ds.Tables.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            Remaining = Convert.ToDouble(ds.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                        }
                                    }
                                    if (Remaining > 0)
                                    {
                                        blnProceed = false;
                                        base.Message("Current year quota available for this leave type");
                                        return;
                                    }
                                }
                                else if (Status == "Approved")
                                {
                                    intCntAck = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                    if (intCntAck > 0)
                                    {
                                        blnProceed = false;
                                        base.Message("Already current year leave applications are available to approve/reject");
                                        return;
                                    }

                                    ds = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId, Convert.ToInt32(this.ViewState["vsLeaveApplication_Id"]), "01/01/1900");
                                    ds.Tables[0].TableName = "Details";
                                    if (ds.Tables.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            Remaining = Convert.ToDouble(ds.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                        }
                                    }

                                    if (Remaining > 0)
                                    {
                                        blnProceed = false;
                                        base.Message("Current year quota available for this leave type");
                                        return;
                                    } 
                                }
                                else if ((Status == "Rejected" || Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Approved")
                                {

                                }
                                else if (Status == "Resend")
                                {

                                }
                                else if (Status == "Reply" && this.ViewState["StatusOnLoad"].ToString() == "Reply")
                                {
                                    blnProceed = false;
                                    base.Message("Cannot Reply");
                                    return;

                                }
                            }
                            else
                            {
                                blnProceed = false;
                                base.Message("Please change the status");
                                return;
                            }
                        }
                    }
                    // Every failed check above returns early, so reaching this point means the new
                    // status is written and the batch ID list in Session is cleared.
                    if (blnProceed == true)
                    {
                        objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, Remarks,
                            Convert.ToInt32(this.Session["EmpAutoId"]), strIntimationType);

                        this.Session["LeaveApplicationIDs"] = null;
                    }
                    // The conversation entry is logged with the role code from first load as the
                    // commenter type, and ControlCreation then rebuilds strHtml so the mail
                    // includes this entry.
                    objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(this.ViewState["vsCommentsBy"].ToString()), Remarks, Convert.ToInt32(this.Session["EmpAutoId"]));
                    ControlCreation();

                    if (checkEmail == true)
                    {
                        // Only these four statuses send mail; Pending and Reply are saved without
                        // one and still get the plain "saved" alert.
                        if (Status == "Approved" || Status == "Forwarded" || Status == "Rejected" || Status == "Resend")
                        {
                            SendMail(intReportingId, intSanctionId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeEamilId, this.ViewState["Employee_code_Id"].ToString(), EmployeeName, Status,
                               txtRemarks.Text.Trim().Replace("'", "''"), strLeaveApplicationDate, strNoOfDays, strLeaveType, levelName,
                                System.Convert.ToString(this.ViewState["vsStrApprovalCC"]), strIntimationType);
                        }
                    }
                    // checkEmail is false when no recipient was known or when SendMail threw, and
                    // the alert then says the email was not sent.
                    if (checkEmail == true)
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('Leave Application saved');";
                        strScript += "RedirectionFunction();";
                        strScript += "</script>";
                        Page.RegisterStartupScript("AlertPsaved36774", strScript);
                    }
                    else
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript += "alert('Leave Application saved,Email not sent');";
                        strScript += "RedirectionFunction();";
                        strScript += "</script>";
                        Page.RegisterStartupScript("AlertPAdd3674", strScript);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            }
        }
    }
}
