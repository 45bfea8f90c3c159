/*
 * Builds a filter page for a system log detail report, then runs the query and opens the result in
 * a popup viewer. On every request Page_Load loads localized text, registers client alert messages
 * and checks view rights. On first load it also fills the dropdowns and sets the default dates,
 * and it then converts the date text boxes into fields shared with the validators and the click
 * handler. Three server validators check the dates. The View button then queries the logs, stores
 * the DataSet in session and writes a script that opens the viewer with the filters in its query
 * string.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using AjaxControlToolkit;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Threading;

#endregion


public partial class Reports_TA_UI_Report_SystemLogDetails : Base.BasePage
{

    #region Declarations
    /// <summary>
    /// Supplies both the rights lookup in UserRights and the individual-user check in Page_Load.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    DataSet ds_LeaveType = new DataSet();
    string strReportType = string.Empty;
    string dtFrom = "";
    string dtTo = "";
    /// <summary>
    /// Built on each request in Page_Load from the session language; LoadStrings, the alert script,
    /// the validators and the click handler all read text through it, so it must be set before any
    /// of them run.
    /// </summary>
    ResourceManager rm;

    /// <summary>
    /// Converted from-date; Page_Load sets it on every request, the from-date and compare
    /// validators overwrite it, and btn_View_Click passes it to the query and the viewer URL.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    string strInTime;
    string strOutTime;
    CultureInfo ci;


    /// <summary>
    /// Fields are not kept across postbacks, so this is recomputed in every Page_Load; a value of 1
    /// or more means the user reports only on their own employee code.
    /// </summary>
    int intIndividualUser;
    Boolean intdata = true;
    bool blnNormal = false;

  #endregion

    #region Events

    /// <summary>
    /// The master page can only be switched this early; any value of the Source query key selects
    /// the popup master, which Page_Load later detects to hide the header.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
        {
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }
    }

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Attendance Reports", "41");
        }

        String strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set's base name is the language string held in session, loaded from the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strCultureName, System.Reflection.Assembly.Load("App_GlobalResources"));
        // The culture passed to every GetString call is the thread culture, not the session
        // language.
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);


        LoadStrings(ci);

        // The script is rebuilt and registered on postbacks too, so the client functions receive
        // their messages on every page render.
        string strAlertMsg = "";
        strAlertMsg = strAlertMsg + "<script language='javascript'>";
        strAlertMsg = strAlertMsg + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

        // Arguments are positional, so the order of these four strings is the order in which the
        // client function receives them.
        strAlertMsg = strAlertMsg + "SetAlertMessages('" +
                                       rm.GetString("Alert_EnterDate", ci) + "','" +
                                       rm.GetString("Alert_EnterToDate", ci) + "','" +
                                       rm.GetString("Alert_EnterFromTime", ci) + "','" +
                                       rm.GetString("Alert_EnterToTime", ci) + "');";

        // Sixteen strings are passed here, and three keys appear twice, so removing a repeat would
        // shift every later argument.
        strAlertMsg = strAlertMsg + "SetAlertCheckDate('" +
                                       rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" +
                                       rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" +

                                       rm.GetString("Alert_Invalidyearentry", ci) + "','" +
                                       rm.GetString("Alert_Invalidmonthentry", ci) + "','" +
                                       rm.GetString("Alert_Invaliddateentry", ci) + "','" +
                                       rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" +


                                       rm.GetString("Alert_Entertime", ci) + "','" +
                                       rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
                                       rm.GetString("Alert_Invalidvalueforminites", ci) + "','" +
                                       rm.GetString("Alert_Invalidtimeformat1", ci) + "','" +

                                       rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                                       rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" +
                                       rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" +
                                       rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                                       rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
                                       rm.GetString("Alert_Invalidvalueforminites", ci) + "');";


        strAlertMsg = strAlertMsg + "</script>";
        // Registration is keyed, so a second registration under the same key in one request is
        // ignored.
        Page.RegisterStartupScript("SetAlertMessages", strAlertMsg);

        // Runs before the first-load binding, so a user whose group has no rights row is
        // redirected before any dropdown data is loaded.
        UserRights();

        if (!IsPostBack)
        {
            // Convert.ToInt16 of a missing value gives 0, so this clears the stored parent level
            // whenever the session holds one.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
            // Hidden fields hand the session date and time formats to client script.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
            BindingEmployeeCategoryandType();
            FillDesignation();
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // The from date defaults to the start of the current month and the to date to today,
            // both written in the session's MDateFormat so that DateConvertion can read them back.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
        }
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            divEmployeeDetails.Visible = false;
        }
        // Conversion runs on every request after the defaults and before any click handler, so
        // btn_View_Click sees the dates the user posted.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        if (Convert.ToString(Page.MasterPageFile) == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }

    }
    #endregion

    #region FormEvents

    /// <summary>
    /// Attached to the designation list on first load but does nothing.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
    }

    #endregion

    #region UserDefindFunctions
    /// <summary>
    /// Indexes fixed items: each of the category, type and designation lists needs an item 0, and
    /// the gender list needs items 0 to 2, or an index exception is thrown.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        // This title is a fixed English string, not read from resources.
        lblLeaveReport.Text = "System Logs Detail Report";
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbtnSummary.Text = rm.GetString("EmployeeInOutSummary", ci);
        rbtnDetails.Text = rm.GetString("EmployeeInOutDetails", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
    }
    /// <summary>
    /// To release user rights
    /// </summary>
    private void UserRights()
    {
        // Asks for the view privilege row for code 265 and the user's group.
        ds_Checkuser = objCheckUser.checkRights(265, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null privilege or a value of 1 shows the View button; any other value hides it.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                btn_View.Visible = true;
            else
                btn_View.Visible = false;

        }
        else
        {
            // With no rights row at all, the user is sent to the landing page.
            Response.Redirect("ReportsLandingPage.aspx");
        }

    }
    /// <summary>
    /// A null DataSet skips binding for that list, and an empty table leaves the items defined in
    /// markup; either way each remaining item gets a title tooltip equal to its text.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {   // To Fill Category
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
        // To Fill Type
        {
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
    }
    /// <summary>
    /// Same pattern as the category and type lists, for designations keyed by TitleId.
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
    /// The from date must be today or earlier: tomorrow gives ts.Days of 1 and fails, today gives 0
    /// and passes.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Both values are midnight dates, so the difference is a whole number of days.
            System.DateTime dt = Convert.ToDateTime(System.DateTime.Today.Date);
            System.DateTime fromDate = System.DateTime.Parse(strFromdate);
            TimeSpan ts = fromDate.Subtract(dt);
            int noofdays = (ts.Days);
            if (noofdays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same check as ValidateFromDate, applied to the to date.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            System.DateTime dt = Convert.ToDateTime(System.DateTime.Today.Date);
            System.DateTime ToDate = System.DateTime.Parse(strTodate);
            TimeSpan ts = ToDate.Subtract(dt);
            int noofdays = (ts.Days);
            if (noofdays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// The to date may equal the from date: a from date of the 10th with a to date of the 9th gives
    /// -1 days and fails, while the same day gives 0 and passes.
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
            System.DateTime ToDate = System.DateTime.Parse(strTodate);
            System.DateTime fromDate = System.DateTime.Parse(strFromdate);
            TimeSpan ts = ToDate.Subtract(fromDate);
            int noofdays = (ts.Days);
            if (noofdays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }

    #endregion
    #region Button_Clicks
    /// <summary>
    /// Page.IsValid reflects the three date validators, so the query runs only when they all pass.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                sb.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                sb.Append("<script language='javascript'>");

                string dtFrom = strFromdate;
                string dtTo = strTodate;
                string sLevelId = string.Empty;
                string sEmployeeName = string.Empty;
                string sEmployeeId = string.Empty;
                // Individual users are limited to their own employee code, and the name and level
                // filters are left empty.
                if (intIndividualUser >= 1)
                {
                    sEmployeeName = string.Empty;
                    sLevelId = string.Empty;
                    sEmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    sEmployeeId = Convert.ToString(txtEmployeeId.Text.Trim());
                    // Apostrophes in the name are doubled before it is passed on.
                    sEmployeeName = txtEmployeeName.Text.Replace("'", "''");
                    // The level list is built from the session's parent level and level rights.
                    sLevelId = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                DataSet data = new DataSet();
                string _empAutoId = "0";
                // A ReportsBasedOn value of "False", or a missing value, keeps 0; any other value
                // passes the session's EmpAutoID instead.
                if (Session["ReportsBasedOn"] != null)
                {
                    string rptBsdOn = Convert.ToString(Session["ReportsBasedOn"]);
                    switch (rptBsdOn)
                    {
                        case "False":
                            _empAutoId = "0";
                            break;
                        default:
                            _empAutoId = Convert.ToString(Session["EmpAutoID"]);
                            break;
                    }
                }

                // Passes 0 for the detail report and 1 for the summary report, so the summary
                // radio button is never read directly. Convert.ToInt32 on the category, type and
                // designation values throws if the selected value is not numeric; the catch below
                // then traces it and shows a message.
                data = rptEmp.SelectSystemLogsDetail(dtFrom, dtTo, sEmployeeId, sEmployeeName, sLevelId, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt64(_empAutoId), rbtnDetails.Checked == true ? 0 : 1);
                // No rows produces the no-record alert and no popup.
                if (data.Tables["Table"].Rows.Count == 0)
                {
                    Message(rm.GetString("Alert_Thereisnorecord", ci));
                    return;
                }


                // The rows travel to the viewer through this session key; the URL carries only the
                // filter values.
                Session["systemLogdetails"] = data;
                // Dates, employee id and name are URL-encoded; level, user group, grade level and
                // gender are appended as they are, and reportType repeats the same 0 for details,
                // 1 for summary rule.
                string strViewerUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=systemlogs&&dtFrom=" + HttpUtility.UrlEncode(dtFrom) + "&dtTo=" + HttpUtility.UrlEncode(dtTo) + "&empid=" + HttpUtility.UrlEncode(sEmployeeId) + "&EmpName=" + HttpUtility.UrlEncode(sEmployeeName) + "&Level=" + sLevelId + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&reportType=" + (rbtnDetails.Checked == true ? 0 : 1) + "";
                // The URL is escaped for use inside a single-quoted JavaScript string.
                sb.Append("window.open('" + HttpUtility.JavaScriptStringEncode(strViewerUrl) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
                sb.Append("</script>");
                // Writing directly puts the doctype, meta tag and script ahead of the page's own
                // markup, and the script opens the viewer once the response loads.
                Response.Write(sb);
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a non-numeric dropdown value or a missing Table, is traced
            // and shown as one generic message.
            System.Diagnostics.Trace.TraceError(ex.ToString());
            Message("Unable to generate the report. Please check the filters and try again.");
        }
    }
    /// <summary>
    /// Wired as a handler but does nothing.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
    }
    #endregion

}
