using System;
using System.Data;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.HPSF;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

public partial class Reports_TA_UI_Report_LateInstance : Base.BasePage
{
    #region "Variable Initialisation"
    /// <summary>
    /// Built in Page_Load on every request from the session language and read by LoadStrings,
    /// fillShift, the validators and the handlers. None of them can run before Page_Load has set
    /// it. fillShift is called after the assignment, so the No Shift translation finds it ready.
    /// </summary>
    System.Resources.ResourceManager rm;
    /// <summary>
    /// The thread's current culture, taken in Page_Load and passed to every resource lookup. The
    /// session language chooses which resource set rm reads, and this culture is the lookup culture
    /// within that set.
    /// </summary>
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// Set by ExportExcel to the one sheet it creates. Only that method reads it.
    /// </summary>
    ISheet sheet;
    /// <summary>
    /// Holds the TimeSpan of the subtotal being written in ExportExcel. Each subtotal row
    /// overwrites it before formatting.
    /// </summary>
    TimeSpan result;
    string fromTimeString;
    /// <summary>
    /// Set to true by btn_View_Click only after validation passes and any row check succeeds. Its
    /// finally block reads the flag to decide whether to redirect or write an opening script. Each
    /// request builds a new page object, so the flag starts false on every postback.
    /// </summary>
    bool ok;
    /// <summary>
    /// Page_Load stores here the From date converted by DateConvertion from the session display
    /// format. The validators convert it again, and btn_View_Click and btn_Export_Click read it as
    /// the query date.
    /// </summary>
    string strFromdate;
    /// <summary>
    /// The session MDateFormat, the format the date boxes are typed in. When the session key is
    /// absent it keeps its previous value, which is null for a new page object.
    /// </summary>
    string gstrDateFormat;
    string strTodate;
    /// <summary>
    /// Supplies both the individual-user count used in Page_Load and the rights query used in
    /// UserRights. ds_Checkuser keeps the rights result.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// The report data layer. It is used for the stored schedule filters, the four report queries
    /// and the level header shown in the chart window and the export.
    /// </summary>
    GetReports rptEmp = new GetReports();
    /// <summary>
    /// Its getNodes result becomes the Level filter sent to the queries, the viewer URLs and the
    /// saved filter string.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Supplies the designation, category and type lists bound on first load.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    string saveAsFileName = string.Empty;
    /// <summary>
    /// btn_View_Click copies the converted dates here only when the boxes are not empty. An empty
    /// box therefore sends an empty string to the query and the grid URL.
    /// </summary>
    string dtFrom = "";
    string dtTo = "";
    string empName = "";
    string EmployeeId = "";
    /// <summary>
    /// Provides the menu call, DateConvertion, the month start used for the default range, and the
    /// licence page check.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set in Page_Load on every request, before any click handler runs. A value of 1 or more makes
    /// View, Save and Export use Session EmployeeCodeId instead of the typed ID and name, and leave
    /// the level empty.
    /// </summary>
    int intIndividualUser = 0;
    string gStrLevel = string.Empty;
    /// <summary>
    /// The session parentLevelId as text, filled by btn_View_Click just before ok is set and sent
    /// to both grid pages.
    /// </summary>
    string ParenetLevelid = string.Empty;
    /// <summary>
    /// 1 when licence page 185 is present. Page_Load then forces late entry for users outside
    /// SuperAdmin.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// The last column index for the export, set by ExportExcel for late entry and early entry
    /// before any cell is styled. It stays 0 when no type button is checked.
    /// </summary>
    int Cellvalcount = 0;
    /// <summary>
    /// The sheet name and the title prefix of the export. ReportName is the file name stem. Both
    /// are set together by ExportExcel from the checked type.
    /// </summary>
    string SheetName = "";
    string ReportName = "";

    #endregion

    #region "Page Methods"

    /// <summary>
    /// Page events run Load before control events, so everything this method sets (rm, ci,
    /// intIndividualUser, strFromdate, strTodate) is ready when the validators and click handlers
    /// run. The first-load work and the scheduler restore happen only when IsPostBack is false.
    /// </summary>
    protected override void  Page_Load(object sender, EventArgs e)
    {
    base.Page_Load(sender, e);
    
    if (!Page.IsPostBack)
    {
        CheckPages(0);
        ddlShift.Focus();
        // The menu ID 37 here is the same page ID that UserRights passes to checkRights.
        objCommon.menu("Exception Reports", "37");
    }
    // The resource manager is rebuilt on every request from the session language, and LoadStrings
    // relabels every control each time.
    string strAppLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
    rm = new System.Resources.ResourceManager(strAppLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
    ci = System.Threading.Thread.CurrentThread.CurrentCulture;
    site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
    // LoadStrings must run after rm and ci are set. It writes the text of item 0 of several lists,
    // so those lists must already have that item when this line runs.
    LoadStrings(ci);

    #region "Javascript messages"

    string strAlert;
    strAlert = "";
    // The whole script is built as one string and registered once below. Every call must be
    // appended before the registration.
    strAlert += "<script language='javascript'>";
    strAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
    strAlert += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) +
       "','" + rm.GetString("Alert_EnterToDate", ci)  + "');";
    // The arguments are positional and must match the parameter order of the client function
    // SetAlertCheckDate. The valid date and time, hours and minutes messages are each passed
    // twice, at the positions the function expects.
    strAlert += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) +
        "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) +
        "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) +
        "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) +
        "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
        "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
    int IsfromLate;
    IsfromLate = 0;

    // Late entry and early exit both send 0, All sends 1, and early entry or late exit send 3. The
    // client-side Click_Option receives this value to set which option fields are shown.
    IsfromLate = rbtlatein.Checked == true ? 0 : rbtEarlyExit.Checked == true ? 0 : rbtAll.Checked == true ? 1 : 3;

    strAlert += "Click_Option('" + IsfromLate + "')";
    strAlert += "</script>";

    // Startup scripts are registered by key, so only one script with this key is emitted per
    // request.
    Page.RegisterStartupScript("SetAlertMessages", strAlert);
    #endregion
    //Validating User Rights
    UserRights();
    // The lists are filled only on first load and are not rebound here on postbacks. The scheduler
    // restore below sets their SelectedValue, so it must come after this filling.
    if (!Page.IsPostBack)
    {
        //Filling Shift
        fillShift();
        //Fill Employee Category and Type
        BindingEmployeeCategoryandType();
        //Fill Designation
        FillDesignation();
        // Any Source value also switches the master page in Page_PreInit. Only the value "Email"
        // changes the controls below.
        if (Request.QueryString["Source"] != null)
        {
            // Opening the page from the email scheduler hides the date and view controls and shows
            // Save. The filters come either from a stored schedule or from the session.
            if (Request.QueryString["Source"].ToString() == "Email")
            {
                // No date range is asked for in scheduler mode, because btnSave_Click stores the
                // tokens Duration_From and Duration_To instead of dates.
                divdateTime.Visible = false;
                trView.Visible = false;
                trSave.Visible = true;
                IDTest1.Visible = false;
                rbtNormalReport.Visible = false;
                rbtGraphReport.Visible = false;

                // A ScheduleId loads that schedule's saved filters from the database. Without one,
                // the string left in the session by an earlier btnSave_Click is parsed instead.
                if(Request.QueryString["ScheduleId"] != null)
                {
                    DataSet dtEmail = new DataSet();
                    // Table 0 holds the saved filter values and table 1 holds the report name that
                    // decides which branch applies.
                    dtEmail = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                    if (dtEmail.Tables.Count > 0)
                    {
                        if (dtEmail.Tables[0].Rows.Count > 0)
                        {
                            if (dtEmail.Tables[1].Rows.Count > 0)
                            {
                                // The first cell of table 1 picks the branch. A name other than
                                // the four below leaves every filter at its default, and no type
                                // button is changed.
                                string strReportName = Convert.ToString(dtEmail.Tables[1].Rows[0][0]);
                                // Each branch reads table 0 by the column names of its own report
                                // type. Only the employee ID column name varies: EmployeeID here
                                // and for EarlyEntry, empId for EarlyExit, EmployeeId for
                                // LateExit.
                                if (strReportName == "LateEntry")
                                {
                                    Session["parentLevelId_modify"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentId"]);
                                    txtEmployeeId.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeID"]);
                                    txtEmployeeName.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeName"]);
                                    // SelectedValue has to match an item already in the list,
                                    // which is why fillShift, BindingEmployeeCategoryandType and
                                    // FillDesignation run earlier in this same load.
                                    ddlDesignation.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["DesignationID"]);
                                    ddlGender.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["Gender"]);
                                    ddlShift.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["shift"]);
                                    ddlEmpCatagory.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeCategory"]);
                                    ddlEmpType.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeType"]);
                                    // ParentID is kept in the session for the scheduler after the
                                    // dialog closes.
                                    Session["EMailParentId"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentID"]);

                                    // The checked button decides which query View and Export run,
                                    // and which layout a later btnSave_Click writes.
                                    rbtlatein.Checked = true;
                                }
                                else if (strReportName == "EarlyExit")
                                {
                                    Session["parentLevelId_modify"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentId"]);
                                    txtEmployeeId.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["empId"]);
                                    txtEmployeeName.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeName"]);
                                    ddlDesignation.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["DesignationID"]);
                                    ddlGender.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["Gender"]);
                                    ddlShift.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["shift"]);
                                    ddlEmpCatagory.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeCategory"]);
                                    ddlEmpType.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeType"]);
                                    Session["EMailParentId"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentID"]);

                                    rbtEarlyExit.Checked = true;
                                }
                                else if (strReportName == "EarlyEntry")
                                {
                                    // Designation and gender are not restored for early entry.
                                    // btnSave_Click stores them as the fixed values 0 and Both for
                                    // this type.
                                    Session["parentLevelId_modify"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentId"]);
                                    txtEmployeeId.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeID"]);
                                    txtEmployeeName.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeName"]);
                                    ddlShift.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["shift"]);
                                    ddlEmpCatagory.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeCategory"]);
                                    ddlEmpType.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeType"]);
                                    Session["EMailParentId"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentID"]);

                                    rbtEarlyEntry.Checked = true;
                                }
                                else if (strReportName == "LateExit")
                                {
                                    Session["parentLevelId_modify"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentId"]);
                                    txtEmployeeId.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeId"]);
                                    txtEmployeeName.Text = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeName"]);
                                    ddlDesignation.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["DesignationID"]);
                                    ddlGender.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["Gender"]);
                                    ddlShift.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["shift"]);
                                    ddlEmpCatagory.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeCategory"]);
                                    ddlEmpType.SelectedValue = Convert.ToString(dtEmail.Tables[0].Rows[0]["EmployeeType"]);
                                    Session["EMailParentId"] = Convert.ToString(dtEmail.Tables[0].Rows[0]["ParentID"]);

                                    rbtLateExit.Checked = true;
                                }
                            }
                        }
                    }
                }
                else if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                {
                    String filter = Convert.ToString(Session["hdnReportFilters"]);

                    // splituseridspluser has room for 50 values. The longest list btnSave_Click
                    // builds, for late entry, has 18 pairs.
                    string[] strnewuid = new string[50];
                    string[] splituseridspluser = new string[50];

                    // The saved filter is a comma-separated list of "@Name=value" pairs built by
                    // btnSave_Click. Element [1] of each '=' split is the value. The array index
                    // is the position of the pair in that list, so reordering the Append calls in
                    // btnSave_Click changes every index read below.
                    strnewuid = filter.Split(',');

                    // stemp[1] is the text after the first '=', up to any second '='. For
                    // "@shift=3" it is "3", and for "@FromDate= Duration_From " it keeps the
                    // spaces around the token. The last pair of each layout has no trailing comma,
                    // so the split yields no empty pair.
                    for (int i = 0; i < strnewuid.Length; i++)
                    {
                        string[] stemp = new string[5];
                        stemp = strnewuid[i].Split('=');
                        splituseridspluser[i] = stemp[1];
                    }


                    // A saved All report sets LateReportName to "All". None of these branches
                    // handles that value, so its filters are not restored and no type button is
                    // checked here.
                    if (Convert.ToString(Session["LateReportName"]) == "LateEntry")
                    {

                        // For LateEntry the append order is EmployeeID 0, LevelID 1, FromDate 2,
                        // ToDate 3, EmployeeName 4, shift 5, EmployeeCategory 6, EmployeeType 7,
                        // UserGroupName 8, GradeLevel 9, EmpSwipeCard 10, ParentId 11,
                        // DesignationID 12, Gender 13. Those are the indices used here.
                        ddlShift.SelectedValue = splituseridspluser[5].ToString();
                        // btnSave_Click replaces commas inside values with "~" so that the comma
                        // split keeps one value per field. The commas are restored here for
                        // display.
                        txtEmployeeName.Text = splituseridspluser[4].ToString().Replace("~", ",");
                        txtEmployeeId.Text = splituseridspluser[0].ToString().Replace("~", ",");
                        ddlEmpCatagory.SelectedValue = splituseridspluser[6].ToString();
                        ddlEmpType.SelectedValue = splituseridspluser[7].ToString();
                        ddlDesignation.SelectedValue = Convert.ToString(splituseridspluser[12]);
                        ddlGender.SelectedValue = Convert.ToString(splituseridspluser[13]);
                        // Convert.ToInt16 stores the saved ParentId in the session as a number.
                        // The EarlyEntry branch below stores it as a string instead.
                        Session["EMailParentId"] = Convert.ToInt16(splituseridspluser[11]);
                        rbtlatein.Checked = true;

                    }
                    else if (Convert.ToString(Session["LateReportName"]) == "EarlyExit")
                    {
                        // For EarlyExit the pairs are fromDat 0, ToDat 1, empId 2, shift 3,
                        // EmployeeName 4, LevelID 5, EmployeeCategory 6, EmployeeType 7,
                        // UserGroupName 8, GradeLevel 9, EmpSwipeCard 10, ParentId 11,
                        // DesignationID 12, ExportType 13, MINExceptionHOURS 14, Gender 15,
                        // EmpAutoId 16. This is why the ID comes from 2, the shift from 3 and the
                        // gender from 15.
                        ddlShift.SelectedValue = splituseridspluser[3].ToString();
                        txtEmployeeName.Text = splituseridspluser[4].ToString().Replace("~", ",");
                        txtEmployeeId.Text = splituseridspluser[2].ToString().Replace("~", ",");
                        ddlEmpCatagory.SelectedValue = splituseridspluser[6].ToString();
                        ddlEmpType.SelectedValue = splituseridspluser[7].ToString();
                        ddlDesignation.SelectedValue = Convert.ToString(splituseridspluser[12]);
                        ddlGender.SelectedValue = Convert.ToString(splituseridspluser[15]);
                        Session["EMailParentId"] = Convert.ToInt16(splituseridspluser[11]);
                        rbtEarlyExit.Checked = true;

                    }
                    else if (Convert.ToString(Session["LateReportName"]) == "EarlyEntry")
                    {
                        // For EarlyEntry the pairs are FromDate 0, ToDate 1, EmployeeID 2, shift
                        // 3, EmployeeName 4, LevelID 5, EmployeeCategory 6, EmployeeType 7,
                        // UserGroupName 8, GradeLevel 9, EmpSwipeCard 10, DesignationID 11, Gender
                        // 12, ExportType 13, MINExceptionHOURS 14, ParentId 15, EmpAutoId 16.
                        // ParentId is therefore read from 15.
                        txtEmployeeId.Text = splituseridspluser[2].ToString().Replace("~", ",");
                        ddlShift.SelectedValue = splituseridspluser[3].ToString();
                        txtEmployeeName.Text = splituseridspluser[4].ToString().Replace("~", ",");
                        ddlEmpCatagory.SelectedValue = splituseridspluser[6].ToString();
                        ddlEmpType.SelectedValue = splituseridspluser[7].ToString();
                        Session["EMailParentId"] = Convert.ToString(splituseridspluser[15]);
                        rbtEarlyEntry.Checked = true;

                    }
                    else if (Convert.ToString(Session["LateReportName"]) == "LateExit")
                    {
                        // For LateExit the pairs are fromDat 0, ToDat 1, EmployeeId 2, shift 3,
                        // EmployeeName 4, LevelID 5, EmployeeCategory 6, EmployeeType 7,
                        // UserGroupName 8, GradeLevel 9, EmpSwipeCard 10, ParentId 11,
                        // DesignationID 12, MINExceptionHOURS 13, Gender 14, EmpAutoId 15. This is
                        // why the gender comes from 14.
                        txtEmployeeId.Text = splituseridspluser[2].ToString().Replace("~", ",");
                        txtEmployeeName.Text = splituseridspluser[4].ToString().Replace("~", ",");
                        ddlShift.SelectedValue = splituseridspluser[3].ToString();
                        ddlEmpCatagory.SelectedValue = splituseridspluser[6].ToString();
                        ddlEmpType.SelectedValue = splituseridspluser[7].ToString();
                        ddlDesignation.SelectedValue = Convert.ToString(splituseridspluser[12]);
                        ddlGender.SelectedValue = Convert.ToString(splituseridspluser[14]);
                        Session["EMailParentId"] = Convert.ToInt16(splituseridspluser[11]);
                        rbtLateExit.Checked = true;

                    }

                }
            }
        }
        else
        {
            // Opened without Source, the page shows the date range and View and hides Save.
            divdateTime.Visible = true;
            trView.Visible = true;
            trSave.Visible = false;
            IDTest1.Visible = false;
        }
        // For a stored schedule, the client script GethiddenValue runs at startup.
        if (Request.QueryString["ScheduleId"] != null)
        {
            string filter = hdnReportFilters.Value;
            String strValueChangeScript = "<script language='javascript' type='text/javascript'>";
            strValueChangeScript += "GethiddenValue();";
            strValueChangeScript += " </script>";
            // This script is registered under its own key, apart from SetAlertMessages, so both
            // startup scripts are emitted.
            this.RegisterStartupScript("setScript", strValueChangeScript);
            IDTest1.Visible = false;
        }
        // The client-side date checks read the input date format from this hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        // The default range runs from the start of the current month to today, in the session's
        // display format.
        txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
        // Going through ToShortDateString and back drops the time of day, so the To box shows only
        // today's date in the display format.
        txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        // Tooltips on the designation items are added again just before rendering.
        ddlDesignation.PreRender += new EventHandler(LB_PreRender);


        if ((Session["parentLevelId"] != null) || (Convert.ToInt16(Session["parentLevelId"]) != 0))
        {
            Session["parentLevelId"] = null;
        }


    }

    // This runs on postbacks too, so the handlers that follow always see the value for the current
    // session's group.
    intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
    if (intIndividualUser >= 1)
    {
        // Individual users get no employee filters. The click handlers then use the session
        // employee code instead.
        PlaceHolderLateEntry.Controls.Clear();
        divEmployeeDetails.Visible = false;
    }
    // A missing MDateFormat leaves gstrDateFormat as it was, and DateConvertion is then called
    // with that value.
    if (Session["MDateFormat"] != null)
    {
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
    }
    // The dates are converted on every load, including postbacks, so the click handlers and
    // validators find strFromdate and strTodate already in the canonical form.
    strFromdate = txtFromDate.Text;
    // The conversion happens here before any validator or handler runs. btn_View_Click and
    // btn_Export_Click use strFromdate and strTodate without converting again.
    strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
    strTodate = txtToDate.Text;
    strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        //Set Control display based on the page loaded
    if (MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
    {
        conHeader.Visible = false;
    }

    // Licence page 185 is checked. When it is present, users other than SuperAdmin are limited to
    // the late entry report, and the type selectors are hidden.
    payrollConfig = objCommon.CheckPageExistsInLicense(185); //Check Whether Strength based payroll in license
    if ((Convert.ToString(Session["UserGroupName"]) != "SuperAdmin") && (payrollConfig == 1))
    {
        // Only CSS hides the selectors, so the controls stay in the page and the forced late entry
        // selection is still posted back.
        ReportType.Style.Add("display", "none");
        rbtAll.Checked = false;
        rbtlatein.Checked = true;
        ReportType1.Style.Add("display", "none");
    }

}
/// <summary>
/// A master page can only be changed in PreInit. A page with any Source opens in the popup master,
/// which Page_Load detects to hide the header.
/// </summary>
protected void Page_PreInit(object sender, EventArgs e)
{
    // condition applied if the page loaded from popup //
    if (Request.QueryString["Source"] != null)
     MasterPageFile = "TA_Popup_Report_MasterPage.master";
}



    #endregion

    #region "User Function"

    /// <summary>
    /// Binds designations and gives each item a tooltip equal to its text. The "All" item at index
    /// 0 is expected to come from markup, because LoadStrings relabels it.
    /// </summary>
    private void FillDesignation()
    {
        DataSet dsDesignation = new DataSet();
        dsDesignation = objEmployee.select_CommonDesignation();
        // When the query returns no rows, the list keeps whatever items it already has, and the
        // tooltip loop still runs over them.
        if (dsDesignation != null)
        {
            // Tables[0] is read without a count check, so the result must contain at least one
            // table.
            if (dsDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsDesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();

            }
            // The data set can be disposed after DataBind because binding has already copied each
            // row into a ListItem.
            dsDesignation.Dispose();
            foreach (ListItem li in ddlDesignation.Items)
                li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// BindingEmployeeCategoryandType
    /// </summary>

    private void BindingEmployeeCategoryandType()
    {
        DataSet dsCat = new DataSet();
        // Categories and types are bound independently. A null or empty category result does not
        // stop the type list from being filled.
        dsCat = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsCat != null)
        {
            if (dsCat.Tables[0].Rows.Count > 0)
            {
                // LoadStrings later sets the text of item 0 of this list and of the type list to
                // the Select caption.
                ddlEmpCatagory.DataSource = dsCat;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCat.Dispose();
            foreach (ListItem li in ddlEmpCatagory.Items)
                li.Attributes.Add("title", li.Text);
        }
        DataSet dsType = new DataSet();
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
                li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Fill_Shift
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objShift = new ShiftEvenData();
        DataSet dsShiftData = new DataSet();
        String gStrDesiredformat = String.Empty;
        // Tables[0] is read as soon as the data set returns. An empty table just skips the
        // translation loop and the binding.
        dsShiftData = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
        foreach (DataRow dr in dsShiftData.Tables[0].Rows)
        {
            // Only the exact name "No Shift" is translated. The change is made to the in-memory
            // row before binding, so the list shows the translated text with the same Shift_Id.
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    // The stored "No Shift" name is replaced with its translation.
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        if (dsShiftData.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsShiftData;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }

        ListItem obj = new ListItem();
        // The value "0" is what the handlers send as the shift when All is chosen, through
        // Convert.ToInt16(ddlShift.SelectedValue).
        obj.Value = "0";
        obj.Text = rm.GetString("ExportData_All", ci);
        // "All" is inserted after binding, so it stays first even when no shifts are returned.
        ddlShift.Items.Insert(0, obj);
        foreach (ListItem li in ddlShift.Items)
            li.Attributes.Add("title", li.Text);
    }

    /// <summary>
    /// ValidFromDate,ValidToDate and CompareDate
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>

    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // The box text is converted again here rather than taken from Page_Load, so the check
        // reads exactly what was posted.
        try
        {
            strFromdate = txtFromDate.Text;
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            // d is today at midnight. The converted From date is compared with it in whole days.
            DateTime d = Convert.ToDateTime(DateTime.Today.Date);
            // DateTime.Parse uses the thread culture, so DateConvertion must produce a form that
            // this culture reads.
            DateTime d2 = DateTime.Parse(strFromdate);
            TimeSpan t = d2.Subtract(d);
            int days = t.Days;
            // A From date of yesterday gives -1 and passes, today gives 0 and passes, and tomorrow
            // gives 1 and fails.
            if (days <= 0)
                e.IsValid = true;
            else
            {
                // Message shows the text to the user. Setting IsValid to false makes Page.IsValid
                // false, which stops View, Save and Export.
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }
        }//end of try
        catch (Exception ex)
        {
            throw ex;
        }
    }//end of function

    /// <summary>
    /// Applies the same rule as ValidateFromDate to the To box: a To date after today gives a
    /// positive day count and is rejected.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

            DateTime d = Convert.ToDateTime(DateTime.Today.Date);
            DateTime d2 = DateTime.Parse(strTodate);
            TimeSpan t = d2.Subtract(d);
            int days = t.Days;
            if (days <= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }
        }//end of try
        catch (Exception ex)
        {
            throw ex;
        }
    }//end of function
    /// <summary>
    /// Valid when the to date is on or after the from date. The same day gives 0 and passes.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime d1 = DateTime.Parse(strTodate);
            DateTime d2 = DateTime.Parse(strFromdate);
            // From the 5th to the 3rd gives d1 - d2 = -2 days and fails. From the 3rd to the 5th
            // gives 2 and passes.
            TimeSpan t = d1.Subtract(d2);
            int days = t.Days;
            if (days >= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }

        }//end of try
        catch (Exception ex)
        {
            throw ex;
        }
    }//end of function
    /// <summary>
    /// LoadStrings
    /// </summary>
    /// <param name="ci"></param>

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        /*common*/
        lblFilter.Text = rm.GetString("lblFilter", ci);
        // The leading &nbsp; pairs put two non-breaking spaces before the translated button text.
        // Save, Cancel and Export are padded the same way.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);

        lblLateEntryReport.Text = rm.GetString("Menu_Reports_Entries", ci);        
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);

        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        // The shift validator's message. fillShift always inserts the All item with value 0, so a
        // shift value is always present after first load.
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectShift", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
         // The list indices assume the markup provides placeholder items, and three gender items
         // in the order Both, Male, Female.
         ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        // Item 0 of the designation list is relabelled on every request. On first load this runs
        // before FillDesignation binds the list.
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        /*common*/
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        // rbtAll, rbtlatein and rbtEarlyExit are the type buttons whose state Page_Load reads to
        // build the Click_Option argument.
        rbtAll.Text = rm.GetString("ExportData_All", ci);
        rbtlatein.Text = rm.GetString("Dashboard_Late", ci);
        rbtEarlyExit.Text = rm.GetString("Report_Early_Exit", ci);

        rbtEarlyEntry.Text = rm.GetString("Report_EarlyEntry", ci);
        rbtLateExit.Text = rm.GetString("Report_Late_Exit", ci);
        rbtNormalReport.Text = rm.GetString("lbl_NormalReport", ci);
        rbtGraphReport.Text = rm.GetString("lbl_GraphReport", ci);
        lblExceptionHrs.Text = rm.GetString("lblExceptionHrs", ci);
    }

    /// <summary>
    /// CheckUserAuthentication for UserRoles
    /// </summary>

    private void UserRights()
    {
        // Page ID 37 is checked for the current user group, reading only the viewPrv column.
        ds_Checkuser = objCheckUser.checkRights(37, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull privilege counts as allowed, as does 1. Any other value hides View, and the
            // rest of the page stays usable.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                btn_View.Visible = true;
            }
            else
            {
                btn_View.Visible = false;
            }
        }
        else
        {
            // With no rights row at all, the user is sent to the reports landing page. Redirect
            // ends the response, so the rest of Page_Load does not run.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// LB_PreRender
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    private void LB_PreRender(object sender, EventArgs e)
    {
        // Attached only on first load. It gives every designation item a title equal to its text
        // at render time, including item 0, which LoadStrings relabels.
        foreach (ListItem li in ddlDesignation.Items)
            li.Attributes.Add("title", li.Text);
    }

    /// <summary>
    /// Encodes a query string value for use inside a JavaScript string literal
    /// </summary>
    private static string ScriptUrlValue(string value)
    {
        // The value is URL-encoded first and then JavaScript-encoded, so it stays one query value
        // inside a single-quoted script string. For example, "A&B" becomes "A%26B", and a quote or
        // backslash cannot end the literal.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
    }

    #region "GenerateReport"

    /// <summary>
    /// Runs after Page_Load and the validators. Only late entry and early exit are queried here to
    /// check for rows. Early entry, late exit and All set ok and go straight to opening their
    /// window.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        string Normal = "Normal";
        string empName = string.Empty;
        string strLevel = string.Empty;
        string empNameSP = string.Empty;
        string EmpId = string.Empty;
        // hrsEarly is the ReportName value sent to the late entry grid page.
        string hrsEarly = "LateEntry";
        // Despite its name, this value ends up as the logged-in employee's auto ID or 0. It is
        // passed to the late entry query and sent to the late entry grid as EmpAutoID.
        string parentLevelId = "0";
        string minExceptHours = "";
        int noOfDays = 0;
        try
        {
            // IsValid reflects the required-field and custom date validators. Only when it is true
            // can ok become true.
            if (Page.IsValid)
            {
                if (Session["ReportsBasedOn"] != null)
                {
                    // When ReportsBasedOn is "False", 0 is sent instead of the logged-in
                    // employee's auto ID.
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                        parentLevelId = "0";
                    else
                        parentLevelId = Convert.ToString(Session["EmpAutoID"]);
                }

                if (txtFromDate.Text != "")
                    dtFrom = strFromdate;
                if (txtToDate.Text != "")
                    dtTo = strTodate;

                DataSet dsEmp = new DataSet();

                // For individual users the text boxes are ignored and the session employee code is
                // used, with no level restriction.
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    strLevel = string.Empty;
                    EmpId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empName = txtEmployeeName.Text.ToString();
                    EmpId = txtEmployeeId.Text.Trim().ToString();
                    // Apostrophes are doubled in the name passed to the data layer and on to the
                    // other pages.
                    empNameSP = txtEmployeeName.Text.Replace("'", "''");
                    // getNodes combines the session level with the user's level rights. Its result
                    // is passed as the Level filter and placed in the viewer URLs.
                    strLevel = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = strLevel;
                     
                }
                // The minimum exception hours text is passed unchanged. An empty box sends an
                // empty string to the query and the URLs.
                minExceptHours = Convert.ToString(txtMinExceptionHours.Text);
                if (rbtlatein.Checked == true)
                {
                    // An empty days box means 0. Non-numeric text or a value above 32767 throws,
                    // and the catch writes the error out.
                    if (txtNumberofDays.Text == "")
                        noOfDays = 0;
                    else
                        noOfDays = Convert.ToInt16(txtNumberofDays.Text);

                    // The arguments are positional: EmpId goes in twice, as the ID and as the
                    // swipe card, and the ReportsBasedOn choice goes in as a long, followed by the
                    // literal 1, the hours text, the day count and an empty string.
                    dsEmp = rptEmp.SelectLateInstanceReport(EmpId, strLevel, dtFrom, dtTo, empNameSP, (int)Convert.ToInt16(ddlShift.SelectedValue), Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                        Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), EmpId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt64(parentLevelId), 1, minExceptHours, noOfDays,"");
                    // The result table is looked up by name, so the data set must contain a table
                    // called "Table".
                    if (dsEmp.Tables["Table"].Rows.Count == 0)
                    {
                        Message(rm.GetString("Alert_Thereisnorecord", ci));
                        return;
                    }
                    
                }
                else if (rbtEarlyExit.Checked == true)
                {
                    DataSet EarlyOut = new DataSet();
                    // For early exit, Session EmpAutoID is passed as is, not the ReportsBasedOn
                    // choice used for late entry.
                    EarlyOut = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, EmpId, (int)Convert.ToInt16(ddlShift.SelectedValue), empNameSP, strLevel, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), EmpId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, 1, minExceptHours, Convert.ToInt32(Session["EmpAutoID"]));

                   // An absent "Table" is treated the same as an empty one.
                   if (EarlyOut.Tables["Table"] == null || EarlyOut.Tables["Table"].Rows.Count == 0)
                    {
                        Message(rm.GetString("Alert_Thereisnorecord", ci));
                        return;
                    }
                }

                // Both grid redirects read ParenetLevelid, so it is set here before ok becomes
                // true.
                ParenetLevelid = Convert.ToInt16(Session["parentLevelId"]).ToString();
                Normal = "Normal";
                // The report path is held in the session for the pages opened below.
                Session["Path"] = Server.MapPath(rm.GetString("rptLateEntry", ci));
                ok = true;
            }
        }//end of try
        catch (Exception ex)
        {
            ok = false;
            // The exception text is written straight into the response, ahead of anything the
            // finally block writes.
            Response.Write(ex.ToString());
        }
        finally
        {
            // This block runs in finally, so it also runs after an early "no record" return or an
            // exception. In those cases ok is still false, no branch below matches, and only the
            // empty script wrapper is written.
            if (rbtNormalReport.Checked == true)
            {
                string Strscr = "";
                Strscr += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                Strscr += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                Strscr += "<script language='javascript'>";

                // Late entry and early exit load their grid pages in the same window. All, early
                // entry and late exit open the report viewer in a new window.
                if (ok == true && rbtlatein.Checked == true)
                {
                  
                    // Response.Redirect ends the response at this point, so the Strscr built above
                    // is never written for the grid branches.
                    Response.Redirect("TA_UI_Report_LateInGrid.aspx?EmpID=" + EmpId + "&No_Days=" + noOfDays + "&MinExceptHours=" + minExceptHours + "&ReportName=" + hrsEarly + "&From=" + dtFrom + "&To=" + dtTo + "&EmpName=" + empNameSP + "&Shift=" + Convert.ToInt16(ddlShift.SelectedValue) + "&ReportType=" + Normal + "&employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelid=" + ParenetLevelid + "&userGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&gradeLevel=" + Session["GradeLevel"].ToString() + "&SwipeCard=" + EmpId + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&EmpAutoID=" + Convert.ToInt64(parentLevelId));
                   
                }
                else if (ok == true && rbtEarlyExit.Checked == true)
                {
                    // The early exit grid URL carries neither No_Days nor EmpAutoID, unlike the
                    // late entry one.
                    Response.Redirect("TA_UI_Report_EarlyExitGrid.aspx?EmpID=" + EmpId + "&MinExceptHours=" + minExceptHours + "&From=" + dtFrom + "&To=" + dtTo + "&EmpName=" + empNameSP + "&Shift=" + Convert.ToInt16(ddlShift.SelectedValue) + "&employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + ParenetLevelid + "&userGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&gradeLevel=" + Session["GradeLevel"].ToString() + "&ReportType=" + Normal + "&SwipeCard=" + EmpId + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue);
                }
                else if (ok == true && rbtAll.Checked == true)
                {
                    // All is sent as ReportName=Exception. Typed and session values pass through
                    // ScriptUrlValue, and list values are first converted to numbers.
                    Strscr += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=Exception" + "&dtFrom=" + ScriptUrlValue(dtFrom) + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(dtTo) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empNameSP) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Session["GradeLevel"].ToString()) + "&SwipeCard=" + ScriptUrlValue(EmpId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                }
                else if (ok == true && rbtEarlyEntry.Checked == true)
                {
                    // Early entry sends the name as typed in EmpName and adds Normal. The other
                    // viewer branches send the name with apostrophes doubled.
                    Strscr += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EarlyEntry" + "&dtFrom=" + ScriptUrlValue(dtFrom) + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(dtTo) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empName) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Session["GradeLevel"].ToString()) + "&Normal=" + Normal + "&SwipeCard=" + ScriptUrlValue(EmpId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                }
                else if (ok == true && rbtLateExit.Checked == true)
                {
                    Strscr += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateExit" + "&dtFrom=" + ScriptUrlValue(dtFrom) + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(dtTo) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empNameSP) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Session["GradeLevel"].ToString()) + "&SwipeCard=" + ScriptUrlValue(EmpId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                }
                Strscr += "</script>";

                // A redirect branch never reaches this line. Otherwise the script is written ahead
                // of the page markup, and the browser runs it as the response loads.
                Response.Write(Strscr);
            }
            else
            {
                // In graph mode only late entry, early exit and early entry have branches. All or
                // late exit write nothing.
                DataTable dtHeader = new DataTable();

                // A report header is only looked up for a non-zero level. With level 0, dtHeader
                // stays an empty table and p stays empty.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                    dtHeader = rptEmp.getHeader((int)Convert.ToInt16(Session["parentLevelId"]));

                // p is the first cell of the first header row. It is sent as ReportHeaderName and
                // stays empty when there is no header.
                string p = "";
                if (dtHeader.Rows.Count > 0)
                    p = Convert.ToString(dtHeader.Rows[0][0]);

                if (ok == true && rbtlatein.Checked == true)
                {
                    string Strscr = "";
                    Strscr += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    Strscr += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    Strscr += "<script language='javascript'>";
                    // The chart window receives the dates exactly as typed in the text boxes, in
                    // the session date format. The grid and viewer branches receive the converted
                    // strFromdate and strTodate instead.
                    Strscr += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=LateEntry" + "&dtFrom=" + ScriptUrlValue(Convert.ToString(txtFromDate.Text)) + "&No_Days=" + noOfDays + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(Convert.ToString(txtToDate.Text)) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empNameSP) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Convert.ToString(Session["GradeLevel"])) + "&SwipeCard=" + ScriptUrlValue(Convert.ToString(txtSwipeCard.Text).Trim().Replace("\'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "&ReportHeaderName=" + ScriptUrlValue(p) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    Strscr += "</script>";
                    Response.Write(Strscr);
                }
                else if (ok == true && rbtEarlyExit.Checked == true)
                {
                    string Strscr = "";
                    Strscr += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    Strscr += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    Strscr += "<script language='javascript'>";
                    // Early exit opens the same chart page as late entry, with
                    // ReportName=EarlyExit and no No_Days value.
                    Strscr += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=EarlyExit" + "&dtFrom=" + ScriptUrlValue(Convert.ToString(txtFromDate.Text)) + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(Convert.ToString(txtToDate.Text)) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empNameSP) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Convert.ToString(Session["GradeLevel"])) + "&SwipeCard=" + ScriptUrlValue(Convert.ToString(txtSwipeCard.Text).Trim().Replace("\'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "&ReportHeaderName=" + ScriptUrlValue(p) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    Strscr += "</script>";
                    Response.Write(Strscr);
                }
                else if (ok == true && rbtEarlyEntry.Checked == true)
                {
                    string Strscr = "";
                    Strscr += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    Strscr += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    Strscr += "<script language='javascript'>";
                    // The early entry chart uses the same parameters as early exit, differing only
                    // in ReportName.
                    Strscr += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=EarlyEntry" + "&dtFrom=" + ScriptUrlValue(Convert.ToString(txtFromDate.Text)) + "&MinExceptHours=" + ScriptUrlValue(minExceptHours) + "&dtTo=" + ScriptUrlValue(Convert.ToString(txtToDate.Text)) + "&empid=" + ScriptUrlValue(EmpId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + ScriptUrlValue(empNameSP) + "&Level=" + ScriptUrlValue(strLevel) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + ScriptUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + ScriptUrlValue(Convert.ToString(Session["GradeLevel"])) + "&SwipeCard=" + ScriptUrlValue(Convert.ToString(txtSwipeCard.Text).Trim().Replace("\'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ScriptUrlValue(ddlGender.SelectedValue) + "&ReportHeaderName=" + ScriptUrlValue(p) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    Strscr += "</script>";
                    Response.Write(Strscr);

                }
            }
        }
    }
    /// <summary>
    /// Builds the filter string for an emailed report. It stores the string in the session and in
    /// the parent window's hidden fields, then closes the modal. Errors are swallowed, so nothing
    /// is reported to the user.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
            {
                if (Page.IsValid)
                {
                    string empNameSP = string.Empty;
                    string strLevel = string.Empty;
                    string empName = "";
                    string EmpId = "";
                    // Individual users store their own session employee code, with an empty name
                    // and level, as in btn_View_Click.
                    if (intIndividualUser >= 1)
                    {
                        empName = string.Empty;
                        strLevel = string.Empty;
                        EmpId = Session["EmployeeCodeId"].ToString();
                    }
                    else
                    {
                        empName = txtEmployeeName.Text.ToString();
                        EmpId = txtEmployeeId.Text.Trim().ToString();
                        empNameSP = txtEmployeeName.Text.Replace("'", "''");
                        // getNodes is called before the "~" swaps below, so the swap applies to
                        // its full result.
                        strLevel = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                        // Commas inside the level list, the name and the ID are swapped for "~"
                        // because the saved string uses commas between pairs. The load path in
                        // Page_Load turns "~" back into commas.
                        if (strLevel.Contains(","))
                        {
                            strLevel = strLevel.Replace(",", "~");
                        }
                        if (empNameSP.Contains(","))
                        {
                            empNameSP = empNameSP.Replace(",", "~");
                        }
                        if (EmpId.Contains(","))
                        {
                            EmpId = EmpId.Replace(",", "~");
                        }

                    }
                    StringBuilder sbParam = new StringBuilder();

                    string hrsEarly = "";
                    // Each type writes its own parameter names in its own order. Page_Load reads
                    // the values back by position, so any change here must be matched there.
                    if (rbtlatein.Checked == true)
                    {
                        int noOfDays = 0;
                        if (txtNumberofDays.Text != "")
                            noOfDays = Convert.ToInt16(txtNumberofDays.Text);

                        hrsEarly = "LateEntry";
                        // LateReportName tells the load path which index layout to use when the
                        // dialog is reopened.
                        this.Session["LateReportName"] = "LateEntry";
                        sbParam.Append("@EmployeeID=" + EmpId + ",");
                        // Late entry and early exit store LevelID as 0. Early entry, late exit and
                        // All store the getNodes list, with its commas turned into "~".
                        sbParam.Append("@LevelID=0,");
                        // Duration_From and Duration_To are stored as literal tokens, not as
                        // dates. The saved filter therefore has no fixed date range.
                        sbParam.Append("@FromDate= Duration_From ,");
                        sbParam.Append("@ToDate= Duration_To ,");
                        sbParam.Append("@EmployeeName=" + empNameSP + ",");
                        sbParam.Append("@shift=" + ddlShift.SelectedValue + ",");
                        sbParam.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        sbParam.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                        sbParam.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        sbParam.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                        sbParam.Append("@EmpSwipeCard=" + EmployeeId + ",");
                        sbParam.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                        sbParam.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                        sbParam.Append("@Gender=" + ddlGender.SelectedValue + ",");
                        sbParam.Append("@ExportType=1,");
                        sbParam.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                        sbParam.Append("@EmpAutoId=0,");
                        // noOfDays is already an int in Int16 range, so this conversion only
                        // narrows it. No comma follows the last pair.
                        sbParam.Append("@NumberofDays=" + Convert.ToInt16(noOfDays));
                    }
                    else if (rbtEarlyExit.Checked == true)
                    {
                        hrsEarly = "EarlyExit";
                        this.Session["LateReportName"] = "EarlyExit";
                        // Early exit uses the names fromDat, ToDat and empId, and places Gender
                        // after MINExceptionHOURS, which is why Page_Load reads its gender from
                        // 15.
                        sbParam.Append("@fromDat= Duration_From ,");
                        sbParam.Append("@ToDat= Duration_To ,");
                        sbParam.Append("@empId=" + EmpId + ",");
                        sbParam.Append("@shift=" + ddlShift.SelectedValue + ",");
                        sbParam.Append("@EmployeeName=" + empNameSP + ",");
                        sbParam.Append("@LevelID=0,");
                        sbParam.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        sbParam.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                        sbParam.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        sbParam.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                        sbParam.Append("@EmpSwipeCard=" + EmployeeId + ",");
                        sbParam.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                        sbParam.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                        sbParam.Append("@ExportType=1,");
                        sbParam.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                        sbParam.Append("@Gender=" + ddlGender.SelectedValue + ",");
                        sbParam.Append("@EmpAutoId=0");
                    }
                    else if (rbtEarlyEntry.Checked == true)
                    {
                        hrsEarly = "EarlyEntry";
                        this.Session["LateReportName"] = "EarlyEntry";
                        sbParam.Append("@FromDate= Duration_From ,");
                        sbParam.Append("@ToDate= Duration_To ,");
                        sbParam.Append("@EmployeeID=" + EmpId + ",");
                        sbParam.Append("@shift=" + ddlShift.SelectedValue + ",");
                        sbParam.Append("@EmployeeName=" + empNameSP + ",");
                        sbParam.Append("@LevelID=" + strLevel + ",");
                        sbParam.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        sbParam.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                        sbParam.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        sbParam.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                        sbParam.Append("@EmpSwipeCard=" + EmployeeId + ",");
                        // Early entry always stores DesignationID=0 and Gender=Both, whatever the
                        // lists show.
                        sbParam.Append("@DesignationID=0,");
                        sbParam.Append("@Gender=Both,");
                        sbParam.Append("@ExportType=1,");
                        sbParam.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                        sbParam.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                        sbParam.Append("@EmpAutoId=0");

                    }
                    else if (rbtLateExit.Checked == true)
                    {
                        hrsEarly = "LateExit";
                        this.Session["LateReportName"] = "LateExit";
                        sbParam.Append("@fromDat= Duration_From ,");
                        sbParam.Append("@ToDat= Duration_To ,");
                        sbParam.Append("@EmployeeId=" + EmpId + ",");
                        sbParam.Append("@shift=" + ddlShift.SelectedValue + ",");
                        sbParam.Append("@EmployeeName=" + empNameSP + ",");
                        sbParam.Append("@LevelID= " + strLevel + ",");
                        sbParam.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        sbParam.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                        sbParam.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        sbParam.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                        sbParam.Append("@EmpSwipeCard=" + EmployeeId + ",");
                        sbParam.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                        sbParam.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                        sbParam.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                        sbParam.Append("@Gender=" + ddlGender.SelectedValue + ",");
                        sbParam.Append("@EmpAutoId=0");
                    }
                    else
                    {
                        // Any selection not matched above, which is All, writes this layout.
                        // Page_Load has no branch that restores it.
                        hrsEarly = "All";
                        this.Session["LateReportName"] = "All";
                        sbParam.Append("@FromDate= Duration_From ,");
                        sbParam.Append("@ToDate= Duration_To ,");
                        sbParam.Append("@EmployeeID=" + EmpId + ",");
                        sbParam.Append("@shift=" + ddlShift.SelectedValue + ",");
                        sbParam.Append("@EmployeeName=" + empNameSP + ",");
                        sbParam.Append("@LevelID= " + strLevel + ",");
                        sbParam.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        sbParam.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                        sbParam.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        sbParam.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                        sbParam.Append("@EmpSwipeCard=" + EmployeeId + ",");
                        sbParam.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                        sbParam.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                        sbParam.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                        sbParam.Append("@Gender=" + ddlGender.SelectedValue + ",");
                        sbParam.Append("@EmpAutoId=0");

                    }
                    this.Session["hdnReportFilters"] = string.Empty;
                    // The StringBuilder itself is stored in the session. Readers get the text
                    // through Convert.ToString.
                    this.Session["hdnReportFilters"] = sbParam;
                    string strScript = "<script language=\"javascript\">";
                    // The filter string is JavaScript-string-encoded because names and IDs typed
                    // by the user can contain quotes. Without encoding, a quote would end the
                    // string literal in the script.
                    strScript += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(sbParam.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() +
                        "';window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" +
                        hrsEarly + "'}";
                    // The modal is closed through the parent page's jQuery and its #myModalReport
                    // element.
                    strScript += "parent.$('#myModalReport').modal('hide');";
                    strScript += "</script>";
                    Response.Write(strScript);
                }
            }
            catch
            {
            }
    }

    #endregion

    /// <summary>
    /// Closes the enclosing modal without saving.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Registered as a startup script, it runs when the page renders after this postback, and
        // then closes the enclosing modal.
        string strScripts = "<script language='javascript'>";
        strScripts += "parent.$('#myModalReport').modal('hide');";
        strScripts += "</script>";
        Page.RegisterStartupScript("close report window", strScripts);
    }

    #endregion 

    #region "ExportToExcel"
    
    /// <summary>
    /// Runs the same query as the view for the chosen type and streams the result as an .xls file.
    /// When there are no rows it shows an alert instead. An All selection matches no branch, so
    /// nothing is exported.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet dsEmp = new DataSet();
            // EmployeeRowCnt holds the auto ID or 0 as text. It takes the place where
            // btn_View_Click passes parentLevelId.
            String EmployeeRowCnt = "0";
            string empName = "";
             
            if (Page.IsValid)
            {
                // When ReportsBasedOn is "False", 0 is passed instead of the logged-in employee's
                // auto ID. When the session key is absent, the value stays "0".
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                    {
                        EmployeeRowCnt = "0";
                    }
                    else
                    {
                        EmployeeRowCnt = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                // Convert.ToInt16 throws on a shift value outside the Int16 range. The catch below
                // writes the exception to the response.
                int Shift = Convert.ToInt16(ddlShift.SelectedValue);
                // fromDat and ToDat stay empty when their boxes are empty. Otherwise they take the
                // dates converted in Page_Load.
                string fromDat = "";
                string ToDat = "";


                if (txtFromDate.Text != "")
                    fromDat = strFromdate;

                if (txtToDate.Text != "")
                    ToDat = strTodate;

                string empId = "";
                string strLevel = "";
                string empNameSP = string.Empty;
                // This local hides the class field of the same name. It is set to empId below, so
                // the ID is also passed as the swipe card.
                string EmployeeId = string.Empty;
                // Individual users can only export their own records: their employee code comes
                // from the session, and the name and level filters are left empty.
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    EmployeeId = string.Empty;
                    empId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empName = Convert.ToString(txtEmployeeName.Text);
                    empId = Convert.ToString(txtEmployeeId.Text).Trim();
                    empNameSP = txtEmployeeName.Text.Replace("'", "''");
                    strLevel = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                EmployeeId = empId;
                String MinExceptionHours = Convert.ToString(txtMinExceptionHours.Text);
                if (rbtlatein.Checked == true)
                {

                    int noOfDays = 0;
                    if (txtNumberofDays.Text != "")
                        noOfDays = Convert.ToInt16(txtNumberofDays.Text);

                    // The same call as in btn_View_Click, with EmployeeRowCnt in place of
                    // parentLevelId.
                    dsEmp = rptEmp.SelectLateInstanceReport(empId, strLevel, fromDat, ToDat, empNameSP, (int)Convert.ToInt16(ddlShift.SelectedValue), Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                        Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), EmployeeId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt64(EmployeeRowCnt), 1, MinExceptionHours, noOfDays,"");
                    if (dsEmp.Tables["Table"].Rows.Count == 0)
                    {
                        // The alert is registered as a startup script and the method returns, so
                        // the page renders normally and shows it.
                        string strScript = "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Display Message", strScript);
                        return;
                    }
                    // ExportExcel completes the request, so a successful export never returns to
                    // render the page.
                    ExportExcel(dsEmp);
                    
                }
                else if (rbtEarlyExit.Checked == true)
                {
                    DataSet EarlyOut = new DataSet();
                    EarlyOut = rptEmp.SelectEarlyOutReportNew(fromDat, ToDat, empId, (int)Convert.ToInt16(ddlShift.SelectedValue), empNameSP, strLevel, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), EmployeeId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, 1, MinExceptionHours, Convert.ToInt32(Session["EmpAutoID"]));

                    if (EarlyOut.Tables["Table"] == null || EarlyOut.Tables["Table"].Rows.Count == 0)
                    {
                        string strScript = "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Display Message", strScript);
                        return;
                    }
                    ExportExcel(EarlyOut);
                    
                }
                else if (rbtEarlyEntry.Checked == true)
                {
                    DataSet Early = new DataSet();
                    // Early entry uses the Shift value converted above and passes Session
                    // EmpAutoID directly.
                    Early = rptEmp.SelectEarlyEntryReport(empId, strLevel, fromDat, ToDat, empNameSP, Shift, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), EmployeeId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, 1, MinExceptionHours, Convert.ToInt32(Session["EmpAutoID"]));
                    // This check reads Tables[0], while the late entry and early exit checks read
                    // the table named "Table".
                    if (Early.Tables[0] == null || Early.Tables[0].Rows.Count == 0)
                    {
                        string strScript = "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Display Message", strScript);
                        return;
                    }
                    ExportExcel(Early);
                    
                }
                else if (rbtLateExit.Checked == true)
                {
                    dsEmp = new DataSet();
                    // Late exit passes empId again in the swipe card position, and it has no fixed
                    // 1 argument before the hours text.
                    dsEmp = rptEmp.SelectLateExit(fromDat, ToDat, empId, Shift, empNameSP, strLevel, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]),
                                                  Convert.ToString(Session["GradeLevel"]), empId, (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, MinExceptionHours, Convert.ToInt32(Session["EmpAutoID"]));

                    if (dsEmp.Tables[0] == null || dsEmp.Tables[0].Rows.Count == 0)
                    {
                        string strScript = "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Display Message", strScript);
                        return;
                    }
                    ExportExcel(dsEmp);
                   
                }
            }

        }//end of try
        catch (Exception ex)
        {
            Response.Write(ex);
        }
    }


   
     /// <summary>
     /// Writes one sheet: an optional level header, a title with the date range, a blank row, the
     /// column headers, then one row per record with a subtotal row after each employee. It ends
     /// the response.
     /// </summary>
     protected void ExportExcel(DataSet dsEmp)
        {
            // HSSFWorkbook builds the binary .xls format, matching the .xls name and the ms-excel
            // content type set at the end.
            HSSFWorkbook workbook = new HSSFWorkbook();
            DataTable dtHeader = new DataTable();
            // The header lookup is done only for a non-zero level, as in the graph branch of
            // btn_View_Click. Otherwise dtHeader stays an empty table and no header row is
            // written.
            if (Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                dtHeader = rptEmp.getHeader((int)Convert.ToInt16(Session["parentLevelId"]));
            }
            // The checked type decides the sheet name, the file name stem and, for late entry and
            // early entry, the last column index used by the shared layout.
            if (rbtlatein.Checked == true)
            {
                SheetName = "Late Entry Report";
                ReportName = "LateEntryReport";
                // Cellvalcount is the index of the last column, not a column count. A value of 11
                // means columns 0–11, which are the twelve headers including Reason. It bounds
                // both the title merge and the style loops, so every cell up to this index must
                // already exist.
                Cellvalcount = 11;
            }
            else if (rbtEarlyExit.Checked == true)
            {
                SheetName = "Early Exit Report";
                ReportName = "EarlyExitReport";
                Cellvalcount = 11;
            }
            else if (rbtEarlyEntry.Checked == true)
            {
                SheetName = "Early Entry Report";
                ReportName = "EarlyEntryReport";
                // Early entry has no Reason column, so its last column index is 10.
                Cellvalcount = 10;
            }
            else if (rbtLateExit.Checked == true)
            {
                SheetName = "Late Exit Report";
                ReportName = "LateExitReport";
                // Late exit also ends at column 10 because it has no Reason column. Its own branch
                // below uses the literal bound 10.
                Cellvalcount = 10;
            }
            string TimeFormat = string.Empty;
            // ITimeFormat is read with ToString, so the session key must be present before an
            // export.
            string gStrDesiredformat = this.Session["ITimeFormat"].ToString();
            // Only the exact session value "HH:mm" selects 24-hour output. Any other value gives a
            // 12-hour format with AM/PM.
            if (gStrDesiredformat == "HH:mm")
            {
                TimeFormat = "HH:mm";
            }
            else
            {
                // Under hh:mm tt a 13:05 time is written as 01:05 PM. Under HH:mm it stays 13:05.
                TimeFormat = "hh:mm tt";
            }

          
            // Only one sheet is created. The sheet is stored in a field.
            sheet = workbook.CreateSheet(SheetName);
            // rowIndex is always the next free row: each CreateRow uses it, and it is advanced
            // after the row. With a level header the column headers land on row 3; without one
            // they land on row 2.
            int rowIndex = 0;

            //Title
            IRow row;
            HSSFFont font;
            // style is bold with borders, for column headers and subtotals. style1 is bold and
            // centred, for the titles. style2 has borders only, for body rows.
            HSSFCellStyle style, style1, style2;
            int i;
            row = sheet.CreateRow(rowIndex);

            //create font
            font = workbook.CreateFont() as HSSFFont;
            // A boldweight of 700 is bold.
            font.Boldweight = 700;
            font.Color = 0x19;
            font.FontHeightInPoints = 10;

            //create the cellstyle  fotmat header
            //Header
            style = workbook.CreateCellStyle() as HSSFCellStyle;
            style.SetFont(font);
            style.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
            style.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            //titlestyle
            style1 = workbook.CreateCellStyle() as HSSFCellStyle;
            style1.SetFont(font);
            style1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

            
            //create the cellstyle for body
            style2 = workbook.CreateCellStyle() as HSSFCellStyle;
            style2.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            style2.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            style2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            style2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            if (dtHeader.Rows.Count > 0)
            {
                row.CreateCell(0).SetCellValue(Convert.ToString(dtHeader.Rows[0][0]));
                // The title is merged across every column of the table so that it sits centred
                // above all of them.
                sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowIndex, rowIndex, 0, Cellvalcount));
                // Only cell 0 is created and styled. The merge spans it across the other columns.
                row.GetCell(0).CellStyle = style1;
                rowIndex++;
                row = sheet.CreateRow(rowIndex);
            }
            // The title shows the dates as typed, in the session display format, not the converted
            // dates used in the query.
            row.CreateCell(0).SetCellValue(SheetName + " From - " + Convert.ToString(txtFromDate.Text) + " -  To - " + Convert.ToString(txtToDate.Text));
            row.GetCell(0).CellStyle = style1;
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowIndex, rowIndex, 0, Cellvalcount));
            rowIndex++;
            // An empty row is created between the title and the column headers.
            row = sheet.CreateRow(rowIndex);
            rowIndex++;
            row = sheet.CreateRow(rowIndex);

            // Late entry and early entry share one layout. They differ in the labels of columns 8
            // to 10, in the Reason column 11 that only late entry has, and in the minutes column
            // summed.
            if (rbtlatein.Checked == true || rbtEarlyEntry.Checked == true)
            {
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Level");
            row.CreateCell(4).SetCellValue("Designation");
            row.CreateCell(5).SetCellValue("Gender");
            row.CreateCell(6).SetCellValue("Date");
            row.CreateCell(7).SetCellValue("Shift Short Name");
            if (rbtEarlyEntry.Checked == true)
            {
                row.CreateCell(8).SetCellValue("Shift In Time");
                row.CreateCell(9).SetCellValue("Actual In Time");
                row.CreateCell(10).SetCellValue("Early by Hrs");
            }
            else
            {
                row.CreateCell(8).SetCellValue("Shift Start Time");
                row.CreateCell(9).SetCellValue("Actual In Time");
                row.CreateCell(10).SetCellValue("Late by Hrs");
            }
            if (rbtlatein.Checked == true)
                row.CreateCell(11).SetCellValue("Reason");
            // GetCell returns null for a cell that was never created. This loop relies on the
            // header having a cell at every index up to Cellvalcount.
            for (i = 0; i <= Cellvalcount; i++)
            {
                row.GetCell(i).CellStyle = style;
            }

            rowIndex++;
            // empcode is the previous data row's CardNo. Empty means no data row has been written
            // yet.
            string empcode = string.Empty;
            // The minutes summed for the current employee. For early entry it holds early minutes.
            double lateInMins = 0;
            // sCnt counts data rows for the current employee and is shown as the Days figure. rCnt
            // is the serial number, counted once per employee.
            int sCnt = 0;
            int rCnt = 0;
            // Subtotals assume the rows arrive grouped by CardNo. A subtotal row is written
            // whenever the card number changes from the previous row, so rows for one employee
            // that are not adjacent would produce more than one subtotal for that employee.
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                if (!(empcode == string.Empty))
                {
                    // Rows A, A, B give: A with serial 1, A with serial blank, a subtotal for A
                    // with 2 Days, B with serial 2, and the subtotal for B after the loop.
                    if (empcode != Convert.ToString(dr["CardNo"]))
                    {
                        row = sheet.CreateRow(rowIndex);
                        // The label goes in column 9 and the total in column 10, under the actual
                        // time and late-by columns.
                        row.CreateCell(9).SetCellValue("Sub Total");
                        row.GetCell(9).CellStyle = style;
                        result = TimeSpan.FromMinutes(lateInMins);
                        fromTimeString = result.ToString();
                        // The minutes are shown as hours:minutes using TotalHours, not Hours, so a
                        // sum of a day or more is not wrapped. For example, 30 + 45 minutes gives
                        // "01:15 ( 2 Days )", and 1500 minutes gives "25:00" rather than "01:00".
                        row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
                        row.GetCell(10).CellStyle = style;
                        // For late entry, cell 11 is created and styled so that the subtotal row's
                        // border reaches the Reason column.
                        if (rbtlatein.Checked == true)
                        {
                            row.CreateCell(11).SetCellValue("");
                            row.GetCell(11).CellStyle = style;
                        }

                        lateInMins = 0;
                        sCnt = 0;
                        rowIndex++;
                    }
                }
                row = sheet.CreateRow(rowIndex);
                // The serial number increments only on the first row of each employee. Later rows
                // of the same employee leave column 0 blank.
                if (empcode == string.Empty || (empcode != Convert.ToString(dr["CardNo"])))
                {
                    rCnt = rCnt + 1;
                    row.CreateCell(0).SetCellValue(rCnt);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }

                // Tables[0] must contain every column named here (CardNo, Employee Name, Level
                // Name, Designation, Gender, Date, shift_shortName). The indexer throws for a
                // missing name.
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["CardNo"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["Designation"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                // An empty time is copied as an empty string. A non-empty time is parsed and
                // re-formatted to the session's 24-hour or 12-hour pattern, and text that cannot
                // be parsed as a date throws here.
                if (Convert.ToString(dr["Shift_StartTime"]) == string.Empty)
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["Shift_StartTime"]));
                else
                {
                    // Convert.ToDateTime parses the text in the thread culture. A time string such
                    // as "09:30" becomes today at 09:30, and TimeFormat keeps only the time.
                    row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Shift_StartTime"])).ToString(TimeFormat));
                }
                if (Convert.ToString(dr["InTime"]) == string.Empty)
                    row.CreateCell(9).SetCellValue(Convert.ToString(dr["InTime"]));
                else
                {
                    row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(TimeFormat));
                }
                // Early entry shows earlyby in column 10. Late entry shows LateBy.
                if (rbtEarlyEntry.Checked == true)
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["earlyby"]));
                else
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["LateBy"]));
                if (rbtlatein.Checked == true)
                    row.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));
                
                // Early entry sums earlyInMins and the other types sum LateInMins. The column name
                // must match the report type chosen.
                if(rbtEarlyEntry.Checked == true)
                    lateInMins = lateInMins + Convert.ToDouble(dr["earlyInMins"]);
                else
                    lateInMins = lateInMins + Convert.ToDouble(dr["LateInMins"]);
                sCnt = sCnt + 1;
                empcode = Convert.ToString(dr["CardNo"]);
                // Every cell up to Cellvalcount exists here: 0 to 11 for late entry, and 0 to 10
                // for early entry, where the row ends.
                for (i = 0; i <= Cellvalcount; i++)
                {
                    row.GetCell(i).CellStyle = style2;
                    // Columns are re-fitted after each data row. The final subtotal row is written
                    // after the last call, so it is not included in the fit.
                    sheet.AutoSizeColumn(i);                   
                }
                rowIndex++;
            }
            // The loop only writes a subtotal when the employee changes, so the last employee's
            // subtotal is written here, after the loop. Callers return before calling ExportExcel
            // when no rows are found, so this row is not produced for an empty result.
            row = sheet.CreateRow(rowIndex);
            row.CreateCell(9).SetCellValue("Sub Total");
            row.GetCell(9).CellStyle = style;
            result = TimeSpan.FromMinutes(lateInMins);
            // TotalHours is cast to int, which drops the partial hour. The leftover minutes come
            // from result.Minutes, so 75 minutes shows as 01:15.
            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
            row.GetCell(10).CellStyle = style;
            if (rbtlatein.Checked == true)
            {
                row.CreateCell(11).SetCellValue("");
                row.GetCell(11).CellStyle = style;
            }                

            lateInMins = 0;
            sCnt = 0;
            rowIndex++;
        }
            else if (rbtEarlyExit.Checked == true)
            {
                // Early exit has its own twelve-column layout, with Shift Out Time, Actual Shift
                // Out Time and Early by in columns 8 to 10.
                row.CreateCell(0).SetCellValue("Sl.No");
                row.CreateCell(1).SetCellValue("Employee ID");
                row.CreateCell(2).SetCellValue("Employee Name");
                row.CreateCell(3).SetCellValue("Level");
                row.CreateCell(4).SetCellValue("Designation");
                row.CreateCell(5).SetCellValue("Gender");
                row.CreateCell(6).SetCellValue("Date");
                row.CreateCell(7).SetCellValue("Shift Short Name");
                row.CreateCell(8).SetCellValue("Shift Out Time");
                row.CreateCell(9).SetCellValue("Actual Shift Out Time");
                row.CreateCell(10).SetCellValue("Early by");
                row.CreateCell(11).SetCellValue("Reason");
                // The early exit layout always has twelve columns, 0–11, including Reason, and
                // uses a fixed bound instead of Cellvalcount.
                for (i = 0; i <= 11; i++)
                {
                    row.GetCell(i).CellStyle = style;
                }

                rowIndex++;
                string empcode = string.Empty;
                double lateInMins = 0;
                int sCnt = 0;
                int rCnt = 0;
                // Early exit groups and subtotals by Employee_Code_Id rather than CardNo, and sums
                // EarlyOutMins. The rows must still arrive grouped by that key.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    if (!(empcode == string.Empty))
                    {
                        if (empcode != Convert.ToString(dr["Employee_Code_Id"]))
                        {
                            row = sheet.CreateRow(rowIndex);
                            row.CreateCell(9).SetCellValue("Sub Total");
                            row.GetCell(9).CellStyle = style;
                            result = TimeSpan.FromMinutes(lateInMins);
                            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
                            row.GetCell(10).CellStyle = style;
                            row.CreateCell(11).SetCellValue("");
                            row.GetCell(11).CellStyle = style;
                            lateInMins = 0;
                            sCnt = 0;
                            rowIndex++;
                        }
                    }
                    row = sheet.CreateRow(rowIndex);
                    if (empcode == string.Empty || (empcode != Convert.ToString(dr["Employee_Code_Id"])))
                    {
                        rCnt = rCnt + 1;
                        row.CreateCell(0).SetCellValue(rCnt);
                    }
                    else
                    {
                        row.CreateCell(0).SetCellValue("");
                    }
                    // Early exit reads a different set of column names: Employee_FirstName,
                    // LevelName without a space, and TitleName for the designation.
                    row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                    row.CreateCell(3).SetCellValue(Convert.ToString(dr["LevelName"]));
                    row.CreateCell(4).SetCellValue(Convert.ToString(dr["TitleName"]));
                    row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                    // Out times use the same rule as the in times above: empty text is copied as
                    // is, and any other text is parsed and re-formatted with TimeFormat.
                    if (Convert.ToString(dr["shiftOut"]) == string.Empty)
                        row.CreateCell(8).SetCellValue(Convert.ToString(dr["shiftOut"]));
                    else
                    {
                        row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["shiftOut"])).ToString(TimeFormat));
                    }
                    if (Convert.ToString(dr["OutTime"]) == string.Empty)
                        row.CreateCell(9).SetCellValue(Convert.ToString(dr["OutTime"]));
                    else
                    {
                        row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(TimeFormat));
                    }
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["EarlyOut"]));
                    row.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));
                    
                    lateInMins = lateInMins + Convert.ToDouble(dr["EarlyOutMins"]);
                    sCnt = sCnt + 1;
                    empcode = Convert.ToString(dr["Employee_Code_Id"]);
                    // All twelve cells 0 to 11 exist on every early exit data row, because each is
                    // created above.
                    for (i = 0; i <= 11; i++)
                    {
                    row.GetCell(i).CellStyle = style2;
                    sheet.AutoSizeColumn(i);
                    }
                    rowIndex++;
                }
                row = sheet.CreateRow(rowIndex);
                row.CreateCell(9).SetCellValue("Sub Total");
                row.GetCell(9).CellStyle = style;
                result = TimeSpan.FromMinutes(lateInMins);
                fromTimeString = result.ToString();
                row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
                row.GetCell(10).CellStyle = style;

                // The final early exit subtotal also gets a styled empty cell 11, like the
                // subtotals written inside the loop.
                row.CreateCell(11).SetCellValue("");
                row.GetCell(11).CellStyle = style;
                lateInMins = 0;
                sCnt = 0;
                rowIndex++;


            }
            else if (rbtLateExit.Checked == true)
            {
                // Late exit uses Shift Out Time, Actual Out Time and Extra Hours in columns 8 to
                // 10, with no Reason column.
                row.CreateCell(0).SetCellValue("Sl.No");
                row.CreateCell(1).SetCellValue("Employee ID");
                row.CreateCell(2).SetCellValue("Employee Name");
                row.CreateCell(3).SetCellValue("Level");
                row.CreateCell(4).SetCellValue("Designation");
                row.CreateCell(5).SetCellValue("Gender");
                row.CreateCell(6).SetCellValue("Date");
                row.CreateCell(7).SetCellValue("Shift Short Name");
                row.CreateCell(8).SetCellValue("Shift Out Time");
                row.CreateCell(9).SetCellValue("Actual Out Time");
                row.CreateCell(10).SetCellValue("Extra Hours");
                // The late exit layout has eleven columns, 0–10, with no Reason column, so its
                // subtotal rows also stop at column 10.
                for (i = 0; i <= 10; i++)
                {
                    row.GetCell(i).CellStyle = style;
                }

                rowIndex++;
                string empcode = string.Empty;
                double lateInMins = 0;
                int sCnt = 0;
                int rCnt = 0;
                // Late exit groups by Employee_Code_Id like early exit, but its subtotal rows stop
                // at column 10.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    if (!(empcode == string.Empty))
                    {
                        if (empcode != Convert.ToString(dr["Employee_Code_Id"]))
                        {
                            row = sheet.CreateRow(rowIndex);
                            row.CreateCell(9).SetCellValue("Sub Total");
                            row.GetCell(9).CellStyle = style;
                            result = TimeSpan.FromMinutes(lateInMins);
                            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
                            row.GetCell(10).CellStyle = style;
                            lateInMins = 0;
                            sCnt = 0;
                            rowIndex++;
                        }
                    }
                    row = sheet.CreateRow(rowIndex);
                    if (empcode == string.Empty || (empcode != Convert.ToString(dr["Employee_Code_Id"])))
                    {
                        rCnt = rCnt + 1;
                        row.CreateCell(0).SetCellValue(rCnt);
                    }
                    else
                    {
                        row.CreateCell(0).SetCellValue("");
                    }
                    row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    // Late exit takes the name from empName and the level from Level Name, with a
                    // space. Designation comes from TitleName.
                    row.CreateCell(2).SetCellValue(Convert.ToString(dr["empName"]));
                    row.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                    row.CreateCell(4).SetCellValue(Convert.ToString(dr["TitleName"]));
                    row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                    if (Convert.ToString(dr["shiftOut"]) == string.Empty)
                        row.CreateCell(8).SetCellValue(Convert.ToString(dr["shiftOut"]));
                    else
                    {
                        row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["shiftOut"])).ToString(TimeFormat));
                    }
                    if (Convert.ToString(dr["OutTime"]) == string.Empty)
                        row.CreateCell(9).SetCellValue(Convert.ToString(dr["OutTime"]));
                    else
                    {
                        row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(TimeFormat));
                    }
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["hrsExtra"]));
                    
                    // ExtraMins is summed here, while hrsExtra is the text shown in the cell.
                    lateInMins = lateInMins + Convert.ToDouble(dr["ExtraMins"]);
                    sCnt = sCnt + 1;
                    empcode = Convert.ToString(dr["Employee_Code_Id"]);
                    for (i = 0; i <= 10; i++)
                    {
                    row.GetCell(i).CellStyle = style2;
                    sheet.AutoSizeColumn(i);
                    }
                    
                    
                    rowIndex++;
                }
                // The final late exit subtotal has no column 11, matching its eleven-column
                // layout.
                row = sheet.CreateRow(rowIndex);
                row.CreateCell(9).SetCellValue("Sub Total");
                row.GetCell(9).CellStyle = style;
                result = TimeSpan.FromMinutes(lateInMins);
                fromTimeString = result.ToString();
                row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + sCnt + " Days )");
                row.GetCell(10).CellStyle = style;

                
                lateInMins = 0;
                sCnt = 0;
                rowIndex++;
            }



            // The whole workbook is written to memory first, so nothing goes to the client until
            // the file is complete.
            MemoryStream ms = new MemoryStream();
            using (ms)
            {
                    workbook.Write(ms);

                    // The culture's short date is put into the file name, and "/" is replaced
                    // because it is not allowed in a file name.
                    saveAsFileName = string.Format(ReportName + "-{0:d}.xls", DateTime.Now).Replace("/", "-");
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
                    // Clear discards any page output already buffered, so the download contains
                    // only the workbook bytes. The content type and disposition header set above
                    // are kept.
                    Response.Clear();
                    // ToArray copies the stream's bytes into the response. The using block
                    // disposes the stream once the request has been completed.
                    Response.BinaryWrite(ms.ToArray());
                    // Sent now; the page's markup is suppressed and the request completed, without a thread abort.
                    Response.Flush();
                    Response.SuppressContent = true;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
            }

        }
        #endregion
}
