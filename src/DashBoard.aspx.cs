/*
 * Runs an attendance dashboard page. It localizes the page, loads per-user settings into Session,
 * ViewState and the application Cache, and turns clicks on counts, grid rows and export icons into
 * one of three actions: a report popup, a redirect to a sanction page, or a data export. Page_Load
 * runs first on every request and sets the resource manager, the culture, the payroll flag and the
 * selected shift, which the click handlers then read. The count shown on a label or button gates
 * each action, and a zero count gives a localized alert instead. Report views open through a
 * window.open script written straight into the response. Excel exports put a DataSet in Session
 * and point the exportData frame at ExportReportData.aspx. Chart and grid events only recolour
 * points and translate fixed English labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.XtraCharts;
using BusinessAccessLayer;

public partial class DashBoard : Base.BasePage
{
    /// <summary>
    /// Feature string passed as the third argument of window.open for each report popup: a
    /// fixed-position, resizable, scrollable window without a status bar.
    /// </summary>
    private const string ReportWindowFeatures = "left=150px, top=200px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes";
    /// <summary>
    /// Prefix of each script this page writes with Response.Write: a doctype, a compatibility meta
    /// tag and an opening script tag. Callers append window.open statements and must close it with
    /// "&lt;/script&gt;". Response.Write runs during event handling, so this text comes before the
    /// page's own rendered markup.
    /// </summary>
    private const string ReportScriptHeader = "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>"
        + "<meta http-equiv='X-UA-Compatible' content='IE=edge' />"
        + "<script language='javascript'>";

    /// <summary>
    /// Passed as the ReportName value, so the query gets an extra parameter:
    /// ReportName=MonthlyAttendance&amp;MonthlydataLoadingVer=0. The present count and the
    /// attendance summary both open this report, and only the present path adds
    /// DashboardMonthlyOption.
    /// </summary>
    private const string MonthlyAttendanceQuery = "MonthlyAttendance&MonthlydataLoadingVer=0";
    /// <summary>
    /// Each *Options constant is a query-string fragment starting with '&amp;'. It is appended
    /// after the common parameters built by BuildReportWindowScript and carries that report's fixed
    /// filter values.
    /// </summary>
    private const string AbsenteesOptions = "&Normal=True&SwipeCard=&Designation=0&Gender=Both&absentType=3";
    private const string LeaveOptions = "&Normal=true&LeaveType=All&Status=Approved&SwipeCard=&Designation=0&Gender=Both&LeaveReportType=Details";
    private const string MonthlyAttendanceOptions = "&MinWorkHours=&SwipeCard=&Designation=0&Gender=Both";
    private const string DashboardMonthlyOption = "&Dashboard=MonthlyAtt";
    /// <summary>
    /// Shared by the late-entry and early-exit reports in every path that opens them.
    /// </summary>
    private const string LateEarlyOptions = "&Normal=Normal&SwipeCard=&Designation=0&Gender=Both";
    private const string PunctualityOptions = "&Normal=True&SwipeCard=&Designation=0&Gender=Both";
    private const string ApprovedOptions = "&Status=Approved&SwipeCard=&Designation=0&Gender=Both";
    /// <summary>
    /// Composed at compile time into
    /// "&amp;SanctionType=OverTime&amp;Status=Approved&amp;SwipeCard=&amp;Designation=0&amp;Gender=Both".
    /// </summary>
    private const string OverTimeOptions = "&SanctionType=OverTime" + ApprovedOptions;
    private const string LessHoursWorkedOptions = "&SwipeCard=&Designation=0&LessHoursWorked_SummaryOrDetail=D&Gender=Both";
    private const string DiscrepancyOptions = "&SwipeCard=&Designation=0&Gender=Both";

    /// <summary>
    /// rm resolves localized strings for the session language, and ci is the culture passed with
    /// each lookup. Page_Load sets both before postback handlers run, and LoadResources sets them
    /// again for the grid data-binding events.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    private cls_Common objCommon = new cls_Common();
    private EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    private userRightsEventData objUserRight = new userRightsEventData();
    private Dashboard objDash = new Dashboard();
    private DataSet dstAttendance = new DataSet();
    private GetReports rptEmp = new GetReports();
    private Rpt_Common rptcommon = new Rpt_Common();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// The page object is recreated on each request, so these fields start from their initial
    /// values every time. Values that must survive a postback are kept in ViewState or Session
    /// instead. SelectedShift is taken from the Shift query value on the first load, or from the
    /// drop-down when a real shift is chosen.
    /// </summary>
    private string SelectedShift = string.Empty;
    private string From_Date = string.Empty;
    private string LevelId = string.Empty;
    /// <summary>
    /// A value of 1 or more marks an individual user. Such users get their own employee code as the
    /// report empid and do not see the organisation filter. The value is cached per page visit in
    /// ViewState["Dash_IndividualUser"].
    /// </summary>
    private int intIndividualUser = 0;
    private string marqText = string.Empty;
    /// <summary>
    /// Stays "0" unless ExportXLPDF finds ReportsBasedOn set to something other than "False". In
    /// that case it takes the session's EmpAutoID.
    /// </summary>
    private string strEmpAutoId = "0";
    /// <summary>
    /// A value of 1 selects the _Angler variants of the leave and permission sanction pages.
    /// Page_Load sets it on every request from the license check.
    /// </summary>
    private int payrollConfig = 0;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // Runs once per visit. It defaults the board view to Bootstrap and makes sure the
        // dashboard-type session key exists, so later reads never see null. It also resets
        // isDashBoard to "No"; LoadLeave, LoadOnduty and LoadPermission set it to "Yes" just
        // before redirecting.
        if (!Page.IsPostBack)
        {
            News.Visible = false;
            ViewState["Board"] = "Bootstrap";

            if (Session["SessionDashboardType"] == null)
            {
                Session.Add("SessionDashboardType", "");
            }

            Session["isDashBoard"] = "No";
            objCommon.menu("Dashboard", "179");
        }

        // Recomputed on every request before any postback event handler runs, so LoadLeave and
        // LoadPermission always see the current license result.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        // Registers the tab-restoring script built from the posted hidden fields; see LoadDash.
        LoadDash();
        // Attributes on HTML server controls are kept in view state, so without this reset the
        // last export URL would load again on every later postback. ShowExportData sets a new URL
        // when an export is requested in the same request.
        exportData.Attributes.Add("src", "");

        if (Session["Session_ActiveLanguage"] == null)
        {
            // The one-argument Response.Redirect ends the response, so nothing below runs when
            // Session has no active language.
            Response.Redirect("Index.aspx");
        }

        // A pending sanction URL in Session takes over the request, with the same ending redirect.
        if (Session["SanctionUrl"] != null)
        {
            Response.Redirect(Session["SanctionUrl"].ToString());
        }

        string CurrentLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the base name of the resource set inside
        // App_GlobalResources. The culture comes from the current thread, not from that language.
        rm = new ResourceManager(CurrentLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        // Pushes localized validation texts into client-side functions as single-quoted JavaScript
        // arguments. The arguments are positional, and the last four repeat keys already passed
        // earlier in the same call.
        string Script1 = "";
        Script1 += "<script language='javascript'>";
        Script1 += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        Script1 += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci)
            + "','" + rm.GetString("Alert_EnterToDate", ci)
            + "','" + rm.GetString("Alert_Selectshiftdate", ci) + "');";
        Script1 += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci)
            + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci)
            + "','" + rm.GetString("Alert_Invalidyearentry", ci)
            + "','" + rm.GetString("Alert_Invalidmonthentry", ci)
            + "','" + rm.GetString("Alert_Invaliddateentry", ci)
            + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci)
            + "','" + rm.GetString("Alert_Entertime", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforhours", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforminites", ci)
            + "','" + rm.GetString("Alert_Invalidtimeformat1", ci)
            + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci)
            + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci)
            + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci)
            + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforhours", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        Script1 += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", Script1);

        // Sets the lblDemo text and may register a license-expiry alert.
        CheckDemoVersion();

        if (Session["Session_ActiveLanguage"] != null)
        {
            CurrentLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(CurrentLanguage, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            userRightsEventData objUserRights = new userRightsEventData();
            // Level rights are looked up for the user group on every request. Convert.ToInt32
            // turns a missing userGroup_Id into 0.
            DataSet dsLevelRights = objUserRights.SelectLevelRights(Convert.ToInt32(Session["userGroup_Id"]));

            // "0" is the default, so fillShift, getNodes and the org-level query always receive a
            // value. It is replaced only by a non-null LevelId from the first returned row.
            Session["LevelRights"] = "0";

            if (dsLevelRights != null && dsLevelRights.Tables.Count > 0 && dsLevelRights.Tables[0].Rows.Count > 0)
            {
                if (dsLevelRights.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                {
                    Session["LevelRights"] = Convert.ToString(dsLevelRights.Tables[0].Rows[0]["LevelId"]);
                }
            }

            // GenerateMenu fills the year-setting Session keys and the shared cache entry.
            // CheckMandatoryPage sets Session["CheckMandatoryPage"].
            GenerateMenu();
            CheckMandatoryPage();
        }

        // The hidden field hands the session's date format to client-side scripts.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        if (!IsPostBack)
        {
            cls_master_levels objLevels = new cls_master_levels();
            DataSet dsOrgLevels = new DataSet();

            // Org levels are fetched only when a group name is in Session. Otherwise the empty
            // DataSet created above is stored in Session["OrgLevels"].
            if (Session["UserGroupName"] != null)
            {
                dsOrgLevels = objLevels.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
            }

            Session["OrgLevels"] = dsOrgLevels;

            // Both dates default to today. ToShortDateString followed by Convert.ToDateTime drops
            // the time part, and the result is formatted with the session's MDateFormat.
            if (txtFrom.Text == "")
            {
                txtFrom.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
                txtTo.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            }

            // fillShift localizes captions through rm and ci, so it has to run after they are set
            // above.
            fillShift();

            // Shift and From_Date are read from the query only on the first load. On postbacks
            // both fields stay empty here.
            if (Request.QueryString["Shift"] != null)
            {
                SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
            }

            if (Request.QueryString["From_Date"] != null)
            {
                From_Date = Convert.ToString(Request.QueryString["From_Date"]);
            }
        }

        // Non-empty only on a first load with From_Date in the query. Convert.ToDateTime parses it
        // with the current culture, and both date boxes are set to that single day.
        if (From_Date != string.Empty)
        {
            txtFrom.Text = Convert.ToDateTime(From_Date).ToString(Session["MDateFormat"].ToString());
            txtTo.Text = Convert.ToDateTime(From_Date).ToString(Session["MDateFormat"].ToString());
        }

        // Read on every request. imgbtnSearch_Click replaces it with the session's parentLevelId
        // whenever the query carries a LevelId.
        if (Request.QueryString["LevelId"] != null)
        {
            LevelId = Request.QueryString["LevelId"].ToString();
        }

        // Index 0 is the "All" item inserted by fillShift, so only a chosen shift sets
        // SelectedShift here.
        if (ddlShift.SelectedIndex > 0)
        {
            SelectedShift = ddlShift.SelectedItem.Value;
        }

        if (SelectedShift != string.Empty)
        {
            ddlShift.SelectedItem.Value = SelectedShift;
        }

        // Only the exact string "Yes" shows the filter and dashboard rows. Anything else, null
        // included, shows the landing row and the demo label instead.
        if (Convert.ToString(Session["IsDashboardEnable"]) == "Yes")
        {
            trFiller.Visible = true;
            trFilterShowHide.Visible = true;
            trDashboard.Visible = true;
            trLanding.Visible = false;
        }
        else
        {
            lblDemo.Visible = true;
            trDashboard.Visible = false;
            trFiller.Visible = false;
            trFilterShowHide.Visible = false;
            trLanding.Visible = true;
        }

        if (!IsPostBack)
        {
            // Any exception while loading dashboard details is discarded, so the page still
            // renders with the labels and rows set above.
            try
            {
                LoadDashBoardDetails();
            }
            catch (Exception)
            {
            }
        }

        // Convert.ToString of the stored int is never empty, so the individual-user lookup runs
        // once per page visit. GetReportEmployeeId still repeats the lookup for each report it
        // builds.
        if (Convert.ToString(ViewState["Dash_IndividualUser"]) == "")
        {
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            ViewState["Dash_IndividualUser"] = intIndividualUser;
        }
        else
        {
            intIndividualUser = Convert.ToInt32(ViewState["Dash_IndividualUser"]);
        }

        // The organisation filter is shown only to users whose individual-user value is below 1.
        OrgFilter.Visible = intIndividualUser < 1;
    }

    /// <summary>
    /// Assigns localized text from rm to the page's captions, tooltips, tab titles and "more"
    /// links. Page_Load calls it on every request, so rm and ci must be set before the call.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblPresent.Text = rm.GetString("AttendanceCode_Present", ci);
        lblAbsent.Text = rm.GetString("Dash_Absent", ci);
        lblAppLeave.Text = rm.GetString("Dash_ApprovedLeave", ci);
        lblAppOnduty.Text = rm.GetString("Dash_ApprovedOnDuty", ci);
        lblPunctuality.Text = rm.GetString("Dash_Punctuality", ci);
        lblAttSummary.Text = rm.GetString("Dashboard_AttSum", ci);
        lblAttData.Text = rm.GetString("Dashboard_AttData", ci);
        lblAppData.Text = rm.GetString("Dashboard_AppData", ci);
        lblExcData.Text = rm.GetString("Dashboard_ExcData", ci);
        lblLateEntry.Text = rm.GetString("Dashboard_Late", ci);
        lblEarlyExit.Text = rm.GetString("Dash_EarlyExit", ci);
        lblLessWorked.Text = rm.GetString("Dash_LessHoursWorked", ci);
        lblAppOverTime.Text = rm.GetString("Dash_ApprovedOverTime", ci);
        lblDiscrepancy.Text = rm.GetString("Dash_Discrepancy", ci);
        lblNonProcess.Text = rm.GetString("Dash_NonProcessedRecord", ci);

        // Every report's pair of export icons gets the same Excel and PDF tooltips.
        ImgPermissionExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgAbsentExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgLeaveExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgOndutyExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgPunctualityExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        imgPresentExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgLateExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgEarlyExitExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgLessHoursWorkedExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgOverTimeExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);
        ImgDiscrepancyExcel.ToolTip = rm.GetString("btn_ExporttoExcel", ci);

        ImgPermissionPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgAbsentPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgLeavePDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgOndutyPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgPunctualityPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        imgPresentPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgLatePDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgEarlyExitPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgLessHoursWorkedPDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgOverTimePDF.ToolTip = rm.GetString("Export_To_PDF", ci);
        ImgDiscrepancyPDF.ToolTip = rm.GetString("Export_To_PDF", ci);

        // The three label sets (no suffix, 1 and 2) repeat the same three category captions, and
        // the status labels below repeat Approved, Forwarded and Pending per category.
        lbl_Leave.Text = rm.GetString("LeaveApplication_Leave", ci);
        lbl_Onduty.Text = rm.GetString("Dash_OnDuty", ci);
        lbl_Permission.Text = rm.GetString("Dash_Permission", ci);
        lbl_Leave2.Text = rm.GetString("LeaveApplication_Leave", ci);
        lbl_Onduty2.Text = rm.GetString("Dash_OnDuty", ci);
        lbl_Permission2.Text = rm.GetString("Dash_Permission", ci);
        lbl_Leave1.Text = rm.GetString("LeaveApplication_Leave", ci);
        lbl_Onduty1.Text = rm.GetString("Dash_OnDuty", ci);
        lbl_Permission1.Text = rm.GetString("Dash_Permission", ci);

        lbl_Lev_Approved.Text = rm.GetString("btn_Approved", ci);
        lbl_Lev_Forwarded.Text = rm.GetString("btn_Forwarded", ci);
        lbl_Lev_Pending.Text = rm.GetString("btn_Pending", ci);
        lbl_OD_Approved.Text = rm.GetString("btn_Approved", ci);
        lbl_OD_Forwarded.Text = rm.GetString("btn_Forwarded", ci);
        lbl_OD_Pending.Text = rm.GetString("btn_Pending", ci);
        lbl_Per_Approved.Text = rm.GetString("btn_Approved", ci);
        lbl_Per_Forwarded.Text = rm.GetString("btn_Forwarded", ci);
        lbl_Per_Pending.Text = rm.GetString("btn_Pending", ci);

        lbl_DashHeader.Text = rm.GetString("Menu_Master_Dashboard", ci);
        lbl_Filter.Text = rm.GetString("lblFilter", ci);
        lblShiftDate.Text = rm.GetString("ShiftDate", ci);
        lbl_ShiftName.Text = rm.GetString("ShiftTiming_ShiftName", ci);
        // Two non-breaking spaces precede the search caption on the button.
        btnGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);

        Att_Dash.Attributes.Add("title", rm.GetString("Menu_Master_Dashboard", ci));
        Att_Grid.Attributes.Add("title", rm.GetString("Dash_Grid", ci));
        Att_Chart.Attributes.Add("title", rm.GetString("Dash_Chart", ci));
        App_Dash.Attributes.Add("title", rm.GetString("Menu_Master_Dashboard", ci));
        App_Grid.Attributes.Add("title", rm.GetString("Dash_Grid", ci));
        App_Chart.Attributes.Add("title", rm.GetString("Dash_Chart", ci));
        Exp_Dash.Attributes.Add("title", rm.GetString("Menu_Master_Dashboard", ci));
        Exp_Grid.Attributes.Add("title", rm.GetString("Dash_Grid", ci));
        Exp_Chart.Attributes.Add("title", rm.GetString("Dash_Chart", ci));

        // Each of the twelve "more" links gets localized text followed by a caret element. The
        // caret is a control created in code, so it is added again on every request rather than
        // restored from view state.
        HtmlAnchor[] moreLinks = new HtmlAnchor[] { A1, A2, A3, A4, A5, A6, A7, A8, A9, A10, A11, A12 };

        foreach (HtmlAnchor moreLink in moreLinks)
        {
            moreLink.InnerText = rm.GetString("btn_Moreplus", ci);

            HtmlGenericControl caret = new HtmlGenericControl("li");
            caret.Attributes.Add("class", "fa fa-caret-down");
            moreLink.Controls.Add(caret);
        }
    }

    /// <summary>
    /// Decides whether mandatory-page checking is required and stores "Required" or "Not Required"
    /// in Session["CheckMandatoryPage"].
    /// </summary>
    protected void CheckMandatoryPage()
    {
        cls_Common objMandatory = new cls_Common();
        DataSet dsMandatory = new DataSet();

        // ViewState caching idiom used throughout this page. Convert.ToString of a missing entry
        // is empty, while a stored DataSet converts to its non-empty type name, so the query runs
        // once per page visit. A null result is stored as null and fetched again on the next
        // request.
        if (Convert.ToString(ViewState["MandatoryPageDetails"]) == "")
        {
            dsMandatory = objMandatory.GetCheckMandatory();
            ViewState["MandatoryPageDetails"] = dsMandatory;
        }
        else
        {
            dsMandatory = (DataSet)ViewState["MandatoryPageDetails"];
        }

        // Checking is turned off only when the first row's MandatoryChecking is non-null and
        // equals 0. A null value, any other number, or a table without rows leaves it "Required".
        if (dsMandatory != null && dsMandatory.Tables[0].Rows.Count > 0)
        {
            if (dsMandatory.Tables[0].Rows[0]["MandatoryChecking"] != DBNull.Value && Convert.ToInt16(dsMandatory.Tables[0].Rows[0]["MandatoryChecking"]) == 0)
            {
                Session["CheckMandatoryPage"] = "Not Required";
            }
            else
            {
                Session["CheckMandatoryPage"] = "Required";
            }
        }
        else
        {
            Session["CheckMandatoryPage"] = "Required";
        }
    }

    /// <summary>
    /// Binds ddlShift to the shifts visible to the user's group and level rights, with an "All"
    /// item of value "0" inserted at the top.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objShift = new ShiftEvenData();
        DataSet dsShift = new DataSet();

        // Same ViewState cache idiom as CheckMandatoryPage, under the Dash_ShiftDetails key.
        if (Convert.ToString(ViewState["Dash_ShiftDetails"]) == "")
        {
            dsShift = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            ViewState["Dash_ShiftDetails"] = dsShift;
        }
        else
        {
            dsShift = (DataSet)ViewState["Dash_ShiftDetails"];
        }

        // Before binding, the row named "No Shift" gets its localized caption; its Shift_Id is
        // left unchanged.
        foreach (DataRow row in dsShift.Tables[0].Rows)
        {
            if (row["Shift_Name"].ToString() == "No Shift")
            {
                row["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
            }
        }

        // With no rows nothing is bound, and the list ends up holding only the "All" item.
        if (dsShift.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsShift;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }

        // Value "0" is what the report and export code parse from SelectedValue as the shift id.
        // Index 0 is what Page_Load treats as no specific shift chosen.
        ListItem all = new ListItem();
        all.Value = "0";
        all.Text = rm.GetString("ExportData_All", ci);
        ddlShift.Items.Insert(0, all);

        // The title attribute gives each option a hover tooltip showing its full text.
        foreach (ListItem item in ddlShift.Items)
        {
            item.Attributes.Add("title", item.Text);
        }

        if (Request.QueryString["Shift"] != null)
        {
            ddlShift.SelectedValue = SelectedShift;
        }
    }

    /// <summary>
    /// Loads the active year setting, copies its ids and dates into Session, and keeps an
    /// application-wide cache entry, ActiveYearSetting, that holds a label of the year range.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objYear = new cls_Common();
        DataSet dsYear = new DataSet();
        TimeSpan slidingExpiration;

        // Cached in ViewState under YearDetails with the same idiom as CheckMandatoryPage.
        if (Convert.ToString(ViewState["YearDetails"]) == "")
        {
            dsYear = objYear.GetYearsetting();
            ViewState["YearDetails"] = dsYear;
        }
        else
        {
            dsYear = (DataSet)ViewState["YearDetails"];
        }

        if (dsYear.Tables[0].Rows.Count > 0)
        {
            DataRow yearRow = dsYear.Tables[0].Rows[0];

            Session["YearSettingsId"] = Convert.ToInt32(yearRow["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(yearRow["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(yearRow["YearSettingToDate"]);

            string startYear = yearRow["StartYear"].ToString();
            string startMonth = yearRow["StartMonth"].ToString();
            string endYear = yearRow["EndYear"].ToString();
            string endMonth = yearRow["EndMonth"].ToString();

            Session["SearchFromDate"] = Convert.ToDateTime(yearRow["FromDate"]);

            // The label takes the form "<StartMonth> <StartYear> - <EndMonth> <EndYear>", built
            // from the first row's columns.
            string activeYear = startMonth + " " + startYear + " - " + endMonth + " " + endYear;
            string cachedYear = Convert.ToString(Cache["ActiveYearSetting"]);

            // The Cache is shared by all users of the application. The entry is written when it is
            // absent, and replaced when this user's year setting produces a different label.
            if (cachedYear == null || cachedYear == string.Empty)
            {
                // TimeSpan(days, hours, minutes, seconds, milliseconds) turns the session timeout
                // into minutes, so a 20-minute timeout gives a 20-minute sliding expiration.
                // DateTime.MaxValue equals Cache.NoAbsoluteExpiration, so only the sliding window
                // applies. NotRemovable keeps memory pressure from evicting the entry.
                slidingExpiration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Insert("ActiveYearSetting", activeYear, null, DateTime.MaxValue, slidingExpiration, CacheItemPriority.NotRemovable, null);
            }
            else if (activeYear != cachedYear)
            {
                slidingExpiration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                HttpContext.Current.Cache.Remove("ActiveYearSetting");
                HttpContext.Current.Cache.Insert("ActiveYearSetting", activeYear, null, DateTime.MaxValue, slidingExpiration, CacheItemPriority.NotRemovable, null);
            }
        }
        else
        {
            // With no year row, the cached label becomes empty and SearchFromDate falls back to
            // today. In this branch SearchFromDate is stored as a formatted string, while the
            // branch above stores a DateTime, so readers must handle both.
            slidingExpiration = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            HttpContext.Current.Cache.Remove("ActiveYearSetting");
            HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, DateTime.MaxValue, slidingExpiration, CacheItemPriority.NotRemovable, null);

            Session["SearchFromDate"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
    }

    /// <summary>
    /// Uses the presence of any .lic file in the LicenseFile folder to choose the lblDemo text, and
    /// warns when the license is about to expire.
    /// </summary>
    protected void CheckDemoVersion()
    {
        string[] licenseFiles = Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");

        if (licenseFiles.Length > 0)
        {
            lblDemo.Visible = false;
            // Session["user"] must be set, because ToString on a missing value throws.
            lblDemo.Text = "Welcome<br />" + Session["user"].ToString();

            int expiryDays = Convert.ToInt32(Session["sExpiryDays"]);
            string expiryDate = Convert.ToString(Session["sExpiryDate"]);

            // The alert fires only with 0 to 5 days left: 0 gives the "expired Today" wording and
            // 3 gives "within 3 day(s)". Negative values and anything above 5 show nothing. A
            // missing sExpiryDays converts to 0, so it also produces the "Today" wording.
            if (expiryDays <= 5 && expiryDays >= 0)
            {
                string script = "<script language='javascript' type='text/javascript'>";

                if (expiryDays == 0)
                {
                    script += "alert('Your Software License will be expired Today, Please update license On/Before " + expiryDate + "');";
                }
                else
                {
                    script += "alert('Your Software License will be expired within " + expiryDays.ToString() + " day(s) , Please update license On/Before " + expiryDate + "');";
                }

                script += " </script>";
                RegisterStartupScript("licenseUptScript", script);
            }
        }
        else
        {
            lblDemo.Visible = false;
            lblDemo.Text = "Demo Version";
        }
    }

    /// <summary>
    /// Returns true when the view-privilege check returns at least one row for the given page id
    /// and the user's group.
    /// </summary>
    private bool UserRightsFromID(int pageID)
    {
        DataSet dsRights = objCheckUser.checkRights(pageID, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        return dsRights.Tables[0].Rows.Count != 0;
    }

    /// <summary>
    /// Enables or disables each category's three status buttons from the user's view right. A
    /// category is handled only when its flag is the string "1", and buttons of other categories
    /// keep their current state. Each result is cached in its own ViewState key; a stored bool
    /// converts to "True" or "False", never empty, so the rights query runs once per key per visit.
    /// </summary>
    private void GetSanctionPageRight(string leave, string onduty, string permission)
    {
        if (leave == "1")
        {
            bool blLeave;

            if (Convert.ToString(ViewState["blLeave"]) == "")
            {
                blLeave = UserRightsFromID(248);
                ViewState["blLeave"] = blLeave;
            }
            else
            {
                blLeave = (bool)ViewState["blLeave"];
            }

            btnLeaveApproved.Enabled = blLeave;
            btnLeaveForwarded.Enabled = blLeave;
            btnLeavePending.Enabled = blLeave;
        }

        if (permission == "1")
        {
            bool blPermission;

            if (Convert.ToString(ViewState["blPermission"]) == "")
            {
                blPermission = UserRightsFromID(248);
                ViewState["blPermission"] = blPermission;
            }
            else
            {
                blPermission = (bool)ViewState["blPermission"];
            }

            btnPermissionApproved.Enabled = blPermission;
            btnPermissionForwarded.Enabled = blPermission;
            btnPermissionPending.Enabled = blPermission;
        }

        if (onduty == "1")
        {
            bool blOnduty;

            if (Convert.ToString(ViewState["blOnduty"]) == "")
            {
                blOnduty = UserRightsFromID(248);
                ViewState["blOnduty"] = blOnduty;
            }
            else
            {
                blOnduty = (bool)ViewState["blOnduty"];
            }

            btnOndutyApproved.Enabled = blOnduty;
            btnOndutyForwarded.Enabled = blOnduty;
            btnOndutyPending.Enabled = blOnduty;
        }
    }

    /// <summary>
    /// Colours both the slice and its legend marker, so the legend keeps matching the chart.
    /// </summary>
    private void SetPointColor(CustomDrawSeriesPointEventArgs e, Color color)
    {
        e.SeriesDrawOptions.Color = color;
        e.LegendDrawOptions.Color = color;
    }

    /// <summary>
    /// Gives the slices of a 2D pie solid fills and fixed colours for the Pending, Forwarded and
    /// Approved arguments. Any exception, such as a view that is not a 2D pie, is discarded and the
    /// point keeps its default look.
    /// </summary>
    protected void WebChartControl1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        try
        {
            PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
            ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;

            // Matching uses the exact argument text, so a point with any other argument keeps the
            // chart's default colour.
            if (e.SeriesPoint.Argument == "Pending")
            {
                SetPointColor(e, Color.FromArgb(0, 166, 90));
            }
            else if (e.SeriesPoint.Argument == "Forwarded")
            {
                SetPointColor(e, Color.FromArgb(210, 0, 0));
            }
            else if (e.SeriesPoint.Argument == "Approved")
            {
                SetPointColor(e, Color.FromArgb(60, 141, 188));
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Colours the 2D attendance pie by argument and puts its labels inside the slices. The casts
    /// assume a 2D pie view with a pie label, and this handler has no try block around them.
    /// </summary>
    protected void devPieChartAdd_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
        ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;
        ((PieSeriesLabel)e.Series.Label).Position = PieSeriesLabelPosition.Inside;

        if (e.SeriesPoint.Argument == "Present")
        {
            SetPointColor(e, Color.FromArgb(131, 218, 246));
        }
        else if (e.SeriesPoint.Argument == "Absent")
        {
            SetPointColor(e, Color.FromArgb(255, 174, 174));
        }
        else if (e.SeriesPoint.Argument == "LeaveTaken")
        {
            SetPointColor(e, Color.FromArgb(0, 204, 113));
        }
        else if (e.SeriesPoint.Argument == "OnDuty")
        {
            SetPointColor(e, Color.FromArgb(171, 220, 131));
        }
        else if (e.SeriesPoint.Argument == "AttendanceSummary")
        {
            SetPointColor(e, Color.FromArgb(203, 151, 225));
        }
        else if (e.SeriesPoint.Argument == "Punctuality")
        {
            SetPointColor(e, Color.FromArgb(255, 182, 108));
        }
    }

    /// <summary>
    /// 3D counterpart of devPieChartAdd with the same colours. Its leave and on-duty slices are
    /// matched as "Approved Leave" and "Approved OnDuty" rather than "LeaveTaken" and "OnDuty", so
    /// each chart's data must use its own argument texts.
    /// </summary>
    protected void devPieChartAssign_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        Pie3DDrawOptions drawOptions = (Pie3DDrawOptions)e.SeriesDrawOptions;
        ((FillStyle3D)drawOptions.FillStyle).FillMode = FillMode3D.Solid;

        if (e.SeriesPoint.Argument == "Present")
        {
            SetPointColor(e, Color.FromArgb(131, 218, 246));
        }
        else if (e.SeriesPoint.Argument == "Absent")
        {
            SetPointColor(e, Color.FromArgb(255, 174, 174));
        }
        else if (e.SeriesPoint.Argument == "Approved Leave")
        {
            SetPointColor(e, Color.FromArgb(0, 204, 113));
        }
        else if (e.SeriesPoint.Argument == "Approved OnDuty")
        {
            SetPointColor(e, Color.FromArgb(171, 220, 131));
        }
        else if (e.SeriesPoint.Argument == "AttendanceSummary")
        {
            SetPointColor(e, Color.FromArgb(203, 151, 225));
        }
        else if (e.SeriesPoint.Argument == "Punctuality")
        {
            SetPointColor(e, Color.FromArgb(255, 182, 108));
        }
    }

    /// <summary>
    /// Clicking a slice toggles whether it is pulled out of the pie, using the hit's additional
    /// object as the clicked point. For any hit object that is not a Series, the selection is
    /// cancelled.
    /// </summary>
    protected void devPieChartAssign_ObjectSelected(object sender, HotTrackEventArgs e)
    {
        Series series = e.Object as Series;

        if (series != null)
        {
            ExplodedSeriesPointCollection explodedPoints = ((PieSeriesViewBase)series.View).ExplodedPoints;
            SeriesPoint point = (SeriesPoint)e.AdditionalObject;
            explodedPoints.ToggleExplodedState(point);
        }

        e.Cancel = series == null;
    }

    /// <summary>
    /// 2D exception pie that matches the short argument texts "Less Hrs Work", "App Over Time" and
    /// "Non Process". devxchartException matches the long forms, and each category has the same
    /// colour in both charts.
    /// </summary>
    protected void devchartException_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
        ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;

        if (e.SeriesPoint.Argument == "Late Entry")
        {
            SetPointColor(e, Color.FromArgb(225, 81, 81));
        }
        else if (e.SeriesPoint.Argument == "Early Exit")
        {
            SetPointColor(e, Color.FromArgb(208, 69, 123));
        }
        else if (e.SeriesPoint.Argument == "Less Hrs Work")
        {
            SetPointColor(e, Color.FromArgb(251, 177, 103));
        }
        else if (e.SeriesPoint.Argument == "App Over Time")
        {
            SetPointColor(e, Color.FromArgb(47, 182, 123));
        }
        else if (e.SeriesPoint.Argument == "Discrepancy")
        {
            SetPointColor(e, Color.FromArgb(131, 134, 255));
        }
        else if (e.SeriesPoint.Argument == "Non Process")
        {
            SetPointColor(e, Color.FromArgb(47, 148, 209));
        }
    }

    /// <summary>
    /// The leave, on-duty and permission pies share their Forwarded and Pending colours and differ
    /// only in the Approved colour. Each 3D counterpart below uses the same values as its 2D chart.
    /// </summary>
    protected void devChartLeave_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
        ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(0, 204, 113));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    protected void devChartOnduty_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
        ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(91, 192, 222));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    protected void devChartPermission_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        PieDrawOptions drawOptions = (PieDrawOptions)e.SeriesDrawOptions;
        ((FillStyle2D)drawOptions.FillStyle).FillMode = FillMode.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(87, 154, 208));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    /// <summary>
    /// 3D version of devChartLeave with identical colours. A 3D view needs FillStyle3D and
    /// FillMode3D instead of the 2D fill types.
    /// </summary>
    protected void devWebChartLeave_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        Pie3DDrawOptions drawOptions = (Pie3DDrawOptions)e.SeriesDrawOptions;
        ((FillStyle3D)drawOptions.FillStyle).FillMode = FillMode3D.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(0, 204, 113));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    protected void devWebChartOnduty_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        Pie3DDrawOptions drawOptions = (Pie3DDrawOptions)e.SeriesDrawOptions;
        ((FillStyle3D)drawOptions.FillStyle).FillMode = FillMode3D.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(91, 192, 222));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    protected void devWebChartPermission_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        Pie3DDrawOptions drawOptions = (Pie3DDrawOptions)e.SeriesDrawOptions;
        ((FillStyle3D)drawOptions.FillStyle).FillMode = FillMode3D.Solid;

        if (e.SeriesPoint.Argument == "Forwarded")
        {
            SetPointColor(e, Color.FromArgb(255, 127, 0));
        }
        else if (e.SeriesPoint.Argument == "Approved")
        {
            SetPointColor(e, Color.FromArgb(87, 154, 208));
        }
        else if (e.SeriesPoint.Argument == "Pending")
        {
            SetPointColor(e, Color.FromArgb(221, 75, 57));
        }
    }

    /// <summary>
    /// 3D version of devchartException, with the same colours but matched on the long argument
    /// texts.
    /// </summary>
    protected void devxchartException_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {
        Pie3DDrawOptions drawOptions = (Pie3DDrawOptions)e.SeriesDrawOptions;
        ((FillStyle3D)drawOptions.FillStyle).FillMode = FillMode3D.Solid;

        if (e.SeriesPoint.Argument == "Late Entry")
        {
            SetPointColor(e, Color.FromArgb(225, 81, 81));
        }
        else if (e.SeriesPoint.Argument == "Early Exit")
        {
            SetPointColor(e, Color.FromArgb(208, 69, 123));
        }
        else if (e.SeriesPoint.Argument == "Less Hours Worked")
        {
            SetPointColor(e, Color.FromArgb(251, 177, 103));
        }
        else if (e.SeriesPoint.Argument == "Approved Over Time")
        {
            SetPointColor(e, Color.FromArgb(47, 182, 123));
        }
        else if (e.SeriesPoint.Argument == "Discrepancy")
        {
            SetPointColor(e, Color.FromArgb(131, 134, 255));
        }
        else if (e.SeriesPoint.Argument == "Non Processed Record")
        {
            SetPointColor(e, Color.FromArgb(47, 148, 209));
        }
    }

    /// <summary>
    /// Reloads the dashboard for the current filters. When the page was opened with a LevelId in
    /// the query, the session's parentLevelId replaces it. trFiller's display style is then set to
    /// an empty value.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["LevelId"] != null)
        {
            LevelId = Convert.ToString(Session["parentLevelId"]);
        }

        LoadDashBoardDetails();
        trFiller.Style.Add("display", "");
    }

    /// <summary>
    /// Hides the news panel and records the closing in Session["newsClose"].
    /// </summary>
    protected void btnCloseNews_Click(object sender, EventArgs e)
    {
        News.Visible = false;
        Session["newsClose"] = "close";
    }

    /// <summary>
    /// Logs out only when the employee's login is recorded in the application Cache under the
    /// upper-cased employee id. In that case the last logout is stored, the cache entry removed and
    /// the session cleared. Either way the user is sent to Index.aspx, and this one-argument
    /// Redirect ends the response.
    /// </summary>
    protected void lbtn_logout_Click(object sender, EventArgs e)
    {
        if (Session["EmployeeId"] != null)
        {
            string employeeId = Session["EmployeeId"].ToString();
            string cachedLogin = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);

            if (cachedLogin != null && cachedLogin != string.Empty)
            {
                ObjEmployeeEventData.InsertUpdateLastLogout(employeeId);
                HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                Session.Clear();
            }
        }

        HttpContext.Current.Response.Redirect("~/Index.aspx");
    }

    /// <summary>
    /// Each count handler passes its label's number to getReport. A label that is empty or not a
    /// whole number makes Convert.ToInt32 throw, the exception is discarded, and the click has no
    /// effect.
    /// </summary>
    protected void Present_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("MonthlyAttendance", Convert.ToInt32(lblCountPresent.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void Absent_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("Absentees", Convert.ToInt32(lblCountAbsent.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void Leave_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("Leave", Convert.ToInt32(lblCountLeaveTaken.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void Late_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("LateEntry", Convert.ToInt32(lblCountLateEntry.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void Punctuality_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("Punctuality", Convert.ToInt32(lblCountPunctuality.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void EarlyExit_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("EarlyExit", Convert.ToInt32(lblCountEarlyExit.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void OnDutyEntry_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("OnDutyEntry", Convert.ToInt32(lblCountOnduty.Text));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The attendance summary opens the same monthly report as Present, but without the dashboard
    /// option.
    /// </summary>
    protected void AttendanceSummary_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("AttendanceSummary", Convert.ToInt32(lblAttendanceSummary.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void LessHoursWorked_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("LessHoursWorked", Convert.ToInt32(lblCountLessHoursWorked.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void OverTime_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("OverTime", Convert.ToInt32(lblCountOverTime.Text));
        }
        catch (Exception)
        {
        }
    }

    protected void Discrepancy_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("Discrepancy", Convert.ToInt32(lblCountDiscrepancy.Text));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The non-processed count opens the raw-data report through BuildRawDataWindowScript.
    /// </summary>
    protected void NonProcessRecord_Click(object sender, EventArgs e)
    {
        try
        {
            getReport("NonProcessedData", Convert.ToInt32(lblCountNoProcessRecord.Text));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Registers a one-time alert with a localized message under the given key. ASP.NET emits only
    /// the first startup script registered under a given key in a request.
    /// </summary>
    private void ShowNoRecordAlert(string scriptKey, string resourceKey)
    {
        string script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + rm.GetString(resourceKey, ci) + "');";
        script += " </script>";
        RegisterStartupScript(scriptKey, script);
    }

    /// <summary>
    /// A zero count only shows an alert. Otherwise it flags Session["isDashBoard"] and redirects to
    /// the leave sanction view, using the _Angler page when payrollConfig is 1. From_Date and
    /// To_Date both take txtFrom, so the view covers the single shift date.
    /// </summary>
    protected void LoadLeave(string status, int Counts)
    {
        if (Counts == 0)
        {
            ShowNoRecordAlert("LoadLeave", "Alert_Norecordfound");
        }
        else
        {
            btnLeaveApproved.OnClientClick = "document.forms[0].target = '_blank';";

            int parentLevelId = Convert.ToInt32(Session["parentLevelId"]);
            Session["isDashBoard"] = "Yes";

            string sanctionPage = payrollConfig == 1
                ? "Transactions/TA_UI_Transactions_LeaveSanctionView_Angler.aspx"
                : "Transactions/TA_UI_Transactions_LeaveSanctionView.aspx";

            // Redirect(url, false) does not end the response. The rest of the page life cycle
            // still runs and renders, but the browser follows the redirect. The date is passed as
            // typed, in the session format, without conversion.
            Response.Redirect(sanctionPage + "?LevelId=" + parentLevelId
                + "&Status=" + status
                + "&From_Date=" + txtFrom.Text
                + "&To_Date=" + txtFrom.Text
                + "&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=" + SelectedShift, false);
        }
    }

    /// <summary>
    /// Opens the same on-duty page whatever payrollConfig is. Its date parameters are named
    /// FromDate and ToDate rather than From_Date and To_Date.
    /// </summary>
    protected void LoadOnduty(string status, int Counts)
    {
        if (Counts == 0)
        {
            ShowNoRecordAlert("LoadOnduty", "Alert_Norecordfound");
        }
        else
        {
            Session["isDashBoard"] = "Yes";

            Response.Redirect("Transactions/TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=&EmpName=&EmpCategory=0&EmpType=0&FromDate=" + txtFrom.Text
                + "&ToDate=" + txtFrom.Text
                + "&Status=" + status
                + "&SwipeCard=&Shift=" + SelectedShift, false);
        }
    }

    protected void LoadPermission(string status, int Counts)
    {
        if (Counts == 0)
        {
            ShowNoRecordAlert("LoadPermission", "Alert_Norecordfound");
        }
        else
        {
            int parentLevelId = Convert.ToInt32(Session["parentLevelId"]);
            string sanctionPage;

            Session["isDashBoard"] = "Yes";

            // Approved permissions open the sanction view, while Forwarded and Pending open the
            // bulk sanction page. Each has an _Angler variant chosen when payrollConfig is 1.
            if (status == "Approved")
            {
                sanctionPage = payrollConfig == 1
                    ? "Transactions/TA_UI_Transactions_PermissionSanctionView_Angler.aspx"
                    : "Transactions/TA_UI_Transactions_PermissionSanctionView.aspx";
            }
            else
            {
                sanctionPage = payrollConfig == 1
                    ? "Transactions/TA_UI_Transactions_PermissionBulkSanction_Angler.aspx"
                    : "Transactions/TA_UI_Transactions_PermissionBulkSanction.aspx";
            }

            Response.Redirect(sanctionPage + "?LevelId=" + Convert.ToString(parentLevelId)
                + "&Status=" + status
                + "&From_Date=" + txtFrom.Text
                + "&To_Date=" + txtFrom.Text
                + "&strSwipeCardNo=&strEmployeeName=&strEmployeeCodeId=&Shift=" + SelectedShift, false);
        }
    }

    /// <summary>
    /// Shared by the three on-duty buttons: CommandArgument names the status and the button's own
    /// text is the count. Any other argument does nothing, and a non-numeric text throws inside the
    /// try, where the exception is discarded.
    /// </summary>
    protected void btnOndutyApproved_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton button = (LinkButton)sender;

            switch (button.CommandArgument.ToString())
            {
                case "Approved":
                    LoadOnduty("Approved", Convert.ToInt32(button.Text));
                    break;
                case "Forwarded":
                    LoadOnduty("Forwarded", Convert.ToInt32(button.Text));
                    break;
                case "Pending":
                    LoadOnduty("Pending", Convert.ToInt32(button.Text));
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Leave counterpart of btnOndutyApproved_Click, with the same argument and count rules.
    /// </summary>
    protected void btnLeaveApproved_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton button = (LinkButton)sender;

            switch (button.CommandArgument.ToString())
            {
                case "Approved":
                    LoadLeave("Approved", Convert.ToInt32(button.Text));
                    break;
                case "Forwarded":
                    LoadLeave("Forwarded", Convert.ToInt32(button.Text));
                    break;
                case "Pending":
                    LoadLeave("Pending", Convert.ToInt32(button.Text));
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Handles the buttons in the board grid. CommandName picks Leave, Onduty or Permission,
    /// CommandArgument gives the status and the button text gives the count. Statuses other than
    /// the three known ones are ignored.
    /// </summary>
    protected void btnBoardApproved_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton button = (LinkButton)sender;
            string status;

            switch (button.CommandName.ToString())
            {
                case "Leave":
                    status = button.CommandArgument.ToString();
                    if (status == "Approved" || status == "Forwarded" || status == "Pending")
                    {
                        LoadLeave(status, Convert.ToInt32(button.Text));
                    }
                    break;
                case "Onduty":
                    status = button.CommandArgument.ToString();
                    if (status == "Approved" || status == "Forwarded" || status == "Pending")
                    {
                        LoadOnduty(status, Convert.ToInt32(button.Text));
                    }
                    break;
                case "Permission":
                    status = button.CommandArgument.ToString();
                    if (status == "Approved" || status == "Forwarded" || status == "Pending")
                    {
                        LoadPermission(status, Convert.ToInt32(button.Text));
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Permission counterpart of btnOndutyApproved_Click, with the same argument and count rules.
    /// </summary>
    protected void btnPermissionApproved_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton button = (LinkButton)sender;

            switch (button.CommandArgument.ToString())
            {
                case "Approved":
                    LoadPermission("Approved", Convert.ToInt32(button.Text));
                    break;
                case "Forwarded":
                    LoadPermission("Forwarded", Convert.ToInt32(button.Text));
                    break;
                case "Pending":
                    LoadPermission("Pending", Convert.ToInt32(button.Text));
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns an empty id for users who are not individual users, and the session's EmployeeCodeId
    /// for those who are. The group check runs on each call instead of reading ViewState, and it
    /// overwrites intIndividualUser.
    /// </summary>
    private string GetReportEmployeeId()
    {
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));

        if (intIndividualUser < 1)
        {
            return "";
        }

        return Session["EmployeeCodeId"].ToString();
    }

    /// <summary>
    /// Builds the window.open statement for the report viewer. dtFrom and dtTo both take fromDate,
    /// so each report covers one day. For example, reportQuery "LateEntry", shift 0 and
    /// LateEarlyOptions give
    /// ?ReportName=LateEntry&amp;dtFrom=D&amp;dtTo=D&amp;empid=&amp;shft=0&amp;EmpName=&amp;Level=…,
    /// then the fixed category, type, parent level, group and grade values, then
    /// "&amp;Normal=Normal&amp;SwipeCard=&amp;Designation=0&amp;Gender=Both".
    /// </summary>
    private string BuildReportWindowScript(string reportQuery, string fromDate, string employeeId, int shiftId, string levelNodes, string options)
    {
        // parentLevelId goes through Convert.ToInt16, so a value outside -32768 to 32767 throws
        // OverflowException. A missing GradeLevel throws on ToString.
        string url = "Reports/TA_UI_Report_ReportViewer.aspx?ReportName=" + reportQuery
            + "&dtFrom=" + fromDate
            + "&dtTo=" + fromDate
            + "&empid=" + employeeId
            + "&shft=" + shiftId
            + "&EmpName=&Level=" + levelNodes
            + "&EmpCategory=0&EmpType=0&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString()
            + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"])
            + "&GradeLevel=" + Session["GradeLevel"].ToString()
            + options;

        // JavaScriptStringEncode escapes characters such as quotes and backslashes so the URL is a
        // valid single-quoted JavaScript literal. The empty window name opens a new window on
        // every call.
        return "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','','" + ReportWindowFeatures + "');";
    }

    /// <summary>
    /// Raw-data variant of the popup URL, with no shift or level parameters and fixed designation,
    /// gender, RawDataDashboard=1 and ProcessType=2. options is "" for viewing and the isPDFExcel
    /// fragment for a PDF export.
    /// </summary>
    private string BuildRawDataWindowScript(string fromDate, string employeeId, string options)
    {
        string url = "Reports/TA_UI_Report_ReportViewer.aspx?ReportName=RawData&dtFrom=" + fromDate
            + "&dtTo=" + fromDate
            + "&empid=" + employeeId
            + "&EmpName=&EmpCategory=0&EmpType=0&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString()
            + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"])
            + "&Designation=0&Gender=Both&RawDataDashboard=" + 1
            + "&ProcessType=2" + options;

        return "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','','" + ReportWindowFeatures + "');";
    }

    /// <summary>
    /// Opens the report behind a dashboard count in a popup, or alerts when the count is 0. The
    /// date from txtFrom is converted from the session format by DateConvertion. The level nodes
    /// come from the parent level and the level rights, and the shift comes from ddlShift ("0" for
    /// All).
    /// </summary>
    protected void getReport(string ReportName, int countvalue)
    {
        if (countvalue == 0)
        {
            string alertScript = "<script language='javascript' type='text/javascript'>";
            alertScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            alertScript += " </script>";
            exportData.Attributes.Add("src", "");
            RegisterStartupScript("getReport", alertScript);
        }
        else
        {
            string employeeId = GetReportEmployeeId();
            string dateFormat = Session["MDateFormat"].ToString();
            string fromDate = objCommon.DateConvertion(dateFormat, txtFrom.Text);
            int shiftId = Convert.ToInt32(ddlShift.SelectedValue);
            string levelNodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

            // An unmatched report name leaves only the header and the closing tag, so an empty
            // script is written and no window opens.
            string script = ReportScriptHeader;

            if (ReportName == "Absentees")
            {
                script += BuildReportWindowScript("Absentees", fromDate, employeeId, shiftId, levelNodes, AbsenteesOptions);
            }
            else if (ReportName == "Leave_Angler" || ReportName == "Leave")
            {
                // Leave and Leave_Angler pass their own name through as the report name and share
                // the same options.
                script += BuildReportWindowScript(ReportName, fromDate, employeeId, shiftId, levelNodes, LeaveOptions);
            }
            else if (ReportName == "MonthlyAttendance")
            {
                // Present opens the monthly report with the Dashboard=MonthlyAtt flag, while
                // AttendanceSummary below opens the same report without it.
                script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions + DashboardMonthlyOption);
            }
            else if (ReportName == "LateEntry")
            {
                script += BuildReportWindowScript("LateEntry", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions);
            }
            else if (ReportName == "Punctuality")
            {
                script += BuildReportWindowScript("Punctuality", fromDate, employeeId, shiftId, levelNodes, PunctualityOptions);
            }
            else if (ReportName == "EarlyExit")
            {
                script += BuildReportWindowScript("EarlyExit", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions);
            }
            else if (ReportName == "OnDutyEntry")
            {
                script += BuildReportWindowScript("OnDutyEntry", fromDate, employeeId, shiftId, levelNodes, ApprovedOptions);
            }
            else if (ReportName == "AttendanceSummary")
            {
                script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions);
            }
            else if (ReportName == "LessHoursWorked")
            {
                script += BuildReportWindowScript("LessHoursWorked", fromDate, employeeId, shiftId, levelNodes, LessHoursWorkedOptions);
            }
            else if (ReportName == "OverTime")
            {
                script += BuildReportWindowScript("OverTime", fromDate, employeeId, shiftId, levelNodes, OverTimeOptions);
            }
            else if (ReportName == "Discrepancy")
            {
                script += BuildReportWindowScript("Discrepancy", fromDate, employeeId, shiftId, levelNodes, DiscrepancyOptions);
            }
            else if (ReportName == "NonProcessedData")
            {
                script += BuildRawDataWindowScript(fromDate, employeeId, "");
            }

            script += "</script>";
            // Written straight to the response rather than registered, so the popup opens as soon
            // as the browser parses this script.
            Response.Write(script);
        }
    }

    /// <summary>
    /// The Delete command of dgrdException is used as an open-report action, and nothing is
    /// deleted. The clicked row's hidden fields supply the report name and its count, and a zero
    /// count shows the no-record alert.
    /// </summary>
    protected void dgrdException_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        HiddenField hdfReportName = (HiddenField)dgrdException.Rows[e.RowIndex].FindControl("hdfReportname");
        HiddenField hdfCount = (HiddenField)dgrdException.Rows[e.RowIndex].FindControl("hdfCount");

        // hdfCount must hold an integer. An empty or non-numeric value makes Convert.ToInt32 throw
        // FormatException, and this handler has no try block.
        if (Convert.ToInt32(hdfCount.Value) != 0)
        {
            string employeeId = GetReportEmployeeId();
            string reportName = Convert.ToString(hdfReportName.Value.ToString());
            string dateFormat = Session["MDateFormat"].ToString();
            string fromDate = objCommon.DateConvertion(dateFormat, txtFrom.Text);
            int shiftId = Convert.ToInt32(ddlShift.SelectedValue);
            string levelNodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

            string script = ReportScriptHeader;

            if (reportName == "MonthlyAttendance")
            {
                script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions + DashboardMonthlyOption);
            }
            else if (reportName == "Absentees")
            {
                script += BuildReportWindowScript("Absentees", fromDate, employeeId, shiftId, levelNodes, AbsenteesOptions);
            }
            else if (reportName == "Leave_Angler" || reportName == "Leave")
            {
                script += BuildReportWindowScript(reportName, fromDate, employeeId, shiftId, levelNodes, LeaveOptions);
            }
            else if (reportName == "OnDuty")
            {
                script += BuildReportWindowScript("OnDutyEntry", fromDate, employeeId, shiftId, levelNodes, ApprovedOptions);
            }
            else if (reportName == "AttendanceSummary")
            {
                script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions);
            }
            else if (reportName == "Punctuality")
            {
                script += BuildReportWindowScript("Punctuality", fromDate, employeeId, shiftId, levelNodes, PunctualityOptions);
            }

            script += "</script>";
            Response.Write(script);
        }
        else
        {
            ShowNoRecordAlert("licenseUptScript", "Alert_Norecordfound");
        }
    }

    /// <summary>
    /// Same open-report use of the Delete command for dgdLeaveDetails, whose rows are the exception
    /// categories. The report name comes from hdfLeaveReportname, and "Non Process" opens the
    /// raw-data report.
    /// </summary>
    protected void dgdLeaveDetails_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        HiddenField hdfReportName = (HiddenField)dgdLeaveDetails.Rows[e.RowIndex].FindControl("hdfLeaveReportname");
        HiddenField hdfCount = (HiddenField)dgdLeaveDetails.Rows[e.RowIndex].FindControl("hdfCount");

        if (Convert.ToInt32(hdfCount.Value) != 0)
        {
            string employeeId = GetReportEmployeeId();
            string reportName = Convert.ToString(hdfReportName.Value.ToString());
            string dateFormat = Session["MDateFormat"].ToString();
            string fromDate = objCommon.DateConvertion(dateFormat, txtFrom.Text);
            int shiftId = Convert.ToInt32(ddlShift.SelectedValue);
            string levelNodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

            string script = ReportScriptHeader;

            if (reportName == "LateEntry")
            {
                script += BuildReportWindowScript("LateEntry", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions);
            }
            else if (reportName == "EarlyExit")
            {
                script += BuildReportWindowScript("EarlyExit", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions);
            }
            else if (reportName == "LessHoursWorked")
            {
                script += BuildReportWindowScript("LessHoursWorked", fromDate, employeeId, shiftId, levelNodes, LessHoursWorkedOptions);
            }
            else if (reportName == "OverTime")
            {
                script += BuildReportWindowScript("OverTime", fromDate, employeeId, shiftId, levelNodes, OverTimeOptions);
            }
            else if (reportName == "Discrepancy")
            {
                script += BuildReportWindowScript("Discrepancy", fromDate, employeeId, shiftId, levelNodes, DiscrepancyOptions);
            }
            else if (reportName == "Non Process")
            {
                script += BuildRawDataWindowScript(fromDate, employeeId, "");
            }

            script += "</script>";
            Response.Write(script);
        }
        else
        {
            ShowNoRecordAlert("licenseUptScript", "Alert_Norecordfound");
        }
    }

    /// <summary>
    /// Switches to the grid view. Removing the inline display style shows trDashboard, and the
    /// choice is kept in ViewState["Board"] and Session["SessionDashboardType"].
    /// </summary>
    protected void btnGridView_Click(object sender, EventArgs e)
    {
        try
        {
            trDashboard.Style.Remove("display");
            ViewState["Board"] = "GridView";
            Session["SessionDashboardType"] = "GridView";
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Switches back to the Bootstrap board by hiding trDashboard with display:none, and stores the
    /// choice in the same two places.
    /// </summary>
    protected void btnDashBoard_Click(object sender, EventArgs e)
    {
        try
        {
            trDashboard.Style.Add("display", "none");
            ViewState["Board"] = "Bootstrap";
            Session["SessionDashboardType"] = "Bootstrap";
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Only a table named "Table", the name DataAdapter.Fill gives its first result, is checked.
    /// When it is missing or has no rows, the no-record script is registered. Otherwise the DataSet
    /// is stored in Session["ExportReportData"] and the exportData frame is pointed at
    /// ExportReportData.aspx. The URL's FromDate carries txtFrom as typed, while Todate carries the
    /// converted date.
    /// </summary>
    private void ShowExportData(DataSet dsReport, string reportName, string fromDate, string scriptKey, string noRecordScript)
    {
        if (dsReport.Tables["Table"] == null || dsReport.Tables["Table"].Rows.Count == 0)
        {
            Page.RegisterStartupScript(scriptKey, noRecordScript);
        }
        else
        {
            Session["ExportReportData"] = dsReport;
            exportData.Attributes.Add("src", "ExportReportData.aspx?ReportName=" + reportName + "&FromDate=" + Convert.ToString(txtFrom.Text) + "&Todate=" + fromDate);
        }
    }

    /// <summary>
    /// Exports one dashboard report. ExType "PDF" opens the report viewer with isPDFExcel=PDF added
    /// to the usual options. Any other value, such as "Excel", queries the data here and hands it
    /// to ShowExportData. A zero count alerts and returns before anything is written.
    /// </summary>
    protected void ExportXLPDF(string ReportName, int countvalue, string ExType)
    {
        // The session's EmpAutoID is used only when ReportsBasedOn is set to something other than
        // "False"; with no ReportsBasedOn the field keeps "0". Absentees, monthly attendance, late
        // entry, punctuality, over time and discrepancy use this value. Leave, early exit, on duty
        // and raw data read Session["EmpAutoID"] directly, and less-hours-worked passes 0.
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }
        }

        if (countvalue == 0)
        {
            ShowNoRecordAlert("licenseUptScript", "Alert_Thereisnorecord");
            return;
        }

        string employeeId = GetReportEmployeeId();
        DataSet dsReport = new DataSet();
        string dateFormat = Session["MDateFormat"].ToString();
        string fromDate = objCommon.DateConvertion(dateFormat, txtFrom.Text);
        int shiftId = Convert.ToInt32(ddlShift.SelectedValue);
        string levelNodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

        string script = ReportScriptHeader;

        // Used by ShowExportData when no rows come back. It shows the alert and then calls
        // window.close().
        string noRecordScript = "<script language='javascript'>";
        noRecordScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
        noRecordScript += "</script>";

        // ExType "PDF" gives "&isPDFExcel=PDF", which is appended after each report's own options.
        string pdfOption = "&isPDFExcel=" + ExType;

        if (ReportName == "Absentees")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("Absentees", fromDate, employeeId, shiftId, levelNodes, AbsenteesOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectAbsent(fromDate, fromDate, employeeId, shiftId, "", levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", 3, Convert.ToInt64(strEmpAutoId), 1);
                ShowExportData(dsReport, "Absentees", fromDate, "Display", noRecordScript);
            }
        }
        else if (ReportName == "Leave_Angler" || ReportName == "Leave")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript(ReportName, fromDate, employeeId, shiftId, levelNodes, LeaveOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectLeave(fromDate, fromDate, employeeId, shiftId, "", levelNodes, "All", "Approved", 0, 0, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt32(Session["EmpAutoID"]));
                ShowExportData(dsReport, ReportName, fromDate, "Display", noRecordScript);
            }
        }
        else if (ReportName == "MonthlyAttendance" || ReportName == "AttendanceSummary")
        {
            if (ExType == "PDF")
            {
                if (ReportName == "MonthlyAttendance")
                {
                    script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions + DashboardMonthlyOption + pdfOption);
                }
                else
                {
                    script += BuildReportWindowScript(MonthlyAttendanceQuery, fromDate, employeeId, shiftId, levelNodes, MonthlyAttendanceOptions + pdfOption);
                }
            }
            else
            {
                if (ReportName == "MonthlyAttendance")
                {
                    dsReport = rptEmp.SelectMonthlyAttendanceReportDashboard("", fromDate, fromDate, "", levelNodes, employeeId, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", shiftId, 0, Convert.ToInt64(strEmpAutoId));
                }
                else
                {
                    dsReport = rptEmp.SelectMonthlyAttendanceReport("", fromDate, fromDate, "", levelNodes, employeeId, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", shiftId, 0, Convert.ToInt64(strEmpAutoId), 0);
                }

                ShowExportData(dsReport, ReportName, fromDate, "Display", noRecordScript);
            }
        }
        else if (ReportName == "LateEntry")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("LateEntry", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectLateInstanceReport(employeeId, levelNodes, fromDate, fromDate, "", Convert.ToInt16(shiftId), 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), employeeId, Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt64(strEmpAutoId), 1, "", 0, "");
                ShowExportData(dsReport, ReportName, fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "Punctuality")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("Punctuality", fromDate, employeeId, shiftId, levelNodes, PunctualityOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectPunctuality(fromDate, fromDate, employeeId, shiftId, "", levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt64(strEmpAutoId), 1);
                ShowExportData(dsReport, ReportName, fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "EarlyExit")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("EarlyExit", fromDate, employeeId, shiftId, levelNodes, LateEarlyOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectEarlyOutReportNew(fromDate, fromDate, employeeId, Convert.ToInt16(shiftId), "", levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), employeeId, Convert.ToInt16(Session["parentLevelId"]), 0, "Both", 1, "", Convert.ToInt32(Session["EmpAutoID"]));
                ShowExportData(dsReport, ReportName, fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "OnDutyEntry" || ReportName == "OnDuty")
        {
            if (ExType == "PDF")
            {
                // Both the on-duty PDF window and the Excel query below pass an empty employee id,
                // whatever the user type.
                script += BuildReportWindowScript("OnDutyEntry", fromDate, "", shiftId, levelNodes, ApprovedOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectOnDutyEntryReport("", "", fromDate, fromDate, levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), "Approved", "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt32(Session["EmpAutoID"]));
                ShowExportData(dsReport, "OnDutyEntry", fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "LessHoursWorked")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("LessHoursWorked", fromDate, employeeId, shiftId, levelNodes, LessHoursWorkedOptions + pdfOption);
            }
            else
            {
                // Less hours worked reads the shift straight from ddlShift as Int16, passes no
                // level nodes, and asks for the detail form "D".
                dsReport = rptEmp.SelectLessHoursWorkedReport(employeeId, fromDate, fromDate, "", Convert.ToInt16(ddlShift.SelectedValue), 0, 0, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", "D", 0L);
                ShowExportData(dsReport, "LessHoursWorked", fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "OverTime")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("OverTime", fromDate, employeeId, shiftId, levelNodes, OverTimeOptions + pdfOption);
            }
            else
            {
                // strEmpAutoId goes through Convert.ToInt32 before widening to long, so it must
                // fit in 32 bits.
                dsReport = rptEmp.SelectOverTime(fromDate, fromDate, employeeId, shiftId, "", levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "Approved", "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", "OverTime", (long)Convert.ToInt32(strEmpAutoId));
                ShowExportData(dsReport, "OverTime", fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "Discrepancy")
        {
            if (ExType == "PDF")
            {
                script += BuildReportWindowScript("Discrepancy", fromDate, employeeId, shiftId, levelNodes, DiscrepancyOptions + pdfOption);
            }
            else
            {
                dsReport = rptEmp.SelectDiscrepancy(fromDate, fromDate, employeeId, shiftId, "", levelNodes, 0, 0, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), 0, "Both", (long)Convert.ToInt32(strEmpAutoId), 1);
                ShowExportData(dsReport, "Discrepancy", fromDate, "Display Message", noRecordScript);
            }
        }
        else if (ReportName == "RawData")
        {
            if (ExType == "PDF")
            {
                script += BuildRawDataWindowScript(fromDate, employeeId, pdfOption);
            }
            else
            {
                dsReport = rptEmp.RawData(fromDate, fromDate, employeeId, "", Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), 0, 0, 0, "Both", 2, Convert.ToInt32(Session["EmpAutoID"]));
                ShowExportData(dsReport, "RawData", fromDate, "Display Message", noRecordScript);
            }
        }

        // The script is written on every non-zero path. On the Excel paths it holds only the
        // header and the closing tag.
        script += "</script>";
        Response.Write(script);
    }

    /// <summary>
    /// The clicked ImageButton's CommandArgument names the report and chooses the label that holds
    /// its count. NonProcessedData is exported under the name RawData, and an unknown argument does
    /// nothing.
    /// </summary>
    private void ExportByCommand(object sender, string exportType)
    {
        ImageButton button = (ImageButton)sender;
        string reportName = button.CommandArgument.ToString();

        switch (reportName)
        {
            case "MonthlyAttendance":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountPresent.Text), exportType);
                break;
            case "Absentees":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountAbsent.Text), exportType);
                break;
            case "Leave":
            case "Leave_Angler":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountLeaveTaken.Text), exportType);
                break;
            case "OnDuty":
            case "OnDutyEntry":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountOnduty.Text), exportType);
                break;
            case "AttendanceSummary":
                ExportXLPDF(reportName, Convert.ToInt32(lblAttendanceSummary.Text), exportType);
                break;
            case "Punctuality":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountPunctuality.Text), exportType);
                break;
            case "LateEntry":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountLateEntry.Text), exportType);
                break;
            case "EarlyExit":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountEarlyExit.Text), exportType);
                break;
            case "LessHoursWorked":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountLessHoursWorked.Text), exportType);
                break;
            case "OverTime":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountOverTime.Text), exportType);
                break;
            case "Discrepancy":
                ExportXLPDF(reportName, Convert.ToInt32(lblCountDiscrepancy.Text), exportType);
                break;
            case "NonProcessedData":
                ExportXLPDF("RawData", Convert.ToInt32(lblCountNoProcessRecord.Text), exportType);
                break;
        }
    }

    /// <summary>
    /// The Excel and PDF handlers differ only in the export type. A cast or number-parsing failure
    /// is discarded, so a bad click has no effect.
    /// </summary>
    protected void ImgAbsentExcel_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            ExportByCommand(sender, "Excel");
        }
        catch (Exception)
        {
        }
    }

    protected void ImgAbsentPDF_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            ExportByCommand(sender, "PDF");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Recreates rm and ci from the session language, so the grid data-binding handlers do not
    /// depend on Page_Load having set them.
    /// </summary>
    private void LoadResources()
    {
        string CurrentLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(CurrentLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
    }

    /// <summary>
    /// Localizes dgrdException. The header shows the session's TotalEmployee value and the count
    /// caption. Each data row's English topic is replaced by its resource string and given an icon,
    /// and a topic matching none of the six texts keeps its text and icon.
    /// </summary>
    protected void dgrdException_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        LoadResources();

        if (e.Row.RowType == DataControlRowType.Header)
        {
            Label lblHeaderName = (Label)e.Row.Cells[0].FindControl("lblHeaderName");
            Label lblHeadCount = (Label)e.Row.Cells[0].FindControl("lblHeadCount");
            lblHeaderName.Text = Convert.ToString(Session["TotalEmployee"]);
            lblHeadCount.Text = rm.GetString("Dash_Count", ci);
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblTopic = (Label)e.Row.Cells[0].FindControl("lbltopic");
            ImageButton imgTips = (ImageButton)e.Row.Cells[0].FindControl("imgtips");

            if (lblTopic.Text == "Present")
            {
                lblTopic.Text = rm.GetString("AttendanceCode_Present", ci);
                imgTips.ImageUrl = "dist/img/icon1.jpg";
            }
            else if (lblTopic.Text == "Absent")
            {
                lblTopic.Text = rm.GetString("Dash_Absent", ci);
                imgTips.ImageUrl = "dist/img/icon2.jpg";
            }
            else if (lblTopic.Text == "Approved Leave")
            {
                lblTopic.Text = rm.GetString("Dash_ApprovedLeave", ci);
                imgTips.ImageUrl = "dist/img/icon3.jpg";
            }
            else if (lblTopic.Text == "Approved OnDuty")
            {
                lblTopic.Text = rm.GetString("Dash_ApprovedOnDuty", ci);
                imgTips.ImageUrl = "dist/img/icon4.jpg";
            }
            else if (lblTopic.Text == "Punctuality")
            {
                lblTopic.Text = rm.GetString("Dash_Punctuality", ci);
                imgTips.ImageUrl = "dist/img/icon5.jpg";
            }
            else if (lblTopic.Text == "Attendance Summary")
            {
                lblTopic.Text = rm.GetString("Dash_AttendanceSummary", ci);
                imgTips.ImageUrl = "dist/img/icon6.jpg";
            }
        }
    }

    /// <summary>
    /// Builds one cell of the extra status header: a disabled icon followed by the caption,
    /// spanning two grid columns.
    /// </summary>
    private TableHeaderCell CreateStatusHeaderCell(string cssClass, string imageUrl, string text)
    {
        TableHeaderCell cell = new TableHeaderCell();
        ImageButton icon = new ImageButton();
        Label caption = new Label();

        cell.ColumnSpan = 2;
        cell.CssClass = cssClass;

        icon.ImageUrl = imageUrl;
        icon.Style.Add("vertical-align", "middle");
        icon.Style.Add("padding-right", "2px");
        icon.Enabled = false;

        caption.Text = text;

        cell.Controls.Add(icon);
        cell.Controls.Add(caption);

        return cell;
    }

    /// <summary>
    /// Builds a second header row for gvBoardDetails. One empty cell is followed by Pending,
    /// Forwarded and Approved cells of two columns each, covering 1 + 2 + 2 + 2 = 7 columns.
    /// </summary>
    protected void OnDataBound(object sender, EventArgs e)
    {
        LoadResources();

        GridViewRow headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);

        TableHeaderCell emptyCell = new TableHeaderCell();
        emptyCell.Text = "";
        emptyCell.ColumnSpan = 1;
        emptyCell.CssClass = "head2";
        headerRow.Controls.Add(emptyCell);

        headerRow.Controls.Add(CreateStatusHeaderCell("head2 pen-text", "dist/img/pending-icon.jpg", rm.GetString("btn_Pending", ci)));
        headerRow.Controls.Add(CreateStatusHeaderCell("head2 for-text", "dist/img/forwarded-icon.jpg", rm.GetString("btn_Forwarded", ci)));

        TableHeaderCell approvedCell = CreateStatusHeaderCell("head2 app-text", "dist/img/approved-icon.jpg", rm.GetString("btn_Approved", ci));
        headerRow.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
        headerRow.Controls.Add(approvedCell);

        // The extra header row is inserted at index 0 of the grid's inner table, above the grid's
        // own header, once the view state is saved (so the rows rebuilt on a postback meet their own
        // state). HeaderRow must exist, which requires the grid to have rendered a header when bound.
        Page.SaveStateComplete += delegate { gvBoardDetails.HeaderRow.Parent.Controls.AddAt(0, headerRow); };
    }

    /// <summary>
    /// Localizes gvBoardDetails. The header gets TotalEmployee and three count captions, and rows
    /// headed Leave, Onduty or Permission get their resource text and icon.
    /// </summary>
    protected void gvBoardDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        LoadResources();

        if (e.Row.RowType == DataControlRowType.Header)
        {
            Label lblHeaderNameBoard = (Label)e.Row.Cells[0].FindControl("lblHeaderNameBoard");
            lblHeaderNameBoard.Text = Convert.ToString(Session["TotalEmployee"]);

            Label lblBoardCount3 = (Label)e.Row.Cells[0].FindControl("lblBoardCount3");
            lblBoardCount3.Text = rm.GetString("Dash_Count", ci);

            Label lblBoardCount2 = (Label)e.Row.Cells[0].FindControl("lblBoardCount2");
            lblBoardCount2.Text = rm.GetString("Dash_Count", ci);

            Label lblBoardCount1 = (Label)e.Row.Cells[0].FindControl("lblBoardCount1");
            lblBoardCount1.Text = rm.GetString("Dash_Count", ci);
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblHeading = (Label)e.Row.Cells[0].FindControl("lblHeading");
            ImageButton imgBtn = (ImageButton)e.Row.Cells[0].FindControl("imgbtn");

            if (lblHeading.Text == "Leave")
            {
                lblHeading.Text = rm.GetString("LeaveApplication_Leave", ci);
                imgBtn.ImageUrl = "dist/img/lea-icon.jpg";
            }
            else if (lblHeading.Text == "Onduty")
            {
                lblHeading.Text = rm.GetString("Dash_OnDuty", ci);
                imgBtn.ImageUrl = "dist/img/ond-icon.jpg";
            }
            else if (lblHeading.Text == "Permission")
            {
                lblHeading.Text = rm.GetString("Dash_Permission", ci);
                imgBtn.ImageUrl = "dist/img/per-icon.jpg";
            }
        }
    }

    /// <summary>
    /// Same localization for dgdLeaveDetails. Its header total comes from
    /// Session["TotalEmployeePer"], and its six exception topics use icons 7 to 12.
    /// </summary>
    protected void dgdLeaveDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        LoadResources();

        if (e.Row.RowType == DataControlRowType.Header)
        {
            Label lblHeaderNameBoard = (Label)e.Row.Cells[0].FindControl("lblHeaderNameBoard");
            lblHeaderNameBoard.Text = Convert.ToString(Session["TotalEmployeePer"]);

            Label lblHeadCount = (Label)e.Row.Cells[0].FindControl("lblHeadCount");
            lblHeadCount.Text = rm.GetString("Dash_Count", ci);
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblTopic = (Label)e.Row.Cells[0].FindControl("lbltopic");
            ImageButton imgBtn = (ImageButton)e.Row.Cells[0].FindControl("imgbtn");

            if (lblTopic.Text == "Late Entry")
            {
                lblTopic.Text = rm.GetString("Dashboard_Late", ci);
                imgBtn.ImageUrl = "dist/img/icon7.jpg";
            }
            else if (lblTopic.Text == "Early Exit")
            {
                lblTopic.Text = rm.GetString("Dash_EarlyExit", ci);
                imgBtn.ImageUrl = "dist/img/icon8.jpg";
            }
            else if (lblTopic.Text == "Less Hours Worked")
            {
                lblTopic.Text = rm.GetString("Dash_LessHoursWorked", ci);
                imgBtn.ImageUrl = "dist/img/icon9.jpg";
            }
            else if (lblTopic.Text == "Approved Over Time")
            {
                lblTopic.Text = rm.GetString("Dash_ApprovedOverTime", ci);
                imgBtn.ImageUrl = "dist/img/icon10.jpg";
            }
            else if (lblTopic.Text == "Discrepancy")
            {
                lblTopic.Text = rm.GetString("Dash_Discrepancy", ci);
                imgBtn.ImageUrl = "dist/img/icon11.jpg";
            }
            else if (lblTopic.Text == "Non Processed Record")
            {
                lblTopic.Text = rm.GetString("Dash_NonProcessedRecord", ci);
                imgBtn.ImageUrl = "dist/img/icon12.jpg";
            }
        }
    }

    /// <summary>
    /// Fills the left news marquee from the LeftNewsEvent banner data. The News panel is shown only
    /// when at least one row exists. The marquee scrolls upward and stops while the mouse is over
    /// it.
    /// </summary>
    private void LoadNews()
    {
        DataSet dsNews = objCommon.getNewsBanner("LeftNewsEvent");

        News.Visible = dsNews.Tables[0].Rows.Count > 0;

        litLeftNews.Text = "";
        marqText = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='2' height='100' style='text-align:center;'>";

        foreach (DataRow row in dsNews.Tables[0].Rows)
        {
            // Rows missing either a title or a description are skipped. The news pages store both
            // HTML-encoded: they are decoded and encoded again, so that markup in them shows as text.
            if (row["NewsEventTitle"] != DBNull.Value && row["NewsEventDescription"] != DBNull.Value)
            {
                marqText += "<div class='config-hdr' style='margin:0;padding:0'> <b style='color:red'>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(row["NewsEventTitle"]))) + "</b></div>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(row["NewsEventDescription"]))) + "<br>";
            }
        }

        marqText += " </marquee>";
        litLeftNews.Text = marqText;
    }

    /// <summary>
    /// Returns a Bootstrap tab('show') call for tab value "1", "2" or "3" within tabList, counting
    /// from firstTab. Any other value, empty included, returns "". For example, tabList "tablist2",
    /// firstTab 4 and value "3" select the anchor whose href is "#tab6".
    /// </summary>
    private string ShowTabScript(string tabValue, string tabList, int firstTab)
    {
        if (tabValue == "1")
        {
            return "$('#" + tabList + " a[href=\"#tab" + firstTab + "\"]').tab('show');";
        }
        else if (tabValue == "2")
        {
            return "$('#" + tabList + " a[href=\"#tab" + (firstTab + 1) + "\"]').tab('show');";
        }
        else if (tabValue == "3")
        {
            return "$('#" + tabList + " a[href=\"#tab" + (firstTab + 2) + "\"]').tab('show');";
        }

        return "";
    }

    /// <summary>
    /// Restores the selected tab of each of the three dashboard sections. The hidden fields post
    /// back the current choices, and non-empty values are copied to Session. When the request has
    /// From_Date in the query, the Session values are used, so a choice made on an earlier visit is
    /// restored; otherwise only the posted values count.
    /// </summary>
    private void LoadDash()
    {
        string attendanceTab = Convert.ToString(hdAttendance.Value);
        string approvalTab = Convert.ToString(hdApproval.Value);
        string exceptionTab = Convert.ToString(hdException.Value);

        if (attendanceTab != "") Session["AttData"] = attendanceTab;
        if (approvalTab != "") Session["AppData"] = approvalTab;
        if (exceptionTab != "") Session["ExcData"] = exceptionTab;

        string script = "";
        script += "<script language='javascript'>";

        if (Request.QueryString["From_Date"] != null)
        {
            // The attendance, approval and exception sections use tab ids 1-3, 4-6 and 7-9.
            script += ShowTabScript(Convert.ToString(Session["AttData"]), "tablist1", 1);
            script += ShowTabScript(Convert.ToString(Session["AppData"]), "tablist2", 4);
            script += ShowTabScript(Convert.ToString(Session["ExcData"]), "tablist3", 7);
        }
        else
        {
            script += ShowTabScript(attendanceTab, "tablist1", 1);
            script += ShowTabScript(approvalTab, "tablist2", 4);
            script += ShowTabScript(exceptionTab, "tablist3", 7);
        }

        script += "</script>";
        // Registered as a startup script, so it runs after the tab markup has been rendered.
        Page.RegisterStartupScript("SetAlertMessages", script);
    }
}
