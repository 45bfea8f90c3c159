/*
 * Collects filter values for a movements (swipe/punch) report and then does one of three things:
 * opens a viewer popup, streams an Excel workbook, or hands the filters back to a parent window as
 * a parameter string for an email schedule. Page_Load localises the page, checks rights and fills
 * the dropdowns on the first request, restoring filters either from a schedule record or from
 * session. On every request it then converts the dates and resolves the in/out times into fields.
 * The button handlers read those fields and intIndividualUser, so they depend on Page_Load having
 * run earlier in the same request. The report type dropdown's index, 0 to 4, picks the data call,
 * the viewer report name, the sheet layout and the width of the merged title rows.
 */
using System;
using System.Data;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using System.Web;
using System.IO;
using BusinessAccessLayer;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Text;
public partial class Reports_TA_UI_Report_MovementsEntry : Base.BasePage
{
    /// <summary>
    /// Gives the rights lookup in UserRights and the individual-user check in Page_Load.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights rows read by UserRights on each request; its first table decides whether
    /// the view button shows.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    PunchTypesEventdata objPunchtype = new PunchTypesEventdata();
    EmployeeEventData objEmployee = new EmployeeEventData();

    /// <summary>
    /// Last column index that the merged title rows in ExportExcel span, set by btn_Export_Click
    /// for each report type. For example, type 0 sets 16, so the title covers columns 0 to 16,
    /// matching the 17 header cells that layout writes.
    /// </summary>
    int Cellvalcount = 0;
    /// <summary>
    /// Set in Page_Load on every request; a value of 1 or more limits every report to the employee
    /// code held in session and hides the employee filter area.
    /// </summary>
    int intIndividualUser = 0;
   
    /// <summary>
    /// Receives the value of the punch type list item whose text matches a restored filter, and is
    /// then used as the selected value.
    /// </summary>
    String sv;
    /// <summary>
    /// Set by ExportExcel from the report type; used both as the worksheet name and as the start of
    /// the title row.
    /// </summary>
    string SheetName = "";
    /// <summary>
    /// Copy of the report type index; the view handler sends it in the viewer URL and the export
    /// handler passes it to the data calls.
    /// </summary>
    int intFilter = 0;
    /// <summary>
    /// Filled on every request by Page_Load and GetTimes; the handlers and validators read these
    /// converted strings instead of the raw text boxes.
    /// </summary>
    string strFromdate, gstrDateFormat, strTodate, strInTime, strOutTime;
    /// <summary>
    /// Built per request from the session language key; every localised caption and alert on the
    /// page comes from it together with ci.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// File name prefix for the exported workbook, chosen in ExportExcel together with SheetName.
    /// </summary>
    string reportName;
    /// <summary>
    /// Runs on every request. The first-request branch binds lists and restores filters; the
    /// closing part, which runs every time, prepares the date and time fields that the event
    /// handlers use afterwards.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs before anything here, so its work is in place before the
        // page-specific setup.
        base.Page_Load(sender, e);
        // CheckPages and the menu setup run only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Attendance Reports", "41");
        }
        String strKey;
       
        // The active language stored in session names the resource base that is loaded from the
        // App_GlobalResources assembly.
        strKey = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strKey, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Needs rm and ci to be set first, so it must stay after the two lines above.
        LoadStrings(ci);
        String strErrMsg = "";
        // Builds a startup script that hands localised alert texts to client-side functions. The
        // arguments are positional, so reordering them changes which message each client check
        // shows.
        strErrMsg += "<script language='javascript'>";
        strErrMsg = strErrMsg + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strErrMsg = strErrMsg + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_EnterFromTime", ci) + "','" + rm.GetString("Alert_EnterToTime", ci) + "');";
        strErrMsg = strErrMsg + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" +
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
        strErrMsg += "</script>";
        // Registered on postbacks too, so the client functions receive their texts on every
        // render.
        Page.RegisterStartupScript("SetAlertMessages", strErrMsg);

        
        // Runs on every request; when no rights row exists it redirects away before any list is
        // bound.
        UserRights();
        if (!IsPostBack)
        {
           // A Source of "Email" means schedule mode: date and time inputs and the view row are
           // hidden and the save row is shown. A Source with any other value leaves the markup
           // defaults untouched.
           if (Request.QueryString["Source"] != null)
            {                
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                divdateTime.Visible = false;
                divTime.Visible = false;
                trView.Visible = false;
                trSave.Visible = true;
                }
            }
            else
            {
                divdateTime.Visible = true;
                divTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }

            // On a scheduled run the client is asked to run GethiddenValue once the page loads.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string reportfiltervalue = hdnReportFilters.Value;
                string script = "<script language='javascript' type='text/javascript'>";
                script += "GethiddenValue();";
                script += " </script>";
                this.RegisterStartupScript("setScript", script);
            }

            // Clearing the level means later reads get null, which Convert.ToInt16 turns into 0.
            // This value goes to the data calls and decides whether ExportExcel fetches a header.
            if (this.Session["parentLevelId"] != null)
            {
                this.Session["parentLevelId"] = null;
            }

            // The hidden fields pass the session date and time formats to the client-side checks.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
            // The lists must be bound before the restore code below sets their SelectedValue or
            // SelectedIndex.
            BindingEmployeeCategoryandType();
            FillDesignation();
            BindPunchTypes();
            loadRepottype();
            
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);

            // Defaults the range to the first day of the current month through today, written in
            // the session display format that DateConvertion expects later.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            
            // Needs rm and ci because it localises the "No Shift" entry and the leading All item.
            fillShift();
            // A schedule record takes precedence over filters held in session; only one of the two
            // restore paths runs.
            if (Request.QueryString["ScheduleId"] != null)
            {
                DataSet ds = new DataSet();
                ds = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        txtEmployeeName.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeName"]);
                        ddlEmpCatagory.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeCategory"]);                      
                        ddlDesignation.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["DesignationID"]);
                        txtFromTime.Text = Convert.ToString(ds.Tables[0].Rows[0]["InTime"]);
                        txtToTime.Text = Convert.ToString(ds.Tables[0].Rows[0]["OutTime"]);
                        // The report type is also assigned by index a few lines below, and that
                        // index is what stays selected.
                        ddlreportType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["employeeType"]);
                        txtEmployeeId.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeID"]);
                        ddlShift.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["shift"]);
                        ddlGender.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Gender"]);
                        ddlEmpType.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeType"]);
                        Session["EMailParentId"] = Convert.ToString(ds.Tables[0].Rows[0]["ParentID"]);
                        // The stored report type index is applied directly, so it has to match the
                        // order in which loadRepottype adds the items.
                        ddlreportType.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0]["AllSwipesReportType"]);
                        // A non-zero type runs the change handler so the punch type list is
                        // disabled and rebound. Type 0 instead restores the punch type by matching
                        // its text, because the text is what was stored.
                        if (Convert.ToInt32(ddlreportType.SelectedIndex) != 0)
                            ddlreportType_SelectedIndexChanged(sender, e);
                        else
                        {
                            foreach (ListItem li in ddlPunchTypes.Items)
                            {
                                if (li.Text == Convert.ToString(ds.Tables[0].Rows[0]["punchTypeValue"]))
                                {
                                    sv = li.Value;
                                    break;
                                }
                            }
                            ddlPunchTypes.SelectedValue = sv;
                           
                        }

                    }
                }
            }
            else
            {
               
                // Restores from the comma-separated "@name=value" string that btnSave_Click
                // stores. Each value is taken by its position in that string.
                if (Convert.ToString(Session["hdnReportFilters"]) != String.Empty)
                {  
                    string reportfiltervalue = Convert.ToString(Session["hdnReportFilters"]);
                    string[] Filterslist = new string[50];
                    string[] fil = new string[50];

                    // In the type-0 layout from btnSave_Click, positions are 2 EmployeeID, 3
                    // shift, 4 EmployeeName, 6 category, 7 type, 11 ParentId, 12 DesignationID, 13
                    // Gender, 16 report type and 17 punchTypeValue.
                    Filterslist = reportfiltervalue.Split(',');

                    int len;
                    for (len = 0; len < Filterslist.Length; len++)
                    {
                        string[] FilterListValue = new string[5];
                        // Only the part after the first "=" is kept, so a value that itself
                        // contains "=" is cut short. The array holds 50 values, so the string must
                        // contain no more than 50 pairs.
                        FilterListValue = Filterslist[len].Split('=');
                        fil[len] = FilterListValue[1];
                    }
                    ddlShift.SelectedValue = Convert.ToString(fil[3]);
                    // btnSave_Click replaced commas inside the name and ID values with "~" so they
                    // would not split pairs; the commas are put back here.
                    txtEmployeeName.Text = Convert.ToString(fil[4]).Replace("~", ",");
                    txtEmployeeId.Text = Convert.ToString(fil[2]).Replace("~", ",");
                   
                    ddlEmpCatagory.SelectedValue = Convert.ToString(fil[6]);                    
                    ddlEmpType.SelectedValue = Convert.ToString(fil[7]);
                    ddlDesignation.SelectedValue = Convert.ToString(fil[12]);
                    ddlGender.SelectedValue = Convert.ToString(fil[13]);
                    ddlreportType.SelectedIndex = Convert.ToInt32(fil[16]);
                    // Position 17 is read only when the restored type is 0, the only layout that
                    // includes @punchTypeValue. The other layouts have EmpAutoId at that position.
                    if (Convert.ToInt32(ddlreportType.SelectedIndex) != 0)
                        ddlreportType_SelectedIndexChanged(sender, e);
                    else
                    {
                        foreach (ListItem li in ddlPunchTypes.Items)
                        {
                            if (li.Text == fil[17])
                            {
                                sv = li.Value;
                                break;
                            }
                        }
                        ddlPunchTypes.SelectedValue = sv; 
                       
                    }
                    // Uses the ParentId pair, so the company level saved with the filters carries
                    // into the scheduled report.
                    Session["EMailParentId"] = Convert.ToInt16(fil[11]);                   
                }

            }
        }
        else
        {
            // On postbacks the visibility is applied again so the layout follows the Source
            // parameter on every request.
            if (Request.QueryString["Source"] != null)
            {
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    divdateTime.Visible = false;
                    divTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                }
            }
            else
            {
                divdateTime.Visible = true;
                divTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }
        }
        // A result of 1 or more empties the movements placeholder and hides the employee details
        // block, so the filters cannot pick other employees.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(this.Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderMovementsEntry.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }
       
        // The dates are converted on every request, so the validators and handlers that run after
        // Page_Load see strings in the converted form.
        gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate =objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        // Also fills strInTime and strOutTime, which the three handlers copy before they query.
        GetTimes();
        // When PreInit has switched to the popup master, the content header is hidden.
        if (Convert.ToString(Page.MasterPageFile) == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }

    /// <summary>
    /// The master page can only be changed in PreInit, so any Source parameter loads the page
    /// inside the popup master.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
        {
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }
    }

    #region method

    /// <summary>
    /// Binds designations by TitleName and TitleId. The list is left as it is when the result is
    /// null or has no rows.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds_Designation = new DataSet();
        ds_Designation = objEmployee.select_CommonDesignation();
        if (ds_Designation != null)
        {
            if (ds_Designation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds_Designation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds_Designation.Dispose();
        }

    }

    /// <summary>
    /// Binds the category and type lists, each from its own query called with an empty argument. A
    /// list is bound only when its query returns rows.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds_category = new DataSet();
        ds_category = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds_category != null)
        {
            if (ds_category.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds_category;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds_category.Dispose();
        }

        DataSet ds_type = new DataSet();
        ds_type = objEmployee.SelectTypeDetailsEmployee("");
        if (ds_type != null)
        {
            if (ds_type.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds_type;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds_type.Dispose();
        }
    }
    /// <summary>
    /// Loads the shifts visible to the session user group and level rights, and translates the "No
    /// Shift" name before binding. An All item with value "0" is always inserted at index 0, even
    /// when no shifts come back, so the handlers' Convert.ToInt16 of the selection always has a
    /// number.
    /// </summary>
    public void fillShift()
    {

        ShiftEvenData objShifts = new ShiftEvenData();
        DataSet dtShifts = new DataSet();
        string strShfName = string.Empty;
        dtShifts = objShifts.SelectShift(Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["LevelRights"]), 0);

        foreach (DataRow drCurrent in dtShifts.Tables[0].Rows)
        {
            string strShift_Name = Convert.ToString(drCurrent["Shift_Name"]);
            // Only the exact text "No Shift" is replaced; every other shift name stays as stored.
            switch (strShift_Name)
            {
                case "No Shift":
                    drCurrent["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }


        if (dtShifts.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dtShifts;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
       
        // Inserted after DataBind, because binding replaces the items that exist at that time.
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = rm.GetString("ExportData_All", ci);
        
        ddlShift.Items.Insert(0, li);
      
    }
    
    /// <summary>
    /// Server validator that rejects a From date later than today. The whole days between the
    /// parsed date and today are counted: today gives 0 and is valid, tomorrow gives 1 and fails
    /// with an alert.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            {
                strFromdate = txtFromDate.Text;
                gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                DateTime strToday = Convert.ToDateTime(System.DateTime.Today.Date);
                DateTime DesFromDate = System.DateTime.Parse(strFromdate);
                TimeSpan difference = DesFromDate.Subtract(strToday);
                // TimeSpan.Days drops any partial day, so only a full day or more after today
                // makes the value positive.
                int intDateDifference = difference.Days;
                if (intDateDifference <= 0)
                    e.IsValid = true;
                else
                {
                    base.Message(rm.GetString("Alert_EnterValidFromDate", ci));
                    e.IsValid = false;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the To date: any date after today fails and shows
    /// its own alert.
    /// </summary>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            {
                gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
                strTodate = txtToDate.Text;
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                DateTime strToday = Convert.ToDateTime(System.DateTime.Today.Date);
                DateTime DesToDate = System.DateTime.Parse(strTodate);
                TimeSpan difference = DesToDate.Subtract(strToday);
                int intDateDifference = difference.Days;
                if (intDateDifference <= 0)
                    e.IsValid = true;
                else
                {
                    base.Message(rm.GetString("Alert_EnterValidToDate", ci));
                    e.IsValid = false;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Rejects a range whose To date comes before its From date. A From on the 10th and a To on the
    /// 9th give -1 and fail, while equal dates give 0 and pass.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            {
                strFromdate = txtFromDate.Text;
                strTodate = txtToDate.Text;

                gstrDateFormat = Convert.ToString(this.Session["MDateFormat"]);
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

                DateTime DesToDate = System.DateTime.Parse(strTodate);
                DateTime DesFromDate = System.DateTime.Parse(strFromdate);
                TimeSpan difference = DesToDate.Subtract(DesFromDate);
                int intDateDifference = difference.Days;
                if (intDateDifference >= 0)
                    e.IsValid = true;
                else
                {
                    base.Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                    e.IsValid = false;
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Sets every caption from the resource file on each request. It expects ddlGender to already
    /// hold at least three items, and the category, type and designation lists to hold at least
    /// one.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        // The buttons get two non-breaking spaces before their text.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblAllSwipesReport.Text = rm.GetString("Reports_AllSwipes_AllSwipesReport", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblFromTime.Text = rm.GetString("AllSwipes_FromTime", ci);
        lblToTime.Text = rm.GetString("AllSwipes_ToTime", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectShift", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);

        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text=(rm.GetString("Select", ci));
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text =  rm.GetString("ExportData_All", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);        
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);        
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        lbl_ReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        lblPunchtypes.Text = rm.GetString("Master_Punch", ci);
    }

    /// <summary>
    /// The order of these five items is the index every handler switches on: 0 all punches, 1 first
    /// and last, 2 with matched, 3 without matched, 4 other. The value "All" on item 0 is what
    /// ddlreportType_SelectedIndexChanged tests.
    /// </summary>
    private void loadRepottype()
    {
        try
        {
            ddlreportType.Items.Clear();
            ddlreportType.Items.Add(new ListItem(rm.GetString("AllPunches", ci), "All"));
            ddlreportType.Items.Add(new ListItem(rm.GetString("FirstandLastPunches", ci), "First&LastPunchs"));

            ddlreportType.Items.Add(new ListItem(rm.GetString("WithMatchedPunches", ci), "MatchedPunchYes"));
            ddlreportType.Items.Add(new ListItem(rm.GetString("WithoutMatchedPunches", ci), "MatchedPunchNo"));
            ddlreportType.Items.Add(new ListItem(rm.GetString("OtherPunches", ci), "OtherPunches"));
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Reads the view right for menu 41 and the session user group. A null or 1 shows the view
    /// button, any other value hides it, and no row at all redirects to the reports landing page,
    /// which ends the request.
    /// </summary>
    private void UserRights()// Checking the user rights
    {
        ds_Checkuser = objCheckUser.checkRights(41, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                btn_View.Visible = true;
            else
                btn_View.Visible = false;
        }
        else
            Response.Redirect("ReportsLandingPage.aspx");
    }
   
    /// <summary>
    /// Binds punch types by PunchType text and DataValueField value, then always inserts an All
    /// item with value "0" at index 0. The change handler clears the items first, so a call that
    /// finds no rows does not stack a second All item.
    /// </summary>
    private void BindPunchTypes()
    {
        DataSet dsPunch = new DataSet();
        dsPunch = objPunchtype.SelectPunchTypeDetailsForMovementsEntry();
       
        if (dsPunch.Tables.Count > 0)
        {
            if (dsPunch.Tables[0].Rows.Count > 0)
            {
                ddlPunchTypes.DataSource = dsPunch;
                ddlPunchTypes.DataTextField = "PunchType";
                ddlPunchTypes.DataValueField = "DataValueField";
                ddlPunchTypes.DataBind();
    
            }
        }
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = rm.GetString("ExportData_All", ci);
       
        ddlPunchTypes.Items.Insert(0, li);
    }
   
    void LB_PreRender(Object sender, EventArgs e)
    {
    }

    /// <summary>
    /// An empty From time becomes "12:00:00 AM" and an empty To time becomes "11:59:59 PM", so a
    /// range with no times covers both whole days. The date strings are converted again here with
    /// gstrDateFormat, so Page_Load must set that field before calling.
    /// </summary>
    private void GetTimes()
    {
        if (txtFromTime.Text != string.Empty)
        {
            strFromdate = txtFromDate.Text;
            strInTime = txtFromTime.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        }
        else
        {
            strFromdate = txtFromDate.Text;
            strInTime = "12:00:00 AM";
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        }
        if (txtToTime.Text != string.Empty)
        {
            strTodate = txtToDate.Text;
            strOutTime = txtToTime.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        }
        else
        {
            strTodate = txtToDate.Text;
            strOutTime = "11:59:59 PM";
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        }
    }


    #endregion

    #region EventHandlers

    /// <summary>
    /// Validates the input, queries the chosen report, stores the result in session and writes a
    /// script that opens the viewer window. Any exception ends the handler silently, with no
    /// output.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            {
                if (this.Page.IsValid)
                {
                    // Both times are parsed onto the same day, so a From time later than the To
                    // time is refused; there is no crossing midnight.
                    if (txtFromTime.Text != "" && txtToTime.Text != "")
                    {
                        if (Convert.ToDateTime(txtFromTime.Text) > Convert.ToDateTime(txtToTime.Text))
                        {
                            base.Message(rm.GetString("Alert_FromTimeGreater", ci));
                            return;                        
                        }
                    }
                                    
                    // Copies index 0 to 4 into intFilter; any other index leaves it at 0.
                    if (ddlreportType.SelectedIndex == 0)
                        intFilter = 0;
                    else if (ddlreportType.SelectedIndex == 1)
                        intFilter = 1;
                    else if (ddlreportType.SelectedIndex == 2)
                        intFilter = 2;
                    else if (ddlreportType.SelectedIndex == 3)
                        intFilter = 3;
                    else if (ddlreportType.SelectedIndex == 4)
                        intFilter = 4;
                    string strFdate = strFromdate;
                    string strTdate = strTodate;
                    string InTime = strInTime;
                    string OutTime = strOutTime;
                    int iShiftId = 0;
                    string strLevelId = string.Empty;
                    string gstrEmpName = string.Empty;
                    string EmployeeID = string.Empty;
                    string SwipeCardNo = string.Empty;
                    iShiftId = Convert.ToInt16(ddlShift.SelectedValue);

                    // An individual user is limited to the employee code in session with no level
                    // list; the other users' name, ID and level filters are dropped.
                    if (intIndividualUser >= 1)
                    {                        
                        EmployeeID = string.Empty;
                        strLevelId = string.Empty;
                         SwipeCardNo = Convert.ToString(this.Session["EmployeeCodeId"]);
                    }
                    else
                    {
                        EmployeeID = Convert.ToString(txtEmployeeName.Text);
                        SwipeCardNo = Convert.ToString(txtEmployeeId.Text.Trim());

                        // Apostrophes in the name are doubled before the name is passed to the
                        // data call and the viewer URL.
                        gstrEmpName = txtEmployeeName.Text.Replace("'", "''");
                        strLevelId = rptcommon.getNodes(Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                    }

                    // The punch type text is sent only while the dropdown is visible; otherwise
                    // "All" is sent.
                    string PunchTypeValue = "All";
                    if (ddlPunchTypes.Visible == true)
                    {
                       PunchTypeValue = Convert.ToString(ddlPunchTypes.SelectedItem.Text);        
                    }
                    

                    StringBuilder sbpopup = new StringBuilder();
                    sbpopup.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                     sbpopup.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                    sbpopup.Append("<script language='javascript'>");

                    DataSet objEmp_Dataset = new DataSet();
                    string EmpAutoID = "0";
                    // EmpAutoID stays "0" unless ReportsBasedOn is present in session and is not
                    // "False", in which case the session EmpAutoID is used.
                    if (this.Session["ReportsBasedOn"] != null)
                    {
                        if ((Convert.ToString(this.Session["ReportsBasedOn"])) == "False")
                        {
                            EmpAutoID = "0";
                        }
                        else
                        {
                            EmpAutoID = Convert.ToString(this.Session["EmpAutoID"]);
                        }
                    }
                    string reportname = "AllSwipes";
                    // Types 0, 1 and 3 use the movements query, which takes the punch type. Types
                    // 2 and 4 use the matched query without it. The final 0 separates this call
                    // from the export's 1.
                    if (Convert.ToInt16(ddlreportType.SelectedIndex) == 0 || Convert.ToInt16(ddlreportType.SelectedIndex) == 1 || Convert.ToInt16(ddlreportType.SelectedIndex) == 3)
                    {
                        objEmp_Dataset = rptEmp.SelectMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo, Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, InTime, OutTime, Convert.ToInt16(ddlreportType.SelectedIndex), PunchTypeValue, Convert.ToInt64(EmpAutoID), 0);
                        reportname = "AllSwipes";
                    }
                    else
                    {
                        objEmp_Dataset = rptEmp.SelectMatchedMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo, Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, InTime, OutTime, Convert.ToInt16(ddlreportType.SelectedIndex), Convert.ToInt64(EmpAutoID), 0);
                        reportname = "MatchedAllSwipes";
                    }
                    // When no rows come back, a script alerts and closes the window, and nothing
                    // is stored in session.
                    if (objEmp_Dataset.Tables["Table"].Rows.Count == 0)
                    {
                        String strErrMsg = "<script language='javascript'>";
                        strErrMsg = strErrMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                        strErrMsg += "</script>";
                        Page.RegisterStartupScript("Display Message", strErrMsg);
                        return;
                    }

                    // The dataset is placed in session under AllSwipesData before the viewer
                    // window opens.
                    this.Session["AllSwipesData"] = objEmp_Dataset;
                    string viewerUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=" + reportname + "&punchTypeValue=" + PunchTypeValue + "&dtFrom=" + strFdate +
                        "&dtTo=" + strTdate +
                        "&InTime=" + InTime + "&OutTime=" + OutTime +
                        "&empid=" + SwipeCardNo +
                        "&shft=" + iShiftId + "&EmpName=" + gstrEmpName +
                        "&Level=" + strLevelId +
                        "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) +
                        "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) +
                        "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) +
                        "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(this.Session["GradeLevel"]) + "&SwipeCard=" + SwipeCardNo +
                        "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&AllSwipesReportType=" + intFilter;
                    // The URL is JavaScript-string-encoded so that it fits inside the
                    // single-quoted window.open argument.
                    sbpopup.Append("window.open('" + HttpUtility.JavaScriptStringEncode(viewerUrl) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
                    sbpopup.Append("</script>");
                    // The script is written directly into the response instead of being registered
                    // as a startup script.
                    Response.Write(sbpopup);
                }
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Queries the chosen report with the export flag 1 and streams it as a workbook through
    /// ExportExcel. An exception is written to the response as text.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        try
        {
            {
                DataSet objEmp_Dataset = new DataSet();
                string EmpAutoID ="0";
                if (this.Page.IsValid)
                {
                    if (this.Session["ReportsBasedOn"] != null)
                    {
                        if ((Convert.ToString(this.Session["ReportsBasedOn"])) == "False")
                        {
                            EmpAutoID = "0";
                        }
                        else
                        {
                            EmpAutoID = Convert.ToString(this.Session["EmpAutoID"]);
                        }
                    }
                    string strFdate = "";
                    string strTdate = "";
                    // An empty date box sends an empty string; otherwise the date converted in
                    // Page_Load is sent.
                    if (txtFromDate.Text != "") strFdate = strFromdate;
                    if (txtToDate.Text != "") strTdate = strTodate;

                    string InTime = strInTime;
                    string OutTime = strOutTime;
                    string strLevelId = string.Empty;
                    string gstrEmpName = string.Empty;
                    string EmployeeID = string.Empty;
                    string SwipeCardNo = string.Empty;
                    string PunchtypeValue = "All";
                    if (intIndividualUser >= 1)
                    {
                        EmployeeID = string.Empty;
                        strLevelId = string.Empty;
                        SwipeCardNo = Convert.ToString(this.Session["EmployeeCodeId"]);
                    }
                    else
                    {
                        EmployeeID = Convert.ToString(txtEmployeeName.Text);
                        SwipeCardNo = Convert.ToString(txtEmployeeId.Text).Trim();

                        gstrEmpName = txtEmployeeName.Text.Replace("'", "''");
                        strLevelId = rptcommon.getNodes(Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                    }

                    if (ddlPunchTypes.Visible == true)
                    {
                       PunchtypeValue = Convert.ToString(ddlPunchTypes.SelectedItem.Text);       
                    }
                   
                    int iShiftId = 0;
                    iShiftId = Convert.ToInt16(ddlShift.SelectedValue);

                    // Each branch sets Cellvalcount to the last header column of its layout in
                    // ExportExcel: 16, 11, 13, 15 and 13 for types 0 to 4. The title merge then
                    // lines up with the columns.
                    if (ddlreportType.SelectedIndex == 0)
                    {
                        intFilter = 0;
                        Cellvalcount = 16;
                        objEmp_Dataset = rptEmp.SelectMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId,
                                        Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                                        Convert.ToInt32(ddlEmpType.SelectedValue),
                                        Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo,
                                        Convert.ToInt16(this.Session["parentLevelId"]),
                                        Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), InTime, OutTime, intFilter, PunchtypeValue, Convert.ToInt64(EmpAutoID),1);
                    }
                    else if (ddlreportType.SelectedIndex == 1)
                    {
                        intFilter = 1;
                        objEmp_Dataset = rptEmp.SelectMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId,
                                       Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                                        Convert.ToInt32(ddlEmpType.SelectedValue),
                                        Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo,
                                        Convert.ToInt16(this.Session["parentLevelId"]),
                                        Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), InTime, OutTime, intFilter, PunchtypeValue, Convert.ToInt64(EmpAutoID), 1);
                        Cellvalcount = 11; 

                    }
                    else if (ddlreportType.SelectedIndex == 2)
                    {
                        intFilter = 2;
                        objEmp_Dataset = rptEmp.SelectMatchedMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId,
                                        Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                                        Convert.ToInt32(ddlEmpType.SelectedValue),
                                        Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo,
                                        Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), InTime, OutTime, intFilter, Convert.ToInt64(EmpAutoID), 1);

                        Cellvalcount = 13;
                    }
                    else if (ddlreportType.SelectedIndex == 3)
                    {
                        intFilter = 3;
                        objEmp_Dataset = rptEmp.SelectMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId,
                                       Convert.ToInt32(ddlEmpCatagory.SelectedValue),
                                        Convert.ToInt32(ddlEmpType.SelectedValue),
                                        Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo,
                                        Convert.ToInt16(this.Session["parentLevelId"]),
                                        Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), InTime, OutTime, intFilter, PunchtypeValue, Convert.ToInt64(EmpAutoID), 1);

                        Cellvalcount = 15;

                    }
                    else if (ddlreportType.SelectedIndex == 4)
                    {
                        intFilter = 4;
                        objEmp_Dataset = rptEmp.SelectMatchedMovementsEntryReport(SwipeCardNo, strLevelId, strFdate, strTdate, gstrEmpName, iShiftId,
                                            Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue),
                                            Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["GradeLevel"]), SwipeCardNo,
                                            Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), InTime, OutTime, intFilter, Convert.ToInt64(EmpAutoID), 1);

                        Cellvalcount = 13;
                    }

                    // Unlike the view handler, this one also checks for a missing table named
                    // "Table" before counting rows.
                    if (objEmp_Dataset.Tables["Table"] == null || objEmp_Dataset.Tables["Table"].Rows.Count == 0)
                    {
                        String strErrMsg = "<script language='javascript'>";
                        strErrMsg = strErrMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                        strErrMsg += "</script>";
                        Page.RegisterStartupScript("Display Message", strErrMsg);
                        return;
                    }

                    // ExportExcel reads ddlreportType and Cellvalcount again, so both must still
                    // reflect the same selection.
                    ExportExcel(objEmp_Dataset);
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }

    }

    /// <summary>
    /// In schedule mode, builds the filter string, keeps it in session, writes it into the parent
    /// window's hidden fields and closes the modal. The same string is what Page_Load later splits
    /// by position. Any exception ends the handler silently.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            {
                if (this.Page.IsValid)
                {
                        if (txtFromTime.Text != "" && txtToTime.Text != "")
                        {
                            if (Convert.ToDateTime(txtFromTime.Text) > Convert.ToDateTime(txtToTime.Text))
                            {
                                base.Message(rm.GetString("Alert_FromTimeGreater", ci));
                                return;
                            }
                        }
                        string strFdate = strFromdate;
                        string strTdate = strTodate;
                        string InTime = strInTime;
                        string OutTime = strOutTime;
                        int iShiftId = 0;
                        string gstrLevelId = string.Empty;
                        string gstrEmpName = string.Empty;
                        string EmployeeID = string.Empty;
                        string SwipeCardNo = string.Empty;
                        iShiftId = Convert.ToInt16(ddlShift.SelectedValue);
                        if (intIndividualUser >= 1)
                        {
                            EmployeeID = string.Empty;
                            gstrLevelId = string.Empty;
                            SwipeCardNo = Convert.ToString(this.Session["EmployeeCodeId"]);
                        }
                        else
                        {
                            EmployeeID = Convert.ToString(txtEmployeeName.Text);
                            SwipeCardNo = Convert.ToString(txtEmployeeId.Text.Trim());
                            gstrEmpName = txtEmployeeName.Text.Replace("'", "''");
                            gstrLevelId = rptcommon.getNodes(Convert.ToInt16(this.Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));

                            // Commas separate the pairs, so commas inside level, name and card
                            // values become "~"; Page_Load turns them back for name and ID.
                            if (gstrLevelId.Contains(","))
                                gstrLevelId = gstrLevelId.Replace(",", "~");
                            if (gstrEmpName.Contains(","))
                                gstrEmpName = gstrEmpName.Replace(",", "~");
                            if (SwipeCardNo.Contains(","))
                                SwipeCardNo = SwipeCardNo.Replace(",", "~");
                        }
                        StringBuilder sb = new StringBuilder();
                        // Types 1 to 4 write 19 pairs with no @punchTypeValue. Type 0 writes 20,
                        // with punchTypeValue at position 17, which Page_Load reads only for type
                        // 0.
                        if (ddlreportType.SelectedIndex == 1 ||  ddlreportType.SelectedIndex == 3 || ddlreportType.SelectedIndex == 2 || ddlreportType.SelectedIndex == 4)
                        {
                            // The dates are written as Duration_From and Duration_To placeholders
                            // rather than the dates entered.
                            sb.Append("@fromDate= Duration_From ,");
                            sb.Append("@ToDate= Duration_To ,");
                            sb.Append("@EmployeeID=" + SwipeCardNo + ",");
                            sb.Append("@shift=" + iShiftId + ",");
                            sb.Append("@EmployeeName=" + gstrEmpName + ",");
                            sb.Append("@LevelID=" + gstrLevelId + ",");
                            sb.Append("@employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + ",");
                            sb.Append("@employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + ",");
                            sb.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                            sb.Append("@GradeLevel=" + Convert.ToString(this.Session["GradeLevel"]) + ",");
                            sb.Append("@EmpSwipeCard=" + SwipeCardNo + ",");
                            sb.Append("@ParentId=" + Convert.ToInt32(this.Session["parentLevelId"]) + ",");
                            sb.Append("@DesignationID=" + Convert.ToInt32(ddlDesignation.SelectedValue) + ",");
                            sb.Append("@Gender=" + (ddlGender.SelectedValue) + ",");
                            sb.Append("@InTime=" + InTime + ",");
                            sb.Append("@OutTime=" + OutTime + ",");
                            sb.Append("@AllSwipesReportType=" + ddlreportType.SelectedIndex + ",");
                            sb.Append("@EmpAutoId=0,");
                            sb.Append("@ExportType=0");
                        }
                        else
                        {

                            sb.Append("@fromDate= Duration_From ,");
                            sb.Append("@ToDate= Duration_To ,");
                            sb.Append("@EmployeeID=" + SwipeCardNo + ",");
                            sb.Append("@shift=" + iShiftId + ",");
                            sb.Append("@EmployeeName=" + gstrEmpName + ",");
                            sb.Append("@LevelID=" + gstrLevelId + ",");
                            sb.Append("@employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + ",");
                            sb.Append("@employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + ",");
                            sb.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                            sb.Append("@GradeLevel=" + Convert.ToString(this.Session["GradeLevel"]) + ",");
                            sb.Append("@EmpSwipeCard=" + SwipeCardNo + ",");
                            sb.Append("@ParentId=" + Convert.ToInt32(this.Session["parentLevelId"]) + ",");
                            sb.Append("@DesignationID=" + Convert.ToInt32(ddlDesignation.SelectedValue) + ",");
                            sb.Append("@Gender=" + (ddlGender.SelectedValue) + ",");
                            sb.Append("@InTime=" + InTime + ",");
                            sb.Append("@OutTime=" + OutTime + ",");
                            sb.Append("@AllSwipesReportType=" + ddlreportType.SelectedIndex + ",");
                            sb.Append("@punchTypeValue=" + ddlPunchTypes.SelectedItem.Text + ",");
                            sb.Append("@EmpAutoId=0,");
                            sb.Append("@ExportType=0");
                        }
                     this.Session["hdnReportFilters"] = string.Empty;
                        // The StringBuilder itself is stored; Convert.ToString in Page_Load
                        // returns its text.
                        this.Session["hdnReportFilters"] = sb;
                        string script = "<script language=\"javascript\">";
                        // Writes the encoded string and the company level into elements of the top
                        // window by their client IDs, then hides the modal that holds this page.
                        script += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(sb.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(this.Session["parentLevelId"]) + "';}";
                        script += "parent.$('#myModalReport').modal('hide');";
                        script += "</script>";
                        Response.Write(script); 
                    
                    
                }
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Writes no data and only asks the parent window to hide the report modal.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {      
        string script = "<script language='javascript'>";
        script += "parent.$('#myModalReport').modal('hide');";
        script += "</script>";
        Page.RegisterStartupScript("close report window", script);
    }
    
    /// <summary>
    /// Only the All type, index 0, keeps the punch type list usable. Both branches clear and rebind
    /// the list, and rebinding drops any earlier selection, so the list starts again at the All
    /// entry.
    /// </summary>
    protected void ddlreportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlreportType.SelectedValue != "All")
        {
            ddlPunchTypes.Enabled = false;
            lblPunchtypes.Enabled = false;
            ddlPunchTypes.Items.Clear();
            this.BindPunchTypes();
        }
        else
        {
            ddlPunchTypes.Enabled = true;
            lblPunchtypes.Enabled = true;
            ddlPunchTypes.Items.Clear();
            this.BindPunchTypes();
        }
    } 
    #endregion

    #region Public Method
    /// <summary>
    /// Builds an .xls workbook with the report sheet and a Legends sheet, then streams it as an
    /// attachment and ends the request. Layout: an optional company row, a title row merged to
    /// Cellvalcount, a blank row, a header row, then one row per data row.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp)
    {
        DataTable dt = new DataTable();
        // The company header row is fetched only for a non-zero parent level. With a header the
        // data starts on row 4; without one it starts on row 3.
        if (Convert.ToInt16(this.Session["parentLevelId"]) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(this.Session["parentLevelId"]));
        }
     
        //Timeformat
        string dt_format = string.Empty;
        // "HH:mm" gives 24-hour times; any other session format uses "hh:mm tt", so 14:05 is
        // written as 02:05 PM.
        var sdtFormat = this.Session["ITimeFormat"].ToString();
        if (sdtFormat == "HH:mm")
        {
            dt_format = "HH:mm";
        }
        else
        {
            dt_format = "hh:mm tt";
        }

        // The sheet and file names follow the same five-way index order as loadRepottype.
        if (ddlreportType.SelectedIndex == 0)
        {
            SheetName = "All Swipes Report";
            reportName = "AllSwipesReport";
        }
        else if (ddlreportType.SelectedIndex == 1)
        {
            SheetName = "All Swipes First & Last Punch Details";
            reportName = "AllSwipesFirst&LastPunchDetails";
        }
        else if (ddlreportType.SelectedIndex == 2)
        {
            SheetName = "All Swipes Report With Matched Punches";
           reportName = "AllSwipesReportWithMatchedPunches";
        }
            
        else if (ddlreportType.SelectedIndex == 3)
        {
            SheetName = "All Swipes Report Without Matched Punches";
            reportName = "AllSwipesReportWithoutMatchedPunches";
        }
        else if (ddlreportType.SelectedIndex == 4)
        {
            SheetName = "Other All Swipes Details";
            reportName = "OtherAllSwipesDetails";
        }

        HSSFWorkbook hssfworkbook = new HSSFWorkbook();
        //create a new Excel Sheet. 
        ISheet sheet1 = hssfworkbook.CreateSheet(SheetName);
        int r = 0;

        IRow row1 = sheet1.CreateRow(r);
        // A bold, maroon, 10-point font shared by the column header style and the centred title
        // style.
        HSSFFont font1 = (HSSFFont)hssfworkbook.CreateFont();
        font1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        font1.Color = HSSFColor.Maroon.Index;
        font1.FontHeightInPoints = 10;
        // Column header style: white solid fill and thin borders on all sides.
        HSSFCellStyle TitleStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        TitleStyle.SetFont(font1);
        TitleStyle.FillForegroundColor = HSSFColor.White.Index;
        TitleStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        TitleStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        TitleStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        TitleStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        TitleStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        // Centred style for the merged company and title rows.
        HSSFCellStyle s1Style = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        s1Style.SetFont(font1);
        s1Style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

        // Thin-border style given to every data cell.
        HSSFCellStyle BorderStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        BorderStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        BorderStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        BorderStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        BorderStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;


        // The company name takes row 0 and is merged across the report's column count.
        if (dt.Rows.Count > 0)
        {
            row1.CreateCell(0).SetCellValue(Convert.ToString(dt.Rows[0][0]));
            sheet1.AddMergedRegion(new CellRangeAddress(r, r, 0, Cellvalcount));
            row1.GetCell(0).CellStyle = s1Style;
            r = r + 1;
            row1 = sheet1.CreateRow(r);
        }

        // The title joins the sheet name with the date box text as typed, not the converted value.
        row1.CreateCell(0).SetCellValue(SheetName + " From - " + Convert.ToString(txtFromDate.Text) + " -  To - " + Convert.ToString(txtToDate.Text));
        row1.GetCell(0).CellStyle = s1Style;
        sheet1.AddMergedRegion(new CellRangeAddress(r, r, 0, Cellvalcount));
        // Leaves one empty row between the title and the column headers.
        r = r + 1;
        row1 = sheet1.CreateRow(r);
        r = r + 1;
        row1 = sheet1.CreateRow(r);
        if (ddlreportType.SelectedIndex == 0)
        {
            row1.CreateCell(0).SetCellValue("Sl.No");
            row1.CreateCell(1).SetCellValue("Employee Id");
            row1.CreateCell(2).SetCellValue("Employee Name");
            row1.CreateCell(3).SetCellValue("Designation");
            row1.CreateCell(4).SetCellValue("Level Name");
            row1.CreateCell(5).SetCellValue("Gender");
            row1.CreateCell(6).SetCellValue("Shift Name");
            row1.CreateCell(7).SetCellValue("Date");
            row1.CreateCell(8).SetCellValue("In Reader ID");
            row1.CreateCell(9).SetCellValue("In Punch Type");
            row1.CreateCell(10).SetCellValue("In Date");
            row1.CreateCell(11).SetCellValue("In Time");
            row1.CreateCell(12).SetCellValue("Out Reader ID");
            row1.CreateCell(13).SetCellValue("Out Punch Type");
            row1.CreateCell(14).SetCellValue("Out Date");
            row1.CreateCell(15).SetCellValue("Out Time");
            row1.CreateCell(16).SetCellValue("Remarks");

            for (int i = 0; i <= 16; i++)
            {
                row1.GetCell(i).CellStyle = TitleStyle;
            }
            r = r + 1;
             string empid="";
             int intSlno = 0;
            // The serial number goes up only when the Employee Id differs from the previous row,
            // so ids A, A, B give 1, blank, 2. Rows must arrive grouped by employee to get one
            // number per employee. An empty Employee Id always gets a new number.
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row1 = sheet1.CreateRow(r);
                if (empid == string.Empty || empid != Convert.ToString(dr["Employee Id"]))
                {
                    intSlno = intSlno + 1;
                    row1.CreateCell(0).SetCellValue((double)intSlno);
                }
                else
                {
                    row1.CreateCell(0).SetCellValue("");
                }
                row1.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                row1.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row1.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                row1.CreateCell(4).SetCellValue(Convert.ToString(dr["Level Name"]));
                row1.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row1.CreateCell(6).SetCellValue(Convert.ToString(dr["Shift_ShortName"]));
                row1.CreateCell(7).SetCellValue(Convert.ToString(dr["Date"]));
                row1.CreateCell(8).SetCellValue(Convert.ToString(dr["In Reader ID"]));
                row1.CreateCell(9).SetCellValue(Convert.ToString(dr["In Punch Type"]));
                row1.CreateCell(10).SetCellValue(Convert.ToString(dr["In Date"]));
                // Empty times stay empty; other values are parsed and written in dt_format.
                if (Convert.ToString(dr["In Time"]) == string.Empty)
                    row1.CreateCell(11).SetCellValue(Convert.ToString(dr["In Time"]));
                else
                {
                    row1.CreateCell(11).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["In Time"])).ToString(dt_format));
                }
                row1.CreateCell(12).SetCellValue(Convert.ToString(dr["Out Reader ID"]));
                row1.CreateCell(13).SetCellValue(Convert.ToString(dr["Out Punch Type"]));
                row1.CreateCell(14).SetCellValue(Convert.ToString(dr["Out Date"]));
                if (Convert.ToString(dr["Out Time"]) == string.Empty)
                    row1.CreateCell(15).SetCellValue(Convert.ToString(dr["Out Time"]));
                else
                { row1.CreateCell(15).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Out Time"])).ToString(dt_format));
                }
                row1.CreateCell(16).SetCellValue(Convert.ToString(dr["Remarks"]));

                empid = Convert.ToString(dr["Employee Id"]);
                // Every column is resized after every row, so widths follow the longest text
                // written so far.
                for (int i = 0; i <= 16; i++)
                {
                    row1.GetCell(i).CellStyle = BorderStyle;
                    sheet1.AutoSizeColumn(i);
                }
                r = r + 1;
            }
        }
        else if (ddlreportType.SelectedIndex == 1)
        {
            row1.CreateCell(0).SetCellValue("Sl.No");
            row1.CreateCell(1).SetCellValue("Employee Id");
            row1.CreateCell(2).SetCellValue("Employee Name");
            row1.CreateCell(3).SetCellValue("Designation");
            row1.CreateCell(4).SetCellValue("Level Name");
            row1.CreateCell(5).SetCellValue("Gender");
            row1.CreateCell(6).SetCellValue("Shift Name");
            row1.CreateCell(7).SetCellValue("Date");
            row1.CreateCell(8).SetCellValue("Reader ID");
            row1.CreateCell(9).SetCellValue("First Punch");
            row1.CreateCell(10).SetCellValue("Reader ID");
            row1.CreateCell(11).SetCellValue("Last Punch");

            for (int i = 0; i <= 11; i++)
            {
                row1.GetCell(i).CellStyle = TitleStyle;

            }
            r = r + 1;
            string empid = "";
            int intSlno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row1 = sheet1.CreateRow(r);
                if (empid == string.Empty || empid != Convert.ToString(dr["Employee Id"]))
                {
                    intSlno = intSlno + 1;
                    row1.CreateCell(0).SetCellValue((double)intSlno);
                }
                else
                {
                    row1.CreateCell(0).SetCellValue("");
                }
                row1.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                row1.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row1.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                row1.CreateCell(4).SetCellValue(Convert.ToString(dr["Level Name"]));
                row1.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row1.CreateCell(6).SetCellValue(Convert.ToString(dr["Shift_ShortName"]));
                row1.CreateCell(7).SetCellValue(Convert.ToString(dr["Date"]));
                row1.CreateCell(8).SetCellValue(Convert.ToString(dr["In Reader ID"]));

                // The first punch is blank when InTime is empty, or when it is "0" with no punch
                // type. It is the time alone when there is no punch type, and otherwise the time
                // followed by " ( type ) ".
                if (Convert.ToString(dr["InTime"]) == string.Empty || (Convert.ToString(dr["InTime"]) == "0" && (Convert.ToString(dr["Clk_InPunchType"]) == string.Empty)))
                {
                    row1.CreateCell(9).SetCellValue("");
                }

                else
                    if (Convert.ToString(dr["InTime"]) != string.Empty && (Convert.ToString(dr["Clk_InPunchType"]) == string.Empty))
                    {
                        row1.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(dt_format));
                    }
                    else
                    {
                        // For example, a 09:00 time with punch type X under the 24-hour format
                        // gives "09:00 ( X ) ".
                        row1.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(dt_format) + " ( " + Convert.ToString(dr["Clk_InPunchType"]) + " ) ");

                    }

                row1.CreateCell(10).SetCellValue(Convert.ToString(dr["Out Reader ID"]));

                // The last punch follows the same three cases, using OutTime and Clk_OutPunchType.
                if (Convert.ToString(dr["OutTime"]) == string.Empty || (Convert.ToString(dr["OutTime"]) == "0" && (Convert.ToString(dr["Clk_OutPunchType"]) == string.Empty)))
                {
                    row1.CreateCell(11).SetCellValue("");
                }
                else
                    if (Convert.ToString(dr["OutTime"]) != string.Empty && (Convert.ToString(dr["Clk_OutPunchType"]) == string.Empty))
                    {
                        row1.CreateCell(11).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(dt_format));
                    }
                    else
                    {
                        row1.CreateCell(11).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(dt_format) + " ( " + Convert.ToString(dr["Clk_OutPunchType"]) + " ) ");

                    }

                empid = Convert.ToString(dr["Employee Id"]);
                for (int i = 0; i <= 11; i++)
                {
                    row1.GetCell(i).CellStyle = BorderStyle;
                    sheet1.AutoSizeColumn(i);
                }
                r = r + 1;
            }
        }
        else if (ddlreportType.SelectedIndex == 2 || ddlreportType.SelectedIndex == 4)
        {
            // Types 2 and 4 share this 14-column layout, which has no reader columns and both a
            // shift date and in/out dates.
            row1.CreateCell(0).SetCellValue("Sl.No");
            row1.CreateCell(1).SetCellValue("Employee Id");
            row1.CreateCell(2).SetCellValue("Employee Name");
            row1.CreateCell(3).SetCellValue("Designation");
            row1.CreateCell(4).SetCellValue("Level Name");
            row1.CreateCell(5).SetCellValue("Gender");
            row1.CreateCell(6).SetCellValue("Shift Name");
            // The Shift Date header is filled from the Date column of the data.
            row1.CreateCell(7).SetCellValue("Shift Date");
            row1.CreateCell(8).SetCellValue("Punch Type");
            row1.CreateCell(9).SetCellValue("Date");
            row1.CreateCell(10).SetCellValue("Time");
            row1.CreateCell(11).SetCellValue("Punch Type");
            row1.CreateCell(12).SetCellValue("Date");
            row1.CreateCell(13).SetCellValue("Time");

            for (int i = 0; i <= 13; i++)
            {
                row1.GetCell(i).CellStyle = TitleStyle;


            }
            r = r + 1;
             string empid = "";
             int intSlno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row1 = sheet1.CreateRow(r);
                if (empid == string.Empty || empid != Convert.ToString(dr["Employee Id"]))
                {
                    intSlno = intSlno + 1;
                    row1.CreateCell(0).SetCellValue((double)intSlno);
                }
                else
                {
                    row1.CreateCell(0).SetCellValue("");
                }
                row1.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                row1.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row1.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                row1.CreateCell(4).SetCellValue(Convert.ToString(dr["Level Name"]));
                row1.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row1.CreateCell(6).SetCellValue(Convert.ToString(dr["Shift_ShortName"]));
                row1.CreateCell(7).SetCellValue(Convert.ToString(dr["Date"]));
                row1.CreateCell(8).SetCellValue(Convert.ToString(dr["In Punch Type"]));
                row1.CreateCell(9).SetCellValue(Convert.ToString(dr["In Date"]));
                if (Convert.ToString(dr["In Time"]) == string.Empty)
                    row1.CreateCell(10).SetCellValue(Convert.ToString(dr["In Time"]));
                else
                {
                    row1.CreateCell(10).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["In Time"])).ToString(dt_format));
                }
                row1.CreateCell(11).SetCellValue(Convert.ToString(dr["Out Punch Type"]));
                row1.CreateCell(12).SetCellValue(Convert.ToString(dr["Out Date"]));
                if (Convert.ToString(dr["Out Time"]) == string.Empty)
                    row1.CreateCell(13).SetCellValue(Convert.ToString(dr["Out Time"]));
                else
                { row1.CreateCell(13).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Out Time"])).ToString(dt_format));
                }

                empid = Convert.ToString(dr["Employee Id"]);
                for (int i = 0; i <= 13; i++)
                {
                    row1.GetCell(i).CellStyle = BorderStyle;
                    sheet1.AutoSizeColumn(i);
                }
                r = r + 1;
            }
        }

        else if (ddlreportType.SelectedIndex == 3)
        {
            // Type 3 uses 16 columns; its in time is read from "InTime" with no space and its out
            // time from "Out Time" with a space.
            row1.CreateCell(0).SetCellValue("Sl.No");
            row1.CreateCell(1).SetCellValue("Employee Id");
            row1.CreateCell(2).SetCellValue("Employee Name");
            row1.CreateCell(3).SetCellValue("Designation");
            row1.CreateCell(4).SetCellValue("Level Name");
            row1.CreateCell(5).SetCellValue("Gender");
            row1.CreateCell(6).SetCellValue("Shift Name");
            row1.CreateCell(7).SetCellValue("Date");
            row1.CreateCell(8).SetCellValue("In Reader ID");
            row1.CreateCell(9).SetCellValue("In Punch Type");
            row1.CreateCell(10).SetCellValue("In Date");
            row1.CreateCell(11).SetCellValue("InTime");
            row1.CreateCell(12).SetCellValue("Out Reader ID");
            row1.CreateCell(13).SetCellValue("Out Punch Type");
            row1.CreateCell(14).SetCellValue("Out Date");
            row1.CreateCell(15).SetCellValue("Out Time");
          

            for (int i = 0; i <= 15; i++)
            {
                row1.GetCell(i).CellStyle = TitleStyle;


            }
            r = r + 1;
            string empid = "";
            int intSlno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row1 = sheet1.CreateRow(r);
                if (empid == string.Empty || empid != Convert.ToString(dr["Employee Id"]))
                {
                    intSlno = intSlno + 1;
                    row1.CreateCell(0).SetCellValue((double)intSlno);
                }
                else
                {
                    row1.CreateCell(0).SetCellValue("");
                }
                row1.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                row1.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row1.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                row1.CreateCell(4).SetCellValue(Convert.ToString(dr["Level Name"]));
                row1.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row1.CreateCell(6).SetCellValue(Convert.ToString(dr["Shift_ShortName"]));
                row1.CreateCell(7).SetCellValue(Convert.ToString(dr["Date"]));
                row1.CreateCell(8).SetCellValue(Convert.ToString(dr["In Reader ID"]));
                row1.CreateCell(9).SetCellValue(Convert.ToString(dr["In Punch Type"]));
                row1.CreateCell(10).SetCellValue(Convert.ToString(dr["In Date"]));
                if (Convert.ToString(dr["InTime"]) == string.Empty)
                    row1.CreateCell(11).SetCellValue(Convert.ToString(dr["InTime"]));
                else
                {
                    row1.CreateCell(11).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(dt_format));
                }
                row1.CreateCell(12).SetCellValue(Convert.ToString(dr["Out Reader ID"]));
                row1.CreateCell(13).SetCellValue(Convert.ToString(dr["Out Punch Type"]));
                row1.CreateCell(14).SetCellValue(Convert.ToString(dr["Out Date"]));
                if (Convert.ToString(dr["Out Time"]) == string.Empty)
                    row1.CreateCell(15).SetCellValue(Convert.ToString(dr["Out Time"]));
                else
                { row1.CreateCell(15).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Out Time"])).ToString(dt_format));
                }

                

                empid = Convert.ToString(dr["Employee Id"]);
                for (int i = 0; i <= 15; i++)
                {
                    row1.GetCell(i).CellStyle = BorderStyle;
                    sheet1.AutoSizeColumn(i);
                }
                r = r + 1;
            }
        }
        // The second sheet holds fixed legend text and a colour sample, and does not depend on the
        // report type.
        ISheet sheet2 = hssfworkbook.CreateSheet("Legends");
        sheet2.IsPrintGridlines = true;
        sheet2.VerticallyCenter = true;
        int rs = 0;
       
       
        IRow row2 = sheet2.CreateRow(rs);
        // A new font and style are created instead of changing the earlier ones, so the report
        // sheet keeps its maroon header styling.
        font1 = (HSSFFont)hssfworkbook.CreateFont();
        font1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        font1.Color = HSSFColor.Red.Index;
        font1.FontHeightInPoints = 10;
        TitleStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        TitleStyle.SetFont(font1);
        TitleStyle.FillForegroundColor = HSSFColor.White.Index;
        TitleStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        // Pink-filled style for the empty sample cell beside the NOS label.
        HSSFCellStyle TitleStyle1 = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        TitleStyle1.SetFont(font1);
        TitleStyle1.FillForegroundColor = HSSFColor.Pink.Index;
        TitleStyle1.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
      
        
        // Pink bold text on white, used for the NOS Records label.
        HSSFFont font2 = (HSSFFont)hssfworkbook.CreateFont();
        font2.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        font2.Color = HSSFColor.Pink.Index;
        font2.FontHeightInPoints = 10;
        HSSFCellStyle TitleStyle2 = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        TitleStyle2.SetFont(font2);
        TitleStyle2.FillForegroundColor = HSSFColor.White.Index;
        TitleStyle2.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;


        // Each legend label sits in column 1 and is merged through column 5; column 0 stays empty.
        row2.CreateCell(0).SetCellValue("");
        row2.CreateCell(1).SetCellValue("F_In     - Free Scan In Punch");
        sheet2.AddMergedRegion(new CellRangeAddress(rs, rs, 1, 5));
        row2.GetCell(1).CellStyle = TitleStyle;
        rs = rs + 1;

        row2 = sheet2.CreateRow(rs);
        row2.CreateCell(0).SetCellValue("");
        row2.CreateCell(1).SetCellValue("F_Out  - Free Scan Out Punch");
        sheet2.AddMergedRegion(new CellRangeAddress(rs, rs, 1, 5));
        row2.GetCell(1).CellStyle = TitleStyle;
        rs = rs + 1;
        // The third row's column 0 gets the pink fill as a colour sample next to its label.
        row2 = sheet2.CreateRow(rs);
        row2.CreateCell(0).SetCellValue("");
        row2.GetCell(0).CellStyle = TitleStyle1;
        row2.CreateCell(1).SetCellValue("NOS Records");
        sheet2.AddMergedRegion(new CellRangeAddress(rs, rs, 1, 5));
        row2.GetCell(1).CellStyle = TitleStyle2;
        rs = rs + 1;

        // The workbook is written to memory first so that its bytes can be sent in a single write.
        using (MemoryStream exportdata = new MemoryStream())
        {
            hssfworkbook.Write(exportdata);
            // The name is the report name plus the current short date with slashes changed to
            // dashes, so a pattern like d/M/yyyy becomes d-M-yyyy.
            string saveAsFileName = reportName+string.Format("-{0:d}.xls", DateTime.Now).Replace("/", "-");
           
            // The content type and the attachment header make the browser download the .xls file
            // rather than show it.
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            // Clear removes only buffered output and keeps the headers set above.
            Response.Clear();
            Response.BinaryWrite(exportdata.ToArray());

            // The workbook bytes are flushed and the page's output suppressed before CompleteRequest ends
            // the request, so the page markup is not sent after the file.
            Response.Flush();
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
    #endregion

}
