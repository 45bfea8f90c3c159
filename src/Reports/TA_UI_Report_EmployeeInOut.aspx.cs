/*
 * Serves the employee in/out attendance report page. It fills the filter controls, checks the
 * user's view right, and then does one of three things: opens a report viewer popup, streams an
 * Excel download, or, when opened with a Source query value, stores the chosen filters back into
 * the parent window. Page_PreInit picks the master page. Page_Load localizes text, restores
 * filters from a schedule row or from Session["hdnReportFilters"], and sets the per-request fields
 * that the click handlers read afterwards. The Summary/Details choice (values 0 and 1) and the
 * Report By list (values 0, 1 and 2) steer every branch.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Text;
using BasePage = Base.BasePage;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.Util;
using NPOI.POIFS.FileSystem;
using NPOI.HPSF;
using NPOI.SS.UserModel;

public partial class Reports_TA_UI_Report_EmployeeInOut : BasePage
{
    /// <summary>
    /// Helper objects are created with each page instance, so nothing in these fields carries over
    /// between requests; per-user state is kept in Session instead.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Resource manager and culture for localized text. Page_Load sets both on every request before
    /// LoadStrings, the validators or any message lookup read them, so they are still null if read
    /// earlier, for example from Page_PreInit.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    /// <summary>
    /// Becomes 1 or more when CheckIndividualUser reports the session's user group as an
    /// individual-user group. The click handlers then use the logged-in employee's code from
    /// session instead of the typed filters. On a postback it is set in Page_Load, which runs
    /// before the click handlers.
    /// </summary>
    int intIndividualUser = 0;
    EmployeeEventData objEmployee = new EmployeeEventData();
    string strReportType = string.Empty;
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    HeaderInformation hdrTable = new HeaderInformation();
    /// <summary>
    /// Column cursors for the NPOI detail layout, all reset by GetColumnCount. ColCount is the
    /// running day number, EndCount is the last day column index, and rowCountval is the last
    /// column the title rows are merged across.
    /// </summary>
    int ColCount = 0;
    int EndCount = 0;
    int rowCountval = 0;

    /// <summary>
    /// Base name of the downloaded file; btn_Export_Click sets it for each report type.
    /// </summary>
    string reportName = "";
    /// <summary>
    /// Runs on every request. Language, captions, client alert texts and the rights check are
    /// redone each time. Initial-load work, such as restoring filters, defaults and list binding,
    /// happens only when the request is not a postback. Fields that the click handlers depend on
    /// are filled at the end.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load runs first; the remaining steps only build on it.
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Attendance Reports", "105");
        }

        string lan = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The session language string names the resource set loaded from the App_GlobalResources
        // assembly. It is rebuilt on postbacks too, because LoadStrings and the validator messages
        // read rm.
        rm = new ResourceManager(lan, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The site map provider comes from session on every request so the navigation matches the
        // logged-in user.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Passes localized alert texts to client-side date and time validation functions. The
        // script is registered on every request, so postbacks keep the same messages.
        string Script = "";
        Script += "<script language='javascript'>";
        Script += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        Script += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        Script += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        Script += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", Script);

        // Must run after rm is set. For a user group with no rights row it redirects away, and the
        // rest of this method does not run.
        UserRights();

        if (!IsPostBack)
        {
            // A Source value of Email means the page runs inside the scheduler popup. The date
            // panel and the View row are hidden and the Save row is shown, so filters are stored
            // rather than run.
            if(Request.QueryString["Source"] != null)
            {
                if(Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                }
            }
            else
            {
                // In normal mode the client-side Modifylevel element is hidden. The element is
                // addressed by its generated master-page client id.
                string Script1 = "";
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                Script1 = "";
                Script1 += "<script language='javascript'>";
                Script1 += "document.getElementById('ctl00_BodyContentPH_Modifylevel').style.display = 'none';";
                Script1 += "</script>";
                Page.RegisterStartupScript("Script", Script1);
            }

            // Editing an existing schedule: filters come from the scheduler tables and override
            // anything saved in session. Table 0 row 0 holds the filter fields, and table 1 row 0
            // column 0 holds the report type. Table 1 must have a row whenever table 0 does, or
            // the lookup throws.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string HdnFltrs = hdnReportFilters.Value;
                Script = "<script language='javascript' type='text/javascript'>";
                // Registers the client function call GethiddenValue so the page's hidden filter
                // field is filled on the browser side.
                Script += "GethiddenValue();";
                Script += " </script>";
                this.RegisterStartupScript("setScript", Script);
                DataSet ds = new DataSet();
                // A ScheduleId that is not numeric throws in Convert.ToInt32 before any data is
                // read.
                ds = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                if (ds.Tables.Count > 0)
                {
                    if(ds.Tables[0].Rows.Count > 0)
                    {
                        txtEmployeeId.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeId"]);
                        txtEmployeeName.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeName"]);
                        ddlEmpCatagory.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeCategory"]);
                        ddlEmpType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeType"]);
                        txtSwipeCard.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpSwipeCard"]);
                        ddlDesignation.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DesignationID"]);
                        ddlGender.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Gender"]);
                        Session["EMailParentId"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentID"]);
                        rbReportType.SelectedValue = Convert.ToString(ds.Tables[1].Rows[0][0]);
                        // Called directly so the Report By controls show or hide for the restored
                        // type, since no client event fired.
                        rbReportType_SelectedIndexChanged(sender, e);
                    }            
                }
               
            }
            else
            {
                // Otherwise, filters saved by btnSave_Click in this session are restored. The text
                // is split on commas into "@Name=value" pairs, and each value is kept by its
                // position. A pair without '=' throws, and so does a list of more than 50 pairs,
                // because arr1 has 50 slots.
                if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                {
                    string HdnReports = Convert.ToString(Session["hdnReportFilters"]);
                    string[] arr = new string[50];
                    string[] arr1 = new string[50];
                    arr = HdnReports.Split(new char[] { ',' });
                    for (int j = 0; j < arr.Length; j++)
                    {
                        string[] str5 = new string[5];
                        str5 = arr[j].Split(new char[] { '=' });
                        arr1[j] = str5[1];
                    }
                    // Positions follow the order written by btnSave_Click: 2 EmployeeId, 3
                    // EmployeeName, 5 category, 6 type, 10 ParentId and 11 DesignationID. Name and
                    // id had commas turned into '~' when saved; this turns them back.
                    txtEmployeeName.Text = Convert.ToString(arr1[3]).Replace("~", ",");
                    txtEmployeeId.Text = Convert.ToString(arr1[2]).Replace("~", ",");
                    ddlEmpCatagory.SelectedValue = Convert.ToString(arr1[5]);
                    ddlEmpType.SelectedValue = Convert.ToString(arr1[6]);
                    ddlDesignation.SelectedValue = Convert.ToString(arr1[11]);
                    // Gender is at position 13 in the Summary layout, where EmpAutoId comes before
                    // Gender. In the Details layout Gender comes first and sits at 12.
                    // ReportTypeID therefore picks the index.
                    ddlGender.SelectedValue = Convert.ToString(Session["ReportTypeID"]) == "0" ? Convert.ToString(arr1[13]) : Convert.ToString(arr1[12]);
                    Session["EMailParentId"] = Convert.ToInt16(arr1[10]);
                    rbReportType.SelectedValue = Convert.ToString(Session["ReportTypeID"]);
                    rbReportType_SelectedIndexChanged(sender, e);
                }
                   
            }

            // Convert.ToInt16 of a null session value is 0, so the reset happens whenever a level
            // id is present. Later reads of parentLevelId in this request then convert to 0.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }

            // The client date format goes into a hidden field so the browser scripts can check
            // dates in the same layout.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // The default range runs from the value of CurrentMonthStartDate to today. Both dates
            // are formatted with the session's MDateFormat so that DateConvertion can read them
            // back.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            // The year list runs from the current year down twenty years, giving 21 entries with
            // the newest first. A localized Select item with the value Select is then inserted at
            // index 0.
            int curyear = Convert.ToInt32(System.DateTime.Now.Year);
            int stopyear = Convert.ToInt32(System.DateTime.Now.Year) - 20;
            for (int l = curyear; l >= stopyear; l--)
            {
                ListItem lstitemyear = new ListItem();
                lstitemyear.Value = Convert.ToString(l);
                lstitemyear.Text = Convert.ToString(l);
                ddlYear.Items.Add(lstitemyear);
            }
            ListItem item = new ListItem();
            item.Value = "Select";
            item.Text = rm.GetString("Select", ci);
            ddlYear.Items.Insert(0, item);
            ddlMonth.SelectedValue = Convert.ToString(System.DateTime.Today.Month);
            ddlYear.SelectedValue = Convert.ToString(System.DateTime.Today.Year);
            BindingEmployeeCategoryandType();
            FillDesignation();
           
            Load_ReportBy();
            // Tooltips are re-added just before rendering. ListItem attributes are not kept in
            // view state, so anything set during binding alone would be lost.
            ddlDesignation.PreRender += new System.EventHandler(this.LB_PreRender);
        }
        else
        {
            // Postbacks reapply the same Email or normal visibility, because it is decided by the
            // query string and not stored.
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
       
            // Evaluated on every request after the postback branch, so the click handlers that run
            // after Page_Load always see the current user's value.
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));

            if (intIndividualUser >= 1)
            {
                // Individual users cannot pick other employees. The detailed attendance
                // placeholder is emptied, and the employee filter block and the swipe card input
                // are hidden.
                PlaceHolderDetailedAttendance.Controls.Clear();
                divEmployeeDetails.Visible = false;
                lblEmpSwipe.Visible = false;
                txtSwipeCard.Visible = false;
            }
            // DateConvertion turns the text entered in the MDateFormat layout into the form that
            // the later DateTime parsing reads. The handlers and validators repeat this
            // themselves.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = txtFromDate.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

       

            // When Page_PreInit chose the popup master page, the page's own header container is
            // hidden.
            if (Convert.ToString(this.Page.MasterPageFile) == "TA_Popup_Report_MasterPage.master")
            {
                conHeader.Visible = false;
            }
    }

    /// <summary>
    /// The master page can only be assigned during PreInit, so any Source query value switches to
    /// the popup master here. Page_Load later compares against the same file name.
    /// </summary>
    protected void Page_PreInit(object sender, System.EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
        {
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }
    }

    /// <summary>
    /// Binds the designation list with TitleName as text and TitleId as value, but only when table
    /// 0 has rows. A result set with no tables throws on Tables[0]. Each item then gets a title
    /// attribute so long names show as tooltips.
    /// </summary>
    private void FillDesignation()
    {
        DataSet dsFromDesignation = new DataSet();
        dsFromDesignation = objEmployee.select_CommonDesignation();

        if (dsFromDesignation != null)
        {
            if (dsFromDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsFromDesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            // DataBind has already copied the rows into list items, so the data set is no longer
            // needed.
            dsFromDesignation.Dispose();

            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }

    /// <summary>
    /// Binds the category list (CategoryName/CategoryId) and the type list (TypeName/TypeId) the
    /// same way FillDesignation does, each guarded by a null check and a row check. The click
    /// handlers read a selected value of 0 in these lists as no filter.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        EmployeeEventData objEmp = new EmployeeEventData();
        DataSet dsCategory = new DataSet();
        dsCategory = objEmp.SelectCategoryDetailsEmployee("");
        if (dsCategory != null)
        {
            if (dsCategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsCategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCategory.Dispose();
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

        DataSet dsType = new DataSet();
        dsType = objEmp.SelectTypeDetailsEmployee("");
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
    /// Sets the localized captions from rm. It writes fixed positions in rbReportType (0 Summary, 1
    /// Details) and ddlGender (0 both, 1 male, 2 female), and item 0 of the category, type and
    /// designation lists, so those items must already exist when this runs.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblReport.Text = rm.GetString("Mustor_roll", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblreportby.Text = rm.GetString("lblreportby", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbReportType.Items[0].Text = rm.GetString("EmployeeInOutSummary", ci);
        rbReportType.Items[1].Text = rm.GetString("EmployeeInOutDetails", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
    }
    /// <summary>
    /// Checks the view privilege for report id 105, the same id that Page_Load passes to the menu.
    /// A viewPrv that is null or 1 shows the View button; any other value hides it.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(105, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
            // Response.Redirect with one argument ends the response, so users without a rights row
            // never reach the filter restore or the field setup.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }

    /// <summary>
    /// PreRender handler that Page_Load attaches to ddlDesignation on the initial request. It puts
    /// the title tooltips back after any rebinding.
    /// </summary>
    void LB_PreRender(System.Object sender, System.EventArgs e)
    {
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// Checks the date range, gathers the filters and writes an inline script that opens
    /// TA_UI_Report_ReportViewer.aspx in a new window. All filters travel in the query string, and
    /// the Report By choice travels through session.
    /// </summary>
    protected void btn_View_Click(object sender, System.EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                int EmpCategory = 0;
                int EmpType = 0;
                string swipeCard = "";
                // Quotes are doubled before QueryValue encodes the value for the URL.
                swipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                string strFromDt = txtFromDate.Text;
                string strToDt = txtToDate.Text;
                strFromDt = objCommon.DateConvertion(gstrDateFormat, strFromDt);
                strToDt = objCommon.DateConvertion(gstrDateFormat, strToDt);
                // The range is counted inclusively, as the day difference plus one. From the 1st
                // to the 31st of a month gives 30 + 1 = 31, which is accepted. From the 1st to the
                // 1st of the month after a 31-day month gives 31 + 1 = 32, which is refused. If
                // either date converts to empty, the count stays at 1 and passes.
                int MonthDateDifference = 0;
                if (strFromDt != string.Empty && strToDt != string.Empty)
                {
                    System.DateTime date1 = Convert.ToDateTime(strFromDt).Date;
                    System.DateTime date2 = System.DateTime.Parse(strToDt);
                    System.TimeSpan dateDifference = date2.Subtract(date1);
                    MonthDateDifference = dateDifference.Days;
                }
                MonthDateDifference = MonthDateDifference + 1;
                if (MonthDateDifference <= 31)
                {
                }
                else
                {
                    Message("Selected Date range should not exceed 31 Days");
                    return;
                }

                DataTable dtHeader = new DataTable();
                dtHeader = hdrTable.CreateHeader();
                dtHeader.TableName = "Header";
                DataRow dr = dtHeader.NewRow();
                dr["Link"] = 1;
                dr["Hdr1"] = "";
                dr["Hdr2"] = "";
                dr["Address1"] = "";
                dr["Address2"] = "";
                dr["ReportName"] = "Form 25 Report";
                dr["FromDate"] = ddlYear.SelectedValue;
                dr["ToDate"] = ddlMonth.SelectedItem.Text;
                dtHeader.Rows.Add(dr);

                string EmpName = "";
                string EmpId = "";
                string EmpName1 = "";
                string EmpId1 = "";
                string nodes = "";
                // Individual users are limited to their own employee code from session and send no
                // level nodes. Other users send the typed name and id, plus the nodes that
                // getNodes returns for the session's parentLevelId and LevelRights.
                if (intIndividualUser >= 1)
                {
                    EmpName1 = string.Empty;
                    EmpId1 = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    EmpName1 = Convert.ToString(txtEmployeeName.Text);
                    EmpId1 = Convert.ToString(txtEmployeeId.Text).Trim();
                    nodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                // A selected value of 0 means no category or type filter. Any non-numeric selected
                // value throws in Convert.ToInt32.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    EmpCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    EmpCategory = 0;
                }
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    EmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    EmpType = 0;
                }
               DataSet  dsEmpemail = new DataSet();
                int id = 1;
               string Empname = txtEmployeeName.Text.Replace("'", "''");
                string month = ddlMonth.SelectedValue;
                string year = ddlYear.SelectedValue;
                int intEmpCategory = 0;
                if (EmpCategory != 0)
                {
                    intEmpCategory = Convert.ToInt32(EmpCategory);
                }
                int intEmpType = 0;
                if (EmpType != 0)
                {
                    intEmpType = Convert.ToInt32(EmpType);
                }
                // User-typed values are URL-encoded and then escaped for a single-quoted
                // JavaScript string, because they end up inside the window.open URL, which is
                // itself a script literal.
                swipeCard = QueryValue(swipeCard);
                EmpId1 = QueryValue(EmpId1);
                Empname = QueryValue(Empname);
                strFromDt = QueryValue(strFromDt);
                strToDt = QueryValue(strToDt);
                string Script = String.Empty;
                Script += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                Script += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                Script += "<script language='javascript'>";
                string strReportType = String.Empty;
                string parentLevel = Convert.ToString(Session["parentLevelId"]);
                // Summary sends the computed level nodes and the month number in mon. Details
                // sends the fixed Level value LevelEmployeeInOut and the month's display text
                // instead.
                if (rbReportType.SelectedValue == "0")
                {
                    strReportType = "Summary";
                    Script += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeInOut&dtFrom=" + strFromDt + "&dtTo=" + strToDt + "&dtMonth=" + month + "&dtYear=" + year + "&empid=" + EmpId1 + "&EmpName=" + Empname + "&ReportType=" + strReportType + "&Level=" + nodes + "&EmpCategory=" + EmpCategory + "&EmpType=" + EmpType + "&ParentLevelId=" + parentLevel + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + swipeCard + "&mon=" + ddlMonth.SelectedValue + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    Script += "</script>";
                }
                else
                {
                    if (rbReportType.SelectedValue == "1")
                    {
                        // The viewer receives the Report By choice through
                        // Session["strReportType"]: value 1 gives First, value 2 gives Second, and
                        // anything else gives Both.
                        if (ddlReportBy.SelectedValue == "1")
                        {
                            Session["strReportType"] = "First";
                        }
                        else if (ddlReportBy.SelectedValue == "2")
                        {
                            Session["strReportType"] = "Second";
                        }
                        else
                        {
                            Session["strReportType"] = "Both";
                        }
                        strReportType = "Details";
                        Script += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeInOut&dtFrom=" + strFromDt + "&dtTo=" + strToDt + "&dtMonth=" + month + "&dtYear=" + year + "&empid=" + EmpId1 + "&EmpName=" + Empname + "&ReportType=" + strReportType + "&Level=LevelEmployeeInOut&EmpCategory=" + EmpCategory + "&EmpType=" + EmpType + "&ParentLevelId=" + parentLevel + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + swipeCard + "&mon=" + ddlMonth.SelectedItem.Text + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                        Script += "</script>";
                    }
                }
                // Text written during a click event goes out before the rendered page markup, so
                // the browser runs the script while parsing and opens the popup.
                Response.Write(Script);
            }
        }
        catch (Exception Err)
        {
            // The text of any exception is written into the response instead of being raised.
            Response.Write(Err);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string EmpName = string.Empty;
                string EmpId = string.Empty;
                string nodes = "";

                if (intIndividualUser >= 1)
                {
                    EmpId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    EmpId = Convert.ToString(txtEmployeeId.Text.Trim());
                    EmpName = txtEmployeeName.Text.Replace("'", "''"); ;
                    nodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    // A comma inside a value is swapped for '~' because commas separate the pairs.
                    // Page_Load turns '~' back into commas for the name and id. Individual users
                    // only send their own code, so there is nothing to swap for them.
                    if (nodes.Contains(","))
                    {
                        nodes = nodes.Replace(",", "~");
                    }
                    if (EmpName.Contains(","))
                    {
                        EmpName = EmpName.Replace(",", "~");
                    }

                    if (EmpId.Contains(","))
                    {
                        EmpId = EmpId.Replace(",", "~");
                    }
                }

                StringBuilder strBuilder = new StringBuilder();

                if (rbReportType.SelectedValue == "0")
                {
                    // Duration_From and Duration_To are written as literal tokens, not dates. The
                    // Summary order gives these positions: 0 FromDate1, 1 ToDate1, 2 EmployeeId, 3
                    // EmployeeName, 4 LevelID, 5 category, 6 type, 7 UserGroupName, 8 GradeLevel,
                    // 9 swipe card, 10 ParentId, 11 DesignationID, 12 EmpAutoId, 13 Gender.
                    strBuilder.Append("@FromDate1= Duration_From ,");
                    strBuilder.Append("@ToDate1= Duration_To ,");
                    strBuilder.Append("@EmployeeId=" + EmpId + ",");
                    strBuilder.Append("@EmployeeName=" + EmpName + ",");
                    strBuilder.Append("@LevelID=" + nodes + ",");
                    strBuilder.Append("@employeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@employeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=0,");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue );
                    Session["ReportTypeID"] = rbReportType.SelectedValue;
                }
                else
                {
                    if (rbReportType.SelectedValue == "1")
                    {
                        if (ddlReportBy.SelectedValue == "1")
                        {
                            Session["strReportType"] = "First";
                        }
                        else if (ddlReportBy.SelectedValue == "2")
                        {
                            Session["strReportType"] = "Second";
                        }
                        else
                        {
                            Session["strReportType"] = "Both";
                        }
                        // The Details layout matches Summary up to position 11, then continues 12
                        // Gender, 13 EmpAutoId and 14 Type. Type carries the First, Second or Both
                        // value just stored.
                        strBuilder.Append("@FromDate1= Duration_From ,");
                        strBuilder.Append("@ToDate1= Duration_To ,");
                        strBuilder.Append("@EmployeeId=" + EmpId + ",");
                        strBuilder.Append("@EmployeeName=" + EmpName + ",");
                        strBuilder.Append("@LevelID=" + nodes + ",");
                        strBuilder.Append("@employeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                        strBuilder.Append("@employeeType=" + ddlEmpType.SelectedValue + ",");
                        strBuilder.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                        strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                        strBuilder.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                        strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                        strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                        strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                        strBuilder.Append("@EmpAutoId=0,");
                        strBuilder.Append("@Type=" + Convert.ToString(Session["strReportType"]));
                        Session["ReportTypeID"] = rbReportType.SelectedValue;
                    }
                }
                // The StringBuilder object itself is stored. Page_Load's Convert.ToString calls
                // its ToString and gets the joined text.
                Session["hdnReportFilters"] = string.Empty;
                Session["hdnReportFilters"] = strBuilder;
                string Script = "<script language=\"javascript\">";
                // The filter text is escaped for a JavaScript string so that quotes or backslashes
                // in names keep the script valid. The element ids are the generated client ids of
                // the parent page's hidden fields.
                Script += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(strBuilder.ToString()) + "';";
                Script += " window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]) + "';";
                Script += "window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + rbReportType.SelectedValue + "'}";
                Script += "parent.$('#myModalReport').modal('hide');";
                Script += "</script>";
                Response.Write(Script);
            }
        }
        catch { }
    }

    protected void IDTest1_Click(object senser, EventArgs e)
    {
        if (hdnReportFilters.Value != "")
        {
            string HdnReports = hdnReportFilters.Value;
            string[] arr = new string[50];
            string[] arr1 = new string[50];
            arr = HdnReports.Split(new char[] { ',' });
            for (int j = 0; j < arr.Length; j++)
            {
                string[] str5 = new string[5];
                str5 = arr[j].Split(new char[] { '=' });
                arr1[j] = str5[1];
            }
            txtEmployeeId.Text = Convert.ToString(arr1[2]);
            txtEmployeeName.Text = Convert.ToString(arr1[4]).Trim().Replace("''", "'");
            txtEmployeeName.Text = Convert.ToString(arr1[4]).Trim().Replace("%", " ");
            ddlEmpCatagory.SelectedValue = Convert.ToString(arr1[6]);
            ddlEmpType.SelectedValue = Convert.ToString(arr1[7]);
            txtSwipeCard.Text = Convert.ToString(arr1[10]);
            ucOrganizationLevel.Visible = false;
            Session["parentLevelId_modify"] = hdnCompanyId1.Value;
            ddlDesignation.SelectedValue = Convert.ToString(arr1[12]);
            ddlGender.SelectedValue = Convert.ToString(arr1[13]);
            string Script1 = "";
            Script1 += "<script language='javascript'>";
            Script1 += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            Script1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            Script1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            Script1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            Script1 += "document.getElementById('trView').style.display = 'none';";
            Script1 += "document.getElementById('trSave').style.display = 'block';";
            Script1 += "</script>";
            this.Page.RegisterStartupScript("Script", Script1);
        }
    }

    /// <summary>
    /// Closes the parent page's myModalReport modal without storing anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string stringScript = "<script language='javascript'>";
        stringScript += "parent.$('#myModalReport').modal('hide');";
        stringScript += "</script>";
        Page.RegisterStartupScript("close report window", stringScript);
    }

    /// <summary>
    /// Runs the report on the server and streams it as an HTML table that Excel opens as an .xls
    /// file. It repeats the View checks: the 31-day limit, the individual-user rule and 0 meaning
    /// all. Data comes from SelectInOutEmployeeSummary or SelectInOutEmployeeNew. It then writes
    /// title rows, the header row through GenerateHeaders, the data rows and, for Summary, the
    /// total rows.
    /// </summary>
    protected void btn_Export_Click(object sender, System.EventArgs e)
    {
        if (Page.IsValid)
        {
            string emps = string.Empty;
            DataSet dsEmp = new DataSet();
            int EmpCategory = 0;
            int EmpType = 0;
            string swipeCard = "";
            swipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            string strFromDt = txtFromDate.Text;
            string strToDt = txtToDate.Text;
            strFromDt = objCommon.DateConvertion(gstrDateFormat, strFromDt);
            strToDt = objCommon.DateConvertion(gstrDateFormat, strToDt);
            // Same inclusive count as in btn_View_Click: the day difference plus one, limited to
            // 31.
            int MonthDateDifference = 0;
            if (strFromDt != string.Empty && strToDt != string.Empty)
            {
                System.DateTime date1 = Convert.ToDateTime(strFromDt).Date;
                System.DateTime date2 = System.DateTime.Parse(strToDt);
                System.TimeSpan dateDifference = date2.Subtract(date1);
                MonthDateDifference = dateDifference.Days;
            }
            MonthDateDifference = MonthDateDifference + 1;
            if (MonthDateDifference <= 31)
            {
            }
            else
            {
                Message("Selected Date range should not exceed 31 Days");
                return;
            }
            string EmpName = "";
            string EmpId = "";
            string EmpName1 = "";
            string EmpId1 = "";
            string nodes = "";
            // Same filter source rules as the View button: individual users get their own code
            // from session, and everyone else gets the typed values plus level nodes.
            if (intIndividualUser >= 1)
            {
                EmpName1 = string.Empty;
                EmpId1 = Convert.ToString(Session["EmployeeCodeId"]);
            }
            else
            {
                EmpName1 = Convert.ToString(txtEmployeeName.Text);
                EmpId1 = Convert.ToString(txtEmployeeId.Text).Trim();
                nodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }
            if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
            {
                EmpCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
            }
            else
            {
                EmpCategory = 0;
            }
            if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
            {
                EmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
            }
            else
            {
                EmpType = 0;
            }
             DataSet  dsEmp12 = new DataSet();
            int id = 1;
            string Empname = txtEmployeeName.Text.Replace("'", "''");
            string month = ddlMonth.SelectedValue;
            string year = ddlYear.SelectedValue;
            int intEmpCategory = 0;
            if (EmpCategory != 0)
            {
                intEmpCategory = Convert.ToInt32(EmpCategory);
            }
            int intEmpType = 0;
            if (EmpType != 0)
            {
                intEmpType = Convert.ToInt32(EmpType);
            }
            if (Session["ReportsBasedOn"] != null)
            {
                if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                {
                    emps = "0";
                }
                else
                {
                    emps = Convert.ToString(Session["EmpAutoID"]);
                }
            }
            string strReportType = String.Empty;
            int iparentLevel = 0;
            // A missing parentLevelId converts to 0.
            iparentLevel = Convert.ToInt16(Session["parentLevelId"]);
            if (rbReportType.SelectedValue == "0")
            {
                strReportType = "Summary";
                // The category and type ids go into the WDays and NHDays argument positions of the
                // data calls as strings. The sheetName and reportName set here name the worksheet
                // and the download.
                string WDays = Convert.ToString(EmpCategory);
                string NHDays = Convert.ToString(EmpType);
                sheetName = "Muster Roll Summary";
                reportName = "MusterRollSummary";
                dsEmp = rptEmp.SelectInOutEmployeeSummary(EmpId1, Empname, nodes, WDays, NHDays, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), swipeCard, Convert.ToInt16(iparentLevel), strFromDt, strToDt, Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue),Convert.ToInt32(Session["EmpAutoID"]));
            }
            else
            {
                if (rbReportType.SelectedValue == "1")
                {
                    strReportType = "Details";
                    string WDays = Convert.ToString(EmpCategory);
                    string NHDays = Convert.ToString(EmpType);
                    sheetName = "Muster Roll Detailed";
                    reportName = "MusterRollDetailed";
                    dsEmp = rptEmp.SelectInOutEmployeeNew(EmpId1, Empname, nodes, WDays, NHDays, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), swipeCard, Convert.ToInt16(iparentLevel), strFromDt, strToDt, Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                }
            }

            // The first result table has the default name Table. It is null when neither report
            // type ran and dsEmp is still an empty DataSet; in that case an alert is registered
            // instead of a file.
            if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
            {
                string Script = "<script language='javascript'>";
                Script += "alert('There is no record ');";
                Script += "</script>";
                Page.RegisterStartupScript("Display Message", Script);
            }
            else
            {
                // Excel-flavoured HTML. The x namespace, the mso styles and the conditional
                // ExcelWorkbook block name the worksheet after sheetName. The br rule with
                // mso-data-placement:same-cell keeps line breaks inside one cell. The xl67, xl68
                // and xl69 classes style header cells, and xl80 styles total cells.
                string style = "";
                style = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
                style += "<HEAD><style>  <!--table";
                style += "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
                style += "br{mso-data-placement:same-cell;}";
                style += ".xl67{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
                style += ".xl68{mso-style-parent:style0;text-align:left;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
                style += ".xl69{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
                style += ".xl72{ mso - style - parent:style0; text - align:center; white - space:normal; mso - font - charset:134; border: .5pt solid windowtext; }";
                style += ".xl80{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; background:#AEAAAA;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial;mso-font-charset:134;border:.5pt solid windowtext;}";
                style += "--></style>";
                style += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
                style += "<x:Name>" + sheetName + "</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
                style += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
                style += "</xml><![endif]--></HEAD><body><table>";

                dsEmp.Tables[0].TableName = "Sheet 1";
                DataTable tbl = dsEmp.Tables[0];
                // Table 1 holds one row of per-day values in columns Day1, Day2 and so on. It is
                // used for the headers and, in Summary, for the totals.
                DataTable tbl1 = dsEmp.Tables[1];

                tbl.TableName = "Sheet 1";
                // ClearContent drops anything already buffered, so the download holds only what is
                // written from here on.
                string attachment = "attachment; filename=" + reportName + ".xls";
                Response.ClearContent();
                Response.AddHeader("content-disposition", attachment);
                Response.ContentType = "application/vnd.ms-excel";
                Response.Write(style);
                DataTable ds12 = new DataTable();
                // A company header row spanning 40 columns is added only when a parent level is
                // selected and getHeader returns a row.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    ds12 = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
                    if (ds12.Rows.Count > 0)
                    {
                        Response.Write("<tr>");
                        Response.Write("<td  class='header' height='20' width='3470.53' colspan='40' style='height:15.00pt;width:2602.90pt;border-right:none;border-bottom:none;' x:str>" + Convert.ToString(ds12.Rows[0][0]) + "</td>");
                        Response.Write("</tr>");
                    }
                }

                Response.Write("<tr>");
                // The title repeats the dates exactly as the user typed them, not the converted
                // values.
                Response.Write("<td  class='header' height='20' width='3470.53' colspan='40' style='text-align:center;height:15.00pt;width:2602.90pt;border-right:none;border-bottom:none;' x:str>" + sheetName + " " + Convert.ToString(txtFromDate.Text) + " To " + Convert.ToString(txtToDate.Text) + "</td>");
                Response.Write("</tr>");
                Response.Write("<tr>");
                // increment is passed through GenerateHeaders and returned, so each non-fixed
                // column takes the next Day caption in order.
                int increment = 1;
                foreach (DataColumn dc in tbl.Columns)
                {
                    increment = GenerateHeaders(tbl1, increment, dc);
                }
                Response.Write("</tr><tr>");
                foreach (DataRow dr in tbl.Rows)
                {
                    for (int colcount = 0; colcount < tbl.Columns.Count; colcount++)
                    {
                        // Columns 1 to 3 are written unchanged. Every other column, column 0
                        // included, has each '#' replaced by a space, so a#b becomes a b.
                        switch (colcount)
                        {
                            case 1:
                            case 2:
                            case 3:
                                Response.Write("<td>" + dr[colcount].ToString() + "</td>");
                                break;
                            default:
                                Response.Write("<td>" + dr[colcount].ToString().Replace("#", " ") + "</td>");
                                break;
                        }
                    }
                    Response.Write("</tr>");
                }
                // Only the Summary export has the Present, Absent and Leave total rows.
                if (rbReportType.SelectedValue == "0")
                    SubTotalRowCreation(tbl1);
                Response.Write("</BODY></HTML>");
                // Response.End stops the page, so no page markup follows the table in the file.
                Response.End();
            }
        }
    }

    /// <summary>
    /// Writes three total rows (Present, Absent, Leave) for the Summary export from the first row
    /// of dt1. The k-th column not named id maps to column Day{k}, whose value is split on '#'.
    /// Part 0 is the caption used in the header; parts 1, 2 and 3 are the present, absent and leave
    /// totals. Every value therefore needs at least four parts, and a missing Day column throws.
    /// </summary>
    private void SubTotalRowCreation(DataTable dt1)
    {
        int TotalRow = 1;
        string TotalString = string.Empty;
        foreach (DataColumn dc in dt1.Columns)
        {
            if (dc.ColumnName != "id")
            {
                string[] Day = Convert.ToString(dt1.Rows[0]["Day" + TotalRow]).Split(new char[] { '#' });
                // The first day builds all three rows; each ends in the marker text cell1, cell2
                // or cell3. Each later day replaces the marker with its own cell followed by the
                // marker again, appending to the matching row. With Day1 = x#4#1#0 and Day2 =
                // y#5#0#0, the Present row becomes the label, then 4, then 5.
                if (TotalRow == 1)
                {
                    TotalString += "<tr>";
                    // The label cell spans four columns so the totals line up under the day
                    // columns, after Sl.No, name, id and designation.
                    TotalString += "<td class='xl80' colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Present</td>";
                    TotalString += "<td class='xl80' x:num>" + Day[1] + "</td>cell1";
                    TotalString += "</tr>";
                    TotalString += "<tr>";
                    TotalString += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Absent</td>";
                    TotalString += "<td class='xl80' x:num>" + Day[2] + "</td>cell2";
                    TotalString += "</tr>";
                    TotalString += "<tr>";
                    TotalString += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Leave</td>";
                    TotalString += "<td class='xl80' x:num>" + Day[3] + "</td>cell3";
                    TotalString += "</tr>";
                }
                else
                {
                    if (TotalString.Contains("cell1"))
                        TotalString = TotalString.Replace("cell1", "<td class='xl80'>" + Day[1] + "</td>cell1");
                    if (TotalString.Contains("cell2"))
                        TotalString = TotalString.Replace("cell2", "<td class='xl80'>" + Day[2] + "</td>cell2");
                    if (TotalString.Contains("cell3"))
                        TotalString = TotalString.Replace("cell3", "<td class='xl80'>" + Day[3] + "</td>cell3");
                }
                TotalRow++;
            }
        }
        // The markers are stripped before the rows are written.
        Response.Write(TotalString.Replace("cell1", "").Replace("cell2", "").Replace("cell3", ""));
    }
    /// <summary>
    /// Writes one header cell for column dc and returns the next Day index. SlNo, Name,
    /// Employee_Code_Id and Designation get fixed captions. Any other column takes Day{increment}
    /// from the first row of dt1 and advances increment, up to Day31. Past 31 such columns, or with
    /// no caption row, the column name itself is written.
    /// </summary>
    private int GenerateHeaders(DataTable dt1, int increment, System.Data.DataColumn dc)
    {
        if (rbReportType.SelectedValue == "0")
        {
            switch (dc.ColumnName)
            {
                case "SlNo":
                    Response.Write("<td class='xl67' > Sl.No.</td>");
                    break;
                case "Name":
                    Response.Write("<td class='xl68' > Employee Name</td>");
                    break;
                case "Employee_Code_Id":
                    Response.Write("<td class='xl67' > Employee ID</td>");
                    break;
                case "Designation":
                    Response.Write("<td class='xl67' > Designation</td>");
                    break;
                default:
                    if ((dt1.Rows.Count > 0) && (increment <= 31))
                    {
                        // A Summary caption is the part before the first '#'; the later parts hold
                        // the totals that SubTotalRowCreation reads.
                        string[] Day = Convert.ToString(dt1.Rows[0]["Day" + increment]).Split(new char[] { '#' });
                        Response.Write("<td class='xl69' >" + Day[0] + "</td>");
                        increment++;
                    }
                    else
                        Response.Write("<td class='xl69' >" + dc.ColumnName + "</td>");
                    break;

            }
        }
        else
        {
            switch (dc.ColumnName)
            {
                case "SlNo":
                    Response.Write("<td> Sl.No.</td>");
                    break;
                case "Name":
                    Response.Write("<td> Employee Name</td>");
                    break;
                case "Employee_Code_Id":
                    Response.Write("<td> Employee ID</td>");
                    break;
                case "Designation":
                    Response.Write("<td> Designation</td>");
                    break;
                default:
                    if ((dt1.Rows.Count > 0) && (increment <= 31))
                    {
                        // A Details caption is written whole, without a style class.
                        Response.Write("<td>" + dt1.Rows[0]["Day" + increment] + "</td>");
                        increment++;
                    }
                    else
                        Response.Write("<td>" + dc.ColumnName + "</td>");
                    break;
            }
        }
        return increment;
    }

    /// <summary>
    /// Worksheet name; btn_Export_Click sets it before the HTML export reads it, and ExportExcel
    /// reads it as well.
    /// </summary>
    string sheetName;
    IRow row;
    /// <summary>
    /// Builds a native .xls workbook with NPOI and sends it as an attachment. Table 0 of dsEmp
    /// holds the employee rows and table 1 a caption row. The first sheet gets an optional company
    /// header, a title merged across columns 0 to rowCountval, one blank row, a header row and then
    /// the data. CreateLegendDetails adds a second sheet. sheetName and reportName must be set
    /// beforehand.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp)
    {
        workbook = new HSSFWorkbook();
        ISheet sheet = workbook.CreateSheet(sheetName);
        DataTable dsHeader = new DataTable();
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {
            dsHeader = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
        }
        // GetColumnCount must run before rowCountval is used in the title merges below.
        GetColumnCount();
        sheet.IsPrintGridlines = true;
        sheet.VerticallyCenter = true;
        int rowIndex = 0;
        row = sheet.CreateRow(rowIndex);
        // Three styles share one bold font: hStyle for header cells with thin borders, MainHStyle
        // centred for the titles, and IStyle with borders and vertical centring for data cells.
        hFont = (HSSFFont)workbook.CreateFont();
        hStyle = (HSSFCellStyle)workbook.CreateCellStyle();
        MainHStyle = (HSSFCellStyle)workbook.CreateCellStyle();
        IStyle = (HSSFCellStyle)workbook.CreateCellStyle();

        hFont.Boldweight = (short)FontBoldWeight.Bold;
        hFont.Color = (short)25;
        hFont.FontHeightInPoints = 10;
        hStyle.SetFont(hFont);
        hStyle.FillForegroundColor = IndexedColors.White.Index;
        hStyle.FillPattern = FillPattern.SolidForeground;
        hStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        MainHStyle.SetFont(hFont);
        MainHStyle.Alignment = HorizontalAlignment.Center;
        IStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.VerticalAlignment = VerticalAlignment.Center;
        // The company name comes from the first cell of getHeader's first row and is merged across
        // the same width as the title.
        if (dsHeader.Rows.Count > 0)
        {
            row.CreateCell(0).SetCellValue(Convert.ToString(dsHeader.Rows[0][0]));
            sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, rowCountval));  //'for merging the cells in the sheet
            row.GetCell(0).CellStyle = MainHStyle;
            rowIndex++;
            row = sheet.CreateRow(rowIndex);
        }
        row.CreateCell(0).SetCellValue(sheetName + " From - " + Convert.ToString(txtFromDate.Text) + " -  To - " + Convert.ToString(txtToDate.Text));
        row.GetCell(0).CellStyle = MainHStyle;
        sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, rowCountval));  //'for merging the cells in the sheet
        // Row indexes advance twice, leaving one empty row between the title and the header row.
        rowIndex++;
        row = sheet.CreateRow(rowIndex);
        rowIndex++;
        row = sheet.CreateRow(rowIndex);
        if (rbReportType.SelectedValue == "0")
        {
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee Name");
            row.CreateCell(2).SetCellValue("Employee ID");
            row.CreateCell(3).SetCellValue("Number of CL Availed");
            row.CreateCell(4).SetCellValue("Session");
            // Day captions for columns 5 onward come from table 1 row 0 at index cellcount - 4, so
            // column 5 reads index 1 and the leading column of table 1 is skipped. The styling
            // loop below reaches column 36, so table 1 needs 32 columns for cells 5 to 35 to
            // exist; with fewer, GetCell returns null there.
            for (int cellcount = 5; cellcount <= Convert.ToInt32(dsEmp.Tables[1].Columns.Count) + 3; cellcount++)
            {
                row.CreateCell(cellcount).SetCellValue(Convert.ToString(dsEmp.Tables[1].Rows[0][cellcount - 4]));
            }
            row.CreateCell(36).SetCellValue("Remarks");
            for (int cellcount = 0; cellcount <= 36; cellcount++)
            {
                row.GetCell(cellcount).CellStyle = hStyle;
            }
            // Merges the CL header cell with the Session header cell beside it.
            sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 3, 4));  //'for merging the cells in the sheet
            rowIndex++;
            string EmpId = string.Empty;
            int slNo = 0;
            // Each employee takes two rows. The FN row holds F_Day1 to F_Day31 in columns 5 to 35,
            // and the AN row holds A_Day1 to A_Day31. The CL cell (column 3) and the Remarks cell
            // (column 36) are merged vertically across the pair, and only the FN row shows the
            // serial number.
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row = sheet.CreateRow(rowIndex);
                // NPOI row height is in twentieths of a point, so 300 gives 15 points.
                row.Height = 300;
                slNo++;
                row.CreateCell(0).SetCellValue(slNo);
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Name"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                // An empty CLAvailed is written as a text cell. Otherwise the value must parse as
                // a number and is stored as a numeric cell, so non-numeric text throws.
                if (Convert.ToString(dr["CLAvailed"]) == string.Empty)
                    row.CreateCell(3).SetCellValue(Convert.ToString(dr["CLAvailed"]));
                else
                {
                    row.CreateCell(3).SetCellValue(Convert.ToDouble(dr["CLAvailed"]));
                }
                row.CreateCell(4).SetCellValue("FN");
                for (int cellcount = 5; cellcount <= 35; cellcount++)
                {
                    row.CreateCell(cellcount).SetCellValue(Convert.ToString(dr["F_Day" + Convert.ToString(cellcount - 4)]));
                }
                row.CreateCell(36).SetCellValue("");
                for (int cellcount = 0; cellcount <= 36; cellcount++)
                {
                    row.GetCell(cellcount).CellStyle = IStyle;
                    sheet.AutoSizeColumn(cellcount);
                }
                rowIndex++;
                row = sheet.CreateRow(rowIndex);
                row.CreateCell(0).SetCellValue("");
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Name"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                if (Convert.ToString(dr["CLAvailed"]) == string.Empty)
                    row.CreateCell(3).SetCellValue(Convert.ToString(dr["CLAvailed"]));
                else
                {
                    row.CreateCell(3).SetCellValue(Convert.ToDouble(dr["CLAvailed"]));
                }
                // Merges column 3 of the FN and AN rows so the CL value shows once per employee.
                sheet.AddMergedRegion(new CellRangeAddress(rowIndex - 1, rowIndex, 3, 3));  //'for merging the cells in the sheet
                row.CreateCell(4).SetCellValue("AN");
                for (int cellcount = 5; cellcount <= 35; cellcount++)
                {
                    row.CreateCell(cellcount).SetCellValue(Convert.ToString(dr["A_Day" + Convert.ToString(cellcount - 4)]));
                }
                row.CreateCell(36).SetCellValue("");
                EmpId = Convert.ToString(dr["Employee_Code_Id"]);
                for (int cellcount = 0; cellcount <= 36; cellcount++)
                {
                    row.GetCell(cellcount).CellStyle = IStyle;
                    sheet.AutoSizeColumn(cellcount);
                }
                sheet.AddMergedRegion(new CellRangeAddress(rowIndex - 1, rowIndex, 36, 36));  //'for merging the cells in the sheet
                rowIndex++;
            }

           
            // Summary passes 1, which picks the legend list that begins with P - Present.
            CreateLegendDetails(1);
        }
        else
        {
            // Details layout: four fixed columns, then one column per day in the part of the month
            // chosen by Report By, then WD and NFH where they apply.
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee Name");
            row.CreateCell(2).SetCellValue("Employee Id");
            row.CreateCell(3).SetCellValue("Designation");
            // GetColumnCount resets ColCount so the header loop starts at the first day of the
            // chosen part. Value 1 gives columns 4 to 18, which is 15 days with ColCount 1 to 15.
            // Value 2 gives columns 4 to 19, which is 16 days with ColCount 16 to 31. Value 0
            // gives columns 4 to 34, which is 31 days.
            GetColumnCount();
            for (int cellcount = 4; cellcount <= EndCount; cellcount++)
            {
                ColCount++;
                // For half a month, the caption index follows ColCount (1 to 15 or 16 to 31). For
                // the whole month, cellcount - 3 gives the same 1 to 31.
                if (ddlReportBy.SelectedValue == "1" || ddlReportBy.SelectedValue == "2")
                {
                    row.CreateCell(cellcount).SetCellValue(Convert.ToString(dsEmp.Tables[1].Rows[0][ColCount]));
                }
                else
                {
                    row.CreateCell(cellcount).SetCellValue(Convert.ToString(dsEmp.Tables[1].Rows[0][cellcount - 3]));
                }
            }
            // WD and NFH follow the day columns only for the second half or the whole month. That
            // is why rowCountval is EndCount + 2 there (21 and 36) but just EndCount (18) for the
            // first half.
            if (ddlReportBy.SelectedValue == "2" || ddlReportBy.SelectedValue == "0")
            {
                row.CreateCell(EndCount + 1).SetCellValue("WD");
                row.CreateCell(EndCount + 2).SetCellValue("NFH");
                for (int cellcount = 0; cellcount <= EndCount + 2; cellcount++)
                {
                    row.GetCell(cellcount).CellStyle = hStyle;
                }
            }
            else
            {
                for (int cellcount = 0; cellcount <= EndCount; cellcount++)
                {
                    row.GetCell(cellcount).CellStyle = hStyle;
                }
            }
            rowIndex++;
            string EmpId = string.Empty;
            int slNo = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row = sheet.CreateRow(rowIndex);
                row.Height = 300;
                // The serial number advances only when Employee_Code_Id differs from the previous
                // row. Repeated rows of one employee show a blank, so rows must arrive grouped by
                // employee.
                if (EmpId == string.Empty || EmpId != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    slNo++;
                    row.CreateCell(0).SetCellValue(slNo);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Name"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                // ColCount is reset for every row so that each row reads its F_Day values from the
                // start of the chosen part.
                GetColumnCount();
                for (int cellcount = 4; cellcount <= EndCount; cellcount++)
                {
                    ColCount++;
                    row.CreateCell(cellcount).SetCellValue(Convert.ToString(dr["F_Day" + Convert.ToString(ColCount)]));
                }

                if (ddlReportBy.SelectedValue == "2" || ddlReportBy.SelectedValue == "0")
                {
                    // CountDays and Holiday follow the CLAvailed rule: empty text stays text, and
                    // anything else must parse as a number.
                    if (Convert.ToString(dr["CountDays"]) == string.Empty)
                        row.CreateCell(EndCount + 1).SetCellValue(Convert.ToString(dr["CountDays"]));
                    else
                    {
                        row.CreateCell(EndCount + 1).SetCellValue(Convert.ToDouble(dr["CountDays"]));
                    }
                    if (Convert.ToString(dr["Holiday"]) == string.Empty)
                        row.CreateCell(EndCount + 2).SetCellValue(Convert.ToString(dr["Holiday"]));
                    else
                    {
                        row.CreateCell(EndCount + 2).SetCellValue(Convert.ToDouble(dr["Holiday"]));
                    }
                    for (int cellcount = 0; cellcount <= EndCount + 2; cellcount++)
                    {
                        row.GetCell(cellcount).CellStyle = IStyle;
                        sheet.AutoSizeColumn(cellcount);
                    }
                }
                else
                {
                    for (int cellcount = 0; cellcount <= EndCount; cellcount++)
                    {
                        row.GetCell(cellcount).CellStyle = IStyle;
                        sheet.AutoSizeColumn(cellcount);
                    }
                }
                // Remembers the code so the next row can tell whether it belongs to the same
                // employee.
                EmpId = Convert.ToString(dr["Employee_Code_Id"]);
                rowIndex++;
            }
           
            // Details passes 0, which picks the legend list that begins with A - Absent.
            CreateLegendDetails(0);
        }
        // The workbook is written to memory first so its bytes go out in one BinaryWrite. The
        // finally block disposes the stream even though Response.End ends the request.
        MemoryStream ms = new MemoryStream();
        try
        {
            workbook.Write(ms);
            // The {0:d} short date can contain '/', which is not valid in a file name, so it is
            // replaced with '-'; m/d/y becomes m-d-y.
            string Docfilename = string.Format(reportName + "-{0:d}.xls", System.DateTime.Now).Replace("/", "-");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", Docfilename));
            Response.Clear();
            Response.BinaryWrite(ms.ToArray());
            Response.End();
        }
        finally
        {
            ms.Dispose();
        }
    }


    /// <summary>
    /// Workbook, sheets, fonts and styles shared between ExportExcel and CreateLegendDetails.
    /// CreateLegendDetails needs workbook to have been created first.
    /// </summary>
    HSSFWorkbook workbook;
    ISheet sheet1;
    ISheet sheet;
    HSSFFont hFont;
    HSSFFont hFont1;
    HSSFCellStyle hStyle;
    HSSFCellStyle MainHStyle;
    HSSFCellStyle hStyle1;
    HSSFCellStyle IStyle;
    /// <summary>
    /// Starts at 0 for each page instance and advances once per legend line written.
    /// </summary>
    int rowIndex1 = 0;
    IRow row1;
    /// <summary>
    /// Adds a Legends sheet to the current workbook, with each status code in red bold text. SumDet
    /// 0 writes the list used by the Details export; any other value writes the list used by
    /// Summary. Each list has twelve entries.
    /// </summary>
    protected void CreateLegendDetails(int SumDet)
    {
        sheet1 = workbook.CreateSheet("Legends");
        sheet1.IsPrintGridlines = true;
        sheet1.VerticallyCenter = true;
        hFont1 = (HSSFFont)workbook.CreateFont();
        hStyle1 = (HSSFCellStyle)workbook.CreateCellStyle();

        hFont1.Boldweight = (short)FontBoldWeight.Bold;
        hFont1.Color = HSSFColor.Red.Index;
        hFont1.FontHeightInPoints = 10;
        hStyle1.FillForegroundColor = IndexedColors.White.Index;
        hStyle1.FillPattern = FillPattern.SolidForeground;
        hStyle1.SetFont(hFont1);

        if (SumDet == 0)
        {
            // Each legend line is a new row with an empty first cell and the text in column 1.
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("A - Absent");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("P - Present");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("L - Leave");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("I* - Late In");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("O* - Early Out");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("C - Comp Off");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("H - Holiday");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("Off - Weekly Off");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**Off - Weekly Off Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**H - Holiday Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**RH - Restricted Holiday Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("OD - On Duty");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
        }
        else
        {
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("P - Present");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("A - Absent");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("H - Holiday");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("Off - Weekly off");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("C - Comp Off");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("RH - Restricted Holiday");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("OD - On Duty");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**o - Weekly Off Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**H - Holiday Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("*P - Late In / Early Exit");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("**R - Restricted Holiday Worked");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
            row1 = sheet1.CreateRow(rowIndex1);
            row1.CreateCell(0).SetCellValue("");
            row1.CreateCell(1).SetCellValue("# - Manual Time Entry");
            row1.GetCell(1).CellStyle = hStyle1;
            rowIndex1++;
           
        }
    }

    /// <summary>
    /// Sets the day-column window from Report By. Value 1 (first 15 days): ColCount 0, EndCount 18,
    /// and the title is merged to column 18. Value 2 (next 15 days): ColCount 15, so the first
    /// increment reads day 16; EndCount 19, merged to 21 to cover WD and NFH. Anything else (both
    /// halves): ColCount 0, EndCount 34, merged to 36. It must run again before each loop that
    /// increments ColCount.
    /// </summary>
    protected void GetColumnCount()
    {
        if (ddlReportBy.SelectedValue == "1")
        {
            ColCount = 0;
            EndCount = 18;
            rowCountval = 18;
        }
        else if (ddlReportBy.SelectedValue == "2")
        {
            ColCount = 15;
            EndCount = 19;
            rowCountval = 21;
        }
        else
        {
            EndCount = 34;
            ColCount = 0;
            rowCountval = 36;
        }
    }
    /// <summary>
    /// Server validator that passes when To is on or after From, counted in whole days, so the same
    /// day gives 0 and passes. A date that fails to convert or parse is caught and leaves e.IsValid
    /// as it arrived.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            System.DateTime date1 = System.DateTime.Parse(strTodate);
            System.DateTime date2 = System.DateTime.Parse(strFromdate);
            System.TimeSpan dateDifference = date1.Subtract(date2);
            int intDiffdays = dateDifference.Days;
            if (intDiffdays >= 0)
                e.IsValid = true;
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

    /// <summary>
    /// Passes when the To date is today or earlier; a future date shows the localized message and
    /// fails. A parse failure is caught and leaves e.IsValid unchanged.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            System.DateTime date1 = System.DateTime.Today.Date;
            // Today is formatted as MM/dd/yyyy and parsed back with the current culture before the
            // subtraction.
            date1 = Convert.ToDateTime(date1.ToString("MM/dd/yyyy"));
            System.DateTime date2 = System.DateTime.Parse(strTodate);
            System.TimeSpan dateDifference = date2.Subtract(date1);
            int intDiffdays = dateDifference.Days;
            if (intDiffdays <= 0)
                e.IsValid = true;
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
    /// Applies the ValidateToDate rule to the From date: today or earlier passes, and a future date
    /// is refused with a localized message.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            System.DateTime date1 = System.DateTime.Today.Date;
            date1 = Convert.ToDateTime(date1.ToString("MM/dd/yyyy"));
            System.DateTime date2 = System.DateTime.Parse(strFromdate);
            System.TimeSpan dateDifference = date2.Subtract(date1);
            int intDiffdays = dateDifference.Days;
            if (intDiffdays <= 0)
                e.IsValid = true;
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
    /// Summary (0) hides Report By, resets it to index 0 and clears Session["strReportType"], so a
    /// later Details run starts from Both. Details (1) shows it. Page_Load also calls this after
    /// restoring saved filters.
    /// </summary>
    protected void rbReportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbReportType.SelectedValue == "0")
        {
            lblreportby.Visible = false;
            ddlReportBy.SelectedIndex = 0;
            ddlReportBy.Visible = false;
            Session["strReportType"] = string.Empty;
        }
        else if (rbReportType.SelectedValue == "1")
        {
            lblreportby.Visible = true;
            ddlReportBy.Visible = true;
        }
    }
    /// <summary>
    /// Fills Report By with the values 0 (both halves), 1 (first 15 days) and 2 (next 15 days).
    /// These values drive GetColumnCount and the First, Second and Both mapping in the click
    /// handlers.
    /// </summary>
    private void Load_ReportBy()
    {
        try
        {
            ddlReportBy.Items.Clear();
            ddlReportBy.Items.Add(new ListItem(rm.GetString("Caption_Both", ci), "0"));
            ddlReportBy.Items.Add(new ListItem(rm.GetString("First15Days", ci), "1"));
            ddlReportBy.Items.Add(new ListItem(rm.GetString("Next15Days", ci), "2"));
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Null becomes an empty string. The value is URL-encoded for the query string and then escaped
    /// so it can sit inside a single-quoted JavaScript literal; for example, A &amp; B becomes
    /// A+%26+B.
    /// </summary>
    private static string QueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }
}
