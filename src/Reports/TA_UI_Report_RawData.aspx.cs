/*
 * Serves a raw punch-data report page. It gathers employee filters (ID, name, category, type,
 * designation, gender, process type) and a date range, then does one of three things: it opens a
 * report viewer window, streams an NPOI Excel workbook, or, inside a scheduler popup, saves the
 * filters to session and to the parent page's hidden fields. Page_Load localizes the page, checks
 * rights and, on first load, binds the dropdowns and restores saved filters. On every request it
 * converts the date boxes into strFromdate and strTodate, which the button handlers read
 * afterwards. intIndividualUser is also set on each load and makes the handlers use the session's
 * own employee code instead of the filter boxes.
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
using BasicFunctionaliy;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.HPSF;
using NPOI.HSSF;
using NPOI.SS.UserModel;
using NPOI.HSSF;
using System.Web.UI.WebControls;



public partial class Reports_TA_UI_Report_RawData : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// objCheckUser serves both the rights lookup in UserRights and the individual-user check in
    /// Page_Load; ds_Checkuser keeps the rights result.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// rptEmp runs the scheduler-filter, raw-data and header queries, rptcommon builds the level
    /// node list, and objCommon supplies menu setup, month start and date conversion.
    /// </summary>
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();


    /// <summary>
    /// Set on every Page_Load from CheckIndividualUser; a value of one or more puts the page in
    /// single-employee mode, where the handlers take the card ID from Session EmployeeCodeId and
    /// ignore the filter boxes.
    /// </summary>
    int intIndividualUser = 0;

    #region  EmployeeEventData Class Object
    /// <summary>
    /// Supplies the designation, category and type lists bound on first load.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();

    #endregion
    /// <summary>
    /// rm and ci are assigned in Page_Load before LoadStrings runs, and server validators fire
    /// after Page_Load, so both are ready when the validators use them.
    /// </summary>
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// The date boxes converted by objCommon.DateConvertion with the session MDateFormat; filled at
    /// the end of Page_Load, rewritten by the validators, and read by the button handlers.
    /// </summary>
    string strFromdate, gstrDateFormat;
    string strTodate;

    /// <summary>
    /// Runs on every request: strings and scripts first, then rights, then first-load binding and
    /// filter restore, then individual-user mode and date conversion; the binding must precede the
    /// restore because the restore assigns SelectedValue on the bound lists.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // On first load only, the base page runs its page check and the menu is set for the
        // attendance reports section.
        if (!Page.IsPostBack)
        {
            base.CheckPages(0);
            objCommon.menu("Attendance Reports", "183");
        }

        #region Page Load Strings
        // Strings come from the resource set named after the session's language and are looked up
        // with the thread's current culture.
        string culture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(culture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);


        string strMessage;

        strMessage = "";

        // Builds calls to the client functions SetAlertMessages and SetAlertCheckDate. Their
        // arguments are positional, so the order of these localized strings must match the
        // functions' parameters. The script is registered again on each request because startup
        // scripts are not kept across postbacks.
        strMessage = strMessage + "<script language='javascript'>";
        strMessage = strMessage + "SetAlertMessages('";
        strMessage = strMessage + rm.GetString("Alert_EnterDate", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_EnterToDate", ci) + "');";


        strMessage = strMessage + "SetAlertCheckDate('";
        strMessage = strMessage + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidyearentry", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidmonthentry", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invaliddateentry", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Entertime", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidvalueforhours", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidvalueforminites", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidtimeformat1", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidvalueforhours", ci) + "','";
        strMessage = strMessage + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";             
        strMessage = strMessage + "</script>";

        Page.RegisterStartupScript("SetAlertMessages", strMessage);


        // Registered under its own key, so it is emitted alongside the alert script rather than
        // replacing it.
        Page.RegisterStartupScript("GethiddenValue", "<script language='javascript'>GethiddenValue();</script>");




        #endregion

        // May redirect away when the user group has no rights row; in that case nothing below
        // runs.
        UserRights();

        if (!IsPostBack)
        {
            // When the value is null, the second test gets 0 from Convert.ToInt16, so in practice
            // any non-null parentLevelId is cleared on first load.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            BindingEmployeeCategoryandType();
            FillDesignation();

            // Source=Email means the page is inside the scheduler popup: the date range and View
            // row are hidden and the Save row is shown. Any other non-null Source value changes
            // neither visibility here nor in the else branch, leaving the markup defaults.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                    // Editing an existing schedule loads its stored filters. Each SelectedValue
                    // must exist in the list bound above, otherwise the assignment throws.
                    if (Request.QueryString["ScheduleId"] != null)
                    {
                        DataSet dsScheduler = new DataSet();
                        dsScheduler = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));

                        if (dsScheduler.Tables.Count > 0)
                        {
                            if (dsScheduler.Tables[0].Rows.Count > 0)
                            {
                                txtEmployeeName.Text = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeName"]);
                                ddlEmpCatagory.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeCategory"]);
                                ddlDesignation.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["DesignationID"]);

                                txtEmployeeId.Text = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeID"]);
                                ddlGender.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["Gender"]);

                                ddlEmpType.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeType"]);
                                // Keeps the schedule's parent level in session under
                                // EMailParentId.
                                Session["EMailParentId"] = Convert.ToString(dsScheduler.Tables[0].Rows[0]["ParentID"]);

                                // ProcessType "0" picks the first item and "1" the second; any
                                // other text, including empty, picks the third.
                                if (Convert.ToString(dsScheduler.Tables[0].Rows[0]["ProcessType"]) == "0")
                                {
                                    rblProcessType.Items[0].Selected = true;
                                }
                                else if (Convert.ToString(dsScheduler.Tables[0].Rows[0]["ProcessType"]) == "1")
                                {
                                    rblProcessType.Items[1].Selected = true;
                                }
                                else
                                {
                                    rblProcessType.Items[2].Selected = true;
                                }

                                // The report type is read from the first cell of the second table
                                // in the scheduler result.
                                rblReportType.SelectedValue = Convert.ToString(dsScheduler.Tables[1].Rows[0][0]);
                            }
                        }

                    }
                    else
                    {
                        // Without a ScheduleId, the filters come from the list btnSave_Click left
                        // in session, in the form "@Name=value" pairs joined by commas.
                        if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                        {

                            string strString = Convert.ToString(Session["hdnReportFilters"]);

                            string[] words = new string[50];
                            string[] arr1 = new string[50];

                            // Positions follow btnSave_Click's order: 2 EmployeeId, 3
                            // EmployeeName, 4 category, 5 type, 7 ParentID, 8 DesignationID, 9
                            // ProcessType, 11 Gender. Reordering either side breaks the restore.
                            words = strString.Split(',');

                            for (int i = 0; i < words.Length; i++)
                            {
                                string[] words1 = new string[5];
                                words1 = words[i].Split('=');
                                // Keeps only the text after the first '=', so every piece must
                                // contain one; a piece without '=' throws here.
                                arr1[i] = words1[1];
                            }




                            // btnSave_Click turned commas inside these values into '~' so that
                            // they would not split the list. Here that is reversed:
                            // "@EmployeeId=101~102" restores as "101,102".
                            txtEmployeeId.Text = arr1[2].ToString().Replace("~", ",");
                            txtEmployeeName.Text = arr1[3].ToString().Replace("~", ",");

                            ddlEmpCatagory.SelectedValue = arr1[4].ToString();
                            ddlEmpType.SelectedValue = arr1[5].ToString();
                            ddlDesignation.SelectedValue = Convert.ToString(arr1[8]);

                            ddlGender.SelectedValue = Convert.ToString(arr1[11]);

                            Session["EMailParentId"] = Convert.ToString(arr1[7]);

                            // Same mapping as the scheduler branch above: "0" first item, "1"
                            // second, anything else third.
                            if (Convert.ToString(arr1[9]) == "0")
                            {
                                rblProcessType.Items[0].Selected = true;
                            }
                            else if (Convert.ToString(arr1[9]) == "1")
                            {
                                rblProcessType.Items[1].Selected = true;
                            }
                            else
                            {
                                rblProcessType.Items[2].Selected = true;
                            }

                            // The report type is not in the saved string: btnSave_Click keeps it in
                            // the session's ReportTypeID, which the mail schedule page carries over.
                            if (Convert.ToString(Session["ReportTypeID"]) == "0")
                            {
                                rblReportType.Items[1].Selected = true;
                            }
                            else
                            {
                                rblReportType.Items[0].Selected = true; 
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal page mode with no Source parameter: date range and View shown, Save
                // hidden.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }

            // When a schedule is being edited, GethiddenValue is registered a second time under a
            // different key, so both script blocks are emitted.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string strFilter = hdnReportFilters.Value;


                string confirmValue = "<script language='javascript' type='text/javascript'>";
                
                confirmValue += "GethiddenValue();";
                confirmValue += " </script>";

                this.RegisterStartupScript("setScript", confirmValue);
            }

            // Adds title attributes to the designation items at PreRender of this request.
            // Handlers attached in code are not kept across postbacks, so this runs on first load
            // only.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);

            // The range defaults to the current month's start through today, formatted with the
            // session MDateFormat. Today passes through ToShortDateString and back so that the
            // time part is dropped.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(System.DateTime.Now).ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }

        // Evaluated on every request, so postback handlers see the current group's value. In
        // individual mode the employee filter panel and the card-number field are hidden.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));  //If user is individual user Start

        if (intIndividualUser >= 1)
        {
            PlaceHolderRawData.Controls.Clear();
            divEmployeeDetails.Visible = false;

            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }


        // Recomputed on every request after any first-load defaults. On a postback the posted box
        // values are used, so the handlers get the range the user submitted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);  

        // Matches the master page name Page_PreInit assigns when Source is present; the popup
        // master page shows no header.
        if (Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }
    /// <summary>
    /// The master page can only be changed in PreInit, before it is applied to the page. Any Source
    /// value selects the popup master page, not only Email.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }

    /// <summary>
    /// Binds designations with TitleName as text and TitleId as value. A null result leaves the
    /// list untouched. A non-null result must contain a first table, and an empty table skips the
    /// binding.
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

            // Each item's title attribute repeats its text, so the browser shows the full name as
            // a tooltip when the dropdown is narrow.
            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }


        }
    }

    /// <summary>
    /// Binds categories (CategoryName/CategoryId) and employee types (TypeName/TypeId) the same way
    /// as the designations, each with a title tooltip on every item.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        //SelectCategoryDetailsEmployee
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

            foreach( ListItem li in ddlEmpCatagory.Items )
            {
                li.Attributes.Add("title", li.Text);
            }

        }
        //SelectTypeDetailsEmployee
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
    /// Server validator that accepts a from date of today or earlier. On rejection it shows the
    /// localized message and marks the page invalid. If any step throws, the empty catch returns
    /// and e.IsValid keeps the value the validator passed in.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();

            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime date1;
            DateTime date2;
            TimeSpan span;
            int days;
            // Today is rebuilt from an MM/dd/yyyy string and the converted from date is parsed
            // with DateTime.Parse. Both are midnight values, so Days counts whole days.
            date1 = Convert.ToDateTime((DateTime.Today.Date).ToString("MM/dd/yyyy"));
            date2 = DateTime.Parse(strFromdate);
            span = date2.Subtract(date1);
            days = span.Days;
            // The from date minus today is measured: a from date of tomorrow gives 1 and is
            // rejected, while today gives 0 and yesterday gives -1, both accepted.
            if (days <= 0)
            {
                e.IsValid = true;
                return;
            }
            Message(rm.GetString("Alert_EnterValidFromDate", ci));
            e.IsValid = false;
        }
        catch
        {
        }
    }



    #region CompareDate
    /// <summary>
    /// Server validator that requires the to date to be on or after the from date. It converts and
    /// parses both with the session format, and a parse error is swallowed as in ValidateFromDate.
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
            DateTime date1;
            DateTime date2;
            TimeSpan span;
            int days;
            date1 = DateTime.Parse(strTodate);
            date2 = DateTime.Parse(strFromdate);
            // To minus from: a from date of the 10th and a to date of the 9th gives -1 and fails;
            // the same day gives 0 and passes.
            span = date1.Subtract(date2);
            days = span.Days;
            if (days >= 0)
            {
                e.IsValid = true;
                return;
            }
            Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
            e.IsValid = false;
        }
        catch
        {
        }
    }
    #endregion

    /// <summary>
    /// Runs on every load, before the first-load binding. It relies on the first item of each
    /// dropdown and every radio item already existing at the indexes written here.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)   //Method To Load Resource strings
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);

        lblRawData.Text = rm.GetString("Report_RawData", ci);

        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);

        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);

        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);

        // Item 0 of category and type is the "Select" choice; item 0 of designation and of process
        // type reads "All", and gender item 0 reads "Both".
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);

        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);

        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);

        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);

        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        lbl_ProcessType.Text = rm.GetString("lbl_ProcessType", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci); 

        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);

        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci); 

        rblReportType.Items[0].Text = rm.GetString("rbt_RecentRawPunches", ci);
        rblReportType.Items[1].Text = rm.GetString("rbt_DetailedRawPunches", ci);

        rblProcessType.Items[0].Text = rm.GetString("ExportData_All", ci);
        rblProcessType.Items[1].Text = rm.GetString("rbt_Processed", ci);
        rblProcessType.Items[2].Text = rm.GetString("rbt_NonProcessed", ci);

    }


    /// <summary>
    /// Opens the report viewer in a new window through a script written straight into the response.
    /// It runs only when the date validators passed, and it uses the converted dates prepared in
    /// Page_Load.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {

            if (Page.IsValid)
            {
                string strFromdate_1 = strFromdate;
                string strTodate_1 = strTodate;

                string strNodes_RawData = string.Empty;
                string strEmployeeName_RawData = string.Empty;
                string strEmployeeName = string.Empty;
                string strEmployeeCardId = string.Empty;

                // Individual users are limited to their own card ID from the session, with an
                // empty name filter.
                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strNodes_RawData = string.Empty;
                    strEmployeeCardId = Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    strEmployeeName = txtEmployeeName.Text.ToString();
                    strEmployeeCardId = txtEmployeeId.Text.Trim().ToString();

                    // Single quotes are doubled and spaces turned into '%'. For example, "Ann Lee"
                    // becomes "Ann%Lee", and UrlEncode then sends it as "Ann%25Lee".
                    strEmployeeName_RawData = txtEmployeeName.Text.Replace("'", "''");
                    strEmployeeName_RawData = strEmployeeName_RawData.Replace(' ', '%');

                    strNodes_RawData = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }


                // Report type "1" opens the viewer with ReportName RawData_Latest, and any other
                // value uses RawData. The rest of the query string is identical.
                if (Convert.ToString(rblReportType.SelectedValue) == "1")
                {
                    string strMessage = "";
                    strMessage += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strMessage += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                    strMessage += "<script language='javascript'>";
                    // Text values are URL-encoded and then JavaScript-string-encoded so that they
                    // stay inside the single-quoted window.open literal. The numeric fields go
                    // through Convert.ToInt32, which throws if a selected value is not numeric.
                    strMessage = strMessage + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=RawData_Latest"
                        + "&dtFrom=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strFromdate_1)) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strTodate_1))
                           + "&empid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strEmployeeCardId)) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strEmployeeName_RawData)) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue)
                           + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])))
                           + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue)
                          + "&Gender=" + ddlGender.SelectedValue + "&RawDataDashboard=" + 1 +
                           "&ProcessType=" + rblProcessType.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strMessage += "</script>";
                    Response.Write(strMessage);
                }
                else
                {
                    string strMessage = "";
                    strMessage += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strMessage += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                    strMessage += "<script language='javascript'>";
                    strMessage = strMessage + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=RawData"
                        + "&dtFrom=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strFromdate_1)) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strTodate_1))
                           + "&empid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strEmployeeCardId)) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(strEmployeeName_RawData)) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue)
                           + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])))
                           + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue)
                          + "&Gender=" + ddlGender.SelectedValue + "&RawDataDashboard=" + 1 +
                           "&ProcessType=" + rblProcessType.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strMessage += "</script>";
                    Response.Write(strMessage);
                }
            }
        }
        catch (Exception err)
        {
            throw err;
        }
    }

    /// <summary>
    /// Builds an Excel file of the raw data, or an alert when no rows match. Validation must have
    /// passed, and the date range comes from Page_Load's converted fields.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet dsEmp;
            DataTable dtLevelName;
            if (Page.IsValid)
            {
                dsEmp = new DataSet();
                string dt1 = strFromdate;
                string dt2 = strTodate;

                string strNodes_RawData = string.Empty;
                string strEmployeeName_RawData = string.Empty;
                string employeename = string.Empty;
                string employeecardid = string.Empty;

                if (intIndividualUser >= 1)
                {
                    employeename = string.Empty;
                    strNodes_RawData = string.Empty;
                    employeecardid = Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    employeename = txtEmployeeName.Text.ToString();
                    employeecardid = txtEmployeeId.Text.Trim().ToString();

                    strEmployeeName_RawData = txtEmployeeName.Text.Replace("'", "''");
                    strEmployeeName_RawData = strEmployeeName_RawData.Replace(' ', '%');

                    strNodes_RawData = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                if (Convert.ToString(rblReportType.SelectedValue) == "1")
                {
                    // Both branches pass identical arguments, so the query does not depend on the
                    // report type; the type only changes the layout chosen in ExportExcel.
                    dsEmp = rptEmp.RawData(dt1, dt2, employeecardid, strEmployeeName_RawData, Convert.ToString(Session["UserGroupName"]), (int)(Convert.ToInt16(Session["parentLevelId"])), (int)Convert.ToInt16(ddlEmpCatagory.SelectedValue), (int)Convert.ToInt16(ddlEmpType.SelectedValue), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, (int)Convert.ToInt16(rblProcessType.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                }
                else
                {
                    dsEmp = rptEmp.RawData(dt1, dt2, employeecardid, strEmployeeName_RawData, Convert.ToString(Session["UserGroupName"]), (int)(Convert.ToInt16(Session["parentLevelId"])), (int)Convert.ToInt16(ddlEmpCatagory.SelectedValue), (int)Convert.ToInt16(ddlEmpType.SelectedValue), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, (int)Convert.ToInt16(rblProcessType.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
                }

                // The level header is fetched only for a non-zero parentLevelId. Otherwise the
                // table stays empty and ExportExcel writes no header row.
                dtLevelName = new DataTable();
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    dtLevelName = rptEmp.getHeader((int)(Convert.ToInt16(Session["parentLevelId"])));
                }

                // With no rows, a localized alert is registered and the handler returns, so the
                // page renders normally instead of sending a file.
                if (dsEmp.Tables["Table"].Rows.Count == 0)
                {
                    string strMessage;
                    strMessage = "<script language='javascript'>";
                    strMessage = strMessage + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    strMessage += "</script>";
                    Page.RegisterStartupScript("Display Message", strMessage);
                    return;
                }

                ExportExcel(dsEmp, dtLevelName);
            }
        }
        catch (Exception err)
        {
            throw err;
        }
    }

    /// <summary>
    /// Writes one sheet: an optional level-name row, a title row, a blank row, a nine-column
    /// header, then one row per record. The workbook is then streamed as an .xls attachment. The
    /// sheet name, title, column order and file name depend on the report type.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp, DataTable dtLevelName)
    {
        string strRawData = "";

        if (Convert.ToString(rblReportType.SelectedValue) == "1")
        {
            strRawData = "Raw Data Report Recent Punches ";
        }
        else
        {
            strRawData = "RawData Report Detailed Punches";
        }

        string strTimeFormat = string.Empty;
        string strFormatCheck = Session["ITimeFormat"].ToString();
        // Only the exact session value "HH:mm" gives 24-hour times; anything else gives 12-hour
        // times with AM/PM, so 14:05 prints as "02:05 PM".
        if (strFormatCheck == "HH:mm")
        {
            strTimeFormat = "HH:mm";
        }
        else
        {
            strTimeFormat = "hh:mm tt";
        }

        // Three styles are used: styleNew_1 (bold, solid white fill, thin borders) for the column
        // headers, style_1 (bold, centred) for the title rows, and style1 (thin borders) for data
        // cells.
        HSSFWorkbook workbook = new HSSFWorkbook();
        ISheet excelSheet = workbook.CreateSheet(strRawData);

        int rowindex = 0;
        // rowindex always names the next row to use. With a level name, the header row sits at
        // index 3 and data starts at 4; without one, the header is at 2 and data starts at 3.
        IRow row = excelSheet.CreateRow(rowindex);

        HSSFFont cellFont = (HSSFFont)workbook.CreateFont();
        cellFont.Boldweight = 700;
        cellFont.Color = 25;
        cellFont.FontHeightInPoints = 10;

        HSSFCellStyle styleNew_1 = (HSSFCellStyle)workbook.CreateCellStyle();
        styleNew_1.SetFont(cellFont);

        styleNew_1.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.White.Index;
        styleNew_1.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        styleNew_1.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        styleNew_1.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        styleNew_1.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        styleNew_1.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        HSSFCellStyle style_1 = (HSSFCellStyle)workbook.CreateCellStyle();
        style_1.SetFont(cellFont);
        style_1.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

        HSSFCellStyle styleNew = (HSSFCellStyle)workbook.CreateCellStyle();
        styleNew.SetFont(cellFont);

        HSSFCellStyle style1 = (HSSFCellStyle)workbook.CreateCellStyle();
        style1.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        style1.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        style1.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        style1.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        // The first cell of the level header becomes a centred title merged across columns 0 to 7,
        // and the next row is created for the report title.
        if (dtLevelName.Rows.Count > 0)
        {
            row.CreateCell(0).SetCellValue(Convert.ToString(dtLevelName.Rows[0][0]));

            if (Convert.ToString(rblReportType.SelectedValue) == "1")
            {
                excelSheet.AddMergedRegion(new CellRangeAddress(rowindex, rowindex, 0, 7));// Row, int, to, int - merge cells
            }
            else
            {
                excelSheet.AddMergedRegion(new CellRangeAddress(rowindex, rowindex, 0, 7));
            }

            row.GetCell(0).CellStyle = style_1;
            rowindex++;
            row = excelSheet.CreateRow(rowindex);
        }

        // The title shows the from and to dates exactly as typed in the boxes, not the converted
        // values used for the query.
        if (Convert.ToString(rblReportType.SelectedValue) == "1")
        {
            row.CreateCell(0).SetCellValue("Raw Data Recent Punches Report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
            row.GetCell(0).CellStyle = style_1;
            excelSheet.AddMergedRegion(new CellRangeAddress(rowindex, rowindex, 0, 7));
            rowindex++;
        }
        else
        {
            row.CreateCell(0).SetCellValue("Raw Data Detailed Report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
            row.GetCell(0).CellStyle = style_1;
            excelSheet.AddMergedRegion(new CellRangeAddress(rowindex, rowindex, 0, 7));
            rowindex++;
        }

        // Creates an empty spacer row, then the row that receives the column headers.
        row = excelSheet.CreateRow(rowindex); // Blank Row
        rowindex++;
        row = excelSheet.CreateRow(rowindex);

        if (Convert.ToString(rblReportType.SelectedValue) == "1")
        {


            // Recent-punch layout: date, then terminal, then time, then punch type.
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Card Id");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Punch Date");
            row.CreateCell(4).SetCellValue("Terminal ID");
            row.CreateCell(5).SetCellValue("Punch Time");
            row.CreateCell(6).SetCellValue("Punch Type (Value)");
            row.CreateCell(7).SetCellValue("Status");
            row.CreateCell(8).SetCellValue("Remedy");


            for (int c = 0; c <= 8; c++)
            {
                row.GetCell(c).CellStyle = styleNew_1;
            }
            rowindex++;

            String strEmpCode = string.Empty;
            // Sl.No counts runs of the same Employee_Code_Id rather than rows. Codes A, A, B, A
            // give 1, blank, 2, 3, so the numbering assumes the rows arrive grouped by employee.
            int sno = 1;

            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {


                row = excelSheet.CreateRow(rowindex);

                if (strEmpCode == string.Empty || strEmpCode != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    row.CreateCell(0).SetCellValue(Convert.ToString(sno));
                    sno++;
                }
                else
                {
                    row.CreateCell(0).SetCellValue(string.Empty);
                }
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["EmployeeName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["PunchDate"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["Terminal_Name"]));
                // An empty PunchTime stays empty. Any other value must parse with
                // Convert.ToDateTime and is reprinted in the chosen time format.
                if (Convert.ToString(dr["PunchTime"]) == string.Empty) row.CreateCell(5).SetCellValue(Convert.ToString(dr["PunchTime"]));
                else
                {
                    row.CreateCell(5).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["PunchTime"])).ToString(strTimeFormat));
                }
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["PunchType"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["Process"]));
                // A Resolution of "Processed" leaves Remedy blank; any other text is copied as is.
                if (Convert.ToString(dr["Resolution"]) == "Processed") row.CreateCell(8).SetCellValue(Convert.ToString("")); else
                {
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["Resolution"]));
                }

                // Remembered so the next row can tell whether it continues the same employee's
                // run.
                strEmpCode = Convert.ToString(dr["Employee_Code_Id"]);

                // Columns are resized after every data row, so the final widths account for all
                // rows written so far.
                for (int c = 0; c <= 8; c++)
                {
                    row.GetCell(c).CellStyle = style1;
                    excelSheet.AutoSizeColumn(c);
                }
                rowindex++;
            }
        }
        else
        {
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Card Id");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Terminal Name(Terminal ID)");
            row.CreateCell(4).SetCellValue("Punch Date");
            row.CreateCell(5).SetCellValue("Punch Type (Value)");
            row.CreateCell(6).SetCellValue("Punch Time");
            row.CreateCell(7).SetCellValue("Status");
            row.CreateCell(8).SetCellValue("Remedy");

            for (int c = 0; c <= 8; c++)
            {
                row.GetCell(c).CellStyle = styleNew_1;
            }
            rowindex++;

            String strEmpCode = string.Empty;
            int sno = 1;

            // Same row logic as the recent-punch branch, except the detailed layout puts terminal
            // before date and punch type before time.
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                row = excelSheet.CreateRow(rowindex);

                if (strEmpCode == string.Empty || strEmpCode != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    row.CreateCell(0).SetCellValue(Convert.ToString(sno));
                    sno++;
                }
                else
                {
                    row.CreateCell(0).SetCellValue(string.Empty);
                }
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["EmployeeName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Terminal_Name"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["PunchDate"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["PunchType"]));
                if (Convert.ToString(dr["PunchTime"]) == string.Empty) row.CreateCell(6).SetCellValue(Convert.ToString(dr["PunchTime"])); else
                {
                    row.CreateCell(6).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["PunchTime"])).ToString(strTimeFormat));
                }
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["Process"]));
                if (Convert.ToString(dr["Resolution"]) == "Processed") row.CreateCell(8).SetCellValue(Convert.ToString("")); else
                {
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["Resolution"]));
                }


                strEmpCode = Convert.ToString(dr["Employee_Code_Id"]);

                for (int c = 0; c <= 8; c++)
                {
                    row.GetCell(c).CellStyle = style1;
                    excelSheet.AutoSizeColumn(c);
                }
                rowindex++;
            }
        }
        // The whole workbook is serialized into memory before anything is sent to the client.
        using (var exportData = new MemoryStream())
        {
            workbook.Write(exportData);

            string saveAsFileName = string.Empty;

            if (Convert.ToString(rblReportType.SelectedValue) == "1")
            {
                // The {0:d} format uses the culture's short date, and slashes are replaced with
                // dashes because '/' cannot appear in a file name.
                saveAsFileName = string.Format("RawDataReportRecentPunches-{0:d}.xls", DateTime.Now).Replace("/", "-");
            }
            else
            {
                saveAsFileName = string.Format("RawDataReportDetailedPunches-{0:d}.xls", DateTime.Now).Replace("/", "-");
            }

            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            // Clear drops any page output buffered so far; the content type and disposition header
            // set just above are kept.
            Response.Clear();
            // ToArray copies only the bytes written, not the stream's whole internal array.
            Response.BinaryWrite(exportData.ToArray());
            // The file is flushed and the page's output suppressed, then CompleteRequest skips the rest of
            // the pipeline, so page markup is not appended to the file, without the abort that Response.End raises.
            Response.Flush();
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }


    /// <summary>
    /// Uses the rights row for group userGroup_Id and key 183. A null or 1 viewPrv shows View and
    /// any other value hides it; the Export button is not affected. With no row, Response.Redirect
    /// ends the request and sends the user to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(183, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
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
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// Re-adds the title tooltip to every designation item just before rendering.
    /// </summary>
    void LB_PreRender(Object sender, EventArgs e)
    {
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }


    /// <summary>
    /// Saves the current filters for the scheduler popup without running the report. It writes the
    /// list to session, pushes it into the parent page's hidden fields, and closes the modal.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strFromdate_1;
        string strTodate_1;
        int ua;
        string strNodes_RawData = string.Empty;
        string strEmployeeName_RawData = string.Empty;
        string strEmployeeName = string.Empty;
        string strEmployeeCardId = string.Empty;

        string gac;

        try
        {
            gac = "";

            if (Page.IsValid)
            {
                strFromdate_1 = "";
                strTodate_1 = "";

                // Empty date boxes leave these as empty strings. The saved list does not use them:
                // its two date entries hold fixed text.
                if (txtFromDate.Text != "") strFromdate_1 = strFromdate;

                if (txtToDate.Text != "") strTodate_1 = strTodate;

                // Individual users save their own card ID from the session with an empty name, as
                // in the View and Export handlers.
                if (intIndividualUser >= 1)
                {
                    strEmployeeName = string.Empty;
                    strNodes_RawData = string.Empty;
                    strEmployeeCardId = Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    strEmployeeName = txtEmployeeName.Text.ToString();
                    strEmployeeCardId = txtEmployeeId.Text.Trim().ToString();

                    strEmployeeName_RawData = txtEmployeeName.Text.Replace("'", "''");
                    strNodes_RawData = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

                    // Commas inside values become '~' so that they cannot be taken for the list's
                    // separators. For example, card IDs "101,102" are saved as "101~102", and
                    // Page_Load turns them back.
                    if (strNodes_RawData.Contains(","))
                    {
                        strNodes_RawData = strNodes_RawData.Replace(",", "~");
                    }

                    if (strEmployeeName_RawData.Contains(","))
                    {
                        strEmployeeName_RawData = strEmployeeName_RawData.Replace(",", "~");
                    }

                    if (strEmployeeCardId.Contains(","))
                    {
                        strEmployeeCardId = strEmployeeCardId.Replace(",", "~");
                    }
                }

                Int32 intProcessType = 0;

                // The process type is taken from the selected item's position: first 0, second 1,
                // otherwise 2, the same mapping Page_Load uses when restoring.
                if (rblProcessType.Items[0].Selected)
                {
                    intProcessType = 0;
                }
                else if (rblProcessType.Items[1].Selected)
                {
                    intProcessType = 1;
                }
                else
                {
                    intProcessType = 2;
                }

                // The order of these entries fixes the positions Page_Load reads back. The name
                // has its quotes doubled but, unlike View and Export, its spaces are kept.
                StringBuilder sb = new StringBuilder();
                sb.Append("@FromDate= Duration_From ,");
                sb.Append("@ToDate= Duration_To ,");
                sb.Append("@EmployeeId=" + strEmployeeCardId + ",");
                sb.Append("@EmployeeName=" + strEmployeeName_RawData + ",");
                sb.Append("@employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + ",");
                sb.Append("@employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + ",");
                sb.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                sb.Append("@ParentID=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                sb.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                sb.Append("@ProcessType=" + intProcessType + "," );
                sb.Append("@EmpAutoId=0," );
                sb.Append("@Gender=" + ddlGender.SelectedValue );

                // The saved report type is 1 for recent punches and 0 otherwise, matching how
                // Page_Load reads ReportTypeID.
                Int32 intReptType = 0;

                if (rblReportType.Items[0].Selected)
                {
                    intReptType = 1;
                }
                

                // The StringBuilder itself is stored; Page_Load reads it back through
                // Convert.ToString, which returns the built text.
                Session["hdnReportFilters"] = string.Empty;
                Session["hdnReportFilters"] = sb;
                Session["ReportTypeID"] = intReptType;





                string strMessage;

                strMessage = "<script language=\"javascript\">";

                // Writes the filter list, the parent level and the report type into hidden fields
                // of the top window, found by their fixed client IDs. The list is
                // JavaScript-string-encoded so that it stays inside the quoted literal.
                strMessage = strMessage + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(sb.ToString()) +
                    "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';" + 
                    "window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + intReptType + "';}";

                // Closes the popup through the parent page's jQuery modal plugin. If any step
                // above throws, the empty catch ends the handler without writing this script, so
                // the modal stays open.
                strMessage += "parent.$('#myModalReport').modal('hide');";
                strMessage += "</script>";

                Response.Write(strMessage);


            }
        }
        catch { }
    }

    /// <summary>
    /// Closes the scheduler popup without saving. The script is registered as a startup script, so
    /// it runs when the posted-back page loads in the frame.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        String strMessage = "<script language='javascript'>";

        strMessage = strMessage + "parent.$('#myModalReport').modal('hide');";
       
        strMessage += "</script>";

        Page.RegisterStartupScript("close report window", strMessage);
    }
}
