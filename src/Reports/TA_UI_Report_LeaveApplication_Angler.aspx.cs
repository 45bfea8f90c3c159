/*
 * Code-behind for a leave-application report filter page that gathers criteria and opens the
 * report viewer in a popup window. Page_Load runs on every request: it builds the ResourceManager
 * and culture, relabels the controls, checks view rights, fills the dropdowns on first load only,
 * and recomputes the converted From and To dates into fields. The three server validators and
 * btn_View_Click read those fields and the session. When the page is valid, the button turns the
 * selections into a query string for TA_UI_Report_ReportViewer.aspx and writes a script that opens
 * it in a new window.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web;
using System.Web.UI.WebControls;
using Base;

public partial class Reports_TA_UI_Report_LeaveApplication_Angler : BasePage
{
    #region "Variable Declaration"
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Set on every load from CheckIndividualUser. A value of 1 or more hides the employee filters,
    /// and the report is then run for the logged-in employee's own id from the session.
    /// </summary>
    private int intIndividualUser = 0;
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    LeaveEventData objLeaveEventData = new LeaveEventData();
    private cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    DataSet ds_LeaveType = new DataSet();
    /// <summary>
    /// Becomes "Summary" or "Details" in btn_View_Click and is sent as LeaveReportType.
    /// </summary>
    string strReportType = string.Empty;
    /// <summary>
    /// dtFrom and dtTo hold the date range sent to the viewer: the year-setting range for Summary,
    /// or the converted textbox dates for Details.
    /// </summary>
    string dtFrom = "";
    string dtTo = "";
    /// <summary>
    /// Created in Page_Load before anything that localizes text, so LoadStrings, LoadLeaveType, the
    /// validators and Message all depend on Page_Load having run first.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// strFromdate and strTodate hold the textbox dates after DateConvertion with the session's
    /// MDateFormat. Page_Load fills them on every request and the validators overwrite them.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    CultureInfo ci;
    /// <summary>
    /// True when the normal-report radio button is checked, and sent as the Normal parameter.
    /// </summary>
    bool blnNormal = false;

    #endregion

    #region "Page Events"
    /// <summary>
    /// This event is fired when page loads
    /// </summary>
    /// <param name="sender">Reference to the event raiser</param>
    /// <param name="e">Event data</param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base class load runs before any session value is read here.
        base.Page_Load(sender, e);

        if (!this.Page.IsPostBack)
        {
            // Menu and page checks run only on the first request for page id 242, the same id
            // UserRights checks.
            CheckPages(0);
            objCommon.menu("LeaveReports", "242");
        }

        //Calling sitemappath settings and localization methods
        string strDefaultCulture = this.Session["Session_ActiveLanguage"].ToString();
        // The resource base name is the session's active-language string, so a missing
        // Session_ActiveLanguage throws here before any control is set up.
        rm = new ResourceManager(strDefaultCulture, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);

        // Runs on every request, including postbacks, so control captions always follow the
        // current language even when view state holds older text.
        LoadStrings(ci);
        string script1 = "";
        script1 += "<script language='javascript'>";
        // Localized alert texts are passed to the client-side validation functions. Each one is
        // placed inside single quotes in the script as it is.
        script1 += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        script1 += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        script1 += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        script1 += "</script>";
        this.Page.RegisterStartupScript("SetAlertMessages", script1);

        // Runs before the first-load setup, so a user with no rights row is redirected before any
        // dropdown is filled.
        UserRights();

        #region Fixed_Shifts
        if (!IsPostBack)
        {
            // The hidden field gives client script the session's input date format.
            Hidden1.Value = Session["IDateFormat"].ToString();
            BindingEmployeeCategoryandType();
            FillDesignation();
            // The handler is attached only on the first request, so tooltips are added again at
            // render time on that request.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // The initial From date comes from the session's SearchFromDate and is reformatted
            // into the MDateFormat display pattern.
            txtFromDate.Text = Convert.ToDateTime(Session["SearchFromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            // Turning the current time into a short date string and parsing it again drops the
            // time of day, so the To date shows today only.
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(DateTime.Now).ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            // Must run after rm and ci are set, because the extra leave-type captions come from
            // resources.
            LoadLeaveType();
        }

        if (IsPostBack)
        {
            // The time row is shown or hidden again on each postback depending on the report-type
            // radio button, because this style is applied in code and not kept in view state.
            if (rbtnSummary.Checked)
            {
                trTime.Style.Add("display", "none");
            }
            else
            {
                // For Details, the display style is overwritten with this value instead of "none".
                trTime.Style.Add("display", "''");
            }

        }
        #endregion

        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());

        // Only the SuperAdmin group sees the report-type choice. Other users keep whichever radio
        // button the markup selects by default.
        if (System.Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            divReportType.Visible = true;
        }
        else
        {
            divReportType.Visible = false;
        }
        if (intIndividualUser >= 1)
        {
            // An individual user sees no employee search fields; btn_View_Click then takes empid
            // from Session["EmployeeCodeId"] instead.
            PlaceHolderLeaveApplication.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }
        gstrDateFormat = Session["MDateFormat"].ToString();


        strFromdate = txtFromDate.Text;



        // Converting on every request means btn_View_Click, which runs after Page_Load, gets the
        // dates the user submitted in converted form.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        strTodate = txtToDate.Text;


        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        int intLicensePageNo = 0;
        // Page 248 must be in the license for the status filter to show. A result of 0 hides its
        // label and checkbox, but the other status controls are still read when the report is
        // built.
        intLicensePageNo = objCommon.CheckPageExistsInLicense(248);

        if (intLicensePageNo == 0)
        {
            lblStatus.Style.Add("display", "none");
            ckStatus.Style.Add("display", "none");
        }
    }
    #endregion

    #region General Functions
    /// <summary>
    /// Binds designations only when the first table has rows. A null DataSet leaves the markup's
    /// items as they are, and a DataSet with no tables throws.
    /// </summary>
    private void FillDesignation()
    {
        System.Data.DataSet ds = new System.Data.DataSet();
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
                // The title attribute gives each option a hover tooltip for long text. Attributes
                // on ListItems are not kept in view state, which is why LB_PreRender adds them
                // again.
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Binds the category and type dropdowns in the same way as FillDesignation. An empty-string
    /// filter is passed to both queries, and each dropdown keeps its markup items when the query
    /// returns null.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dscat = new DataSet();
        DataSet dsType = new DataSet();

        dscat = objEmployee.SelectCategoryDetailsEmployee("");

        if (dscat != null)
        {
            if (dscat.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dscat;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dscat.Dispose();
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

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
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Builds the leave-type list with "All" first, then the database leave types, then four fixed
    /// entries: Restricted Holiday, Comp Off, ESI and LOP. The code reads Tables[0] without
    /// checking it, so a null DataSet throws here.
    /// </summary>
    public void LoadLeaveType()
    {
        string strCondition = string.Empty;
        ds_LeaveType = objLeaveEventData.SelectLeaveTypeDetails(strCondition);
        if (ds_LeaveType.Tables[0].Rows.Count > 0)
        {
            ddlLeaveType.DataSource = ds_LeaveType;
            ddlLeaveType.DataTextField = "LeaveType";
            ddlLeaveType.DataValueField = "LeaveType_Id";
            ddlLeaveType.DataBind();
            ListItem li;
            li = new ListItem();
            li.Value = "All";
            li.Text = rm.GetString("ExportData_All", ci);
            // After this insert the list holds cnt + 1 items, so the positions cnt + 1 to cnt + 4
            // below always add to the end.
            ddlLeaveType.Items.Insert(0, li);

            // Example: with 3 leave types, All is at 0, the types are at 1 to 3, Restricted
            // Holiday at 4, Comp Off at 5, ESI at 6 and LOP at 7.
            int cnt = ds_LeaveType.Tables[0].Rows.Count;

            ListItem li1 = new ListItem();
            li1.Value = "Restricted Holiday";
            li1.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
            ddlLeaveType.Items.Insert(cnt + 1, li1);

            ListItem li2 = new ListItem();
            li2.Value = "Comp Off";
            li2.Text = rm.GetString("Caption_CompOff", ci);
            ddlLeaveType.Items.Insert((cnt + 2), li2);

            ListItem li3 = new ListItem();
            li3.Value = "ESI";
            li3.Text = rm.GetString("Caption_ESI", ci);
            ddlLeaveType.Items.Insert((cnt + 3), li3);

            ListItem li4 = new ListItem();
            li4.Value = "LOP";
            li4.Text = rm.GetString("lbl_LOP", ci);
            ddlLeaveType.Items.Insert((cnt + 4), li4);

            foreach (ListItem li5 in ddlLeaveType.Items)
            {
                li5.Attributes.Add("title", li5.Text);
            }

        }
        else
        {
            // With no leave-type rows, the fixed entries take positions 0 to 4, so the list has
            // the same shape as when there are rows, just without database types.
            ddlLeaveType.DataSource = ds_LeaveType;
            ddlLeaveType.DataBind();
            ListItem li;
            li = new ListItem();
            li.Value = "All";
            li.Text = rm.GetString("ExportData_All", ci);
            ddlLeaveType.Items.Insert(0, li);

            ListItem li1 = new ListItem();
            li1.Value = "Restricted Holiday";
            li1.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
            ddlLeaveType.Items.Insert(1, li1);

            ListItem li2 = new ListItem();
            li2.Value = "Comp Off";
            li2.Text = rm.GetString("Caption_CompOff", ci);
            ddlLeaveType.Items.Insert(2, li2);

            ListItem li3 = new ListItem();
            li3.Value = "ESI";
            li3.Text = rm.GetString("Caption_ESI", ci);
            ddlLeaveType.Items.Insert(3, li3);

            ListItem li4 = new ListItem();
            li4.Value = "LOP";
            li4.Text = rm.GetString("lbl_LOP", ci);
            ddlLeaveType.Items.Insert(4, li4);
        }
    }
    /// <summary>
    /// Server validator that rejects a From date later than today. Example: today is the 10th and
    /// From is the 12th, so Days is 2 and the date is invalid; From equal to today gives 0 and
    /// passes.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;

            gstrDateFormat = Session["MDateFormat"].ToString();

            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime systemToday = Convert.ToDateTime(System.DateTime.Today.Date);

            // DateTime.Parse reads the converted string with the thread's current culture.
            DateTime dtSelectedFromDate = DateTime.Parse(strFromdate);

            TimeSpan diffdate = dtSelectedFromDate.Subtract(systemToday);
            int Days = diffdate.Days;

            if (Days > 0)
            {
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                e.IsValid = false;
            }
            else
                e.IsValid = true;

        }
        catch
        { }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the To date: any date after today is invalid and
    /// shows the Alert_EnterValidToDate message.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;


            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime systemToday = Convert.ToDateTime(System.DateTime.Today.Date);

            DateTime dtSelectedFromDate = DateTime.Parse(strTodate);

            TimeSpan diffdate = dtSelectedFromDate.Subtract(systemToday);
            int Days = diffdate.Days;

            if (Days > 0)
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
    /// Rejects a range where To comes before From. Equal dates give Days = 0 and pass, so a one-day
    /// range is allowed.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;

            gstrDateFormat = Session["MDateFormat"].ToString();


            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime dtSelectedToDate = DateTime.Parse(strTodate);

            DateTime dtSelectedFromDate = DateTime.Parse(strFromdate);

            // Subtracting From from To makes a negative Days mean a reversed range. Example: From
            // the 15th and To the 12th gives -3.
            TimeSpan diffdate = dtSelectedToDate.Subtract(dtSelectedFromDate);

            int Days = diffdate.Days;

            if (Days < 0)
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
    /// Function to load phrases
    /// </summary>
    /// <param name="ci">CultureInfo</param>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);

        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        lblLeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);
        lblLeaveReport.Text = rm.GetString("Reports_Leave_LeaveReport", ci);

        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);


        // Status options are relabelled by index 0 to 4 (All, Approved, Forwarded, Pending,
        // Reject), so the order of the markup items must match.
        ddlLeaveStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlLeaveStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlLeaveStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlLeaveStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlLeaveStatus.Items[4].Text = rm.GetString("btn_Reject", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);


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

        cbAll.Text = rm.GetString("ExportData_All", ci);
        CbApproved.Text = rm.GetString("btn_Approved", ci);
        CBForwarded.Text = rm.GetString("btn_Forwarded", ci);
        CBPending.Text = rm.GetString("btn_Pending", ci);
        CBRejected.Text = rm.GetString("btn_Reject", ci);
        CBResend.Text = rm.GetString("Sanction_Resend", ci);
        CBReply.Text = rm.GetString("Sanction_Reply", ci);
        CBCanceled.Text = rm.GetString("Sanction_Canceled", ci);

        // These three assignments run after the Sanction_ ones above, so the lbl_ resource texts
        // are the captions that end up shown.
        CBResend.Text = rm.GetString("lbl_Resend", ci);
        CBReply.Text = rm.GetString("lbl_Reply", ci);
        CBCanceled.Text = rm.GetString("lbl_Canceled", ci);
    }
    /// <summary>
    /// Function to show an alert message
    /// </summary>
    /// <param name="messageContent">Message text</param>
    private void Message(string messageContent)
    {
        string script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + messageContent + "');";
        script += " </script>";
        this.RegisterStartupScript("setScript", script);
    }
    #endregion

    #region User Functions
    /// <summary>
    /// Function to find user rights
    /// </summary>
    private void UserRights()
    {

        ds_Checkuser = objCheckUser.checkRights(242, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                btn_View.Visible = false;
            }
            else
            {
                btn_View.Visible = true;
            }
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    #endregion

    #region LBPreRender
    /// <summary>
    /// Runs at render time to add the title tooltips to designation items again, because those
    /// attributes are lost between requests.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {

        foreach (System.Web.UI.WebControls.ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    #endregion

    #region Buttons
    protected void btn_View_Click(object sender, EventArgs e)
    {
        string SwipeCardNo = "";
        try
        {
            // Page.IsValid includes the outcome of the three server validators, which run before
            // this click handler.
            if (Page.IsValid)
            {
                if (rbtnSummary.Checked == true)
                {
                    cls_Common objCommon = new cls_Common();
                    DataSet ds = new DataSet();
                    strReportType = "Summary";
                    // Summary ignores the typed dates and uses the first year-setting row; this
                    // throws if no row exists, and the exception is written out by the catch
                    // below.
                    ds = objCommon.GetYearsetting();
                    dtFrom = ds.Tables[0].Rows[0]["YearSettingFromDate"].ToString();
                    dtTo = ds.Tables[0].Rows[0]["YearSettingToDate"].ToString();

                }
                else
                {
                    // For Details, an empty textbox leaves the matching dtFrom or dtTo field at
                    // its empty default.
                    if (txtFromDate.Text != "")
                        dtFrom = strFromdate;
                    if (txtToDate.Text != "")
                        dtTo = strTodate;
                    strReportType = "Details";
                }
                int Shift = 0;
                string Level = string.Empty;
                string EnglishName = string.Empty;
                string empid = string.Empty;
                string empname = string.Empty;
                //Assign Category and Type

                int empCatagory = 0;
                // SelectedValue must be numeric. Value 0 means no category and is sent as 0, and
                // both branches end with the selected value.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    empCatagory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);

                }
                else
                {
                    empCatagory = 0;
                }
                int empType = 0;
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    empType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    empType = 0;
                }


                if (intIndividualUser >= 1)
                {
                    empname = string.Empty;
                    Shift = 0;
                    Level = string.Empty;
                    // Individual users always get their own employee code, whatever is typed in
                    // the employee fields.
                    empid = Session["EmployeeCodeId"].ToString();
                }
                else
                {

                    empid = txtEmployeeId.Text.Trim().ToString();
                    empname = txtEmployeeName.Text.ToString();
                    // Single quotes in the name are doubled before the value is URL-encoded and
                    // sent as EmpName.
                    EnglishName = txtEmployeeName.Text.Replace("'", "''");
                    // Level is built by getNodes from the session's parent level and level rights,
                    // and is sent to the viewer without encoding.
                    Level = rptcommon.getNodes((short)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                if (rbtNormalReport.Checked == true)
                {
                    blnNormal = true;
                }
                else
                {
                    blnNormal = false;
                }
                //Assign LeaveType
                string strLeaveType = "0";
                strLeaveType = ddlLeaveType.SelectedValue;

                SwipeCardNo = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");

                string strEmpAutoId = string.Empty;
                if (this.Session["ReportsBasedOn"] != null)
                {
                    if (this.Session["ReportsBasedOn"].ToString() == "False")
                    {
                        strEmpAutoId = "0";
                    }
                    else
                    {

                        strEmpAutoId = this.Session["EmpAutoID"].ToString();
                    }
                }


                //Assign Planned Option

                int intPlanned = 0;
                if (rdoall.Checked == true)
                    intPlanned = 0;
                else intPlanned = 1;

                //Assign Status
                String s = "";
                // Each checked status box adds "Name," to the list. Example: Approved and Rejected
                // checked gives "Approved,Rejected," and then "Approved,Rejected" once the
                // trailing comma is removed.
                s = CbApproved.Checked ? "Approved," : s;
                s = CBPending.Checked ? s + "Pending," : s;
                s = CBResend.Checked ? s + "Resend," : s;
                s = CBForwarded.Checked ? s + "Forwarded," : s;
                s = CBRejected.Checked ? s + "Rejected," : s;
                s = CBReply.Checked ? s + "Reply," : s;
                s = CBCanceled.Checked ? s + "Canceled," : s;

                s = s.Length > 0 ? s.Substring(0, s.Length - 1) : s;
                // With no status box checked, all seven statuses are sent.
                s = s == "" ? "Approved,Pending,Resend,Forwarded,Rejected,Reply,Canceled" : s;
                // Any status dropdown choice other than the first item replaces the checkbox list
                // completely with that item's value.
                if (ddlLeaveStatus.SelectedIndex != 0)
                {
                    s = ddlLeaveStatus.SelectedItem.Value;
                }
                string script1 = "";
                script1 += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                script1 += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                script1 += "<script language='javascript'>";
                // Only empid, EmpName and SwipeCard are URL-encoded; the dates, Level, status list
                // and session values go into the query string as they are.
                string strReportUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=Leave_Angler&dtFrom=" + dtFrom + "&dtTo=" + dtTo + "&empid=" + HttpUtility.UrlEncode(empid) + "&shft=" + System.Convert.ToString(Shift) + "&EmpName=" + HttpUtility.UrlEncode(EnglishName) + "&Level=" + Level + "&EmpCategory=" + System.Convert.ToString(empCatagory) + "&EmpType=" + System.Convert.ToString(empType) + "&ParentLevelId=" + System.Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + Session["UserGroupName"].ToString() + "&GradeLevel=" + Session["GradeLevel"].ToString() + "&Normal=" + System.Convert.ToString(blnNormal) + "&LeaveType=" + System.Convert.ToString(strLeaveType) + "&Status=" + s + "&SwipeCard=" + HttpUtility.UrlEncode(SwipeCardNo) + "&Designation=" + System.Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&LeaveReportType=" + strReportType + "&Planned=" + intPlanned;
                // JavaScriptStringEncode escapes the URL so it can sit inside the single-quoted
                // window.open argument.
                script1 += "window.open('" + HttpUtility.JavaScriptStringEncode(strReportUrl) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";

                script1 += "</script>";
                // The script is written straight to the response, so the popup opens when the
                // browser reaches it in the returned output.
                Response.Write(script1);
            }
        }
        catch (Exception ex)
        {
            // Any exception text is written to the response in place of the popup script.
            Response.Write(ex);
        }
    }
    #endregion
}
