/*
 * Builds a one-day head-count summary of attendance by organization level and shift, split into
 * first and second sessions. Each request, Page_Load localizes the labels, checks the view right
 * for menu 118, and works out the converted date and the individual-user flag that the click
 * handlers read later. On first load it fills the shift list and restores the shift and parent
 * level from a saved email schedule or from the session filter string. View opens a report viewer
 * or graphical view window with the filters in its query string. Export streams an NPOI .xls
 * workbook, while Save passes a filter string to the parent window's hidden fields.
 */
using System;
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
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using DataAccessLayer;
using BusinessAccessLayer;
using NPOI;
using NPOI.HSSF;
using NPOI.SS;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.POIFS;


/// <summary>
/// Base.BasePage supplies the overridden Page_Load, which runs before this page's own setup on
/// every request.
/// </summary>
public class Reports_TA_UI_Report_Summary : Base.BasePage
{
    #region Controls

    protected Label lblSummary;
    protected SiteMapPath site;
    protected HtmlGenericControl conHeader;
    protected Label lblFilter;
    protected Label Label1;
    protected Label lbl_OT_Comp;
    protected HtmlGenericControl iframePopup;
    protected Label lblDate;
    protected HiddenField Hidden1;
    protected TextBox txtFromDate;
    protected Label lblShift;
    protected DropDownList ddlShift;
    protected Label lblReportType;
    protected RadioButton rbtnSummary;
    protected RadioButton rbtnDetails;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected PlaceHolder PlaceHolderSecretariatSummary;
    protected UpdatePanel upOrgLevel;
    protected RadioButton rbtNormalReport;
    protected RadioButton rbtGraphReport;
    protected LinkButton btn_View;
    protected LinkButton btn_Export;
    protected HtmlGenericControl trView;
    protected HiddenField hdnReportFilters;
    protected HiddenField hdnReportType1;
    protected HiddenField hdnCompanyId1;
    protected LinkButton btnSave;
    protected LinkButton btnBack;
    protected ValidationSummary ValidationSummary1;
    protected HtmlGenericControl trSave;

    #endregion

    #region Variable Declarations

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Set on every request in Page_Load from CheckIndividualUser. A value of 1 or more clears the
    /// organization-level placeholder, and the handlers then use the session's employee code
    /// instead of level nodes.
    /// </summary>
    private int intIndividualUser = 0;
    /// <summary>
    /// Text of txtFromDate after DateConvertion into the session date format, ready for
    /// DateTime.Parse and the report queries. It is refreshed in Page_Load, so click handlers that
    /// run after Load see the posted value.
    /// </summary>
    string strFromdate;
    private string gstrDateFormat;
    string strTodate;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Running totals for the export's Total row, summed per data row in ExportExcel. They start at
    /// zero on each request because ASP.NET builds a new page instance per request.
    /// </summary>
    double TotalEmployee = 0;
    double PFS = 0;
    double PSS = 0;
    double AFS = 0;
    double ASS = 0;
    double LFS = 0;
    double LSS = 0;
    double LOPFS = 0;
    double LOPSS = 0;
    #endregion

    #region Profile Properties
    /// <summary>
    /// Typed view of the request's profile object, cast to the default profile class.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    #endregion

    #region Application properties
    /// <summary>
    /// Typed view of the running application object, cast to the generated global_asax class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    #endregion

    /// <summary>
    /// Runs for every request, first load and postback alike. It decides which button row the
    /// client shows and restores saved filters only on first load.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs before any setup here.
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Menu registration under id 118 happens only on the first load, not on postbacks.
            objCommon.menu("Attendance Reports", "118");
        }

        // The session's active language names the resource set inside App_GlobalResources, and
        // LoadStrings and every alert below read from it.
        String strKey = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strKey, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
       
        // Needs rm and ci set on the lines above, since every caption is looked up through them.
        LoadStrings(ci);

        String strScript = "";
        strScript = "<script language='javascript'>";
        // Hands localized date and time alert texts to the client function SetAlertCheckDate for
        // client-side checks. Strings fetched without ci use the resource manager's lookup on the
        // current UI culture.
        strScript = strScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) +
                    "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) +
                    "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) +
                    "','" + rm.GetString("Alert_Invalidvalueforminites") + "','" + rm.GetString("Alert_Invalidtimeformat1") +
                    "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM") +
                    "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") +
                    "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "','" + rm.GetString("Alert_SelectFromDate") +
                    "');";
        strScript = strScript + "</script>";

        // Registered on postbacks too, because startup scripts are emitted only into the response
        // that registers them.
        Page.RegisterStartupScript("SetAlertMessages", strScript);         
       
        // Runs before any data is loaded, so a user with no rights row is redirected before the
        // shift list or filters are touched.
        UserRights();
        
        // Gives client script the session's input date format through a hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        if (!IsPostBack)
        {

            // Any Source value also switches the master page in Page_PreInit. Only the value Email
            // hides the View row and graph choices and shows the Save row.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    trView.Visible = false;
                    rbtNormalReport.Visible = false;
                    rbtGraphReport.Visible = false;
                    trSave.Visible = true;
                    strScript = "";
                    strScript = "<script language='javascript'>";
                    // These ids are the client ids rendered for the main menu's divs inside the
                    // master page, so the lookups depend on that control tree.
                    strScript = strScript + "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
                    strScript = strScript + "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
                    strScript = strScript + "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
                    strScript = strScript + "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
                    strScript = strScript + "document.getElementById('trView').style.display = 'none';";
                    strScript = strScript + "document.getElementById('trSave').style.display = 'block';";
                    strScript = strScript + "</script>";
                    Page.RegisterStartupScript("Script", strScript);
                }
            }
            else
            {
                // Without Source, the normal View row is shown and Save is hidden, both
                // server-side and through the startup script.
                trView.Visible = true;
                trSave.Visible = false;
                strScript = "";
                strScript = "<script language='javascript'>";
                strScript = strScript + "document.getElementById('trSave').style.display = 'none';";
                strScript = strScript + "document.getElementById('trView').style.display = 'block';";
                strScript = strScript + "</script>";
                Page.RegisterStartupScript("Script", strScript);

                strScript = "";
                strScript = "<script language='javascript'>";
                strScript = strScript + "document.getElementById('ctl00_BodyContentPH_Modifylevel').style.display = 'none';";
                strScript = strScript + "</script>";
                Page.RegisterStartupScript("Script", strScript);
            }

            if (!(Session["parentLevelId"] == null && Convert.ToInt16(Session["parentLevelId"]) == 0))
            {
                Session["parentLevelId"] = null;
            }

            txtFromDate.Text = Session["SearchFromDate"].ToString();
            // The date box starts at today's date, formatted with the session's display format
            // MDateFormat.
            txtFromDate.Text = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());

            // The shift list must be bound before the SelectedValue assignments below. Setting
            // SelectedValue to a value that is not among the bound items throws
            // ArgumentOutOfRangeException.
            fillShift();

            // A ScheduleId means an email schedule is being opened. Its stored filter row gives
            // the shift id and the parent level id.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string sFilter = hdnReportFilters.Value;
                string sc = "<script language='javascript' type='text/javascript'>";
                sc += "GethiddenValue();";
                sc += " </script>";
                // Client function GethiddenValue is called once the page has loaded.
                this.RegisterStartupScript("setScript", sc);

                DataSet ds = new DataSet();
                ds = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first filter row is read, and only when the scheduler query
                        // returns at least one row.
                        ddlShift.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["shiftid"]);
                        // The same ParentId value is stored under two session keys.
                        this.Session["parentLevelId_modify"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentId"]);
                        this.Session["EMailParentId"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentID"]);
                    }
                }
            }
            else
            {
                // Restores a filter string that btnSave_Click left in the session. For example,
                // "@Date= Duration_From
                // ,@shiftId=5,@UserGroupName=Admin,@ParentId=12,@ExportType=1,@EmpAutoId=0" splits
                // on commas into six pairs. The text after each '=' is kept, so position 1 gives
                // shift "5" and position 3 gives parent id "12".
                if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                {
                    string ReportFilters = Convert.ToString(Session["hdnReportFilters"]);
                    string[] sValue = new string[50];
                    string[] sFinalValue = new string[50];
                    sValue = ReportFilters.Split(',');
                    for (int j = 0; j < sValue.Length; j++)
                    {
                        string[] sfilName = new string[5];
                        // Each pair is split on '=' and only the part after the first '=' is kept
                        // as the value.
                        sfilName = sValue[j].Split('=');
                        sFinalValue[j] = sfilName[1];
                    }

                    gstrDateFormat = Session["MDateFormat"].ToString();
                    ddlShift.SelectedValue = sFinalValue[1].ToString();
                    this.Session["EMailParentId"] = Convert.ToString(sFinalValue[3]);
                }
            }
           
        }
        else
        {
            // On postback only the client-side row toggle is registered again. The server-side
            // Visible settings from the first load persist through view state.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    strScript = "";
                    strScript = "<script language='javascript'>";
                    strScript = strScript + "document.getElementById('trView').style.display = 'none';";
                    strScript = strScript + "document.getElementById('trSave').style.display = 'block';";
                    strScript = strScript + "</script>";
                    Page.RegisterStartupScript("Script", strScript);
                }
            }
            else
            {
                strScript = "";
                strScript = "<script language='javascript'>";
                strScript = strScript + "document.getElementById('trView').style.display = 'block';";
                strScript = strScript + "document.getElementById('trSave').style.display = 'none';";
                strScript = strScript + "</script>";
                Page.RegisterStartupScript("Script", strScript);
            }
        }
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            // Individual users get no organization-level selector, because every control inside
            // the placeholder is removed.
            PlaceHolderSecretariatSummary.Controls.Clear();
        }

        // Recomputed from the posted date box on every request, so the View, Export and Save
        // handlers work on the date the user submitted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        
        // True only when Page_PreInit switched to the popup master because of a Source query
        // value; the page header is then hidden.
        if (Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }

    /// <summary>
    /// The master page can only be changed this early in the page lifecycle. Any Source value
    /// selects the popup report master.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        //For Report Scheduler
        if (Request.QueryString["Source"] != null)
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }

    /// <summary>
    /// Server-side validator: the date is valid when it is today or earlier. For example, tomorrow
    /// gives datTo minus datFrom equal to one day, so Days is 1 and IsValid becomes false. Today
    /// gives 0, which is accepted.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {

        //Code to validate Search From Date with current date
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Today at midnight is compared with the parsed date, which carries no time, so the
            // difference is a whole number of days.
            System.DateTime datFrom = System.Convert.ToDateTime(System.DateTime.Today.Date);
            System.DateTime datTo = DateTime.Parse(strFromdate);
            TimeSpan tsDateDifference = datTo.Subtract(datFrom);

            int tmpDays = tsDateDifference.Days;
            if (tmpDays > 0)
            {
                e.IsValid = false;
            }
            else
            {
                e.IsValid = true;
            }

        }
        catch
        {
            //No log required
        }
    }

    /// <summary>
    /// Sets every caption from the resource set chosen in Page_Load. Link-button captions get two
    /// non-breaking spaces in front of the localized text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);

        lblSummary.Text = rm.GetString("Report_SummaryReport", ci);
        lblDate.Text = rm.GetString("Reports_Date", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblFilter.Text = rm.GetString("lblFilter",ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbtNormalReport.Text = rm.GetString("lbl_NormalReport", ci);
        rbtGraphReport.Text = rm.GetString("lbl_GraphReport", ci);
    }

    /// <summary>
    /// Looks up the view privilege of the session's user group for menu item 118.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(118, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv counts as allowed, the same as 1; any other value hides the View
            // button.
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
            // A group with no rights row for this menu is sent to the reports landing page.
            Response.Redirect("ReportsLandingPage.aspx");
        }
               
    }

    /// <summary>
    /// Fills the shift list from SelectShift, filtered by the session's user group and level
    /// rights. It also replaces the stored "No Shift" name with its localized caption before
    /// binding.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objData = new ShiftEvenData();
        DataSet ds = new DataSet();
        string strFilter = string.Empty;
        // Throws if the LevelRights session entry is missing, because ToString is called on it
        // directly.
        ds = objData.SelectShift(Convert.ToString(Session["UserGroupName"]), this.Session["LevelRights"].ToString(), 0);

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }

        // When no shifts come back, the list is not re-bound and keeps whatever items it already
        // had.
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = ds;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        foreach (ListItem lst in ddlShift.Items)
        {
            // Each option gets a title attribute with its own text, so browsers show the full
            // shift name on hover.
            lst.Attributes.Add("title", lst.Text);
        }
    }  

    /// <summary>
    /// Opens the summary in a new browser window. The record count is checked first, so an empty
    /// day shows an alert instead of an empty report.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            // Page.IsValid includes ValidateFromDate, so a future date stops the report here.
            if (Page.IsValid == true)
            {
                string dtFrom = strFromdate;
                string empId = string.Empty;
                string empName = string.Empty;
                string strParentLevelId = string.Empty;
                string strEmployeeCode = string.Empty;

                // Individual users are reported by their own employee code. Everyone else gets the
                // level nodes that getNodes returns for the selected parent level and the user's
                // level rights.
                if (intIndividualUser >= 1)//Employee Lveel Authentication
                {
                    strParentLevelId = string.Empty;
                    empId = string.Empty;
                    strEmployeeCode = this.Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    empName = empName.Replace(' ', '%');
                    empId = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                }
               
                DataSet rptData = new DataSet();
                // A count-only query for the date, user group and parent level decides whether any
                // report is opened.
                rptData = rptEmp.SelectSummaryReportCount(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
                int Report_Count = 0;
                if (rptData.Tables["Table"].Rows.Count > 0)
                {
                    Report_Count = Convert.ToInt32(rptData.Tables["Table"].Rows[0]["ReportCount"]);
                }
                // No row or a zero count both lead to the no-record alert and an early return.
                if (rptData.Tables["Table"].Rows.Count == 0 || Report_Count == 0)
                {
                    string strMessage1 = "<script language='javascript'>";
                    strMessage1 = strMessage1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    strMessage1 = strMessage1 + "</script>";
                    Page.RegisterStartupScript("Display Message", strMessage1);
                    return;
                }
                 
                string ReportType = string.Empty;
                if (rbtnDetails.Checked == true)
                {
                    ReportType = "DetailsReport";
                }
                else if (rbtnSummary.Checked == true)
                {
                    ReportType = "SummaryReport";
                }

                ReportType = "SummaryReport";

                // The normal report goes to the report viewer page with the converted date, while
                // the graph view gets the date text as typed.
                if (rbtNormalReport.Checked)
                {
                    string strScript = "";
                    strScript = "";
                    strScript = strScript + "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";  
                    strScript = strScript + "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    strScript = strScript + "<script language='javascript'>";
                    empId = "";
                    strScript = strScript + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=SummaryReport&dtFrom=" + QueryValue(dtFrom) + "" +
                           "&Shft=" + Convert.ToInt32(ddlShift.SelectedValue) + "&empid=" + QueryValue(strEmployeeCode) + "&EmpName=" + QueryValue(empName) + "&Level=" + QueryValue(empId) +
                           "&EmpCategory=" + (0) + "&EmpType=" + (0) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + QueryValue(Convert.ToString(Session["UserGroupName"])) + "&ReportType=" + QueryValue(ReportType.ToString()) + "&GradeLevel=" + QueryValue(Session["GradeLevel"].ToString()) + "&SwipeCard=','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strScript = strScript + "</script>";
                    // Response.Write output is sent ahead of the page markup rendered later, so
                    // the window.open script runs when the response loads.
                    Response.Write(strScript);
                }
                else
                {
                    DataTable dtHeader = new DataTable();
                    // A parent level of 0 skips the header lookup, and the graph view then gets an
                    // empty ReportHeaderName.
                    if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                    {
                        dtHeader = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
                    }

                    string orgHeader = "";
                    if (dtHeader.Rows.Count > 0)
                    {
                        // Only the first column of the first header row is used as the
                        // organization header.
                        orgHeader = Convert.ToString(dtHeader.Rows[0][0]);
                    }
                    else
                    {
                        orgHeader = "";
                    }

                    string strScript = "";
                    strScript = "";
                    strScript = strScript + "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strScript = strScript + "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    strScript = strScript + "<script language='javascript'>";
                    strScript = strScript + "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=SummaryReport&dtFrom=" + QueryValue(Convert.ToString(txtFromDate.Text)) + "" +
                       "&empid=" + QueryValue(strEmployeeCode) + "&shft=" + Convert.ToInt32(ddlShift.SelectedValue) + "&EmpName=" + QueryValue(empName) + "&Level=" + QueryValue(empId) +
                       "&EmpCategory=" + (0) + "&EmpType=" + (0) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + QueryValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + QueryValue(Convert.ToString(Session["GradeLevel"])) + "&SwipeCard=&ReportHeaderName=" + QueryValue(orgHeader) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strScript = strScript + "</script>";
                    Response.Write(strScript);
                }
               
            }
        }
        catch (Exception err)
        {
            throw err;
        }
    }

    /// <summary>
    /// URL-encodes the value and then escapes the result for a single-quoted JavaScript string,
    /// because each value sits in a URL inside a window.open literal. For example, "A&amp;B C"
    /// becomes "A%26B+C".
    /// </summary>
    private static string QueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    /// <summary>
    /// Used in the Email popup mode. It builds the filter string that Page_Load parses again on a
    /// later first load, stores it in the session, copies it to the parent window's hidden fields
    /// and closes the modal.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {
                string dtFrom = strFromdate;
                string empId = string.Empty;
                string empName = string.Empty;
                string strParentLevelId = string.Empty;
                string strEmployeeCode = string.Empty;

                if (intIndividualUser >= 1)//Employee Lveel Authentication
                {
                    empId = Session["EmployeeCodeId"].ToString();
                    strEmployeeCode = string.Empty;
                }
                else
                {
                    strEmployeeCode = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                    if (strEmployeeCode.Contains(","))
                    {
                        // Commas are swapped for tildes because the filter string uses commas to
                        // separate its pairs.
                        strEmployeeCode = strEmployeeCode.Replace(",", "~");
                    }
                }


                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The date pair holds the token Duration_From instead of the chosen date.
                sb.Append("@Date= Duration_From ,");
                sb.Append("@shiftId=" + ddlShift.SelectedValue + ",");
                sb.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                sb.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                sb.Append("@ExportType=1,");
                sb.Append("@EmpAutoId=0");

                Session["hdnReportFilters"] = string.Empty;
                // The StringBuilder object itself is stored. Page_Load reads it back with
                // Convert.ToString, which calls its ToString.
                Session["hdnReportFilters"] = sb;
                string strScript = "<script language=\"javascript\">";

                // The encoded filter goes into the parent's hdnFilters field, and the parent level
                // id, as a number, goes into hdnCompanyId.
                strScript = strScript + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(sb.ToString()) +
                     "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';}";
                // Closes the myModalReport dialog through the parent window's jQuery modal plugin.
                strScript = strScript + "parent.$('#myModalReport').modal('hide');";
                strScript = strScript + "</script>";

                Response.Write(strScript);

            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Closes the parent's report modal without saving any filters.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string strScript = "<script language='javascript'>";
        strScript = strScript + "parent.$('#myModalReport').modal('hide');";
        strScript = strScript + "</script>";
        Page.RegisterStartupScript("close report window", strScript);
    }

    /// <summary>
    /// Exports the summary as an Excel file, but only when the details option is not checked.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {
                DataSet ds = new DataSet();
                string dtFrom = strFromdate;
                string empId = string.Empty;
                string empName = string.Empty;
                string strEmployeeCode = string.Empty;
                string strParentLevelId = string.Empty;

                if (intIndividualUser >= 1)//Employee Lveel Authentication
                {
                   
                    empId = string.Empty;
                    strEmployeeCode = string.Empty;
                    // For individual users the employee code is put into strParentLevelId, while
                    // empId stays empty.
                    strParentLevelId = this.Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    empName = empName.Replace(' ', '%');
                    empId = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                }
               


                DataSet rptData = new DataSet();
                if (rbtnDetails.Checked == true)
                {
                }
                else
                {
                    // Fetches the summary rows for the date, user group, parent level and selected
                    // shift, with export flag 1 and the session's EmpAutoID.
                    ds = rptEmp.SelectSummaryReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlShift.SelectedValue), 1, Convert.ToInt32(Session["EmpAutoID"]));
                    // A missing or empty result table shows the no-record alert, closes the window
                    // and skips the export.
                    if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
                    {
                        String strMessage = "<script language='javascript'>";
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                        strMessage = strMessage + "</script>";
                        Page.RegisterStartupScript("Display Message", strMessage);
                        return;
                    }
                    ExportExcel(ds);
                }
            }
        }
        catch (Exception err)
        {
            throw err;
        }
    }


    #region Export to excel
    /// <summary>
    /// Lays out the sheet in this order: an optional organization header row, a title row, a blank
    /// row, two header rows that split each category into sessions, one row per data record and a
    /// Total row. Every grid row spans columns 0 to 10.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp)
    {
        DataTable dtHeader = new DataTable();
        // A parent level of 0 leaves dtHeader empty, so the organization header row is skipped.
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
        }

        HSSFWorkbook workbook = new HSSFWorkbook();
        NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("Head Count Summary Report");
        int RowNo = 0;

       
        
        NPOI.SS.UserModel.IRow HeaderRow = sheet1.CreateRow(RowNo);
        HSSFFont HeaderFont = (HSSFFont)workbook.CreateFont();
        HeaderFont.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        HeaderFont.Color = HSSFColor.Maroon.Index;
        HeaderFont.FontHeightInPoints = 10;
       
        // Bordered, centred, bold maroon style used for the grid header cells and the Total label.
        HSSFCellStyle name = (HSSFCellStyle)workbook.CreateCellStyle();
        name.SetFont(HeaderFont);
        name.FillForegroundColor = HSSFColor.White.Index;
        name.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        name.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        name.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        name.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        name.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        name.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
        name.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

        // The same font without borders, used for the merged header and title rows above the grid.
        HSSFCellStyle HSSFont = (HSSFCellStyle)workbook.CreateCellStyle();
        HSSFont.SetFont(HeaderFont);
        HSSFont.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
        
        // Thin-border style for the data cells and the Total row's numbers.
        HSSFCellStyle Tablerow = (HSSFCellStyle)workbook.CreateCellStyle();
        Tablerow.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        Tablerow.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        Tablerow.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        Tablerow.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

       if (dtHeader.Rows.Count > 0)
       {
           HeaderRow.CreateCell(0).SetCellValue(Convert.ToString(dtHeader.Rows[0][0]));
           // The organization name spans the 11 grid columns, 0 through 10.
           sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 0, 10));
           HeaderRow.GetCell(0).CellStyle = HSSFont;
           RowNo++;
           HeaderRow = sheet1.CreateRow(RowNo);          
       }
       // The title shows the date as typed and the visible shift caption, not the converted date
       // or shift id.
       HeaderRow.CreateCell(0).SetCellValue("Head Count Summary From - " + Convert.ToString(txtFromDate.Text) + " for " + Convert.ToString(ddlShift.SelectedItem.Text));
       HeaderRow.GetCell(0).CellStyle = HSSFont;
       sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 0, 10));



        // RowNo moves twice, leaving an empty row between the title and the grid.
        RowNo++;
        HeaderRow = sheet1.CreateRow(RowNo);
        RowNo++;
        HeaderRow = sheet1.CreateRow(RowNo);
        HeaderRow.CreateCell(0).SetCellValue("Sl.No");
        HeaderRow.CreateCell(1).SetCellValue("Organization Level");
        HeaderRow.CreateCell(2).SetCellValue("Present");
        // Blank cells are created so the styling loop below can set a style on every column.
        // GetCell returns null for a cell that was never created.
        HeaderRow.CreateCell(3).SetCellValue("");
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 2, 3));
        HeaderRow.CreateCell(4).SetCellValue("Absent");
        HeaderRow.CreateCell(5).SetCellValue("");
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 4, 5));
        HeaderRow.CreateCell(6).SetCellValue("Leave");
        HeaderRow.CreateCell(7).SetCellValue("");
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 6, 7));
        HeaderRow.CreateCell(8).SetCellValue("LOP");
        HeaderRow.CreateCell(9).SetCellValue("");
        HeaderRow.CreateCell(10).SetCellValue("TotalEmployees");
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 8, 9));

        // Styles all 11 cells of the first header row and auto-sizes each column.
        for (int j = 0; j <= 10; j++)
        {          
            HeaderRow.GetCell(j).CellStyle = name;
            sheet1.AutoSizeColumn(j);
        }

        RowNo++;
        HeaderRow = sheet1.CreateRow(RowNo);
        HeaderRow.CreateCell(0).SetCellValue("");
        // Sl.No and Organization Level are merged down across both header rows.
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo - 1, RowNo, 0, 0));
        HeaderRow.CreateCell(1).SetCellValue("");
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo - 1, RowNo, 1, 1));
        HeaderRow.CreateCell(2).SetCellValue("First Session");
        HeaderRow.CreateCell(3).SetCellValue("Second Session");
        HeaderRow.CreateCell(4).SetCellValue("First Session");
        HeaderRow.CreateCell(5).SetCellValue("Second Session");
        HeaderRow.CreateCell(6).SetCellValue("First Session");
        HeaderRow.CreateCell(7).SetCellValue("Second Session");
        HeaderRow.CreateCell(8).SetCellValue("First Session");
        HeaderRow.CreateCell(9).SetCellValue("Second Session");
        HeaderRow.CreateCell(10).SetCellValue("Second Session");
        // Column 10 is merged across both header rows, so the region shows the upper row's
        // TotalEmployees text.
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo - 1, RowNo, 10, 10));
        for (int j = 0; j <= 10; j++)
        {
            HeaderRow.GetCell(j).CellStyle = name;
            sheet1.AutoSizeColumn(j);
        }


        // RowNo now points at the first data row, and the loop creates each data row at its own
        // index.
        RowNo++;
        HeaderRow = sheet1.CreateRow(RowNo);


        int count = 0;

        foreach (DataRow dr in dsEmp.Tables[0].Rows)
        {

            HeaderRow = sheet1.CreateRow(RowNo);
            count++;
            // Serial numbers start at 1 and follow the order of the result rows.
            HeaderRow.CreateCell(0).SetCellValue(count);
            HeaderRow.CreateCell(1).SetCellValue(Convert.ToString(dr["OrgLevel"]));
            HeaderRow.CreateCell(2).SetCellValue(Convert.ToDouble(dr["PresentFS"]));
            HeaderRow.CreateCell(3).SetCellValue(Convert.ToDouble(dr["PresentSS"]));
            HeaderRow.CreateCell(4).SetCellValue(Convert.ToDouble(dr["AbsentFS"]));
            HeaderRow.CreateCell(5).SetCellValue(Convert.ToDouble(dr["AbsentSS"]));
            HeaderRow.CreateCell(6).SetCellValue(Convert.ToDouble(dr["LeaveFS"]));
            HeaderRow.CreateCell(7).SetCellValue(Convert.ToDouble(dr["LeaveSS"]));
            HeaderRow.CreateCell(8).SetCellValue(Convert.ToDouble(dr["LOPFS"]));
            HeaderRow.CreateCell(9).SetCellValue(Convert.ToDouble(dr["LOPSS"]));
            HeaderRow.CreateCell(10).SetCellValue(Convert.ToDouble(dr["TotalEmployees"]));


            // Column totals grow row by row. For example, PresentFS values 4 and 6 give 10 in the
            // Total row.
            PFS += Convert.ToDouble(dr["PresentFS"]);
            PSS += Convert.ToDouble(dr["PresentSS"]);
            AFS += Convert.ToDouble(dr["AbsentFS"]);
            ASS += Convert.ToDouble(dr["AbsentSS"]);
            LFS += Convert.ToDouble(dr["LeaveFS"]);
            LSS += Convert.ToDouble(dr["LeaveSS"]);
            LOPFS += Convert.ToDouble(dr["LOPFS"]);
            LOPSS += Convert.ToDouble(dr["LOPSS"]);
            TotalEmployee += Convert.ToDouble(dr["TotalEmployees"]);

            for (int j = 0; j <= 10; j++)
            {
                HeaderRow.GetCell(j).CellStyle = Tablerow;
                sheet1.AutoSizeColumn(j);
            }

            RowNo++;
        }

       

        // The Total row goes right after the last data row. Its label is merged over columns 0 and
        // 1, and the nine totals fill columns 2 to 10.
        HeaderRow = sheet1.CreateRow(RowNo);
        HeaderRow.CreateCell(0).SetCellValue("Total");
        HeaderRow.GetCell(0).CellStyle = name;
        HeaderRow.CreateCell(1).SetCellValue("");
        HeaderRow.GetCell(1).CellStyle = name;
        sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(RowNo, RowNo, 0, 1));
        HeaderRow.CreateCell(2).SetCellValue(PFS);
        HeaderRow.CreateCell(3).SetCellValue(PSS);
        HeaderRow.CreateCell(4).SetCellValue(AFS);
        HeaderRow.CreateCell(5).SetCellValue(ASS);
        HeaderRow.CreateCell(6).SetCellValue(LFS);
        HeaderRow.CreateCell(7).SetCellValue(LSS);
        HeaderRow.CreateCell(8).SetCellValue(LOPFS);
        HeaderRow.CreateCell(9).SetCellValue(LOPSS);
        HeaderRow.CreateCell(10).SetCellValue(TotalEmployee);
        // Only the numeric total cells get the plain bordered style; the label cells already use
        // the header style.
        for (int j = 2; j <= 10; j++)
        {
            HeaderRow.GetCell(j).CellStyle = Tablerow;
        }

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
            // The workbook is serialized to memory first, so the whole byte array is ready before
            // any response header is set.
            workbook.Write(memoryStream);
            // {0:d} is the current culture's short date. Slashes are replaced with dashes so the
            // file name has no path separators.
            string FileName = string.Format("HeadCountSummaryReport-{0:d}.xls", DateTime.Now).Replace("/", "-");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", FileName));
            // Clear discards any buffered body output, such as earlier Response.Write text, while
            // keeping the content type and Content-Disposition header set above.
            Response.Clear();
            Response.BinaryWrite(memoryStream.ToArray());
            // Sent now; the page's markup is suppressed and the request completed, without the thread
            // abort that the catch in btn_Export_Click would take.
            Response.Flush();
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }

    #endregion
}
