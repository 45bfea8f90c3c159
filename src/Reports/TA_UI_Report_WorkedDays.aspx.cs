/*
 * Serves a worked-days report filter page. On the first request it fills the category, type and
 * designation lists and sets the period to run from the start of the current month to today. On
 * every request it localizes the captions and converts the entered dates into strFromdate and
 * strTodate. Server validators read those converted strings to require a Monday start, a Saturday
 * end and an end that is not before the start. btn_View_Click turns the filters into a query
 * string and opens the report viewer in a new window. Button1_Click runs the export query itself
 * and streams the rows back as spreadsheet-readable HTML. Both handlers depend on Page_Load having
 * set the converted dates earlier in the same request.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;

using Payroll_SmartX.Base;
using AjaxControlToolkit;

/// <summary>
/// The page implements IRequiresSessionState because nearly every step reads Session values, such
/// as the language, the date formats, the user group and the level rights.
/// </summary>
public class Reports_TA_UI_Report_WorkedDays : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls

    /// <summary>
    /// These controls are tied to markup elements with the same IDs. hdndate carries the session's
    /// IDateFormat to client script.
    /// </summary>
    protected HiddenField hdndate;
    protected Label lblPayrollReport;
    protected SiteMapPath site;
    protected HtmlGenericControl conHeader;
    protected Label lblFilter;
    protected Label lblEmpSwipe;
    protected TextBox txtSwipeCard;
    protected AutoCompleteExtender acSwipeCardNo;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected AutoCompleteExtender acEmployeeName;
    protected Label lblEmployeeId;
    protected TextBox txtEmployeeId;
    protected AutoCompleteExtender acEmployeeId;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblDesignation;
    protected DropDownList ddlDesignation;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected HtmlGenericControl divEmployeeDetails;
    protected Label lblTimePeriod;
    protected Label lblFrom;
    protected TextBox txtFromDate;
    protected CustomValidator cus_FromDate;
    protected RequiredFieldValidator reqFromDate;
    protected Label lblTo;
    protected TextBox txtToDate;
    protected CustomValidator cus_ToDate;
    protected CustomValidator cus_ComToDate;
    protected RequiredFieldValidator reqToDate;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected PlaceHolder PlaceHolderAbsentees;
    protected UpdatePanel upOrgLevel;
    protected LinkButton btn_View;
    protected LinkButton Button1;

    #endregion

    #region Definitions


/// <summary>
/// Holds the rights lookup helper and the DataSet that UserRights fills with this user group's
/// privilege row for page 184.
/// </summary>
Cls_CheckUser objCheckUser = new Cls_CheckUser();
DataSet ds_Checkuser = new DataSet();

HeaderInformation hdrTable = new HeaderInformation();
GetReports rptEmp = new GetReports();
Rpt_Common rptcommon = new Rpt_Common();

EmployeeEventData objEmployee = new EmployeeEventData();
cls_Common objCommon = new cls_Common();
/// <summary>
/// dtFrom and dtTo receive the converted dates only when their text boxes are non-empty. An empty
/// box leaves an empty string in the report query.
/// </summary>
string dtFrom = "";
string dtTo = "";
string EmployeeId = "";
/// <summary>
/// intIndividualUser starts at 0. When it is 1 or more, both click handlers take the employee from
/// Session["EmployeeCodeId"] instead of the filter text boxes.
/// </summary>
int intIndividualUser = 0;
string gStrLevel = string.Empty;
string ParenetLevelid = string.Empty;

/// <summary>
/// rm and ci are rebuilt in Page_Load on every request. LoadStrings and Button1_Click read them, so
/// both must run after Page_Load.
/// </summary>
ResourceManager rm;
CultureInfo ci;
/// <summary>
/// gstrDateFormat is the session's display format. strFromdate and strTodate hold the From and To
/// text converted from that format by objCommon.DateConvertion, and they are what the validators
/// and click handlers parse.
/// </summary>
string gstrDateFormat;
string strFromdate;
string strTodate;
#endregion 


/// <summary>
/// Gives a typed view of the request profile by casting Context.Profile to DefaultProfile. The cast
/// throws InvalidCastException if a different profile class is configured.
/// </summary>
protected System.Web.Profile.DefaultProfile Profile
{
    get
    {
        return (System.Web.Profile.DefaultProfile)Context.Profile;
    }
}

/// <summary>
/// Hides the inherited ApplicationInstance with a version typed as the application's global_asax
/// class, cast from Context.ApplicationInstance.
/// </summary>
protected new ASP.global_asax ApplicationInstance
{
    get
    {
        return (ASP.global_asax)Context.ApplicationInstance;
    }
}

    #region StartUp
    /// <summary>
    /// Runs the base load first, then does the access check and the menu setup on the first request
    /// only. Everything else repeats on every postback, because captions, scripts and the converted
    /// dates are not kept between requests.
    /// </summary>
    protected override void  Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            // The menu id 184 is the same privilege id that UserRights checks.
            objCommon.menu("Attendance Reports", "184");
        }
        
        // Session["Session_ActiveLanguage"] must be set. ToString on a missing entry throws
        // NullReferenceException before anything renders.
        string strCultureName=Session["Session_ActiveLanguage"].ToString();
        // The session language string is used as the base name of a resource set in the
        // App_GlobalResources assembly. The thread's current culture then selects the localized
        // entry.
        rm = new ResourceManager(strCultureName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        string strScript = "";
        strScript += "<script language='javascript'>";
        // Passes two localized alert texts to the client functions MaxLengthh and
        // SetAlertMessages. The key SetAlertMessages lets the block register only once per
        // request.
        strScript += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript += "SetAlertMessages('" + rm.GetString("Alert_SelectDuration", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        if (!Page.IsPostBack)
        {
            hdndate.Value = Convert.ToString(Session["IDateFormat"]);
            // The lists are bound only on the first request. On postbacks their items and
            // selections come back from view state.
            BindingEmployeeCategoryandType();
            FillDesignation();
            // ListItem attributes such as title are not saved in view state, so this handler puts
            // each designation's tooltip back before rendering.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);

            Double lvar = 0;
            DateTime dt = System.DateTime.Now;
            dt = dt.Date;
            string ss = Convert.ToString(dt.DayOfWeek).ToLower();
            lvar = (ss.Contains("monday") ? 0 : (ss.Contains("tuesday") ? -1 : (ss.Contains("wednesday") ? -2 : (ss.Contains("thursday") ? -3 : (ss.Contains("friday") ? -4 : -5)))));
            // The From box starts at the date returned by objCommon.CurrentMonthStartDate and the
            // To box at today. Both are written in the session's MDateFormat so that
            // DateConvertion below can read them back.
            txtFromDate.Text =Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString()); 
 
        }

        // Runs after the defaults are filled in, so strFromdate and strTodate are set on every
        // request, including the first, before any validator or click handler reads them.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        
    }
    /// <summary>
    /// Fills the designation list from select_CommonDesignation, using TitleName as text and
    /// TitleId as value. An empty table leaves the markup items untouched. A null DataSet also
    /// skips the tooltip loop.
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
            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Binds the category list and then the type list the same way. Each is bound only when its
    /// query returns rows, and each item then gets its own text as a title tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        //Category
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
            ds.Dispose();
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        //Type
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
            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Overwrites Items[0] of the category, type and designation lists and Items[0] to Items[2] of
    /// the gender list. Those lists must already hold at least one and three items, or
    /// ArgumentOutOfRangeException stops the load.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblPayrollReport.Text = rm.GetString("Menu_Reports_WorkedDays", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);

        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);

        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
    }
    /// <summary>
    /// Reads this user group's view privilege for page 184. A null or 1 shows btn_View and any
    /// other value hides it. No matching row sends the user to ReportsLandingPage.aspx.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(184, Convert.ToInt32(Session["userGroup_Id"]),"viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value ||
                Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// URL-encodes a value and then escapes it for a JavaScript string literal, so user text stays
    /// inside the quoted window.open URL. For example, "a b&amp;c" becomes "a+b%26c".
    /// </summary>
    private static string QueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// Server validation for the From date. It passes only when strFromdate parses in the current
    /// culture and falls on a Monday. A parse failure leaves IsValid false and shows the
    /// invalid-date message instead.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime today = Convert.ToDateTime(DateTime.Today.Date);
            DateTime calcdate = DateTime.Parse(strFromdate);
            TimeSpan diff1 = calcdate.Subtract(today);
            int days1 = diff1.Days;
            e.IsValid = (calcdate.DayOfWeek.ToString() == "Monday" ? true : false);
            if (e.IsValid == false)
                Message("Select Monday in From Date");
        }
        catch
        {
            Message("Enter Valid From Date");
        }

    }
    /// <summary>
    /// Mirrors ValidateFromDate for the To date but requires a Saturday. Together the two
    /// validators make a valid period run from a Monday to a Saturday.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime today = Convert.ToDateTime(DateTime.Today.Date);
            DateTime calcdate = DateTime.Parse(strTodate);
            TimeSpan diff1 = calcdate.Subtract(today);
            int days1 = diff1.Days;
            e.IsValid = (calcdate.DayOfWeek.ToString() == "Saturday" ? true : false);
            if (e.IsValid == false)
                Message("Select Saturday in To Date");
        }
        catch
        {
            Message("Enter Valid To Date");
        }

    }
    /// <summary>
    /// Passes when the To date is on or after the From date. A difference of 0 days, meaning the
    /// same day, is accepted. Any parse failure leaves IsValid false.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime Todate = DateTime.Parse(strTodate);
            DateTime Fromdate = DateTime.Parse(strFromdate);
            TimeSpan diff = Todate.Subtract(Fromdate);

            int days = diff.Days;

            if (days >= 0)
                e.IsValid = true;

            if (e.IsValid == false)
                Message("To date should be greater than From date");

        }
        catch
        {
            Message("Select saturday in To date");
        }

    }
    /// <summary>
    /// Collects the filters and opens the report viewer in a new browser window by writing a script
    /// directly into the response.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {

        int catID = 0;
        int typID = 0;
        string level = string.Empty;
        string EmployeeName = string.Empty;
        string empid = string.Empty;
        string swipe = string.Empty;

        try
        {
            // Page.IsValid reflects the custom and required validators. A period that breaks the
            // Monday, Saturday or order rules stops here, and this method adds no message of its
            // own.
            if (Page.IsValid)
            {
                // A selected value of 0 means no filter and leaves the id at 0. A non-numeric
                // value throws and is caught below.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                    catID = Convert.ToInt32(ddlEmpCatagory.SelectedValue);

                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                    typID = Convert.ToInt32(ddlEmpType.SelectedValue);

                if (txtFromDate.Text != "") dtFrom = strFromdate;

                if (txtToDate.Text != "") dtTo = strTodate;

                DataSet ds = new DataSet();

                if (intIndividualUser >= 1)
                {
                    empid = this.Session["EmployeeCodeId"].ToString();
                    EmployeeId = this.Session["EmployeeCodeId"].ToString();
                }
                else
                {

                    empid = txtEmployeeId.Text.Trim().ToString();
                    EmployeeId = txtEmployeeId.Text.Trim().ToString();
                    // Single quotes are doubled and every space becomes '%'. For example, "Ann
                    // Lee" is sent as "Ann%Lee".
                    EmployeeName = txtEmployeeName.Text.Replace("'", "''").Replace(' ', '%');
                    swipe = txtSwipeCard.Text.Trim().ToString().Replace("'", "''");
                    // getNodes turns the session's parent level and level rights into the level
                    // string. That string is passed to the viewer and also kept in
                    // Session["LateInsLevel"].
                    level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = level;             
                }

                
                DateTime firstDate = System.DateTime.Parse(strTodate);
                DateTime secondDate = System.DateTime.Parse(strFromdate);

                TimeSpan differDays = firstDate.Subtract(secondDate);

                // Periods longer than 35 days are refused. A To date 40 days after the From date
                // gives diff = 40 and stops here. A Monday to the Saturday four weeks later gives
                // 33 and passes.
                int diff = differDays.Days;
                if (diff > 35)
                {
                    Message("Select Valid From and Todate");
                    return;
                }

                this.Session["LateInsLevel"] = level;


                string strExportType = string.Empty;
                int intExportType = 0;

                string appTyp = "ForPayroll";
                string cat = Convert.ToString(catID);
                string typ = Convert.ToString(typID);



                string strScript = "";

                strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                strScript += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                strScript += "<script language='javascript'>";
                // Every free-text value goes through QueryValue, while category, type and parent
                // level are numbers and go in unchanged. ReportType is always 0 and ReportName is
                // always ForPayroll in this handler.
                strScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + appTyp + "&dtFrom=" + QueryValue(dtFrom) + "&dtTo=" + QueryValue(dtTo) + "&empid=" + QueryValue(empid) + "&EmpName=" + QueryValue(EmployeeName) + "&Level=" + QueryValue(level) + "&EmpCategory=" + cat + "&EmpType=" + typ + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&SwipeCard=" + QueryValue(swipe) + "&ReportType=" + intExportType + "&Gender=" + QueryValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                strScript += "</script>";


                // The script is written straight into the response, so it lands ahead of the
                // rendered page and runs as the page loads.
                Response.Write(strScript);
            }
        }
        catch (Exception)
        {
            Message("Unable to open the report. Please try again.");
        }
    }
    #endregion

    #region Test Code

    /// <summary>
    /// Applies the same filters and the same 35-day limit as btn_View_Click. It then runs
    /// SelectWorkedDaysDetailsWithDeviationsExport_Angler directly and returns the rows as an .xls
    /// download instead of opening the viewer.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int catID = 0;
        int typID = 0;
        string level = string.Empty;
        string EmployeeName = string.Empty;
        string empid = string.Empty;
        string swipe = string.Empty;

        try
        {
            if (Page.IsValid)
            {
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                    catID = Convert.ToInt32(ddlEmpCatagory.SelectedValue);

                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                    typID = Convert.ToInt32(ddlEmpType.SelectedValue);

                if (txtFromDate.Text != "") dtFrom = strFromdate;

                if (txtToDate.Text != "") dtTo = strTodate;

                DataSet ds = new DataSet();

                if (intIndividualUser >= 1)
                {
                    empid = this.Session["EmployeeCodeId"].ToString();
                    EmployeeId = this.Session["EmployeeCodeId"].ToString();
                }
                else
                {

                    empid = txtEmployeeId.Text.Trim().ToString();
                    EmployeeId = txtEmployeeId.Text.Trim().ToString();
                    EmployeeName = txtEmployeeName.Text.Replace("'", "''").Replace(' ', '%');
                    swipe = txtSwipeCard.Text.Trim().ToString().Replace("'", "''");
                    level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = level;
                }


                DateTime firstDate = System.DateTime.Parse(strTodate);
                DateTime secondDate = System.DateTime.Parse(strFromdate);

                TimeSpan differDays = firstDate.Subtract(secondDate);

                int diff = differDays.Days;
                if (diff > 35)
                {
                    Message("Select Valid From and Todate");
                    return;
                }

                this.Session["LateInsLevel"] = level;


                string strExportType = string.Empty;

              
                string cat = Convert.ToString(catID);
                string typ = Convert.ToString(typID);

                DataSet ds1 = new DataSet();

                // Besides the filters, the query receives the session's user group name and grade
                // level, 0, the designation id, the parent level and the gender value. A missing
                // session entry throws on ToString.
                ds1 = rptEmp.SelectWorkedDaysDetailsWithDeviationsExport_Angler(empid, level, dtFrom, dtTo, EmployeeName, catID, typID,
                                            Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString(), swipe,
                                            0,Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToInt16(Session["parentLevelId"]), ddlGender.SelectedValue);

                // An empty first table registers an alert with the localized no-record text
                // followed by window.close. The handler then returns, so the page renders
                // normally.
                if (ds1.Tables[0].Rows.Count <= 0)
                {
                    string strScript1 = "<script language='javascript'>";
                    strScript1 = strScript1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    strScript1 += "</script>";

                    Page.RegisterStartupScript("Display Message", strScript1);

                    return;
                }


                String htmlstr = "";

                
               // This HTML carries the spreadsheet namespace plus print settings for landscape
               // pages, and keeps br line breaks inside a single cell.
               htmlstr = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";

                htmlstr += "<HEAD><STYLE type=\"text/css\">  <!--table";
                htmlstr += "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
                htmlstr += "br{mso-data-placement:same-cell;}";
                htmlstr += ".td{mso-width-source:auto;}";
                htmlstr += "--></style>";
                htmlstr += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
                htmlstr += "<x:Name></x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
                htmlstr += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
                htmlstr += "</xml><![endif]--></HEAD><body><table border=\"1\"><tr>";

                ds1.Tables[0].TableName = "Sheet 1";

                DataTable dt3 = ds1.Tables[0];
                dt3.TableName = "Sheet 1";

                string dtfrom = txtFromDate.Text;
                string dtto = txtToDate.Text;
                // The download name uses the From and To text exactly as typed, in the display
                // format.
                string filename = "attachment; filename=Payroll_" + dtfrom + "_" + dtto + ".xls";

                // Drops any buffered page output and marks the response as a spreadsheet
                // attachment before the table is written.
                Response.ClearContent();
                Response.AddHeader("content-disposition", filename);
                Response.ContentType = "application/vnd.ms-excel";

                string tab = "";
                //=================header layout
                Response.Write(htmlstr);

                foreach (DataColumn dc in dt3.Columns)
                {
                    Response.Write("<td>" + dc.ColumnName + "</td>");
                }
                // Every row is followed by "</tr><tr>", so the table always ends with one empty
                // row, which the final "</tr>" closes.
                Response.Write("</tr><tr>");
                foreach (DataRow dr in dt3.Rows)
                {
                    tab = "";
                    for (int i = 0; i < dt3.Columns.Count; i++)
                    {
                        Response.Write("<td>" + dr[i].ToString() + "</td>");
                    }
                    Response.Write("</tr><tr>");
                }

                Response.Write("</tr></BODY></HTML>");
                // Flush sends the table. SuppressContent drops the page markup that would
                // otherwise follow. CompleteRequest skips the rest of the pipeline without the
                // thread abort that Response.End causes.
                Response.Flush();
                Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
        }
        catch
        {
        }
    }

    #endregion
}
