/*
 * Code-behind for a detailed attendance report page. It collects filters (employee id and name,
 * category, type, designation, gender, swipe card, date range) and turns them into one of four
 * outputs. The View button opens a separate report viewer window through a query string, and the
 * Save button packs the filters into a comma-separated string for the parent page that opened this
 * one as a modal. The two export buttons query GetReports directly and stream either an NPOI-built
 * .xls workbook or an XML import document as a download. Page_Load runs before every button
 * handler and fills the shared fields rm, ci, intIndividualUser, strFromdate and strTodate, which
 * those handlers depend on.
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
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Text;
using System.IO;
using System.Reflection;
using NPOI.HSSF.Util;
using NPOI.SS;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

public partial class Reports_TA_UI_Report_DetailAttendance : Base.BasePage
{
    /// <summary>
    /// Shared helpers for the page. objCheckUser answers both the rights check in UserRights and
    /// the individual-user check in Page_Load, and ds_Checkuser keeps the last rights result.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();

    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set on every request in Page_Load from the session's user group. A value of 1 or more makes
    /// every handler ignore the name and id text boxes and use Session["EmployeeCodeId"] instead.
    /// </summary>
    int intIndividualUser = 0;

    /// <summary>
    /// Voucher counter for the XML export. btn_XMl_Click resets it to 1 and adds 1 after each row,
    /// so vouchers are numbered 1, 2, 3 in row order.
    /// </summary>
    int intXML = 1;

    /// <summary>
    /// Builds the page state in a fixed order: base setup, resources, client alert texts, rights,
    /// then (first load only) list binding and filter restore. It ends with the date fields that
    /// the validators and click handlers read. Because ASP.NET runs Load before postback events,
    /// every button handler sees the values computed here.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's own load logic runs first, before anything here touches the session or
        // controls.
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            // The menu and page check only run on the first request. Postbacks reuse what the
            // master page already rendered.
            CheckPages(0);
            objCommon.menu("Attendance Reports", "30");
        }
        // The resource manager is rebuilt on every request because page fields do not survive
        // between requests. LoadStrings, the alert script below and every Message call need rm and
        // ci to be set first.
        string lgstr = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(lgstr, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        string strMessages = "";
        // Passes the localized alert texts to client-side functions as single-quoted JavaScript
        // string arguments, so the client validation shows messages in the user's language.
        strMessages += "<script language='javascript'>";
        strMessages += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strMessages += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        strMessages += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strMessages += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strMessages);
        // May redirect away when the user group has no rights row for this report. See UserRights.
        UserRights();

        if (!IsPostBack)
        {
            // The lists are filled before any saved filter is restored below. Setting
            // SelectedValue on an empty list would throw.
            BindingEmployeeCategoryandType();
            FillDesignation();
            // A Source query value means the page was opened inside the popup master (see
            // Page_PreInit). Only "Email" switches to save mode: the date block and View row are
            // hidden and the Save row is shown. Any other Source value leaves the markup defaults.
            if (Request.QueryString["Source"] != null)
            {
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                }
            }
            else
            {
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }
            // A saved email schedule is loaded only when no filter string is already held in the
            // session. Otherwise the else branch restores the session string instead.
            if ((Request.QueryString["ScheduleId"] != null) && (Convert.ToString(Session["hdnReportFilters"]) == string.Empty))
            {
                // strhidden is read but not used further. The registered script calls the client
                // function GethiddenValue when the page loads.
                string strhidden, strscript;
                strhidden = hdnReportFilters.Value;
                strscript = "<script language='javascript' type='text/javascript'>";
                strscript += "GethiddenValue();";
                strscript += " </script>";
                this.RegisterStartupScript("setScript", strscript);
                if (Request.QueryString["ScheduleId"] != null)
                {
                    DataSet ds = new DataSet();
                    // Convert.ToInt32 throws if ScheduleId is not numeric, which aborts the load.
                    // The first row of the first table supplies every filter.
                    ds = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            txtEmpId.Text = Convert.ToString(ds.Tables[0].Rows[0]["empid"]);
                            txtEmployeeName.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeName"]);
                            // Each SelectedValue must match an item already bound above, or the
                            // assignment throws.
                            ddlEmpCatagory.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeCategory"]);
                            ddlEmpType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeType"]);
                            txtSwipeCard.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpSwipeCard"]);
                            ddlDesignation.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DesignationID"]);
                            ddlGender.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Gender"]);
                            // The schedule's parent id is kept in the session under EMailParentId
                            // for later use by the email scheduling pages.
                            Session["EMailParentId"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentID"]);
                        }
                    }
                }
            }
            else
            {
                // Restores filters from the string that btnSave_Click stores. For example,
                // "@fromDat= Duration_From ,@ToDat= Duration_To ,@empId=E1~E2,..." splits on ','
                // into name=value parts, and each part's text after '=' lands in strFinalarr at
                // the same index. Every part must contain '=' or strarr1[1] throws.
                if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                {
                    var strvalues = Convert.ToString(Session["hdnReportFilters"]);
                    string[] strarr = new string[50];
                    string[] strFinalarr = new string[50];
                    strarr = strvalues.Split(',');
                    // Part order follows btnSave_Click. Index 2 is @empId, 3 @EmployeeName, 8
                    // @EmployeeCategory, 9 @EmployeeType, 10 @ParentId, 11 @DesignationID and 13
                    // @Gender. Indexes 0, 1, 4–7 and 12 are skipped here.
                    for (int i = 0; i < strarr.Length; i++)
                    {
                        string[] strarr1 = new string[5];
                        strarr1 = strarr[i].Split('=');
                        strFinalarr[i] = strarr1[1];
                    }
                    // btnSave_Click turned commas inside values into '~' so the split above would
                    // not break them. Here they are turned back, so "E1~E2" becomes "E1,E2".
                    txtEmployeeName.Text = Convert.ToString(strFinalarr[3]).Replace("~", ",");
                    txtEmpId.Text = Convert.ToString(strFinalarr[2]).Replace("~", ",");
                    ddlEmpCatagory.SelectedValue = Convert.ToString(strFinalarr[8]);
                    ddlEmpType.SelectedValue = Convert.ToString(strFinalarr[9]);
                    ddlDesignation.SelectedValue = Convert.ToString(strFinalarr[11]);
                    ddlGender.SelectedValue = Convert.ToString(strFinalarr[13]);
                    Session["EMailParentId"] = Convert.ToString(strFinalarr[10]);
                }
            }
            // When Session["parentLevelId"] is null, Convert.ToInt16 yields 0 and the test is
            // false. Any stored value makes the first test true, so a non-null level is always
            // cleared on first load, and later reads in this request see 0.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
            // Attached on the first request only. It re-adds the title attribute to every
            // designation item just before rendering, because ListItem attributes are not kept in
            // view state.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // Hands the session's input date format to client script through a hidden field.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // Default range is from the start of the current month (per objCommon) to today, both
            // rendered in the session's MDateFormat. Today's date goes through ToShortDateString
            // and back to DateTime, so any time part is dropped.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
        {
            // The Source-dependent visibility is applied again on postbacks, with the same rules
            // as the first-load branch above.
            if (Request.QueryString["Source"] != null)
            {
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                }
            }
            else
            {
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }
        }
        // Individual users cannot filter other employees. The employee filter block and swipe card
        // controls are hidden, and handlers later substitute Session["EmployeeCodeId"].
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderDetailedAttendance.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }     
        // Converts the posted From and To texts from the session's display format into the form
        // DateConvertion returns. Posted values are already loaded into the text boxes by the time
        // Load runs, so these fields hold the user's current input when click handlers run.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        // Page_PreInit sets exactly this master file name when Source is present, so this
        // comparison hides the header in popup mode.
        if (Convert.ToString(Page.MasterPageFile) == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }
    /// <summary>
    /// The master page can only be changed in PreInit, before the control tree is built. Any Source
    /// query value, not just "Email", selects the popup master.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }
    
    /// <summary>
    /// Fills the category and type lists from objEmployee. A null DataSet skips that list entirely,
    /// and an empty first table leaves the list with whatever items the markup declared.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // Disposing after DataBind does not affect the list, because the items were already
            // copied into ddlEmpCatagory.
            ds.Dispose();
            // Adds a title attribute with each item's own text, so long names show as a browser
            // tooltip when truncated.
            foreach (System.Web.UI.WebControls.ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        DataSet ds1 = new DataSet();
        ds1 = objEmployee.SelectTypeDetailsEmployee("");
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds1.Dispose();
            foreach (System.Web.UI.WebControls.ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }

    /// <summary>
    /// Server-side check that the From date is not in the future. The session format is re-read and
    /// the text re-converted here, so the check does not depend on Page_Load's copy.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Days is the whole-day difference, so From = today gives 0 (valid) and From =
            // tomorrow gives 1 (invalid, with a localized message). If parsing throws, the empty
            // catch leaves e.IsValid at its default.
            DateTime dtCurrentDate = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime dtFromDate = DateTime.Parse(strFromdate);
            TimeSpan getDifference = dtFromDate.Subtract(dtCurrentDate);
            int datediff = getDifference.Days;
            if (datediff > 0)
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }
            else
                e.IsValid = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the To date: a To date after today fails with its
    /// own localized message.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dtCurrentDate = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime dtToDate = DateTime.Parse(strTodate);
            // For example, To = today + 2 gives Days = 2 > 0, so the validator fails. Today or any
            // earlier day passes.
            TimeSpan getDifference = dtToDate.Subtract(dtCurrentDate);
            int datediff = getDifference.Days;
            if (datediff > 0)
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }
            else
                e.IsValid = true;
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Server-side check that To is not before From, using the same session-format conversion as
    /// the other validators.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dtToDate = DateTime.Parse(strTodate);
            DateTime dtFromDate = DateTime.Parse(strFromdate); 
            // To minus From: From the 10th and To the 5th gives -5 and fails. Equal dates give 0
            // and pass. Parse failures end in the empty catch without setting IsValid.
            TimeSpan getDifference = dtToDate.Subtract(dtFromDate);
            int datediff = getDifference.Days;
            if (datediff < 0)
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
            else
                e.IsValid = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sets every label, button and validator text from the resource manager for the given culture.
    /// It indexes fixed items, so ddlEmpCatagory, ddlEmpType and ddlDesignation need at least one
    /// item and ddlGender at least three when it runs. On first load that happens before binding,
    /// so those items come from the markup.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        // Buttons get two non-breaking spaces before their caption, consistently for View, Save,
        // Cancel and both exports.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblDetailedAttendanceReport.Text = rm.GetString("Reports_DetailedAttendance_DetailedAttendanceReport", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        btn_EporttoXML.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ExportToXML", ci);
        // Gender items are positional: index 0 is "both", 1 male, 2 female. The item values are
        // left untouched, so only the display text is localized.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
    }
    /// <summary>
    /// Looks up the view privilege of the current user group for this report id. Having no rights
    /// row at all sends the user to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(30, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A DBNull privilege counts as allowed, the same as 1. Any other value hides the View
            // button but leaves the export and save buttons as they are.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            { btn_View.Visible = true; }
            else { btn_View.Visible = false; }
        }
        else { Response.Redirect("ReportsLandingPage.aspx"); }
    }
    /// <summary>
    /// Fills the designation list the same way as BindingEmployeeCategoryandType: skipped when the
    /// DataSet is null, and only bound when the first table has rows.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds.Dispose();
            foreach (System.Web.UI.WebControls.ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Runs on each render of ddlDesignation while attached. It re-applies the tooltips that
    /// FillDesignation set, since those attributes are lost after a postback.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (System.Web.UI.WebControls.ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Opens the report viewer in a new browser window, carrying all filters in its query string.
    /// It only proceeds when every validator passed.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string strFromDate = "";
                string strToDate = "";
                // An empty date box sends an empty date. Otherwise the value is the converted date
                // computed in Page_Load, not the raw text.
                if (txtFromDate.Text != "")
                    strFromDate = strFromdate;
                if (txtToDate.Text != "")
                    strToDate = strTodate;
                string strEmployeeName = "";
                string strEmployeeId = "";

                string strFilterEmployee=string.Empty;
                string strFilterNode = string.Empty;

                // Individual users report only on themselves. The name filter and level nodes stay
                // empty and the id comes from the session.
                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strFilterNode = string.Empty;
                    strEmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmployeeName = Convert.ToString(txtEmployeeName.Text);
                    strEmployeeId = Convert.ToString(txtEmpId.Text).Trim(); 
                    // Single quotes in the name are doubled before it is passed on.
                    strFilterEmployee = txtEmployeeName.Text.Replace("'", "''");
                    // Builds the level node filter from the session's parent level and LevelRights
                    // through Rpt_Common. Page_Load cleared parentLevelId on first load, so it
                    // reads as 0 unless something set it afterwards.
                    strFilterNode = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                // Records which report style radio button is chosen. It is sent as "Normal=True"
                // or "Normal=False" below.
                if (rbtNormalReport.Checked)
                {
                    blnNormal = true;
                }
                else
                {
                    blnNormal = false;
                }

                string strMessages = "";
                strMessages += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                strMessages += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                strMessages += "<script language='javascript'>";
                // The viewer page receives the report name and all filters. Category, type and
                // designation go through Convert.ToInt32, so a non-numeric selected value throws
                // and ends in the catch.
                strMessages += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=DetailedAttendance&" +
                     "dtFrom=" + HttpUtility.UrlEncode(strFromDate) +
                     "&dtTo=" + HttpUtility.UrlEncode(strToDate) +
                     "&empid=" + HttpUtility.UrlEncode(strEmployeeId) +
                     "&shft=0" +
                     "&EmpName=" + HttpUtility.UrlEncode(strFilterEmployee) +
                     "&Level=" + strFilterNode +
                     "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) +
                     "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) +
                     "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) +
                     "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) +
                     "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) +
                     "&Normal=" + blnNormal +
                     "&SwipeCard=" + HttpUtility.UrlEncode((txtSwipeCard.Text).Trim()) +
                     "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) +
                     "&Gender=" + (ddlGender.SelectedValue) +
                     "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                strMessages += "</script>";
                // Written straight into the response ahead of the page markup, so the window opens
                // as soon as the browser parses the returned page.
                Response.Write(strMessages);
          }
        }
        catch (Exception ex)
        {
            // Any failure only produces a trace warning. No window opens and the user sees the
            // page unchanged.
            Trace.Warn("DetailAttendance", "The report could not be opened.", ex);
        }
    }

    /// <summary>
    /// Used in email mode. It packs the filters into a name=value string and sends it to the parent
    /// window's hidden fields instead of running the report.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {        
         try
        {
            if (Page.IsValid)
            {
               
                string strEmployeeName = "";
                string strEmployeeId = "";
                string strFilterEmployee = string.Empty;
                string strFilterNode = string.Empty;
                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strFilterNode = string.Empty;
                    strEmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmployeeName = Convert.ToString(txtEmployeeName.Text);
                    strEmployeeId = Convert.ToString(txtEmpId.Text).Trim();
                    strFilterEmployee = txtEmployeeName.Text.Replace("'", "''");
                    strFilterNode = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    // Commas separate the parts of the filter string, so commas inside the node
                    // list, name or id are stored as '~'. Page_Load turns them back into commas
                    // when it restores the filters.
                    if (strFilterNode.Contains(","))
                    {
                        strFilterNode = strFilterNode.Replace(",", "~");
                    }
                    if (strFilterEmployee.Contains(","))
                    {
                        strFilterEmployee = strFilterEmployee.Replace(",", "~");
                    }
                    if (strEmployeeId.Contains(","))
                    {
                        strEmployeeId = strEmployeeId.Replace(",", "~");
                    }
                }

                StringBuilder ReptFormula = new StringBuilder();
                // The two dates are written as the fixed words Duration_From and Duration_To, not
                // actual dates. This lets the saved filter stay valid for any period the schedule
                // runs over.
                ReptFormula.Append("@fromDat= Duration_From ,");
                ReptFormula.Append("@ToDat= Duration_To ,");
                ReptFormula.Append("@empId=" + strEmployeeId + ",");
                ReptFormula.Append("@EmployeeName=" + strFilterEmployee + ",");
                ReptFormula.Append("@LevelID=" + strFilterNode + ",");
                ReptFormula.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                ReptFormula.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                ReptFormula.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                // The order of these Append calls fixes the part indexes that Page_Load reads back
                // (2, 3, 8, 9, 10, 11, 13). Inserting or moving a part shifts those indexes.
                ReptFormula.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                ReptFormula.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                ReptFormula.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                ReptFormula.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                ReptFormula.Append("@EmpAutoId=0,");
                ReptFormula.Append("@Gender="+ddlGender.SelectedValue);
                Session["hdnReportFilters"] = string.Empty;
                // A StringBuilder is stored in the session. Page_Load reads it back with
                // Convert.ToString, which calls its ToString.
                Session["hdnReportFilters"] = ReptFormula;
                string sc = "<script language=\"javascript\">";
                // Writes the encoded filter string and the parent level id into hidden fields of
                // the top-level window, found by their client ids. The hosting page then reads the
                // filters from those fields.
                sc += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(ReptFormula.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]) + "';}";
                // Closes the modal dialog in the parent window that hosts this page.
                sc += "parent.$('#myModalReport').modal('hide');";
                sc += "</script>";
                Response.Write(sc);
            }
        }
        catch { }
    }

    /// <summary>
    /// Closes the parent window's modal without saving anything. It registers a startup script
    /// instead of writing to the response directly.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string script = "<script language='javascript'>";
        script += "parent.$('#myModalReport').modal('hide');";
        script += "</script>";
        Page.RegisterStartupScript("close report window", script);
    }

    /// <summary>
    /// Builds the report as a binary .xls workbook with NPOI and streams it as a download. The
    /// layout depends on which data call the license check picks.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        DataSet ds = new DataSet();
        int idu = 0;
        string strUserId = "0";
        
        try
        {
            if (Page.IsValid)
            {

                // When reports are based on users (anything but "False"), the old-style query
                // receives the session's EmpAutoID. Otherwise it gets 0. strUserId is only used by
                // SelectDetailAttend_Old.
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == Convert.ToString("False"))
                    {
                        strUserId = "0";
                    }
                    else
                    {
                        strUserId = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                string strFromDate = "";
                string strToDate = "";
                if (txtFromDate.Text != "")
                    strFromDate = strFromdate;
                if (txtToDate.Text != "")
                    strToDate = strTodate;
                string strEmployeeName = "";
                string strEmployeeId = "";

                string strFilterEmployee = string.Empty;
                string strFilterNode = string.Empty;

                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strFilterNode = string.Empty;
                    strEmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmployeeName = Convert.ToString(txtEmployeeName.Text);
                    strEmployeeId = Convert.ToString(txtEmpId.Text).Trim();
                    strFilterEmployee = txtEmployeeName.Text.Replace("'", "''");
                    strFilterNode = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                if (rbtNormalReport.Checked)
                {
                    blnNormal = true;
                }
                else
                {
                    blnNormal = false;
                }

                //To Get Customer License
                idu = objCommon.CheckPageExistsInLicense(185);

                // idu comes from the license check for page id 185. A value of 0 selects the newer
                // query, whose result has a variable number of trailing columns; any other value
                // selects the fixed fifteen-column old layout further below.
                if (idu == 0)
                {
                    // The newer query always receives Session["EmpAutoID"] directly, along with
                    // category and type. Convert.ToInt16 and Convert.ToInt32 throw on non-numeric
                    // selections, which ends in the catch.
                    ds = rptEmp.SelectDetailAttend(strFromDate, strToDate, strEmployeeId, strFilterEmployee, strFilterNode,
                        Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), txtSwipeCard.Text,
                        Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue,
                        Convert.ToInt16(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                }
                else
                {
                    ds = rptEmp.SelectDetailAttend_Old(strFromDate, strToDate, strEmployeeId, strFilterEmployee, strFilterNode, Convert.ToString(Session["UserGroupName"]),
                                              Convert.ToString(Session["GradeLevel"]), txtSwipeCard.Text, Convert.ToInt64(strUserId), Convert.ToInt32(ddlDesignation.SelectedValue),
                                              ddlGender.SelectedValue, Convert.ToInt16(Session["parentLevelId"]), 1);
                }
                DataTable dt = new DataTable();
                // The company caption row is fetched only when a parent level is set. Otherwise dt
                // stays empty and no caption is printed.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    dt = rptEmp.getHeader((int)Convert.ToInt16(Session["parentLevelId"]));
                }
                // An empty or missing result table shows a localized "no record" alert and closes
                // the window, and no file is produced.
                if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
                {
                    string strMessages = "<script language='javascript'>";
                    strMessages = strMessages + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    strMessages += "</script>";
                    Page.RegisterStartupScript("Display Message", strMessages);
                    return;
                }
                // HSSF produces the binary .xls format. The sheet prints gridlines and is centered
                // vertically on the page.
                HSSFWorkbook wb = new HSSFWorkbook();
                NPOI.SS.UserModel.ISheet ws = wb.CreateSheet("Detailed Attendance Report");
                ((HSSFSheet)ws).IsPrintGridlines = true;
                ((HSSFSheet)ws).VerticallyCenter = true;
                // iRowSpan1 is the next sheet row to write. istCol2 is the next output column and
                // istCol3/incol3 the source column being copied in the dynamic part.
                int iRowSpan1 = 0, iC = 0;
                int istCol2 = 0, istCol3 = 0, incol3 = 0;
                HSSFRow row = (HSSFRow)ws.CreateRow(0);
                HSSFFont fonts;
                HSSFCellStyle style, style2, style3;


                //Attendance
                fonts = (HSSFFont)wb.CreateFont();
                // Bold font shared by the header styles: style adds thin borders for the
                // column-name row and style3 centers caption text. style2 has borders only and is
                // used for data cells.
                fonts.Boldweight = (short)FontBoldWeight.Bold;
                fonts.Color = (short)25;
                style = (HSSFCellStyle)wb.CreateCellStyle();
                style.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                style.SetFont(fonts);

                //Header
                style3 = (HSSFCellStyle)wb.CreateCellStyle();
                style3.SetFont(fonts);
                style3.Alignment = HorizontalAlignment.Center;

                style2 = (HSSFCellStyle)wb.CreateCellStyle();
                style2.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                
                if (idu==0)
                { 
                    //PRINT CAPTION
                    if (dt.Rows.Count > 0)
                    {
                        // Company caption from the first cell of the header table, placed in row
                        // 0. The title, blank row and column names then move down one row.
                        row.CreateCell(0).SetCellValue(Convert.ToString(dt.Rows[0][0]));
                        // The merge runs to column Count - 4, which is the last sheet column. For
                        // a 22-column result, columns 19–21 are copied to sheet columns 16–18, and
                        // 22 - 4 = 18.
                        ws.AddMergedRegion(new CellRangeAddress(iRowSpan1, iRowSpan1, iC, (ds.Tables[0].Columns.Count - 4)));
                        row.GetCell(0).CellStyle = style3;
                        iRowSpan1++;
                        row = (HSSFRow)ws.CreateRow(iRowSpan1);
                    }
                    // Title row showing the dates exactly as typed. Then a blank row follows, then
                    // the column-name row. With a caption the rows are 0, 1, 2, 3, and data starts
                    // at row 4.
                    row.CreateCell(0).SetCellValue("Detailed Attendance report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
                    row.GetCell(0).CellStyle = style3;
                    ws.AddMergedRegion(new CellRangeAddress(iRowSpan1, iRowSpan1, iC, (ds.Tables[0].Columns.Count - 4)));
                    iRowSpan1++;
                    row = (HSSFRow)ws.CreateRow(iRowSpan1);
                    iRowSpan1++;
                    row = (HSSFRow)ws.CreateRow(iRowSpan1);
                    //PRINT COL NAME
                    row.CreateCell(0).SetCellValue("Sl.No");
                    row.CreateCell(1).SetCellValue("Employee Id");
                    row.CreateCell(2).SetCellValue("Employee Name");
                    row.CreateCell(3).SetCellValue("Gender");
                    row.CreateCell(4).SetCellValue("Present");
                    row.CreateCell(5).SetCellValue("Absent");
                    row.CreateCell(6).SetCellValue("Total Late Days");
                    row.CreateCell(7).SetCellValue("Total Late Hours");
                    row.CreateCell(8).SetCellValue("Total Early Exit Days");
                    row.CreateCell(9).SetCellValue("Total\u00A0Early Exit\u00A0Hours");
                    row.CreateCell(10).SetCellValue("Total\u00A0OT Days");
                    row.CreateCell(11).SetCellValue("Total\u00A0OT\u00A0Hours");
                    row.CreateCell(12).SetCellValue("Norm\u00A0OT\u00A0Hrs");
                    row.CreateCell(13).SetCellValue("WeekOff\u00A0OT\u00A0Hrs");
                    row.CreateCell(14).SetCellValue("Holiday\u00A0OT\u00A0Hrs");
                    row.CreateCell(15).SetCellValue("Others");
                    iC = 0;
                    // The first sixteen sheet columns are fixed names. Every source column from
                    // index 19 to the end is appended from sheet column 16 using its own column
                    // name, so their number follows the result set.
                    istCol2 = 16;
                    istCol3 = 19;
                    while (istCol3 <= ds.Tables[0].Columns.Count - 1)
                    {
                        row.CreateCell(istCol2).SetCellValue(ds.Tables[0].Columns[istCol3].ColumnName);                    
                        istCol2++;
                        istCol3++;
                    }
                    // Borders and bold apply to exactly the columns just written, 0 through
                    // istCol2 - 1.
                    for (iC = 0; iC <= istCol2 - 1; iC++)
                    {
                        row.GetCell(iC).CellStyle = style;
                    }
                    iRowSpan1 = iRowSpan1 + 1;
                    int intserialno = 0;
                    // One sheet row per result row. istCol2 is reset to 16 so the dynamic values
                    // line up under their headers.
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        istCol2 = 16;
                        row = (HSSFRow)ws.CreateRow(iRowSpan1);
                        row.Height = (short)300;
                        intserialno++;
                        
                        // The serial number is counted here rather than read from the data,
                        // starting at 1.
                        row.CreateCell(0).SetCellValue(intserialno);
                        row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                        row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                        row.CreateCell(3).SetCellValue(Convert.ToString(dr["Gender"]));

                        row.CreateCell(4).SetCellValue(Convert.ToDouble(dr["Present"]));
                        row.CreateCell(5).SetCellValue(Convert.ToDouble(dr["Absent"]));

                        row.CreateCell(6).SetCellValue(Convert.ToDouble(dr["Total Late Days"]));
                        // Hour columns arrive as minutes. A null becomes 0, and
                        // TimeSpan.FromMinutes converts the rest. Using TotalHours instead of
                        // Hours keeps days in the hour part: 135 gives "02:15" and 1500 gives
                        // "25:00".
                        double LateInmins = dr["Total Late Hours"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Total Late Hours"]);
                        result = TimeSpan.FromMinutes(LateInmins);
                        row.CreateCell(7).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
                        
                        row.CreateCell(8).SetCellValue(Convert.ToDouble(dr["Total Early Exit Days"]));
                        double EEinmins = dr["Total Early Exit Hours"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Total Early Exit Hours"]);
                        result = TimeSpan.FromMinutes(EEinmins);
                        row.CreateCell(9).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
                        
                        row.CreateCell(10).SetCellValue(Convert.ToDouble(dr["Total OT Days"]));
                        double OTinmins = dr["Total OT Hours"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Total OT Hours"]);
                        result = TimeSpan.FromMinutes(OTinmins);
                        row.CreateCell(11).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
                                                                       
                        // Norm, week-off and holiday overtime use the same minutes-to-"hh:mm"
                        // conversion. These three have no day-count column before them.
                        double NormalinMins = dr["Norm OT Hrs"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Norm OT Hrs"]);
                        result = TimeSpan.FromMinutes(NormalinMins);
                        row.CreateCell(12).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
                        
                        double WeekOffinmins = dr["WeekOff OT Hrs"] == DBNull.Value ? 0 : Convert.ToDouble(dr["WeekOff OT Hrs"]);
                        result = TimeSpan.FromMinutes(WeekOffinmins);
                        row.CreateCell(13).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));

                        double Holidayinmins = dr["Holiday OT Hrs"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Holiday OT Hrs"]);
                        result = TimeSpan.FromMinutes(Holidayinmins);
                        row.CreateCell(14).SetCellValue(String.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
                        row.CreateCell(15).SetCellValue(Convert.ToDouble(dr["Others"]));
                        // Dynamic values are copied by column name from source index 19 onward.
                        // They are written as numbers, so each must be numeric and non-null.
                        incol3 = 19;
                        while (incol3 <= ds.Tables[0].Columns.Count - 1)
                        {
                            row.CreateCell(istCol2).SetCellValue(Convert.ToDouble(dr[ds.Tables[0].Columns[incol3].ColumnName]));
                            istCol2++;
                            incol3++;
                        }
                        // Each data row gets bordered cells, and every used column is auto-sized
                        // again after each row, so the widths fit the rows written so far.
                        for (iC = 0; iC <= istCol2 - 1; iC++)
                        {
                            row.GetCell(iC).CellStyle = style2;
                            ws.AutoSizeColumn(iC);
                        }
                        iRowSpan1++;
                    }
                }
                else
                {
                    //PRINT COL NAME
                    row.CreateCell(0).SetCellValue("Sl.No");
                    // The old layout starts at row 0 with no caption or title rows, and uses a
                    // fixed set of fifteen columns, 0 to 14.
                    row.CreateCell(1).SetCellValue("Employee Id");
                    row.CreateCell(2).SetCellValue("Employee Name");
                    row.CreateCell(3).SetCellValue("Employee Category");
                    row.CreateCell(4).SetCellValue("Present");
                    row.CreateCell(5).SetCellValue("Absent");
                    row.CreateCell(6).SetCellValue("Weekly Off");
                    row.CreateCell(7).SetCellValue("Saturday Off");
                    row.CreateCell(8).SetCellValue("Holiday");
                    row.CreateCell(9).SetCellValue("CompOff");
                    row.CreateCell(10).SetCellValue("Lop");

                    row.CreateCell(11).SetCellValue("CL");
                    row.CreateCell(12).SetCellValue("SL");
                    row.CreateCell(13).SetCellValue("Total Late Hours");
                    row.CreateCell(14).SetCellValue("Total Late Days");

                    iC = 0;
                    for (iC = 0; iC <= 14; iC++)
                    {
                        row.GetCell(iC).CellStyle = style;
                    }
                    iRowSpan1 = iRowSpan1 + 1;

                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {

                        row = (HSSFRow)ws.CreateRow(iRowSpan1);
                        row.Height = (short)300;

                        // Here the serial number comes from the data's own Sl.No column instead of
                        // a counter.
                        row.CreateCell(0).SetCellValue(Convert.ToInt32(dr["Sl.No"]));
                        row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                        row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                        row.CreateCell(3).SetCellValue(Convert.ToString(dr["Employee Category"]));
                        row.CreateCell(4).SetCellValue(Convert.ToDouble(dr["Present"]));
                        row.CreateCell(5).SetCellValue(Convert.ToDouble(dr["Absent"]));
                        row.CreateCell(6).SetCellValue(Convert.ToDouble(dr["Weekly Off"]));
                        row.CreateCell(7).SetCellValue(Convert.ToDouble(dr["Saturday Off"]));
                        row.CreateCell(8).SetCellValue(Convert.ToDouble(dr["Holiday"]));
                        row.CreateCell(9).SetCellValue(Convert.ToDouble(dr["CompOff"]));
                        row.CreateCell(10).SetCellValue(Convert.ToDouble(dr["Lop"]));
                        row.CreateCell(11).SetCellValue(Convert.ToDouble(dr["CL"]));
                        row.CreateCell(12).SetCellValue(Convert.ToDouble(dr["SL"]));
                        // Column 14 is written before 13, which does not affect the sheet. Total
                        // Late Hours is written as text exactly as returned, unlike the minute
                        // conversion used in the newer layout.
                        row.CreateCell(14).SetCellValue(Convert.ToDouble(dr["Total Late Days"]));
                        
                        row.CreateCell(13).SetCellValue(Convert.ToString(dr["Total Late Hours"]));
                        iRowSpan1++;
                    }
                  }                

                // A second sheet explains what the Present and Others totals are made of. Each
                // text sits in column 1, merged across columns 1 to 10.
                NPOI.SS.UserModel.ISheet wsLegends = wb.CreateSheet("Legends");
                ((HSSFSheet)wsLegends).IsPrintGridlines = true;
                ((HSSFSheet)wsLegends).VerticallyCenter = true;
                int iLegendRow = 0;
                HSSFRow legendRow = (HSSFRow)wsLegends.CreateRow(iLegendRow);
                HSSFCellStyle stylePink;

                // A new font and style object are created here. Cells already styled on the first
                // sheet keep the objects they were given.
                fonts = (HSSFFont)wb.CreateFont();
                fonts.Boldweight = (short)FontBoldWeight.Bold;
                fonts.Color = (short)10;
                fonts.FontHeightInPoints = (short)10;
                style = (HSSFCellStyle)wb.CreateCellStyle();
                style.SetFont(fonts);
                style.FillForegroundColor = IndexedColors.White.Index;
                style.FillPattern = FillPattern.SolidForeground;

                stylePink = (HSSFCellStyle)wb.CreateCellStyle();
                stylePink.SetFont(fonts);
                stylePink.FillForegroundColor = IndexedColors.Pink.Index;
                stylePink.FillPattern = FillPattern.SolidForeground;

                //PRINT CAPTION
                legendRow.CreateCell(0).SetCellValue("");
                legendRow.CreateCell(1).SetCellValue("Present - Present Days + Comp Off + Holiday + OnDuty + WeekOff + BL");
                wsLegends.AddMergedRegion(new CellRangeAddress(iLegendRow, iLegendRow, 1, 10));
                legendRow.GetCell(1).CellStyle = style;

                iLegendRow++;
                legendRow = (HSSFRow)wsLegends.CreateRow(iLegendRow);
                legendRow.CreateCell(0).SetCellValue("");
                legendRow.CreateCell(1).SetCellValue(" Others - Regional Holidays + LOP + ESI");
                wsLegends.AddMergedRegion(new CellRangeAddress(iLegendRow, iLegendRow, 1, 10));
                legendRow.GetCell(1).CellStyle = style;

                iLegendRow++;

                // The whole workbook is written to memory first, then sent as one binary block.
                using (MemoryStream mem_stream = new MemoryStream())
                {
                    wb.Write(mem_stream);
                    String fileName = "";
                    // The {0:d} short date uses the current culture and may contain '/', which is
                    // not allowed in a file name. The slashes become '-', so a d/M/yyyy date ends
                    // up as d-M-yyyy in the name.
                    fileName  = String.Format(@"DetailedAttendanceReport-{0:d}.xls", DateTime.Now).Replace("/", "-"); 

                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("Content-Disposition",
                                       string.Format("attachment;filename={0}", fileName));
                    // Clear discards any page output buffered so far, leaving only the headers set
                    // above, so the download is not mixed with page markup.
                    Response.Clear();
                    Response.BinaryWrite(mem_stream.ToArray());
                    Response.Flush();
                    // SuppressContent and CompleteRequest stop the normal page from rendering
                    // after the file bytes. Without them the page markup would be appended to the
                    // download.
                    Response.SuppressContent = true;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                }

            }
        }
        catch (Exception exp)
        {
            Response.Write(exp);
        }
    }

    /// <summary>
    /// Exports the attendance totals as an XML import envelope (ENVELOPE/IMPORTDATA) with one
    /// attendance voucher per employee row, sent as the download DayBook.xml. Any failure is
    /// swallowed and the page returns unchanged.
    /// </summary>
    protected void btn_XMl_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ResultSet = new DataSet();
            int idu = 0;
            string strUserId = "0";
            if (Page.IsValid)
            {

                // Same user-based rule as the spreadsheet export. strUserId is computed here but
                // the query below uses Session["EmpAutoID"] directly.
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == Convert.ToString("False"))
                    {
                        strUserId = "0";
                    }
                    else
                    {
                        strUserId = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                string strFromDate = "";
                string strToDate = "";
                if (txtFromDate.Text != "")
                    strFromDate = strFromdate;
                if (txtToDate.Text != "")
                    strToDate = strTodate;
                string strEmployeeName = "";
                string strEmployeeId = "";
                string strFilterEmployee = string.Empty;
                string strFilterNode = string.Empty;

                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strFilterNode = string.Empty;
                    strEmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmployeeName = Convert.ToString(txtEmployeeName.Text);
                    strEmployeeId = Convert.ToString(txtEmpId.Text).Trim();
                    strFilterEmployee = txtEmployeeName.Text.Replace("'", "''");
                    strFilterNode = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                if (rbtNormalReport.Checked)
                {
                    blnNormal = true;
                }
                else
                {
                    blnNormal = false;
                }


                // Unlike the spreadsheet export, there is no license check: this single query is
                // always used. Its rows must provide the columns Employee Name, Absent, WeeklyOff,
                // Holiday, Leave, LOP, Total OT Hours and Present.
                ResultSet = rptEmp.Select_DetailAttendanceforExportTally(strFromDate, strToDate, strEmployeeId, strFilterEmployee, strFilterNode, Convert.ToString(Session["UserGroupName"])
                                                                        , Convert.ToString(Session["GradeLevel"]), txtSwipeCard.Text, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue,
                                                                        Convert.ToInt16(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                DataTable dt = new DataTable();
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    dt = rptEmp.getHeader((int)Convert.ToInt16(Session["parentLevelId"]));
                }
                // An empty result shows the localized "no record" alert and closes the window, and
                // no file is written.
                if (ResultSet.Tables["Table"] == null || ResultSet.Tables["Table"].Rows.Count == 0)
                {
                    string strMessages = "<script language='javascript'>";
                    strMessages = strMessages + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    strMessages += "</script>";
                    Page.RegisterStartupScript("Display Message", strMessages);
                    return;
                }

                string TallyXml1 = string.Empty;

                // Opening part of the import envelope. Each row's voucher is appended inside
                // REQUESTDATA, and the closing tags are added after the loop.
                TallyXml1 = "<ENVELOPE><HEADER><TALLYREQUEST>Import Data</TALLYREQUEST></HEADER><BODY><IMPORTDATA><REQUESTDATA>";
                intXML = 1;
                foreach (System.Data.DataRow dr in ResultSet.Tables[0].Rows)
                {
                    // Every voucher uses the From date as DATE and the To date as EFFECTIVEDATE,
                    // in yyyyMMdd form. Convert.ToDateTime needs both converted dates to be
                    // non-empty, or it throws into the silent catch.
                    TallyXml1 = TallyXml1 + "<TALLYMESSAGE xmlns:UDF=\"TallyUDF\"><VOUCHER><DATE>" + Convert.ToDateTime(strFromDate).ToString("yyyyMMdd") + "</DATE>" +
                                "<EFFECTIVEDATE>" + Convert.ToDateTime(strToDate).ToString("yyyyMMdd") + "</EFFECTIVEDATE><VOUCHERTYPENAME>Attendance</VOUCHERTYPENAME><VOUCHERNUMBER>" + Convert.ToString(intXML) + "</VOUCHERNUMBER>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>Absent</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["Absent"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>WeeklyOff</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["WeeklyOff"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>Holiday</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["Holiday"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>Leave</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["Leave"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>LOP</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["LOP"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>OverTime</ATTENDANCETYPE><ATTDTYPEVALUE>" + Convert.ToString(dr["Total OT Hours"]) + "</ATTDTYPEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "<ATTENDANCEENTRIES.LIST><NAME>" + Convert.ToString(dr["Employee Name"]) + "</NAME><ATTENDANCETYPE>Present</ATTENDANCETYPE><ATTDTYPETIMEVALUE>" + Convert.ToString(dr["Present"]) + "</ATTDTYPETIMEVALUE></ATTENDANCEENTRIES.LIST>" +
                                "</VOUCHER></TALLYMESSAGE>";
                    // Overtime is written in an ATTDTYPEVALUE element while the day counts use
                    // ATTDTYPETIMEVALUE. Values are inserted as their plain string form.
                    intXML = intXML + 1;

                }
                TallyXml1 = TallyXml1 + "</REQUESTDATA></IMPORTDATA></BODY></ENVELOPE>";

                // The file goes under the Uploads folder relative to this page, always with the
                // same name DayBook.xml.
                string B_PATH1 = Server.MapPath("Uploads").ToString();

                // The XML is written to disk and then read back in full. The text that is sent is
                // exactly what was stored in the file.
                System.IO.File.WriteAllText(B_PATH1 + "/DayBook.xml", TallyXml1);

                string sFILE_RENAME_PATH = B_PATH1 + "/DayBook.xml";
                string CONTENT1 = null;
                StreamReader sr1 = null;
                sr1 = new StreamReader(sFILE_RENAME_PATH);
                CONTENT1 = sr1.ReadToEnd();
                sr1.Close();


                string TheFile = "attachment; filename=DayBook.xml";

                // ClearContent drops the buffered page output. SuppressContent and CompleteRequest
                // below keep the page markup from following the XML in the download.
                Response.ClearContent();
                Response.ContentType = "application/xml";
                Response.AddHeader("content-disposition", TheFile);
                Response.Write(CONTENT1);
                Response.Flush();
                Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();

            }
        }
        catch (Exception)
        {
        }
    }

    #region Variables

    /// <summary>
    /// Culture resources created in Page_Load on every request and used by LoadStrings and every
    /// localized message.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Converted From/To dates and the session date format. Page_Load fills them and the validators
    /// overwrite them. The click handlers read strFromdate and strTodate only when the matching
    /// text box is non-empty.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    /// <summary>
    /// Reused to convert each minute total into hours and minutes for one cell at a time in the
    /// spreadsheet export.
    /// </summary>
    private TimeSpan result;
    /// <summary>
    /// True when the normal report radio button is checked. Each handler sets it before use, and
    /// btn_View_Click passes it to the viewer.
    /// </summary>
    private bool blnNormal;
    #endregion
  
}
