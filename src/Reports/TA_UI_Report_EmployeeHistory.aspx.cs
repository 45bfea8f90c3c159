/*
 * Collects filters for an employee history report and then does one of two things: it opens a
 * report viewer popup with those filters, or it writes them back into hidden fields of the window
 * that opened it. Page_Load runs on every request. It loads localized strings and client alert
 * texts, checks view rights and converts both date boxes into strFromdate and strTodate; on the
 * first request it also fills the dropdowns and sets default dates. The validators re-derive the
 * same dates, and btn_View_Click reads the fields Page_Load left. When opened with Source=Email or
 * ScheduleId the page switches to Save/Back mode, and IDTest1_Click refills the controls from the
 * comma-separated string that btnSave_Click produces, matched by position.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using System.Globalization;
using System.Threading;
using EAP.BusinessObject;
using System.Text;
using System.Reflection;
using EAP.EventData;


public partial class Reports_TA_UI_Report_EmployeeHistory : Base.BasePage
{
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Recomputed on every request in Page_Load; a value of 1 or more hides the employee filters
    /// and makes both buttons take the employee id from session.
    /// </summary>
    int intIndividualUser = 0;

    /// <summary>
    /// Built anew on every request from the session language; LoadStrings, the alert script and the
    /// validators' messages all read it.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Set at the end of every Page_Load from the date text boxes after DateConvertion; the
    /// validators overwrite them the same way, and btn_View_Click reads them.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            // Page check and menu setup run only on the first request; page id "84" is the same id
            // UserRights passes to checkRights.
            base.CheckPages(0);
            objCommon.menu("EmployeeReports", "84");
        }

        #region ResourceManager
        string strResourceName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strResourceName, System.Reflection.Assembly.Load("App_GlobalResources"));

        // The thread culture is used both for resource lookup and, later, by DateTime.Parse in the
        // validators.
        ci = Thread.CurrentThread.CurrentCulture;
        this.site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings indexes Items[0] of several lists and Items[0..2] of ddlGender, so those
        // items must already exist when it runs here, before any data binding below.
        LoadStrings(ci);
        String yourHelloMsg;
        yourHelloMsg = "";

        yourHelloMsg += "<script language='javascript'>";
        yourHelloMsg += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        yourHelloMsg += "SetAlertMessages('" + rm.GetString("Alert_EnterToDate", ci) + "');";
        // Sixteen strings are passed by position, with three keys appearing twice, so reordering
        // or removing one shifts every later argument on the client side.
        yourHelloMsg += "SetAlertCheckDate('"
            + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
            + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
            + rm.GetString("Alert_Invalidyearentry", ci) + "','"
            + rm.GetString("Alert_Invalidmonthentry", ci) + "','"
            + rm.GetString("Alert_Invaliddateentry", ci) + "','"
            + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','"
            + rm.GetString("Alert_Entertime", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforminites", ci) + "','"
            + rm.GetString("Alert_Invalidtimeformat1", ci) + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        yourHelloMsg += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", yourHelloMsg);

        #endregion ResourceManager

        // Runs on postbacks too, so a user whose rights row disappears is redirected on the next
        // request; Response.Redirect ends the response and the rest of Page_Load is skipped.
        UserRights();

        if (!IsPostBack)
        {
            // Source=Email puts the page into modify mode: the script hides the master page menu
            // elements by their client ids, and Save/Back replace View.
            if (Request.QueryString["Source"] != null)
            {
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    String FilterScript;
                    FilterScript = "";
                    FilterScript += "<script language='javascript'>";
                    FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
                    FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
                    FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
                    FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
                    FilterScript += "</script>";
                    Page.RegisterStartupScript("Script", FilterScript);
                    // btn_View is hidden here after UserRights may have shown it, so in this mode
                    // it stays hidden whatever the rights row says.
                    btnSave.Visible = true;
                    btn_View.Visible = false;
                    btnBack.Visible = true;
                    IDTest1.Visible = false;

                }
            }
            else
            {
                // Both branches register under the key "Script", but only one of them runs per
                // request.
                String FilterScript;
                FilterScript = "";
                FilterScript += "<script language='javascript'>";
                FilterScript += "document.getElementById('ctl00_BodyContentPH_Modifylevel').style.display = 'none';";
                FilterScript += "</script>";
                Page.RegisterStartupScript("Script", FilterScript);
                IDTest1.Visible = false;
            }

            // Checked after the Source branches, so IDTest1.Visible = true here overrides the
            // false set above whenever ScheduleId is present.
            if (Request.QueryString["ScheduleId"] != null)
            {
                String FilterScript;
                FilterScript = "<script language='javascript' type='text/javascript'>";
                FilterScript += "GethiddenValue();";
                FilterScript += " </script>";
                this.RegisterStartupScript("setScript", FilterScript);
                IDTest1.Visible = true;
            }

            // Passes the session date format to the client through a hidden field.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            BindingEmployeeCategoryandType();
            FillDesignation();
            // The handler is attached only on the first request, so on postbacks it does not
            // re-add the designation tooltips.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // From defaults to the current month start and To to today; both are formatted with
            // the session MDateFormat, the same format DateConvertion reads back below.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            // The round trip through ToShortDateString drops the time of day, so To holds today's
            // date with no time part.
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(DateTime.Now).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));

            // Convert.ToInt16(null) is 0, so the test is false only when the key is already null;
            // for example, a stored 5 gives !(false) = true and is cleared, and the net effect is
            // that the key is null after the first load.
            if (!(Session["parentLevelId"] == null && Convert.ToInt16(Session["parentLevelId"]) == 0))
            {
                Session["parentLevelId"] = null;
            }

        }

        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            // Individual users lose the employee selection controls; both buttons then use
            // Session["EmployeeCodeId"] instead.
            PlaceHolderEmployees.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }

        // This runs before validators and click events, so btn_View_Click sees dates converted
        // from the posted text boxes.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }

    /// <summary>
    /// To fill Designation List in the Filteration criteria
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();

        // An empty first table leaves the markup items unbound, but they still get tooltips; a
        // DataSet with no tables would throw at Tables[0].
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


            // Each option gets a title equal to its text so that long designation names show as a
            // tooltip.
            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }

    }//FillDesignation()


    /// <summary>
    /// To fill the Employee Category and Employee Type in the Filteration Criteria
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {

        DataSet ds = new DataSet();
        // The category and type lists are bound independently; an empty result leaves that list
        // with its markup items only.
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
    }//BindingEmployeeCategoryandType()

    /// <summary>
    /// Passes when the From date is today or earlier; for example, with today the 10th and From the
    /// 12th, Days is 2 &gt; 0, so it fails.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime CurrentDate = Convert.ToDateTime(DateTime.Today.Date);
            // DateTime.Parse uses the thread culture, so DateConvertion's output must be parseable
            // in that culture.
            DateTime From_Date = DateTime.Parse(strFromdate);

            TimeSpan ts = From_Date.Subtract(CurrentDate);
            int elapsd = ts.Days;

            if (elapsd <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                e.IsValid = false;
            }

        }
        catch
        { }

    }

    /// <summary>
    /// The same rule as ValidateFromDate, applied to the To box: future dates fail.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

            DateTime CurrentDate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime To_Date = DateTime.Parse(strTodate);

            TimeSpan ts = To_Date.Subtract(CurrentDate);
            int elapsd = ts.Days;

            if (elapsd <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_SelectvalidToDate", ci));
                e.IsValid = false;
            }
        }
        catch
        { }

    }

    /// <summary>
    /// Passes when To is on or after From; equal dates give 0 and pass, while From the 5th and To
    /// the 3rd give -2 and fail.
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

            DateTime To_date = DateTime.Parse(strTodate);
            DateTime From_date = DateTime.Parse(strFromdate);

            TimeSpan ts = To_date.Subtract(From_date);
            //  Convert Time Span value to integer value
            int totday = ts.Days;
            if (totday >= 0)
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
        { }
    }

    /// <summary>
    /// The parameter shadows the field of the same name, but Page_Load passes that same culture.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblEmployeeHistoryReport.Text = rm.GetString("Report_EmployeeHistory", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);

        // ddlGender is expected to hold exactly Both, Male and Female at indexes 0 to 2.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);

        // Item 0 of the designation list is the "All" entry; FillDesignation binds after this on
        // the first load.
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);

        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);

    }

    /// <summary>
    /// To Check whether the User has rights in the landing page and access the Report
    /// </summary>
    private void UserRights()
    {
        // The result comes from three cases: no rows redirects to the landing page, a null viewPrv
        // shows View, and otherwise View is shown only when viewPrv equals 1 (for example, 0 hides
        // it).
        ds_Checkuser = objCheckUser.checkRights(84, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value)
            {
                if (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
                btn_View.Visible = true;
            }

        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }



    }

    /// <summary>
    /// Re-adds designation tooltips just before rendering, on requests where Page_Load attached
    /// this handler.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {

        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {
                // These locals shadow the fields; an empty text box sends an empty date instead of
                // the converted value.
                string strFromdate = "";
                string strTodate = "";
                if (txtFromDate.Text != "")
                    strFromdate = this.strFromdate;

                if (txtToDate.Text != "")
                    strTodate = this.strTodate;

                int ShiftCode = 0;
                string empname = string.Empty;
                string Levelid = string.Empty;
                string emp_id = string.Empty;
                if (intIndividualUser >= 1)
                {
                    Levelid = string.Empty;
                    ShiftCode = 0;
                    empname = string.Empty;
                    // An individual user's report is limited to their own session employee code,
                    // with no name or level filter.
                    emp_id = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    emp_id = Convert.ToString(txtEmployeeId.Text.Trim());
                    // Apostrophes are doubled and spaces become %, so "Ann O'Neil" becomes
                    // "Ann%O''Neil"; IDTest1_Click reverses both.
                    empname = txtEmployeeName.Text.Replace("'", "''");
                    empname = empname.Replace(' ', '%');
                    // A null parentLevelId converts to 0 before getNodes is called.
                    Levelid = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }


                // The markup is written straight into the response ahead of the page's own output.
                String YourJavaScript;
                YourJavaScript = "";
                YourJavaScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                YourJavaScript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                YourJavaScript += "<script language='javascript'>";


                // Free-text values go through JsUrlValue, while the dropdown values go through
                // Convert.ToInt32, which throws on a non-numeric SelectedValue; the catch below
                // then records the failure. ShiftCode is always 0.
                YourJavaScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeHistory&dtFrom=" + JsUrlValue(strFromdate) + "&dtTo=" + JsUrlValue(strTodate) + "&empid=" + JsUrlValue(emp_id) + "&shft=" +
                                ShiftCode + "&EmpName=" + JsUrlValue(empname) + "&Level=" + JsUrlValue(Levelid) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) +
                                "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) +
                                "&UserGroupName=" + JsUrlValue(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + JsUrlValue(Convert.ToString(Session["GradeLevel"])) +
                                "&SwipeCard=" + JsUrlValue(Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) +
                                "&Gender=" + JsUrlValue(ddlGender.SelectedValue) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";

                YourJavaScript += "</script>";

                Response.Write(YourJavaScript);
            }
        }
        catch (Exception ex)
        {
            // The exception is recorded in the page trace, not in the page output.
            Trace.Warn("EmployeeHistory", "The report could not be opened.", ex);
        }
    }

    /// <summary>
    /// Instead of opening the report, this stores the filter set in the opener window and closes
    /// this one.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {
                string empname = string.Empty;
                string emp_id = string.Empty;

                if (intIndividualUser >= 1)
                {
                    emp_id = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    emp_id = Convert.ToString(txtEmployeeId.Text.Trim());
                    empname = txtEmployeeName.Text.Replace("'", "''");
                    empname = empname.Replace(' ', '%');
                }

                StringBuilder FilterValue = new StringBuilder();
                // Entries are read back by index in IDTest1_Click (2 empId, 3 name, 5 category, 6
                // type, 9 swipe card, 11 designation, 12 gender), so inserting or reordering
                // entries breaks that mapping; a value containing ',' or '=' also shifts every
                // later position.
                FilterValue.Append("@fromDat= Duration_From ,");
                // The dates are written as the fixed words Duration_From and Duration_To, not as
                // the dates entered on the page.
                FilterValue.Append("@ToDat= Duration_To ,");
                FilterValue.Append("@empId=" + emp_id + ",");
                FilterValue.Append("@EmployeeName=" + empname + ",");
                FilterValue.Append("@LevelID=0,");
                FilterValue.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                FilterValue.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                FilterValue.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                FilterValue.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                FilterValue.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                FilterValue.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                FilterValue.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                FilterValue.Append("@Gender=" + ddlGender.SelectedValue + ",");
                FilterValue.Append("@EmpAutoId=");
                String FS;
                FS = "<script language=\"javascript\">";
                // The filter text is JavaScript-string encoded so that it can sit inside the
                // single-quoted assignment; the company id is written as a number.
                FS += "{window.opener.parent." + "document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(FilterValue.ToString()) + "'; " +
                      "window.opener.parent." + "document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]) + "';}";

                FS += "self.close();";
                FS += "</script>";
                Response.Write(FS);
            }
        }
        catch
        { }
    }

    /// <summary>
    /// Runs when the client has put a saved filter string, in the btnSave_Click format, into
    /// hdnReportFilters.
    /// </summary>
    protected void IDTest1_Click(object senser, EventArgs e)
    {

        if (hdnReportFilters.Value != "")
        {
            string strFromScreen;
            strFromScreen = hdnReportFilters.Value;
            // Split replaces arrIDs, but astrResult stays at 50 slots, so a string with more than
            // 50 entries would overflow it.
            string[] arrIDs = new string[50];
            string[] astrResult = new string[50];
            arrIDs = strFromScreen.Split(',');

            for (int i = 0; i < arrIDs.Length; i++)
            {
                string[] words = new string[5];
                // Every entry must contain '=', otherwise words[1] throws; nothing in this handler
                // catches that.
                words = arrIDs[i].Split('=');
                astrResult[i] = words[1];
            }

            txtEmployeeId.Text = Convert.ToString(astrResult[2]);
            txtEmployeeName.Text = Convert.ToString(astrResult[3]).Trim().Replace("''", "'");
            txtEmployeeName.Text = txtEmployeeName.Text.Replace("%", " ");
            // Assigning a SelectedValue that is not in the list throws ArgumentOutOfRangeException
            // in ASP.NET list controls.
            ddlEmpCatagory.SelectedValue = Convert.ToString(astrResult[5]);
            ddlEmpType.SelectedValue = Convert.ToString(astrResult[6]);
            txtSwipeCard.Text = Convert.ToString(astrResult[9]);
            ucOrganizationLevel.Visible = false;
            // The company id is kept under a separate session key, leaving parentLevelId
            // untouched.
            Session["parentLevelId_modify"] = hdnCompanyId1.Value;
            ddlDesignation.SelectedValue = Convert.ToString(astrResult[11]);
            ddlGender.SelectedValue = Convert.ToString(astrResult[12]);

            // This repeats the Source=Email mode switch so that the refilled filters can be saved
            // back.
            String FilterScript;
            FilterScript = "";
            FilterScript += "<script language='javascript'>";
            FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            FilterScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            FilterScript += "</script>";
            Page.RegisterStartupScript("Script", FilterScript);
            btnSave.Visible = true;
            btn_View.Visible = false;
            btnBack.Visible = true;
            IDTest1.Visible = false;
        }
    }

    /// <summary>
    /// URL-encodes first and then escapes for JavaScript, so the result fits in the query string
    /// and in the single-quoted literal; null becomes "", and "A B&amp;C" becomes "A+B%26C".
    /// </summary>
    private static string JsUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }

    /// <summary>
    /// Closes the popup from the client side with a startup script; nothing is saved.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        String FilterScript;
        FilterScript = "<script language='javascript'>";
        FilterScript += "window.close();";
        FilterScript += "</script>";
        Page.RegisterStartupScript("close report window", FilterScript);

    }
}
