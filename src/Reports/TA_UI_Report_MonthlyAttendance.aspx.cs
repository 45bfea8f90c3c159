/*
 * Serves the monthly attendance report page. It fills the filter lists, localizes labels and
 * client alert texts, and turns the chosen filters into one of three results: a report-viewer
 * popup, an Excel workbook, or a saved filter string for scheduled e-mail. Page_PreInit chooses
 * the popup master when a Source query value is present. Page_Load then builds the lists, applies
 * rights and restores saved filters, and converts the posted dates into strFromdate and strTodate
 * on every request. The action handlers go on only when Page.IsValid is true, and they query
 * through rptEmp with the same filter set. btnSave_Click writes the "@Name=value" string that
 * Page_Load later splits by position, so both must keep the same pair order.
 */
#region User Directives
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Resources;
using System.Threading;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web;
using System.Web.UI;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.SS.Util;
#endregion
public partial class Reports_TA_UI_Report_MonthlyAttendance : Base.BasePage
{
    #region Page_life_Cycle
    #region Variables

    /// <summary>
    /// Used both for the individual-user test in Page_Load and for the rights lookup in UserRights.
    /// Both calls receive the user group name or id from session, not from the page.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights on every request. Only the first row of its first table is ever read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Runs the vertical and horizontal report queries for view and export. It also loads stored
    /// e-mail schedule filters and returns the company heading table used at the top of the Excel
    /// sheet.
    /// </summary>
    GetReports rptEmp = new GetReports();
    /// <summary>
    /// Used only to turn the session's parent level and level rights into the level filter string
    /// passed to the report queries and stored in the saved filters.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Shared helper for menu setup, the license check, the first-of-month default and every
    /// conversion of the date text boxes from the session date format.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Source of the designation, category and type lists that are bound on first load.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Holds the license-check result only during a first load. The page object is rebuilt for
    /// every request, so on postbacks this stays 0.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// Set in Page_Load on every request, before any click handler runs. A value of 1 or more makes
    /// the view, save and export handlers ignore the name, id and level filters on the page.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// rm and ci are assigned in Page_Load before LoadStrings and before the list binding. Every
    /// localized text in this class is read through them, so any method that calls rm.GetString
    /// must run after that point in Page_Load.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// strFromdate and strTodate hold converted dates, not the text the user typed. Page_Load fills
    /// them, and the three validators overwrite them with the result of the same conversion.
    /// </summary>
    private string strFromdate;
    /// <summary>
    /// Copy of Session["MDateFormat"]. It names the format the date text boxes are written in and
    /// read back from.
    /// </summary>
    private string gstrDateFormat;
    private string strTodate;

    #endregion
    /// <summary>
    /// Runs in a fixed order: base page setup, first-load menu and license work, resources and
    /// labels, client alert texts, the rights check, first-load binding and filter restore, and
    /// finally the per-request date conversion that the click handlers depend on.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!this.Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Attendance Reports", "40");
            // When the license check for page 185 returns 1, divProduct is hidden.
            payrollConfig = objCommon.CheckPageExistsInLicense(185);
            if (payrollConfig == 1)
            {
                // Hidden through an inline display style rather than Visible, so the element is
                // still rendered in the markup, only not shown.
                divProduct.Style.Add("display", "none");
            }
        }

        string strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is used as the resource base name inside the
        // App_GlobalResources assembly, so each language kept in session needs a resource set
        // under that name.
        rm = new ResourceManager(strPath, System.Reflection.Assembly.Load("App_GlobalResources"));
        // Every GetString call in this class passes this culture, which comes from the current
        // thread and not from session.
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings also runs on postbacks, so labels follow a language change in session on the
        // next request. On a first load it runs before the lists are bound below.
        LoadStrings(ci);

        string strAlert = "";
        strAlert += "<script language='javascript'>";
        // The localized alert texts are passed into client script functions. Each text sits inside
        // single quotes, so a text containing a quote would end the script string early.
        strAlert += "SetAlertMessages('" + (rm.GetString("Alert_EnterDate", ci)) + "','" + (rm.GetString("Alert_EnterToDate", ci)) + "','" + (rm.GetString("Alert_EntervalidMinimumWorkHours", ci)) + "');";
        strAlert += "MaxLengthh('" + (rm.GetString("Alert_MaximumLengthis", ci)) + "');";
        // SetAlertCheckDate receives sixteen texts by position, with some keys passed twice.
        // Reordering this list changes which message the client shows for each check.
        strAlert += "SetAlertCheckDate('" + (rm.GetString("Alert_Validmonthdatefourdigit", ci)) + "','" + (rm.GetString("Alert_Validdatemonthfourdigit", ci)) + "','" + (rm.GetString("Alert_Invalidyearentry", ci)) + "','" + (rm.GetString("Alert_Invalidmonthentry", ci)) + "','" + (rm.GetString("Alert_Invaliddateentry", ci)) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strAlert += "</script>";
        // Registered under a fixed key, so a second registration with the same key in one request
        // would be ignored. The script is rebuilt on every request, postbacks included.
        Page.RegisterStartupScript("SetAlertMessages", strAlert);

        // UserRights runs on every request and can redirect before the first-load binding below.
        // Response.Redirect with one argument ends the response, so nothing after it runs for a
        // group that has no rights row.
        UserRights();
        if (!IsPostBack)
        {
            // The lists are bound before any stored filter is applied, because assigning
            // SelectedValue needs the matching item to exist already.
            BindingEmployeeCategoryandType();
            // fillShift localizes its "No Shift" and "All" texts through rm, so it has to run
            // after the resource manager is created above.
            fillShift();
            FillDesignation();
            // Source=Email opens the page as a filter editor for scheduled e-mail: the date inputs
            // and View button are hidden and Save is shown. With a ScheduleId, the filters are
            // loaded from the stored schedule; without one, they come from the string saved
            // earlier in this session.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    // In e-mail mode no date range is chosen on this page, because the saved
                    // filter string stores placeholders where the dates would go.
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;

                    if (Request.QueryString["ScheduleId"] != null)
                    {
                        DataSet ds = new DataSet();
                        // Convert.ToInt32 throws FormatException when ScheduleId is not a whole
                        // number, before any query runs.
                        ds = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                        // When the schedule lookup returns no tables or no rows, every filter
                        // keeps the default it got from binding.
                        if ((ds.Tables.Count > 0))
                        {
                            if ((ds.Tables[0].Rows.Count > 0))
                            {
                                txtEmployeeName.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeName"]);
                                // Each of these assignments throws ArgumentOutOfRangeException
                                // when the stored value is not among the bound item values of that
                                // list.
                                ddlEmpCatagory.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeCategory"]);
                                ddlDesignation.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DesignationID"]);
                                txtEmployeeId.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeID"]);
                                ddlShift.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["shift"]);
                                ddlGender.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Gender"]);
                                ddlEmpType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeType"]);
                                // The minimum work hours are restored as the stored text, with no
                                // conversion.
                                txtMinWorkHours.Text = Convert.ToString(ds.Tables[0].Rows[0]["MinWorkHours"]);
                                Session["EMailParentId"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentID"]);
                                // The report type is read from the second table returned by the
                                // schedule query, so that query must return at least two tables
                                // with a row in the second.
                                rbReportType.SelectedValue = Convert.ToString(ds.Tables[1].Rows[0]["ReportType"]);
                            }
                        }
                    }
                    else
                    {
                        if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                        {
                            // aValue is replaced by the Split result, so its starting size does
                            // not matter. aFilterValue keeps 50 slots, which is enough for the 18
                            // vertical or 17 horizontal pairs that btnSave_Click writes.
                            string[] aValue = new string[50];
                            string[] aFilterValue = new string[50];

                            // Rebuilds the filters saved by btnSave_Click from
                            // Session["hdnReportFilters"]. That string is a comma-separated list
                            // of "@Name=value" pairs, and each pair is split on '='. The value
                            // goes into aFilterValue at the same position the pair held in the
                            // saved string.
                            aValue = Convert.ToString(Session["hdnReportFilters"]).Split(',');
                            for (int iLoop = 0; iLoop < aValue.Length; iLoop++)
                            {
                                // Split breaks on every '=', so a value that itself contains '='
                                // yields only its text up to that second '='.
                                string[] aFilters = { "" };
                                aFilters = aValue[iLoop].Split('=');
                                // aFilters[1] holds the text after the first '='. If a pair has no
                                // '=' there is no second element and this line throws, so every
                                // saved pair must keep the "@Name=value" shape.
                                aFilterValue[iLoop] = aFilters[1];
                            }

                            // These indexes follow the append order in btnSave_Click: 0
                            // MinWorkHours, 3 EmployeeId, 4 shift, 5 EmployeeName, 7 category, 8
                            // type, 12 ParentId, 13 DesignationID, 14 Gender, 15 DataLoading.
                            // Adding, removing or reordering a pair there shifts these positions.
                            txtMinWorkHours.Text = aFilterValue[0].ToString();
                            // The pairs at indexes 1, 2, 6, 9, 10, 11, 16 and 17 are split but not
                            // put back into controls: the date placeholders, level nodes, group
                            // name, grade level, swipe card, EmpAutoId and the vertical-only
                            // Export flag.
                            ddlShift.SelectedValue = aFilterValue[4].ToString();
                            // btnSave_Click turns commas inside values into '~' so they don't
                            // break the comma-separated list. Here they are turned back into
                            // commas for display.
                            txtEmployeeName.Text = aFilterValue[5].ToString().Replace("~", ",");
                            txtEmployeeId.Text = aFilterValue[3].ToString().Replace("~", ",");
                            ddlEmpCatagory.SelectedValue = aFilterValue[7].ToString();
                            ddlEmpType.SelectedValue = aFilterValue[8].ToString();
                            ddlDesignation.SelectedValue = Convert.ToString(aFilterValue[13]);
                            ddlGender.SelectedValue = Convert.ToString(aFilterValue[14]);
                            // ddlDataLoading is not bound in this class, so the stored value has
                            // to match one of the items the list already holds.
                            ddlDataLoading.SelectedValue = aFilterValue[15].ToString();
                            Session["EMailParentId"] = Convert.ToString(aFilterValue[12]);
                            // The report type comes from the session key that btnSave_Click sets,
                            // not from the filter string. Both keys therefore have to come from
                            // the same save.
                            rbReportType.SelectedValue = Convert.ToString(Session["ReportType"]);
                        }
                    }
                }

            }
            else
            {
                // Without a Source value the page works as an interactive report: the dates and
                // the View button are shown and Save is hidden.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }

            // This test is separate from the Source test, so a ScheduleId triggers the client call
            // even when no Source is given.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string strEmployeeFilters = hdnReportFilters.Value;
                string script1 = "<script language='javascript' type='text/javascript'>";
                script1 += "GethiddenValue();";
                script1 += " </script>";
                // GethiddenValue is a client function. Registering it as a startup script makes it
                // run once the page has loaded in the browser.
                RegisterStartupScript("setScript", script1);
            }

            // Convert.ToInt16(null) is 0, so the condition inside is true only when the session
            // value is null. In every case parentLevelId ends up null after a first load.
            if (!(this.Session["parentLevelId"] == null && Convert.ToInt16(this.Session["parentLevelId"]) == 0))
            {
                this.Session["parentLevelId"] = null;
            }

            // Hidden1 receives Session["IDateFormat"] for client script. This is a different key
            // from the MDateFormat used for the server-side date conversion.
            this.Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

            // Tooltips are added again just before rendering so designation items bound later in
            // the request also get a title.
            ddlDesignation.PreRender += new System.EventHandler(LB_PreRender);

            //Set Current month startdate and Currentdate as fromdate and todate
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(this.Session["MDateFormat"].ToString());
            // By default the range runs from the first day of the current month to today, shown in
            // the session date format.
            txtToDate.Text = Convert.ToDateTime((DateTime.Now).ToShortDateString()).ToString(this.Session["MDateFormat"].ToString());

        }
        else
        {
            // On postbacks the same Source test sets the visibility again, so the layout depends
            // only on the query string of the current request.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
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
        // Individual users cannot filter other staff. The employee filter panel is hidden, and the
        // click handlers use their own Session["EmployeeCodeId"] with no name or level filter.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        // Any result of 1 or more counts as an individual user. A result of 0 keeps the filter
        // panel.
        if(intIndividualUser >= 1)
        {
            // Clearing the placeholder removes every control that has been added to it by this
            // point in the request.
            PlaceHolderMonthlyAttendance.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }
        // These dates are converted on every request, postbacks included. The click handlers rely
        // on strFromdate and strTodate having been set here from the posted text boxes.
        gstrDateFormat = this.Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        // The validators later run DateTime.Parse on the same conversion result, so DateConvertion
        // must return text that the server culture can parse for any date typed in the session
        // format.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        // Under the popup master the page header is hidden.
        if (this.Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }

    /// <summary>
    /// The master page can only be set in PreInit. Every request with a Source query value, not
    /// just Source=Email, opens in the popup master.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }
    #endregion

    /// <summary>
    /// Loads shifts for the session's user group and level rights, passing 0 as the last argument.
    /// It relabels the "No Shift" row, binds the list, puts an "All" item first and gives every
    /// item a tooltip.
    /// </summary>
    public void fillShift()
    {
        #region fillShift
        ShiftEvenData objData = new ShiftEvenData();
        DataSet ds = new DataSet();
        String ShiftID = string.Empty;

        // Session["LevelRights"] must be present. Calling ToString on a missing value throws
        // NullReferenceException before any shift is loaded.
        ds = objData.SelectShift(Convert.ToString(Session["UserGroupName"]), this.Session["LevelRights"].ToString(), 0);

        // The rows are changed inside the DataSet before binding. The relabeled text therefore
        // reaches the list while Shift_Id stays as stored. The query must return at least one
        // table.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Only the "No Shift" row is localized; other shift names are shown as stored.
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
                default:
                    break;
            }

        }

        // With no shift rows the list is not bound, and after the insert below it holds only the
        // "All" item.
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = ds;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }

        // The "All" entry has value 0 and is inserted after binding so it stays first.
        // btn_View_Click passes 0 as the shift filter when it is chosen.
        ListItem li1 = new ListItem();
        li1.Value = "0";
        li1.Text = rm.GetString("ExportData_All", ci);
        this.ddlShift.Items.Insert(0, li1);

        // A title attribute shows the full text of items that are too wide for the drop-down.
        foreach (ListItem li in ddlShift.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
        #endregion
    }

    /// <summary>
    /// Binds the common designation list and adds tooltips. A null DataSet leaves the list
    /// untouched. An empty first table skips the binding, and the tooltip loop then runs over
    /// whatever items the list already has.
    /// </summary>
    private void FillDesignation()
    {
        #region FillDesignation
        DataSet dsDesignation = new DataSet();
        dsDesignation = objEmployee.select_CommonDesignation();
        if (dsDesignation != null)
        {
            if (dsDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsDesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            // Disposing after DataBind does not affect the loop below. DataBind has already copied
            // every row into list items, and the loop reads those items.
            dsDesignation.Dispose();

            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        #endregion
    }

    /// <summary>
    /// Fills the category list and the type list in the same way, each from its own query with an
    /// empty filter argument. A null result leaves that list as it was, and each list gets
    /// tooltips.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        #region BindingEmployeeCategoryandType
        DataSet dsCategory = new DataSet();
        dsCategory = objEmployee.SelectCategoryDetailsEmployee("");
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
        #endregion
    }

    /// <summary>
    /// Server validator for the from date. It rebuilds strFromdate from the posted text so the
    /// check uses the current input, then compares that date with today.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {
        #region  ValidateFromDate

        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Today at midnight is the reference point for the day difference.
            DateTime dtempcurdate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtempdatedt = DateTime.Parse(strFromdate);
            TimeSpan t1 = dtempdatedt.Subtract(dtempcurdate);
            // TimeSpan.Days drops any fraction. A from date of tomorrow gives 1 and fails, today
            // gives 0 and passes, and ten days ago gives -10 and passes.
            int days = t1.Days;
            // A from date of today or earlier passes. Any future date fails and shows the
            // localized alert. If parsing throws, the empty catch leaves IsValid unchanged.
            if (days <= 0)
            { e.IsValid = true; }
            else
            {
                Message((rm.GetString("Alert_EnterValidFromDate", ci)));
                e.IsValid = false;
            }
        }
        catch
        {
        }
        #endregion
    }

    /// <summary>
    /// Server validator for the to date. It takes the same steps as ValidateFromDate but reads
    /// txtToDate and writes strTodate.
    /// </summary>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        #region ValidateToDate
        try
        {
            gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dtempcurdate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtemptodate = DateTime.Parse(strTodate);
            TimeSpan t1 = dtemptodate.Subtract(dtempcurdate);
            // Example: with today as the 15th, a to date of the 16th gives 1 and fails, while the
            // 15th gives 0 and passes.
            int days = t1.Days;
            // Same rule as ValidateFromDate: the to date may be today or earlier, never later.
            if (days <= 0)
            { e.IsValid = true; }
            else
            {
                Message((rm.GetString("Alert_EnterValidToDate", ci)));
                e.IsValid = false;
            }
        }
        catch
        {
        }
        #endregion
    }

    /// <summary>
    /// Checks the order of the two dates after converting both from the session format. It also
    /// overwrites strFromdate and strTodate with the same values Page_Load derived.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        #region CompareDate
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dttodate = DateTime.Parse(strTodate);
            DateTime dtfromdate = DateTime.Parse(strFromdate);
            TimeSpan t1 = dttodate.Subtract(dtfromdate);
            // Example: a range from the 10th to the 9th gives -1 and fails; from the 10th to the
            // 10th gives 0 and passes.
            int days = t1.Days;
            // The to date must be on or after the from date; both dates may be the same day.
            if (days >= 0)
            { e.IsValid = true; }
            else
            {
                Message((rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci)));
                e.IsValid = false;
            }
        }
        catch
        {
        }
        #endregion
    }

    #region LoadString
    /// <summary>
    /// Sets labels, button captions, radio texts and the first list items from the resource set. A
    /// key missing from an existing set makes GetString return null, which leaves that text empty.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        // The same two non-breaking-space prefix is added before the View, Save, Cancel and Export
        // captions.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblMonthlyAttendanceReport.Text = (rm.GetString("Reports_MonthlyAttendance_MonthlyAttendanceReport", ci));
        lblEmployeeName.Text = (rm.GetString("email_EmployeeName", ci));
        lblEmployeeId.Text = (rm.GetString("email_EmployeeId", ci));
        lblEmpCategory.Text = (rm.GetString("Master_Category", ci));
        lblEmpType.Text = (rm.GetString("Master_Type", ci));
        lblTimePeriod.Text = (rm.GetString("Reports_TimePeriod", ci));
        lblFrom.Text = (rm.GetString("email_FromDate", ci));
        lblTo.Text = (rm.GetString("email_ToDate", ci));
        lblMinimumWorkHours.Text = (rm.GetString("Report_Minimum_Work_Hours", ci));
        lblEmpSwipe.Text = (rm.GetString("TerminalDataType_Card_No", ci));
        reqFromDate.ErrorMessage = (rm.GetString("Alert_PleaseselectFromDate", ci));
        reqToDate.ErrorMessage = (rm.GetString("Alert_PleaseselectToDate", ci));
        // LoadStrings relies on each list already having items at the indexes it relabels: index 0
        // for the category, type, designation and data-loading lists, 0–2 for gender and 0–1 for
        // report type. Otherwise it throws.
        ddlEmpCatagory.Items[0].Text = (rm.GetString("Select", ci));
        ddlEmpType.Items[0].Text = (rm.GetString("Select", ci));

        lblDesignation.Text = (rm.GetString("EmployeeMaster_Designation", ci));
        lblGender.Text = (rm.GetString("EmployeeMaster_Gender", ci));
        ddlGender.Items[0].Text = (rm.GetString("Caption_Both", ci));
        ddlGender.Items[1].Text = (rm.GetString("rbtn_EmployeeMaster_Male", ci));
        ddlGender.Items[2].Text = (rm.GetString("rbtn_EmployeeMaster_Female", ci));
        ddlDesignation.Items[0].Text = (rm.GetString("ExportData_All", ci));

        lblShift.Text = (rm.GetString("Menu_Reports_Shift", ci));
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblReportType.Text = (rm.GetString("MonthlyAttendanceReportType", ci));
        lblDateFilter.Text = (rm.GetString("lbl_DateFilter", ci));

        rbCustom.Text = (rm.GetString("rb_Custom", ci));
        rbpreviousMonth.Text = (rm.GetString("rb_PreviousMonth", ci));
        rbpreviousweek.Text = (rm.GetString("rb_PreviousWeek", ci));
        rbThisMonth.Text = (rm.GetString("rb_ThisMonth", ci));
        rbThisweek.Text = (rm.GetString("rb_ThisWeek", ci));
        lblShift.Text = (rm.GetString("Menu_Reports_Shift", ci));
        lblDataloading.Text = (rm.GetString("EmployeeInOutReportType", ci));
        // Items are relabeled by index, and their values come from wherever the list got them. The
        // 31-day checks in the click handlers compare the selected item's text with "Horizontal",
        // so those checks depend on the text set here.
        rbReportType.Items[0].Text= (rm.GetString("lbl_Vertical", ci));
        rbReportType.Items[1].Text = (rm.GetString("lbl_Horizontal", ci));
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        ddlDataLoading.Items[0].Text = (rm.GetString("ExportData_All", ci));
    }
    #endregion

    #region Userdefined
    #region UserRights
    /// <summary>
    /// Looks up the view privilege of the session's user group with checkRights. The first row of
    /// the result decides whether the View button is shown.
    /// </summary>
    private void UserRights()
    {
        // Convert.ToInt32 on a missing userGroup_Id gives 0, so an unset session value looks up
        // rights for group 0.
        ds_Checkuser = objCheckUser.checkRights(40, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv counts as permission to view. Only an explicit value other than 1
            // hides the View button.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value) || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
            // When the group has no rights row for menu 40, the user is sent back to the reports
            // landing page.
            Response.Redirect("ReportsLandingPage.aspx");
        }

    }
    #endregion
    #endregion

    private void LB_PreRender(object sender, System.EventArgs e)
    {
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    #region Events

    #region btn_View_Click
    /// <summary>
    /// To populate the details of the selected employee
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Nothing is queried unless every validator on the page has passed.
        if (Page.IsValid)
        {
            string strFilter = "";
            #region vertical

            // The 31-day limit applies only when the selected item's text is "Horizontal". The
            // report choice further down uses the item value instead.
            if (rbReportType.SelectedItem.Text == "Horizontal")
            {
                gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
                string mstrfromdate = txtFromDate.Text.Trim();
                string mstrtodate = txtToDate.Text.Trim();

                mstrfromdate = objCommon.DateConvertion(gstrDateFormat, mstrfromdate);
                mstrtodate = objCommon.DateConvertion(gstrDateFormat, mstrtodate);

                // The from date is cut to midnight, but the to date keeps any time part. Only the
                // to date can add a fraction of a day, and TimeSpan.Days drops that fraction.
                DateTime dtempdatedt = Convert.ToDateTime(mstrfromdate).Date;
                DateTime dtemptodate = DateTime.Parse(mstrtodate);

                TimeSpan t1 = dtemptodate.Subtract(dtempdatedt);
                int days = t1.Days;
                // The day count is inclusive of both ends. The 1st to the 31st of a month gives 30
                // + 1 = 31 and is allowed; a 32-day span is rejected.
                days = days + 1;

                // Example: 1 March to 1 April gives Days 31, and adding one makes 32, so the
                // request stops with the message and nothing is queried.
                if (days > 31)
                {
                    Message("Selected Date range should not exceed 31 Days");
                    return;
                }
            }
            #endregion

            // An empty text box sends an empty date argument. A filled one sends the value
            // Page_Load converted, not the typed text.
            string strfromdate = "";
            string strtodate = "";
            if (txtFromDate.Text != "")
                strfromdate = strFromdate;
            if (txtToDate.Text != "")
                strtodate = strTodate;
            string cmp_Nodes = string.Empty;
            string emp_SelectedValueL = string.Empty;
            string empname = string.Empty;
            string emp_ID = string.Empty;
            string strswipe = string.Empty;
            // The shift drop-down always has a numeric value, because the "All" item is 0 and
            // bound items use Shift_Id.
            int shifttype = Convert.ToInt32(ddlShift.SelectedValue);
            // For individual users emp_SelectedValueL stays empty, so the horizontal query and the
            // viewer URL receive an empty name as well.
            if (intIndividualUser >=1 )
            {
                empname = string.Empty;
                cmp_Nodes = string.Empty;
                emp_ID = System.Convert.ToString(Session["EmployeeCodeId"]);
            }
            else
            {
                empname = System.Convert.ToString(txtEmployeeName.Text);
                emp_ID = System.Convert.ToString(txtEmployeeId.Text.Trim());
                // Single quotes are doubled in the name and swipe card text before they are passed
                // on and put into the viewer URL.
                emp_SelectedValueL = txtEmployeeName.Text.Replace("'", "''");
                // Convert.ToInt16 on a missing parentLevelId gives 0. Page_Load sets that key to
                // null on every first load, so the level filter is built from parent level 0
                // unless the key is set again after that load.
                cmp_Nodes = rptcommon.getNodes((int)System.Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }
            // EmpAutoId is kept as text and converted with Convert.ToInt64 in the vertical query.
            // A session value that is not a whole number throws there.
            string EmpAutoId = "0";
            // EmpAutoId stays 0 unless Session["ReportsBasedOn"] is set to something other than
            // "False"; in that case the session's EmpAutoID is used.
            if (Session["ReportsBasedOn"] != null)
            {
                if (System.Convert.ToString(Session["ReportsBasedOn"]) == "False")
                {
                    EmpAutoId = "0";
                }
                else
                {
                    EmpAutoId = System.Convert.ToString(Session["EmpAutoID"]);
                }
            }
            
            strswipe = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
            // The minimum work hours are passed as the raw text box value, with no parsing on this
            // page.
            string strminwork = Convert.ToString(txtMinWorkHours.Text);

            String s = "";
            // The written fragment starts with a doctype and a compatibility meta tag, then the
            // script, all ahead of the normal page markup.
            s += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            s += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            s += "<script language='javascript'>";

            #region vertical
            DataSet ds = new DataSet();
            // Shown when the query returns no rows. It also closes the window, which only matters
            // when the page runs as a popup.
            string strtmp = "<script language='javascript'>";
            strtmp += "alert('" + (rm.GetString("Alert_Thereisnorecord", ci)) + "');" + "window.close();";
            strtmp += "</script>";
            // Only the value "0" selects the vertical query. Any other selected value, including
            // none, takes the horizontal branch.
            if (rbReportType.SelectedValue == "0")
            {
                // The vertical query gets the raw employee name, the EmpAutoId chosen by
                // ReportsBasedOn as a long, and a final argument of 0.
                ds = rptEmp.SelectMonthlyAttendanceReport(strminwork, strfromdate, strtodate, empname, cmp_Nodes, emp_ID, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strswipe, (int)System.Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, shifttype, Convert.ToInt32(ddlDataLoading.SelectedValue), Convert.ToInt64(EmpAutoId), 0);
                // "Table" is the name a data adapter gives the first table it fills. A missing
                // table or zero rows shows the no-record alert and stops the handler.
                if ((ds.Tables["Table"] == null) || (ds.Tables["Table"].Rows.Count == 0))
                {
                    Page.RegisterStartupScript("Display Message", strtmp);
                    return;
                }
                // The result set is kept in session, under a different key for each layout, for
                // the report viewer page opened below.
                Session["MonthlyAttendanceVertical"] = ds;

                // The viewer gets its rows through the session key above. The query string repeats
                // the filters along with the report name and the data-loading choice. GradeLevel
                // is read with ToString here, so a missing session key throws.
                string strViewerUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=MonthlyAttendance&MonthlydataLoadingVer=" + Convert.ToInt32(ddlDataLoading.SelectedValue) + "&dtFrom=" + strfromdate + "&dtTo=" + strtodate + "&empid=" + emp_ID + "&shft=" + shifttype + "&EmpName=" + emp_SelectedValueL + "&Level=" + cmp_Nodes + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]).ToString() + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + this.Session["GradeLevel"].ToString() + "&MinWorkHours=" + strminwork + "&SwipeCard=" + strswipe + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue;
                // JavaScriptStringEncode keeps quotes and backslashes in the filter values from
                // ending the window.open string.
                s += "window.open('" + HttpUtility.JavaScriptStringEncode(strViewerUrl) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
            }
            #endregion
            else
            {
                // The horizontal detail query takes the quote-doubled name and passes
                // Session["EmpAutoID"] directly, not the ReportsBasedOn choice used by the
                // vertical query.
                ds = rptEmp.SelectMonthlyAttendanceDetailReport(strminwork, strfromdate, strtodate, emp_SelectedValueL, cmp_Nodes, emp_ID, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strswipe, (int)System.Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, shifttype, Convert.ToInt32(ddlDataLoading.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                if ((ds.Tables["Table"] == null) || (ds.Tables["Table"].Rows.Count == 0))
                {
                    Page.RegisterStartupScript("Display Message", strtmp);
                    return;
                }
                // Each layout has its own key, so a vertical result and a horizontal result can be
                // held in session at the same time.
                Session["MonthlyAttendanceHorizontal"] = ds;
                // Built like the vertical URL apart from the report name. GradeLevel goes through
                // Convert.ToString, so a missing session key gives an empty value instead of
                // throwing.
                string strViewerUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=MonthlyAttendanceDetail&MonthlydataLoadingVer=" + Convert.ToInt32(ddlDataLoading.SelectedValue) + "&dtFrom=" + strfromdate + "&dtTo=" + strtodate + "&empid=" + emp_ID + "&shft=" + shifttype + "&EmpName=" + emp_SelectedValueL + "&Level=" + cmp_Nodes + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&MinWorkHours=" + strminwork + "&SwipeCard=" + strswipe + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue;
                s += "window.open('" + HttpUtility.JavaScriptStringEncode(strViewerUrl) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
            }

            s += "</script>";


            // The script is written straight into the response ahead of the page markup instead of
            // being registered, so it runs as soon as the browser reads it.
            Response.Write(s);
        }

    }
    #endregion

    #region btnSave_Click
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string swipe = "";
            if (Page.IsValid)
            {
                string strfromdate = "";
                string strtodate = "";

                if (txtFromDate.Text != "")
                    strfromdate = strFromdate;
                if (txtToDate.Text != "")
                    strtodate = strTodate;
                string cmp_Nodes = string.Empty;
                string emp_SelectedValueL = string.Empty;
                string empname = string.Empty;
                string emp_ID = string.Empty;
                // The shift is stored as the integer it parses to, and 0 stands for the "All"
                // item.
                int shifttype = Convert.ToInt32(ddlShift.SelectedValue);
                if (intIndividualUser >= 1)
                {
                    empname = string.Empty;
                    cmp_Nodes = string.Empty;
                    emp_ID = System.Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empname = System.Convert.ToString(txtEmployeeName.Text);
                    emp_ID = System.Convert.ToString(txtEmployeeId.Text.Trim());
                    emp_SelectedValueL = txtEmployeeName.Text.Replace("'", "''");
                    // The level filter from getNodes is stored with its commas turned into '~',
                    // the same escaping used for the name and the id below.
                    cmp_Nodes = rptcommon.getNodes((int)System.Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    // The saved filter string is comma-separated, so commas inside values are
                    // stored as '~'. Page_Load turns them back into commas when it restores the
                    // filters.
                    if (cmp_Nodes.Contains(","))
                    {
                        cmp_Nodes = cmp_Nodes.Replace(",", "~");
                    }
                    if (emp_SelectedValueL.Contains(","))
                    {
                        emp_SelectedValueL = emp_SelectedValueL.Replace(",", "~");
                    }
                    if (emp_ID.Contains(","))
                    {
                        emp_ID = emp_ID.Replace(",", "~");
                    }
                }
                // Quotes in the swipe card text are doubled before it is stored.
                swipe = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
                string strminwork = Convert.ToString(txtMinWorkHours.Text);

                StringBuilder strEmployeeFilters = new StringBuilder();

                #region vertical
                // Both branches write the same first 16 pairs in the same order, so Page_Load's
                // fixed indexes work for either layout.
                if (rbReportType.SelectedValue == "0")
                {
                    strEmployeeFilters.Append("@MinWorkHours=" + strminwork + ",");
                    // No real date range is stored. The literal Duration_From and Duration_To
                    // words sit where the dates would go.
                    strEmployeeFilters.Append("@fromDat= Duration_From ,");
                    strEmployeeFilters.Append("@ToDat= Duration_To ,");
                    strEmployeeFilters.Append("@EmployeeId=" + emp_ID + ",");
                    strEmployeeFilters.Append("@shift=" + shifttype + ",");
                    strEmployeeFilters.Append("@EmployeeName=" + emp_SelectedValueL + ",");
                    strEmployeeFilters.Append("@LevelID=" + cmp_Nodes + ",");
                    strEmployeeFilters.Append("@employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + ",");
                    strEmployeeFilters.Append("@employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + ",");
                    strEmployeeFilters.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                    strEmployeeFilters.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strEmployeeFilters.Append("@EmpSwipeCard=" + swipe + ",");
                    // ParentId is read with Convert.ToInt32, so a missing parentLevelId is stored
                    // as 0.
                    strEmployeeFilters.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                    strEmployeeFilters.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strEmployeeFilters.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strEmployeeFilters.Append("@DataLoading=" + Convert.ToInt32(ddlDataLoading.SelectedValue) + ",");
                    // The vertical string has an extra Export pair at the end. The horizontal one
                    // ends at EmpAutoId, so the two strings have different lengths.
                    strEmployeeFilters.Append("@EmpAutoId=0,");
                    strEmployeeFilters.Append("@Export=0");
                    
                }
                #endregion
                else
                {
                    strEmployeeFilters.Append("@MinWorkHours=" + strminwork + ",");
                    strEmployeeFilters.Append("@fromDat= Duration_From ,");
                    strEmployeeFilters.Append("@ToDat= Duration_To ,");
                    strEmployeeFilters.Append("@EmployeeId=" + emp_ID + ",");
                    strEmployeeFilters.Append("@shift=" + shifttype + ",");
                    strEmployeeFilters.Append("@EmployeeName=" + emp_SelectedValueL + ",");
                    strEmployeeFilters.Append("@LevelID=" + cmp_Nodes + ",");
                    strEmployeeFilters.Append("@employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + ",");
                    strEmployeeFilters.Append("@employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + ",");
                    strEmployeeFilters.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                    strEmployeeFilters.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strEmployeeFilters.Append("@EmpSwipeCard=" + swipe + ",");
                    strEmployeeFilters.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                    strEmployeeFilters.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strEmployeeFilters.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strEmployeeFilters.Append("@DataLoading=" + Convert.ToInt32(ddlDataLoading.SelectedValue) + ",");
                    strEmployeeFilters.Append("@EmpAutoId=0");
                }

                Session["hdnReportFilters"] = string.Empty;
                // The StringBuilder itself is stored, not a string. Page_Load reads it back
                // through Convert.ToString.
                Session["hdnReportFilters"] = strEmployeeFilters;
                // The report type is kept apart from the filter string. Page_Load reads it from
                // this key when it restores filters without a ScheduleId.
                Session["ReportType"] = rbReportType.SelectedValue;

                // The script is written straight into the response, so it runs in the posting page
                // as soon as the browser reads it and reaches that page's top window and parent.
                string strfilters = "<script language=\"javascript\">";
                // Copies the filters, report type and company id into hidden fields of the top
                // parent window, then hides the modal. The element ids must match the parent
                // page's generated client ids.
                strfilters += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(strEmployeeFilters.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + HttpUtility.JavaScriptStringEncode(rbReportType.SelectedValue) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';}";
                // parent.$ calls the parent page's jQuery, so that page must load jQuery with the
                // modal plugin and contain an element with id myModalReport.
                strfilters += "parent.$('#myModalReport').modal('hide');";
                strfilters += "</script>";
                Response.Write(strfilters);
            }
        }
        catch
        {
        }
    }
    #endregion

    #region btnBack_Click
    /// <summary>
    /// Cancel only closes the parent modal. Neither session key is touched, so filters saved
    /// earlier stay in place.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string strLog = "<script language='javascript'>";
        // Closes the modal in the parent page without saving anything.
        strLog += "parent.$('#myModalReport').modal('hide');";
        strLog += "</script>";
        // Registered as a startup script, so it runs once this page has been reloaded after the
        // postback.
        Page.RegisterStartupScript("close report window", strLog);
    }
    #endregion
    #region btn_Export_Click
    /// <summary>
    /// Exports the vertical monthly attendance report to Excel
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        // Exports only the vertical layout. It repeats the range and filter steps of
        // btn_View_Click, runs the vertical query and streams an NPOI .xls workbook with a data
        // sheet and a legend sheet.
        if (Page.IsValid)
        {
            DataSet ds = new DataSet();
            string swipe = "";
            string strExportOption = "0";
            #region vertical

            // The same 31-day inclusive limit as in btn_View_Click, tested on the item text.
            if (rbReportType.SelectedItem.Text == "Horizontal")
            {
                gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
                string mstrfromdate = txtFromDate.Text.Trim();
                string mstrtodate = txtToDate.Text.Trim();

                mstrfromdate = objCommon.DateConvertion(gstrDateFormat, mstrfromdate);
                mstrtodate = objCommon.DateConvertion(gstrDateFormat, mstrtodate);

                DateTime dtempdatedt = Convert.ToDateTime(mstrfromdate).Date;
                DateTime dtemptodate = DateTime.Parse(mstrtodate);

                TimeSpan t1 = dtemptodate.Subtract(dtempdatedt);
                int days = t1.Days;
                days = days + 1;

                if (days > 31)
                {
                    Message("Selected Date range should not exceed 31 Days");
                    return;
                }
            }
            #endregion

            string strfromdate = "";
            string strtodate = "";
            if (txtFromDate.Text != "")
                strfromdate = strFromdate;
            if (txtToDate.Text != "")
                strtodate = strTodate;
            string cmp_Nodes = string.Empty;
            string emp_SelectedValueL = string.Empty;
            string empname = string.Empty;
            string emp_ID = string.Empty;
            int shifttype = Convert.ToInt32(ddlShift.SelectedValue);
            if (intIndividualUser >= 1)
            {
                empname = string.Empty;
                cmp_Nodes = string.Empty;
                emp_ID = System.Convert.ToString(Session["EmployeeCodeId"]);
            }
            else
            {
                empname = System.Convert.ToString(txtEmployeeName.Text);
                emp_ID = System.Convert.ToString(txtEmployeeId.Text).Trim();
                emp_SelectedValueL = txtEmployeeName.Text.Replace("'", "''");
                cmp_Nodes = rptcommon.getNodes((int)System.Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }
            swipe = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
            string strminwork = Convert.ToString(txtMinWorkHours.Text);
            // strExportOption acts as the EmpAutoId passed to the vertical query, chosen by the
            // same ReportsBasedOn rule as in btn_View_Click.
            if (Session["ReportsBasedOn"] != null)
            {
                if (System.Convert.ToString(Session["ReportsBasedOn"]) == "False")
                {
                    strExportOption = "0";
                }
                else
                {
                    strExportOption = System.Convert.ToString(Session["EmpAutoID"]);
                }
            }

            #region vertical
            if (rbReportType.SelectedValue == "0")
            {
                // Unlike the view query, this call passes the quote-doubled name and converts
                // category, type, designation and parent level through Convert.ToInt16. Values
                // above 32767 throw OverflowException.
                ds = rptEmp.SelectMonthlyAttendanceReport(strminwork, strfromdate, strtodate, emp_SelectedValueL, cmp_Nodes, emp_ID, (int)System.Convert.ToInt16(ddlEmpCatagory.SelectedValue), (int)System.Convert.ToInt16(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), swipe, (int)System.Convert.ToInt16(this.Session["parentLevelId"]), (int)System.Convert.ToInt16(ddlDesignation.SelectedValue), ddlGender.SelectedValue, shifttype, Convert.ToInt32(ddlDataLoading.SelectedValue), Convert.ToInt64(strExportOption), 0);                
                if ((ds.Tables["Table"] == null) || (ds.Tables["Table"].Rows.Count == 0))
                {
                    string strtmp = "<script language='javascript'>";
                    strtmp += "alert('" + (rm.GetString("Alert_Thereisnorecord", ci)) + "');";
                    strtmp += "</script>";
                    Page.RegisterStartupScript("Display Message", strtmp);
                    return;
                }
                // Starts as an empty table, so the Rows.Count test below has something to read
                // when no company heading is fetched.
                DataTable dtHeader = new DataTable();
                // The ten totals are kept in minutes, one for each totals column from 10 to 19.
                // Each is reset after an employee's totals row is written.
                double iSumOfBreakHent = 0.0;
                double iSumOfLunchHent = 0.0;
                double iSumOfHentwork = 0.0;
                double iSumOfLateHent = 0.0;
                double iSumOfEarlyHent = 0.0;
                double iSumOfOtHent = 0.0;
                double iSumOfWoOtHent = 0.0;
                double iSumOfHoOtHent = 0.0;
                double iSumOfSWHHent = 0.0;
                double iSumOfDWHHent = 0.0;
                // A company heading row is added only when a parent level is set. Otherwise
                // dtHeader stays empty and the sheet starts with the date-range title.
                if (Convert.ToInt16(this.Session["parentLevelId"]) != 0)
                {
                    dtHeader = rptEmp.getHeader((int)System.Convert.ToInt16(this.Session["parentLevelId"]));
                }
                // HSSFWorkbook writes the binary .xls format, which matches the .xls file name and
                // the ms-excel content type set below.
                HSSFWorkbook hssfworkbook = new HSSFWorkbook();
                ISheet sheet1 = hssfworkbook.CreateSheet("Monthly Attendance Report");
                sheet1.IsPrintGridlines = true;
                sheet1.VerticallyCenter = true;
                // iIndex is the next row to write on the first sheet. Every row write moves it
                // forward.
                int iIndex = 0;
                IRow headerrow = sheet1.CreateRow(iIndex);



                // Bold maroon font shared by the column headings, the legend entries and the
                // centered titles.
                NPOI.HSSF.UserModel.HSSFFont Font = (NPOI.HSSF.UserModel.HSSFFont)hssfworkbook.CreateFont();
                Font.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
                Font.Color = NPOI.HSSF.Util.HSSFColor.Maroon.Index;
                NPOI.HSSF.UserModel.HSSFCellStyle Headercellstyle = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                Headercellstyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                Headercellstyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                Headercellstyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                Headercellstyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                Headercellstyle.SetFont(Font);
                NPOI.HSSF.UserModel.HSSFCellStyle headerStyle1 = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerStyle1.SetFont(Font);
                // Centered bold maroon style for the company heading and the date-range title.
                NPOI.HSSF.UserModel.HSSFCellStyle headerStyle2 = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerStyle2.SetFont(Font);
                headerStyle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;


                // Black 10-point bold font, used only by the totals rows through style2.
                NPOI.HSSF.UserModel.HSSFFont hFont1 = (NPOI.HSSF.UserModel.HSSFFont)hssfworkbook.CreateFont();
                hFont1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
                hFont1.Color = (short)NPOI.HSSF.Util.HSSFColor.Black.Index;
                hFont1.FontHeightInPoints = 10;
                // Plain style with thin borders, applied to every data cell.
                NPOI.HSSF.UserModel.HSSFCellStyle style3 = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                style3.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                style3.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style3.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style3.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                NPOI.HSSF.UserModel.HSSFCellStyle style2 = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
                style2.SetFont(hFont1);
                style2.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                style2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                // Only the first column of the first row of the heading table is used, and it is
                // written across the merged width.
                if (dtHeader.Rows.Count > 0)
                {
                    headerrow.CreateCell(0).SetCellValue(Convert.ToString(dtHeader.Rows[0][0]));
                    // Merges columns 0 to 21 so the heading spans all 22 report columns.
                    sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(iIndex, iIndex, 0, 21));
                    headerrow.GetCell(0).CellStyle = headerStyle2;
                    iIndex++;
                    // The title then goes on the next row: row 1 when a heading is present, row 0
                    // when there is none.
                    headerrow = sheet1.CreateRow(iIndex);
                }
                string strtimeformat = string.Empty;
                // The time format comes from ITimeFormat in session and only affects the In Time
                // and Out Time columns.
                string strtimeFormat = Convert.ToString(this.Session["ITimeFormat"]);
                // Any session time format other than "HH:mm" falls back to the 12-hour "hh:mm tt".
                if (strtimeFormat == "HH:mm")
                {
                    strtimeformat = "HH:mm";
                }
                else
                {
                    strtimeformat = "hh:mm tt";
                }
                // The title shows the dates exactly as typed in the text boxes, not the converted
                // values sent to the query.
                headerrow.CreateCell(0).SetCellValue("Monthly Attendance report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
                headerrow.GetCell(0).CellStyle = headerStyle2;
                sheet1.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(iIndex, iIndex, 0, 21));
                iIndex++;
                headerrow = sheet1.CreateRow(iIndex);

                // Moving the index again leaves one empty row between the title and the column
                // headings.
                iIndex++;
                // Example without a heading: the title is on row 0, row 1 is blank, the headings
                // are on row 2 and data starts on row 3. With a heading, each of these moves down
                // one row.
                headerrow = sheet1.CreateRow(iIndex);
                headerrow.CreateCell(0).SetCellValue("Sl.No");
                headerrow.CreateCell(1).SetCellValue("Level");
                headerrow.CreateCell(2).SetCellValue("Employee Id");
                headerrow.CreateCell(3).SetCellValue("Employee Name");
                headerrow.CreateCell(4).SetCellValue("Designation");
                headerrow.CreateCell(5).SetCellValue("G");
                headerrow.CreateCell(6).SetCellValue("Date");
                headerrow.CreateCell(7).SetCellValue("SSN");
                headerrow.CreateCell(8).SetCellValue("In Time");
                headerrow.CreateCell(9).SetCellValue("Out Time");
                headerrow.CreateCell(10).SetCellValue("TBH");
                headerrow.CreateCell(11).SetCellValue("TLH");
                headerrow.CreateCell(12).SetCellValue("HW");
                headerrow.CreateCell(13).SetCellValue("Late Entry Hrs");
                headerrow.CreateCell(14).SetCellValue("Early Exit Hrs");
                headerrow.CreateCell(15).SetCellValue("WD-OT Hours");
                headerrow.CreateCell(16).SetCellValue("WO-OT Hours");
                headerrow.CreateCell(17).SetCellValue("H-OT Hours");
                headerrow.CreateCell(18).SetCellValue("SWH");
                headerrow.CreateCell(19).SetCellValue("DWH");
                headerrow.CreateCell(20).SetCellValue("First Session");
                headerrow.CreateCell(21).SetCellValue("Second Session");
                // All 22 heading cells exist at this point, so each GetCell call returns a cell.
                for (int j = 0; j <= 21; j++)
                {
                    headerrow.GetCell(j).CellStyle = Headercellstyle;
                }
                iIndex++;
                // The try covers both the row writing and the file download, and the catch below
                // handles an exception from either.
                try
                {
                    // Holds the EMPLOYEE_ID of the previous row, and is empty before the first
                    // row.
                    string swipeindex = string.Empty;
                    // Serial number for the next employee block. It only rises when a new employee
                    // starts.
                    int SL_No = 1;
                    // iHent and iHentwork hold one row's early-exit and late-entry minutes while
                    // they are formatted. iSumHentwork and iSumDent hold one row's SWH and DWH
                    // minutes.
                    long iHent;
                    long iHentwork;
                    long iSumHentwork = 0;
                    long iSumDent = 0;
                    foreach (DataRow rowItem in ds.Tables[0].Rows)
                    {
                        // Starts a new employee block whenever EMPLOYEE_ID differs from the
                        // previous row. This grouping only works when the rows come back ordered
                        // by employee; otherwise one employee gets several numbered blocks, each
                        // with its own totals row.
                        if ((swipeindex == string.Empty || swipeindex != Convert.ToString(rowItem["EMPLOYEE_ID"])))
                        {
                            // SL_No is still 1 before the first employee has been written, so
                            // there is no earlier block to total. From the second employee on, the
                            // previous employee's totals row is written first and the sums are
                            // reset to zero.
                            if (SL_No > 1)
                            {
                                // The totals row puts its label in column 9 under Out Time and the
                                // sums in columns 10 to 19, each under the matching heading.
                                headerrow = sheet1.CreateRow(iIndex);
                                headerrow.CreateCell(9).SetCellValue("Total Hours:");
                                headerrow.GetCell(9).CellStyle = style2;
                                // The sums are in minutes. (int)TotalHours is used instead of
                                // Hours so that totals over a day keep counting: 1530 minutes
                                // gives "25:30", not "01:30".
                                TimeSpan T1 = TimeSpan.FromMinutes(iSumOfBreakHent);
                                headerrow.CreateCell(10).SetCellValue(String.Format("{0:00}:{1:00}", (int)T1.TotalHours, T1.Minutes));
                                headerrow.GetCell(10).CellStyle = style2;
                                iSumOfBreakHent = 0.0;
                                TimeSpan T2 = TimeSpan.FromMinutes(iSumOfLunchHent);
                                headerrow.CreateCell(11).SetCellValue(String.Format("{0:00}:{1:00}", (int)T2.TotalHours, T2.Minutes));
                                headerrow.GetCell(11).CellStyle = style2;
                                iSumOfLunchHent = 0.0;
                                TimeSpan T3 = TimeSpan.FromMinutes(iSumOfHentwork);
                                headerrow.CreateCell(12).SetCellValue(String.Format("{0:00}:{1:00}", (int)T3.TotalHours, T3.Minutes));
                                headerrow.GetCell(12).CellStyle = style2;
                                iSumOfHentwork = 0.0;
                                TimeSpan T4 = TimeSpan.FromMinutes(iSumOfLateHent);
                                headerrow.CreateCell(13).SetCellValue(String.Format("{0:00}:{1:00}", (int)T4.TotalHours, T4.Minutes));
                                headerrow.GetCell(13).CellStyle = style2;
                                iSumOfLateHent = 0.0;
                                TimeSpan T5 = TimeSpan.FromMinutes(iSumOfEarlyHent);
                                headerrow.CreateCell(14).SetCellValue(String.Format("{0:00}:{1:00}", (int)T5.TotalHours, T5.Minutes));
                                headerrow.GetCell(14).CellStyle = style2;
                                iSumOfEarlyHent = 0.0;
                                TimeSpan T6 = TimeSpan.FromMinutes(iSumOfOtHent);
                                headerrow.CreateCell(15).SetCellValue(String.Format("{0:00}:{1:00}", (int)T6.TotalHours, T6.Minutes));
                                headerrow.GetCell(15).CellStyle = style2;
                                iSumOfOtHent = 0.0;
                                TimeSpan T7 = TimeSpan.FromMinutes(iSumOfWoOtHent);
                                headerrow.CreateCell(16).SetCellValue(String.Format("{0:00}:{1:00}", (int)T7.TotalHours, T7.Minutes));
                                headerrow.GetCell(16).CellStyle = style2;
                                iSumOfWoOtHent = 0.0;
                                TimeSpan T8 = TimeSpan.FromMinutes(iSumOfHoOtHent);
                                headerrow.CreateCell(17).SetCellValue(String.Format("{0:00}:{1:00}", (int)T8.TotalHours, T8.Minutes));
                                headerrow.GetCell(17).CellStyle = style2;
                                iSumOfHoOtHent = 0.0;
                                TimeSpan T9 = TimeSpan.FromMinutes(iSumOfSWHHent);
                                headerrow.CreateCell(18).SetCellValue(String.Format("{0:00}:{1:00}", (int)T9.TotalHours, T9.Minutes));
                                headerrow.GetCell(18).CellStyle = style2;
                                iSumOfSWHHent = 0.0;
                                TimeSpan T10 = TimeSpan.FromMinutes(iSumOfDWHHent);
                                headerrow.CreateCell(19).SetCellValue(String.Format("{0:00}:{1:00}", (int)T10.TotalHours, T10.Minutes));
                                headerrow.GetCell(19).CellStyle = style2;
                                iSumOfDWHHent = 0.0;
                                iIndex++;
                            }

                            // First row of a block: the serial number goes in column 0 and is then
                            // increased, so the next employee gets the next number.
                            headerrow = sheet1.CreateRow(iIndex);

                            headerrow.CreateCell(0).SetCellValue(Convert.ToString(SL_No));
                            SL_No++;
                        }
                        else
                        {
                            // Later rows of the same employee leave column 0 empty.
                            headerrow = sheet1.CreateRow(iIndex);
                            headerrow.CreateCell(0).SetCellValue(string.Empty);
                        }
                        // Columns 1 to 7 are copied as text straight from the row, in the same
                        // order as the headings.
                        headerrow.CreateCell(1).SetCellValue(Convert.ToString(rowItem["BRANCHNAME"]));
                        headerrow.CreateCell(2).SetCellValue(Convert.ToString(rowItem["EMPLOYEE_ID"]));
                        headerrow.CreateCell(3).SetCellValue(Convert.ToString(rowItem["EMPNAME"]));
                        headerrow.CreateCell(4).SetCellValue(Convert.ToString(rowItem["DESIGNATION"]));
                        headerrow.CreateCell(5).SetCellValue(Convert.ToString(rowItem["GENDER"]));
                        headerrow.CreateCell(6).SetCellValue(Convert.ToString(rowItem["DATE"]));
                        headerrow.CreateCell(7).SetCellValue(Convert.ToString(rowItem["SHIFT_SHORTNAME"]));
                        // An empty value or "00:00" is left blank so that days with no punch show
                        // no time. Other values are parsed as a date-time and shown in the chosen
                        // time format.
                        if (Convert.ToString(rowItem["INTIME"]) == string.Empty || Convert.ToString(rowItem["INTIME"]) == "00:00")
                            headerrow.CreateCell(8).SetCellValue(Convert.ToString(""));
                        else
                        {
                            // Convert.ToDateTime reads the stored time text, and the chosen format
                            // prints it again. A value of 13:05 shows as 13:05 with HH:mm and as
                            // 01:05 PM with hh:mm tt under an English culture. Text that does not
                            // parse throws and ends the export in the catch below.
                            headerrow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(rowItem["INTIME"])).ToString(strtimeformat));
                        }

                        if (Convert.ToString(rowItem["OUTTIME"]) == string.Empty || Convert.ToString(rowItem["OUTTIME"]) == "00:00")
                            headerrow.CreateCell(9).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(rowItem["OUTTIME"])).ToString(strtimeformat));
                        }

                        // The break cell shows the stored text, while the total uses the separate
                        // BREAKHOURSMINS minute column, so the cell and the total come from
                        // different fields.
                        if (Convert.ToString(rowItem["BREAKHOURS"]) == string.Empty || Convert.ToString(rowItem["BREAKHOURS"]) == "00:00")
                            headerrow.CreateCell(10).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(10).SetCellValue(Convert.ToString(rowItem["BREAKHOURS"]));
                        }
                        // A null minute value adds nothing to the total. The same rule holds for
                        // the lunch and worked minutes below.
                        if (rowItem["BREAKHOURSMINS"] != System.DBNull.Value)
                        {
                            iSumOfBreakHent = iSumOfBreakHent + Convert.ToDouble(rowItem["BREAKHOURSMINS"]);
                        }
                        if (Convert.ToString(rowItem["LUNCHHOURS"]) == string.Empty || Convert.ToString(rowItem["LUNCHHOURS"]) == "00:00")
                            headerrow.CreateCell(11).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(11).SetCellValue(Convert.ToString(rowItem["LUNCHHOURS"]));
                        }
                        if (rowItem["LUNCHHOURSMINS"] != System.DBNull.Value)
                        {
                            iSumOfLunchHent = iSumOfLunchHent + Convert.ToDouble(rowItem["LUNCHHOURSMINS"]);
                        }
                        if (Convert.ToString(rowItem["HRSWORK"]) == string.Empty || Convert.ToString(rowItem["HRSWORK"]) == "00:00")
                            headerrow.CreateCell(12).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(12).SetCellValue(Convert.ToString(rowItem["HRSWORK"]));
                        }
                        // Worked minutes for the total come from TOTALMINSWORKED, not from the
                        // HRSWORK text shown in column 12.
                        if (rowItem["TOTALMINSWORKED"] != System.DBNull.Value)
                        {
                            iSumOfHentwork = iSumOfHentwork + Convert.ToDouble(rowItem["TOTALMINSWORKED"]);
                        }
                        // LATEINMIN is read without a DBNull check. Convert.ToInt64 throws on
                        // DBNull, so this column must always hold a number.
                        iHentwork = Convert.ToInt64(rowItem["LATEINMIN"]);
                        // The late minutes are added to the total as a double, and the long copy
                        // read just above is formatted for the cell.
                        iSumOfLateHent = iSumOfLateHent + Convert.ToDouble(rowItem["LATEINMIN"]);
                        // Formats a minute count as zero-padded "hh:mm". For example, 75 becomes
                        // "01:15" and 605 becomes "10:05". Hours above 99 simply print with more
                        // digits.
                        string hrslateentry = ((1 == Convert.ToString((iHentwork / 60)).Length ? "0" + Convert.ToString((iHentwork / 60)) : Convert.ToString((iHentwork / 60))) + ":" + (1 == Convert.ToString((iHentwork % 60)).Length ? "0" + Convert.ToString((iHentwork % 60)) : Convert.ToString((iHentwork % 60))));
                        iHentwork = 0;

                        // A zero late or early duration shows as a blank cell, although it still
                        // counts toward the total.
                        if (hrslateentry == "00:00")
                            headerrow.CreateCell(13).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(13).SetCellValue(Convert.ToString(hrslateentry));
                        }
                        // Early exit minutes take the same steps as late entry: read as a long,
                        // added to the total, formatted as hh:mm and left blank when zero.
                        iHent = Convert.ToInt64(rowItem["EARLYOUTMIN"]);
                        iSumOfEarlyHent = iSumOfEarlyHent + Convert.ToDouble(rowItem["EARLYOUTMIN"]);
                        string hrsearlyexit = ((1 == Convert.ToString((iHent / 60)).Length ? "0" + Convert.ToString((iHent / 60)) : Convert.ToString((iHent / 60))) + ":" + (1 == Convert.ToString((iHent % 60)).Length ? "0" + Convert.ToString((iHent % 60)) : Convert.ToString((iHent % 60))));
                        iHent = 0;
                        if (hrsearlyexit == "00:00")
                            headerrow.CreateCell(14).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerrow.CreateCell(14).SetCellValue(Convert.ToString(hrsearlyexit));
                        }

                        // The OT text columns are blanked only when they read exactly "00:00". Any
                        // other value, an empty one included, is printed through Convert.ToString.
                        if (Convert.ToString(rowItem["NORMOT"]) == "00:00")
                        {
                            headerrow.CreateCell(15).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            headerrow.CreateCell(15).SetCellValue(Convert.ToString(rowItem["NORMOT"]));
                        }
                        // NORMOTMIN, OFFOTMIN and HOLOTMIN are also summed without a DBNull check.
                        // Only the break, lunch, worked, SWH and DWH minutes skip null rows.
                        iSumOfOtHent = iSumOfOtHent + Convert.ToDouble(rowItem["NORMOTMIN"]);

                        if (Convert.ToString(rowItem["OFFOT"]) == "00:00")
                        {
                            headerrow.CreateCell(16).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            headerrow.CreateCell(16).SetCellValue(Convert.ToString(rowItem["OFFOT"]));
                        }
                        // The weekly-off OT total uses OFFOTMIN, and the holiday OT total below
                        // uses HOLOTMIN.
                        iSumOfWoOtHent = iSumOfWoOtHent + Convert.ToDouble(rowItem["OFFOTMIN"]);

                        if (Convert.ToString(rowItem["HOLOT"]) == "00:00")
                        {
                            headerrow.CreateCell(17).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            headerrow.CreateCell(17).SetCellValue(Convert.ToString(rowItem["HOLOT"]));
                        }
                        iSumOfHoOtHent = iSumOfHoOtHent + Convert.ToDouble(rowItem["HOLOTMIN"]);

                        String SWph;
                        String DWph;

                        // TOTSUPWORKHRS and TOTDEFWORKHRS are added to the totals as minutes and
                        // printed with the same hh:mm formatting as the late and early columns. A
                        // null shows "00:00" in the cell and adds nothing to the total.
                        if (rowItem["TOTSUPWORKHRS"] != System.DBNull.Value)
                        {
                            iSumOfSWHHent = iSumOfSWHHent + Convert.ToDouble(rowItem["TOTSUPWORKHRS"]);
                            // Example: 480 minutes gives "08:00" and 545 gives "09:05".
                            iSumHentwork = Convert.ToInt64(rowItem["TOTSUPWORKHRS"]);
                            SWph = ((1 == Convert.ToString((iSumHentwork / 60)).Length ? "0" + Convert.ToString((iSumHentwork / 60)) : Convert.ToString((iSumHentwork / 60))) + ":" + (1 == Convert.ToString((iSumHentwork % 60)).Length ? "0" + Convert.ToString((iSumHentwork % 60)) : Convert.ToString((iSumHentwork % 60))));
                            iSumHentwork = 0;
                        }
                        else
                        {
                            SWph = "00:00";
                        }
                        // Unlike the late and early columns, a zero SWH or DWH prints "00:00"
                        // instead of a blank cell.
                        headerrow.CreateCell(18).SetCellValue(Convert.ToString(SWph));

                        if (rowItem["TOTDEFWORKHRS"] != System.DBNull.Value)
                        {
                            iSumOfDWHHent = iSumOfDWHHent + Convert.ToDouble(rowItem["TOTDEFWORKHRS"]);
                            iSumDent = Convert.ToInt64(rowItem["TOTDEFWORKHRS"]);
                            DWph = ((1 == Convert.ToString((iSumDent / 60)).Length ? "0" + Convert.ToString((iSumDent / 60)) : Convert.ToString((iSumDent / 60))) + ":" + (1 == Convert.ToString((iSumDent % 60)).Length ? "0" + Convert.ToString((iSumDent % 60)) : Convert.ToString((iSumDent % 60))));
                            iSumDent = 0;
                        }
                        else
                        {
                            DWph = "00:00";
                        }
                        headerrow.CreateCell(19).SetCellValue(Convert.ToString(DWph));
                        headerrow.CreateCell(20).SetCellValue(Convert.ToString(rowItem["FIRSTSESSION"]));
                        headerrow.CreateCell(21).SetCellValue(Convert.ToString(rowItem["SECONDSESSION"]));

                        // Updated after the row is written, so the next row is compared with this
                        // employee.
                        swipeindex = Convert.ToString(rowItem["EMPLOYEE_ID"]);
                        // Every column 0–21 was created above for this row, so GetCell never
                        // returns null here. Column auto-sizing runs once per data row.
                        for (int j = 0; j <= 21; j++)
                        {
                            headerrow.GetCell(j).CellStyle = style3;
                            sheet1.AutoSizeColumn(j);
                        }
                        iIndex++;
                    }
                    // After the loop, the last employee's totals are still pending because totals
                    // are only written when the next employee starts. This block writes them.
                    headerrow = sheet1.CreateRow(iIndex);
                    // The DataSet was checked for rows before the loop, so one employee's totals
                    // are always pending here and this row is always written.
                    headerrow.CreateCell(9).SetCellValue("Total Hours:");
                    headerrow.GetCell(9).CellStyle = style2;
                    // Same hh:mm formatting as the totals rows inside the loop. For example, 90.0
                    // minutes gives "01:30".
                    TimeSpan T11 = TimeSpan.FromMinutes(iSumOfBreakHent);
                    headerrow.CreateCell(10).SetCellValue(String.Format("{0:00}:{1:00}", (int)T11.TotalHours, T11.Minutes));
                    headerrow.GetCell(10).CellStyle = style2;
                    iSumOfBreakHent = 0.0;
                    TimeSpan T12 = TimeSpan.FromMinutes(iSumOfLunchHent);
                    headerrow.CreateCell(11).SetCellValue(String.Format("{0:00}:{1:00}", (int)T12.TotalHours, T12.Minutes));
                    headerrow.GetCell(11).CellStyle = style2;
                    iSumOfLunchHent = 0.0;
                    TimeSpan T13 = TimeSpan.FromMinutes(iSumOfHentwork);
                    headerrow.CreateCell(12).SetCellValue(String.Format("{0:00}:{1:00}", (int)T13.TotalHours, T13.Minutes));
                    headerrow.GetCell(12).CellStyle = style2;
                    iSumOfHentwork = 0.0;
                    TimeSpan T14 = TimeSpan.FromMinutes(iSumOfLateHent);
                    headerrow.CreateCell(13).SetCellValue(String.Format("{0:00}:{1:00}", (int)T14.TotalHours, T14.Minutes));
                    headerrow.GetCell(13).CellStyle = style2;
                    iSumOfLateHent = 0.0;
                    TimeSpan T15 = TimeSpan.FromMinutes(iSumOfEarlyHent);
                    headerrow.CreateCell(14).SetCellValue(String.Format("{0:00}:{1:00}", (int)T15.TotalHours, T15.Minutes));
                    headerrow.GetCell(14).CellStyle = style2;
                    iSumOfEarlyHent = 0.0;
                    TimeSpan T16 = TimeSpan.FromMinutes(iSumOfOtHent);
                    headerrow.CreateCell(15).SetCellValue(String.Format("{0:00}:{1:00}", (int)T16.TotalHours, T16.Minutes));
                    headerrow.GetCell(15).CellStyle = style2;
                    iSumOfOtHent = 0.0;
                    TimeSpan T17 = TimeSpan.FromMinutes(iSumOfWoOtHent);
                    headerrow.CreateCell(16).SetCellValue(String.Format("{0:00}:{1:00}", (int)T17.TotalHours, T17.Minutes));
                    headerrow.GetCell(16).CellStyle = style2;
                    iSumOfWoOtHent = 0.0;
                    TimeSpan T18 = TimeSpan.FromMinutes(iSumOfHoOtHent);
                    headerrow.CreateCell(17).SetCellValue(String.Format("{0:00}:{1:00}", (int)T18.TotalHours, T18.Minutes));
                    headerrow.GetCell(17).CellStyle = style2;
                    iSumOfHoOtHent = 0.0;
                    TimeSpan T19 = TimeSpan.FromMinutes(iSumOfSWHHent);
                    headerrow.CreateCell(18).SetCellValue(String.Format("{0:00}:{1:00}", (int)T19.TotalHours, T19.Minutes));
                    headerrow.GetCell(18).CellStyle = style2;
                    iSumOfSWHHent = 0.0;
                    TimeSpan T20 = TimeSpan.FromMinutes(iSumOfDWHHent);
                    headerrow.CreateCell(19).SetCellValue(String.Format("{0:00}:{1:00}", (int)T20.TotalHours, T20.Minutes));
                    headerrow.GetCell(19).CellStyle = style2;
                    iSumOfDWHHent = 0.0;
                    iIndex++;

                    // The second sheet explains the abbreviations used in the column headings.
                    ISheet sheet2 = hssfworkbook.CreateSheet("Legends");
                    // Each legend row leaves column 0 empty and merges columns 1 to 5 so the text
                    // fits across them.
                    sheet2.IsPrintGridlines = true;
                    sheet2.VerticallyCenter = true;
                    int irowindex = 0;
                    IRow sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("G : Gender");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("SSN : Shift Short Name");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("TBH : Total Break Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("TLH : Total Lunch Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("HW : Hours Worked");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    // A second HW entry shows how hours worked relate to the other columns.
                    sheetrow.CreateCell(1).SetCellValue("HW : (Out Time-In Time)-(TBH+TLH)");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("WD-OT Hours : Weekday OT Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("WO-OT Hours : Weekly Off OT Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("H-OT Hours : Holiday OT Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("SWH : Supposed Work Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("DWH : Defined Work Hours");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;
                    sheetrow = sheet2.CreateRow(irowindex);
                    sheetrow.CreateCell(0).SetCellValue("");
                    sheetrow.CreateCell(1).SetCellValue("# : Manual Entry");
                    sheet2.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irowindex, irowindex, 1, 5));
                    sheetrow.GetCell(1).CellStyle = Headercellstyle;
                    irowindex++;

                    // The workbook is first written into memory so the whole byte array can be
                    // sent in a single write.
                    using (MemoryStream stream = new MemoryStream())
                    {
                        hssfworkbook.Write(stream);
                        // {0:d} is the culture's short date. Slashes are replaced because a '/'
                        // cannot appear in a file name.
                        var filename = string.Format("MonthlyAttendanceReport-{0:d}.xls", DateTime.Now).Replace("/", "-");
                        Response.ContentType = "application/vnd.ms-excel";
                        // "attachment" makes the browser download the file under the name built
                        // above instead of showing it.
                        Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", filename));
                        // Clear discards any page output already buffered, so only the workbook
                        // bytes are sent.
                        Response.Clear();
                        Response.BinaryWrite(stream.ToArray());
                        Response.Flush();
                        // SuppressContent stops the page markup from being sent after the file
                        // bytes.
                        Response.SuppressContent = true;
                        // CompleteRequest skips the rest of the request pipeline without the
                        // thread abort that Response.End raises.
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                    }

                }

                catch (System.Exception ex)
                {
                    Response.Write(ex);
                }


            }
                #endregion
            else
            {
                // Export to Excel is built only for the vertical layout. The horizontal choice
                // only shows an alert.
                String s = "<script language='javascript'>";
                // Registered as a startup script, so the alert shows when the page reloads after
                // the postback.
                s += "alert('" + (rm.GetString("Alert_ExporttoExcelisnotapplicableforHorizontalAttendanceType", ci)) + "');";
                s += "</script>";
                Page.RegisterStartupScript("Display Message", s);
            }
        }
    }

    #endregion

    #endregion
}
