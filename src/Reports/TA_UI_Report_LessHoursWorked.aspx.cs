/*
 * Builds the less-hours-worked report page: Page_Load localizes labels and client alert text,
 * fills the shift, category, type and designation lists on the first request, and picks either the
 * normal layout or the Email layout, which only saves filters. Converted dates, the
 * individual-user flag and the query inputs live in per-request fields that Page_Load sets before
 * any button handler reads them. btn_View_Click runs the report query and opens the viewer page in
 * a new window, passing the filters in its query string. btn_Export_Click runs the same query and
 * streams an .xls workbook built by ExportExcel with NPOI. btnSave_Click turns the filters into a
 * comma-separated '@key=value' string that the Email layout and IDTest1_Click later split back
 * into the controls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BusinessAccessLayer;
using System.Resources;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

public partial class Reports_TA_UI_Report_LessHoursWorked : Base.BasePage
{
    /// <summary>
    /// Serves two checks: UserRights asks it for the page's view right, and Page_Load asks it
    /// whether the session's user group is an individual user.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights rows from the latest UserRights call; only the first row's viewPrv column
    /// is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// These start empty on every request because ASP.NET builds a new page object each time. The
    /// view and export handlers fill them, and dtFrom or dtTo stays empty when its date box is
    /// blank.
    /// </summary>
    string dtFrom = "", dtTo = "", empName = "", EmployeeId = "";
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set in Page_Load from CheckIndividualUser. A value of 1 or more makes the view, export and
    /// save handlers ignore the employee text boxes and use the session's own employee code
    /// instead.
    /// </summary>
    int intIndividualUser = 0;
    string gStrLevel = string.Empty;
    string ParenetLevelid = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Stays false unless btn_View_Click passes page validation and reaches the query without an
    /// exception. That handler's finally block writes the viewer popup only when this is true.
    /// </summary>
    private bool ok;
    /// <summary>
    /// Date strings already converted from the session's MDateFormat, together with that format.
    /// Page_Load refreshes them on every request, and the date validators refresh them again; the
    /// view and export handlers read these, not the raw text boxes.
    /// </summary>
    string strFromdate, gstrDateFormat, strTodate;
    
    #region EventHandling

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs first, before any session values are read below.
        base.Page_Load(sender, e);
        
        
        if (Page.IsPostBack == false)
        {
            // CheckPages and the menu setup run only on the first request, not on postbacks.
            CheckPages(0);
            
            ddlShift.Focus();
            objCommon.menu("Exception Reports", "127");
        }
        // The resource set is named after the session language and loaded from
        // App_GlobalResources. It is rebuilt on every request, postbacks included, because fields
        // do not survive between requests and both LoadStrings and the alert script need it.
        string Language=Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Must run after rm and ci are assigned, since every label text comes from rm.GetString
        // with this culture.
        LoadStrings(ci);
        // Builds one startup script that hands localized messages to the client functions
        // MaxLengthh, SetAlertMessages and SetAlertCheckDate. The messages must follow the
        // argument order those functions expect, so reordering the concatenation changes which
        // message the browser shows.
        String msgs = "";
        msgs += "<script language='javascript'>";
        msgs = msgs + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        msgs += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        msgs += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        
        msgs += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", msgs);
        // Runs on every request. It can redirect to ReportsLandingPage.aspx, which ends the
        // request before the list binding below.
        UserRights();
        if (Page.IsPostBack == false)
        {
            // The lists are bound before the saved filters are restored below, because setting
            // SelectedValue to a value not yet in a list throws ArgumentOutOfRangeException.
            BindingEmployeeCategoryandType();
            fillShift();
            FillDesignation();
            // A Source query value of Email switches to the scheduling layout: the date area and
            // View row are hidden and only the Save row shows. Page_PreInit has already swapped
            // the master page for any Source value.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                    IDTest1.Visible = false;
                    // With a ScheduleId, the saved filters come from the scheduler table. Only the
                    // first row of the first table is used; an empty result leaves the controls at
                    // their defaults.
                    if (Request.QueryString["ScheduleId"] != null)
                    {
                        DataSet dsEmail = new DataSet();
                        dsEmail = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                        if (dsEmail.Tables.Count > 0)
                        {
                            if (dsEmail.Tables[0].Rows.Count > 0)
                            {
                                // The parent level id goes into two session keys,
                                // parentLevelId_modify and EMailParentId, each read by other
                                // pages; both are set from the same row.
                                Session["parentLevelId_modify"] = Convert.ToString(dsEmail.Tables[0].Rows[0]["ParentId"]);
                                txtEmployeeId.Text = Convert.ToString(dsEmail.Tables[0].Rows[0]["EmployeeId"]);
                                txtEmployeeName.Text = Convert.ToString(dsEmail.Tables[0].Rows[0]["EmployeeName"]);
                                ddlDesignation.SelectedValue = Convert.ToString(dsEmail.Tables[0].Rows[0]["DesignationID"]);
                                ddlGender.SelectedValue = Convert.ToString(dsEmail.Tables[0].Rows[0]["Gender"]);
                                ddlShift.SelectedValue = Convert.ToString(dsEmail.Tables[0].Rows[0]["shift"]);
                                ddlEmpCatagory.SelectedValue = Convert.ToString(dsEmail.Tables[0].Rows[0]["EmployeeCategory"]);
                                ddlEmpType.SelectedValue = Convert.ToString(dsEmail.Tables[0].Rows[0]["EmployeeType"]);
                                Session["EMailParentId"] = Convert.ToString(dsEmail.Tables[0].Rows[0]["ParentID"]);
                                // A stored TypeOfReport of "s" selects Summary. Any other value,
                                // including empty, selects Detail.
                                if (Convert.ToString(dsEmail.Tables[0].Rows[0]["TypeOfReport"]) == "s")
                                {
                                    rbtSummary.Checked = true;
                                    rbtDetail.Checked = false;
                                }
                                else
                                {
                                    rbtSummary.Checked = false;
                                    rbtDetail.Checked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a ScheduleId, the filters come from the string btnSave_Click
                        // stored in session. Its pairs are split on ',' and then on '=', keeping
                        // the part between the first and second '='. For example,
                        // "@EmployeeId=E1~E2" yields "E1~E2", which the '~' replacement below
                        // turns back into "E1,E2".
                        if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                        {
                            string Filters = Convert.ToString(Session["hdnReportFilters"]);
                            string[] filter = new string[50];
                            string[] keyValue = new string[50];
                            filter = Filters.Split(',');

                            for (int i = 0; i < filter.Length; i++)
                            {
                                string[] p = new string[5];
                                p = filter[i].Split('=');
                                // An entry without '=' has no p[1] and throws
                                // IndexOutOfRangeException. Every pair that btnSave_Click writes
                                // contains one.
                                keyValue[i] = p[1];
                            }
                            // The positions follow the order btnSave_Click appends: 2 EmployeeId,
                            // 3 shift, 4 EmployeeName, 5 category, 6 type, 10 ParentId, 11
                            // DesignationID, 12 Gender, 14 TypeOfReport.
                            ddlShift.SelectedValue = keyValue[3].ToString();
                            txtEmployeeName.Text = (keyValue[4].ToString()).Replace("~", ",");
                            txtEmployeeId.Text = (keyValue[2].ToString()).Replace("~", ",");
                            ddlEmpCatagory.SelectedValue = keyValue[5].ToString();
                            ddlEmpType.SelectedValue = keyValue[6].ToString();
                            ddlDesignation.SelectedValue = Convert.ToString(keyValue[11]);
                            ddlGender.SelectedValue = Convert.ToString(keyValue[12]);
                            Session["EMailParentId"] = Convert.ToString(keyValue[10]);
                            // The session string stores "D" for Detail, and any other value falls
                            // back to Summary. The scheduler-table path tests for "s" instead, and
                            // both values match what btnSave_Click writes.
                            if (Convert.ToString(keyValue[14]) == "D")
                            {
                                rbtSummary.Checked = false;
                                rbtDetail.Checked = true;
                            }
                            else
                            {
                                rbtDetail.Checked = false;
                                rbtSummary.Checked = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a Source value, the normal layout shows the date area and the View row
                // and hides the Save row.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                IDTest1.Visible = false;
            }
            //To Show Selected Filters While modifying Schedules
            if (Request.QueryString["ScheduleId"] != null)
            {
                // When a schedule is being modified, a startup script calls the client function
                // GethiddenValue, and the restore button IDTest1 stays hidden.
                string hdntext = hdnReportFilters.Value;
                string hdnvisibletrv = "<script language='javascript' type='text/javascript'>";
                hdnvisibletrv += "GethiddenValue();";
                hdnvisibletrv += " </script>";
                this.RegisterStartupScript("setScript", hdnvisibletrv);
                IDTest1.Visible = false;
            }

            // Passes the session's IDateFormat to client script through a hidden field.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // The tooltip handler is attached only on the first request, so on postbacks
            // ddlDesignation gets no PreRender handler.
            ddlDesignation.PreRender+=new EventHandler(LB_PreRender);
            // Default range: from the start of the current month to today, both written in the
            // session's MDateFormat. Converting today's short date string back to a DateTime drops
            // the time of day.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(DateTime.Now.ToShortDateString())).ToString(Session["MDateFormat"].ToString());

            // Convert.ToInt16(null) is 0, so the inner test is true only when the key is absent.
            // Any stored parentLevelId is therefore cleared on the first request, and the key ends
            // up null either way.
            if (!(Session["parentLevelId"] == null && Convert.ToInt16(Session["parentLevelId"]) == 0))
            {
                Session["parentLevelId"] = null;
            }
        }
        else
        {
            // On postbacks, the same Email or normal visibility is applied again from the query
            // string. The first-request restore logic is skipped so that user edits are kept.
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
        // Evaluated on every request, before any click handler, so the handlers always see the
        // current value. Individual users lose the employee filter area and the swipe-card box.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderLateEntry.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }

        // Converted here on every request, so the view and export handlers get dates in the form
        // DateConvertion produces, whatever MDateFormat the user types in.
        gstrDateFormat = this.Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        // Only the popup master page, chosen in Page_PreInit when Source is present, hides
        // conHeader.
        if (this.Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
           conHeader.Visible = false;
        }
    }

    /// <summary>
    /// Copies each designation's text into a title attribute, so long names show as tooltips in the
    /// browser.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);

        }
    }
    
    /// <summary>
    /// The master page can only be changed in PreInit, before the page's controls are built.
    /// Page_Load later compares MasterPageFile to this same name to hide the header.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }
    protected void btn_View_Click(object sender, EventArgs e)//Button Click To View Report
    {
        string rptType = "Normal";
        string swipecard = string.Empty;
        string desi = string.Empty;
        string userGroup = string.Empty;
        string EmpSwipid = string.Empty;
        // Stays "0" when ReportsBasedOn is missing or equals "False". Otherwise it becomes the
        // session's EmpAutoID, which Convert.ToInt64 later parses for the query.
        string LocBased_ReportsBasedOn="0";
        int shift_id = 0;
        string levels = string.Empty;
       
        
        
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                LocBased_ReportsBasedOn = "0";
            }
            else
            {
                LocBased_ReportsBasedOn = Convert.ToString(Session["EmpAutoID"]);
            }
        }
        try
        {
            // IsValid reflects the date validators ValidateFromDate, ValidateToDate and
            // CompareDate together with the required-field validators.
            if (this.Page.IsValid)
            {

                if (txtFromDate.Text != "")////Condition Added For Showing Report between From Date and To Date
                    dtFrom = strFromdate;
                if (txtToDate.Text != "")
                    dtTo = strTodate;
                DataSet ds = new DataSet();
                // shift_id is also sent to the viewer as shft. A value of 0 comes from the
                // ExportData_All item that fillShift inserts.
                shift_id = Convert.ToInt32(ddlShift.SelectedValue);
                // Individual users get no name or level filters, and both employee id fields take
                // the session's EmployeeCodeId.
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    levels = string.Empty;
                    EmpSwipid = Convert.ToString(Session["EmployeeCodeId"]);
                    EmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empName = Convert.ToString(txtEmployeeName.Text);
                    EmpSwipid = Convert.ToString(txtEmployeeId.Text.Trim());
                    EmployeeId = Convert.ToString(txtEmployeeId.Text.Trim());
                    // Overwrites the value from the line above, doubling single quotes. The
                    // doubled form is what goes to the query and, URL-encoded, to the viewer.
                    empName = txtEmployeeName.Text.Replace("'", "''");
                    // getNodes derives the level list from the session's parentLevelId and
                    // LevelRights. A missing parentLevelId converts to 0.
                    levels = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = levels;
                }
                // "s" marks Summary and "D" marks Detail; the same codes reach the query, the
                // viewer URL and the saved filters.
                if (rbtSummary.Checked == true)
                {
                    rptType = "s";
                }
                else
                {
                    rptType = "D";
                }
                    // The query runs here mainly to find out whether any rows exist; the viewer
                    // page gets the same filters again through its URL.
                    ds = rptEmp.SelectLessHoursWorkedReport(EmployeeId, dtFrom, dtTo, empName, Convert.ToInt16(ddlShift.SelectedValue), Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), txtSwipeCard.Text.Trim().ToString().Replace("'", "''"), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, rptType, Convert.ToInt64(LocBased_ReportsBasedOn));
                    ParenetLevelid = Convert.ToInt16(Session["parentLevelId"]).ToString();
                
                // ok is set only after the query returns without an exception.
                ok = true;
                if (ds.Tables["Table"].Rows.Count == 0)
                {
                    string strMessage;
                    strMessage = "<script language='javascript'>";
                    strMessage += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";

                    strMessage += "</script>";
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            // An exception keeps ok false, so no popup is written; the error goes to the trace log
            // only.
            ok = false;
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }
        finally
        {
            // finally runs on every exit from the try block, but the popup is written only while
            // ok is true.
            if (ok)
            {
                if (rptType == "s")
                {
                    string strPopUp = "";
                    strPopUp += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strPopUp += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    strPopUp += "<script language='javascript'>";
                    // Every free-text value is URL-encoded before it goes into the window.open
                    // call. The viewer reads the report kind from LessHoursWorked_SummaryOrDetail,
                    // so both branches build the same URL apart from that value.
                    strPopUp += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LessHoursWorked" +
                       "&dtFrom=" + HttpUtility.UrlEncode(dtFrom) + "&dtTo=" + HttpUtility.UrlEncode(dtTo) + "&empid=" + HttpUtility.UrlEncode(EmpSwipid) + "&shft=" + shift_id +
                       "&EmpName=" + HttpUtility.UrlEncode(empName) + "&Level=" + HttpUtility.UrlEncode(levels) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(ParenetLevelid).ToString() + "&UserGroupName=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])) +
                       "&GradeLevel=" + HttpUtility.UrlEncode(Session["GradeLevel"].ToString()) + "&SwipeCard=" + HttpUtility.UrlEncode(txtSwipeCard.Text.Trim().ToString().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&LessHoursWorked_SummaryOrDetail=" + rptType + "&Gender=" + HttpUtility.UrlEncode(ddlGender.SelectedValue) +
                  "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strPopUp += "</script>";
                    Response.Write(strPopUp);
                }
                else
                {
                    string strPopUp = "";
                    strPopUp += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strPopUp += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    strPopUp += "<script language='javascript'>";
                    strPopUp += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LessHoursWorked" +
                      "&dtFrom=" + HttpUtility.UrlEncode(dtFrom) + "&dtTo=" + HttpUtility.UrlEncode(dtTo) + "&empid=" + HttpUtility.UrlEncode(EmpSwipid) + "&shft=" + shift_id +
                      "&EmpName=" + HttpUtility.UrlEncode(empName) + "&Level=" + HttpUtility.UrlEncode(levels) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(ParenetLevelid).ToString() + "&UserGroupName=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])) +
                      "&GradeLevel=" + HttpUtility.UrlEncode(Session["GradeLevel"].ToString()) + "&SwipeCard=" + HttpUtility.UrlEncode(txtSwipeCard.Text.Trim().ToString().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&LessHoursWorked_SummaryOrDetail=" + rptType + "&Gender=" + HttpUtility.UrlEncode(ddlGender.SelectedValue) +
                  "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strPopUp += "</script>";
                    Response.Write(strPopUp);
                }
            }
        }
    }

    /// <summary>
    /// Used in the Email layout: it saves the filters for a schedule instead of running the report,
    /// then closes the modal in the parent window.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.Page.IsValid)
            {
                string reportType = string.Empty;
                string usernm = "";
                // usernm records the report kind as "1" for Summary and "0" for Detail; it goes to
                // Session["ReportType"] and to the parent's hdnReportType field.
                if (rbtSummary.Checked)
                {
                    reportType = "s";
                    usernm = "1";
                }
                else
                {
                    reportType = "D";
                    usernm = "0";
                }
                string strEmployeeFilter = "";
                string empName = "";
                string EmpSwipid = "";
                string levels = string.Empty;
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    levels = string.Empty;
                    EmpSwipid = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empName = Convert.ToString(txtEmployeeName.Text);
                    EmpSwipid = Convert.ToString(txtEmployeeId.Text.Trim());
                    strEmployeeFilter = txtEmployeeName.Text.Replace("'", "''");
                    levels = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    // Commas inside a value would break the later split on ','. They become '~'
                    // here and turn back into commas when Page_Load restores the filters; for
                    // example, "E1,E2" is stored as "E1~E2".
                    if (levels.Contains(","))
                    {
                        levels = levels.Replace(",", "~");
                    }
                    if (strEmployeeFilter.Contains(","))
                    {
                        strEmployeeFilter = strEmployeeFilter.Replace(",", "~");
                    }
                    if (EmpSwipid.Contains(","))
                    {
                        EmpSwipid = EmpSwipid.Replace(",", "~");
                    }
                }
                      
                StringBuilder filters = new StringBuilder();

                // The dates are stored as the literal tokens Duration_From and Duration_To, not as
                // dates. The fifteen pairs keep a fixed order, which the readers rely on by
                // position.
                filters.Append("@fromDat= Duration_From ,");
                filters.Append("@ToDat= Duration_To ,");
                filters.Append("@EmployeeId=" + EmpSwipid + ",");
                filters.Append("@shift=" + ddlShift.SelectedValue + ",");
                filters.Append("@EmployeeName=" + strEmployeeFilter + ",");
                filters.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                filters.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                filters.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                filters.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                filters.Append("@EmpSwipeCard=" + txtSwipeCard.Text.ToString().Trim().Replace("'", "''") + ",");
                filters.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                filters.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                filters.Append("@Gender=" + ddlGender.SelectedValue + ",");
                filters.Append("@EmpAutoId=" + 0 + ",");
                filters.Append("@TypeOfReport=" + reportType);
                Session["hdnReportFilters"] = string.Empty;
                // The StringBuilder itself is stored in session; Page_Load reads it back with
                // Convert.ToString, which returns its text.
                Session["hdnReportFilters"] = filters;
                Session["ReportType"] = usernm;

                string str = "<script language=\"javascript\">";
                // The filter text is JavaScript-string-encoded before it goes inside single
                // quotes. It is then written, along with the company id and usernm, into hidden
                // fields of the top window looked up by their rendered ids.
                str += "{window.top.parent.document.getElementById('"+"ctl00_BodyContentPH_hdnFilters"+"').value='" + HttpUtility.JavaScriptStringEncode(filters.ToString()) + "'; window.top.parent.document.getElementById('" + "ctl00_BodyContentPH_hdnCompanyId" + "').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';window.top.parent.document.getElementById('" + "ctl00_BodyContentPH_hdnReportType" + "').value='" + usernm + "';}"; // To append filters in the hidden field that is in the UserControl.
                str += "parent.$('#myModalReport').modal('hide');";
                str += "</script>";


                Response.Write(str);
            }
        }
        catch
        {

        }
    }
    /// <summary>
    /// Restores the controls from the filter string in hdnReportFilters, using the same ',' and '='
    /// split as Page_Load and taking the value after the first '='. It then switches the page into
    /// save mode.
    /// </summary>
    protected void IDTest1_Click(object senser, EventArgs e)
    {
        if (hdnReportFilters.Value != "")
        {
            string filters = hdnReportFilters.Value;
            string[] filter = new string[50];
            string[] keyValue = new string[50];
            filter = filters.Split(',');

            for (int i = 0; i < filter.Length; i++)
            {
                string[] p = new string[5];
                p = filter[i].Split('=');
                keyValue[i] = p[1];
            }

            txtEmployeeId.Text = keyValue[2].ToString();
            ddlShift.SelectedValue = keyValue[3].ToString();
            // Doubled single quotes become single quotes again, and '%' characters become spaces,
            // before the name is shown.
            txtEmployeeName.Text = Convert.ToString((keyValue[4].ToString()).Trim().Replace("''", "'"));
            txtEmployeeName.Text = Convert.ToString(txtEmployeeName.Text.Replace("%", " "));
            ddlEmpCatagory.SelectedValue = keyValue[6].ToString();
            ddlEmpType.SelectedValue = keyValue[7].ToString();
            txtSwipeCard.Text = keyValue[10].ToString();
            ucOrganizationLevel.Visible = false;
            // The company id comes from a separate hidden field, not from the filter string, and
            // is kept for the modify flow.
            Session["parentLevelId_modify"] = hdnCompanyId1.Value;
            ddlDesignation.SelectedValue = keyValue[12].ToString();
            ddlGender.SelectedValue = keyValue[13].ToString();
            // The script hides the main menu blocks by their rendered client ids, so the page
            // shows only the filter form.
            string showButtons = "";
            showButtons += "<script language='javascript'>";
            showButtons += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            showButtons += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            showButtons += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            showButtons += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            
            showButtons += "</script>";
            Page.RegisterStartupScript("Script", showButtons);
            // Save and Back replace View, so submitting stores the filters rather than opening the
            // report.
            btnSave.Visible = true;
            btn_View.Visible = false;
            btnBack.Visible = true;
            IDTest1.Visible = false;
        }
    }
    /// <summary>
    /// Only hides the modal in the parent window; nothing is saved.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string close = "<script language='javascript'>";
        close += "parent.$('#myModalReport').modal('hide');";
        close += "</script>";
        this.Page.RegisterStartupScript("close report window", close);
    }
    /// <summary>
    /// Uses the same inputs and the same query as btn_View_Click, but sends the rows back as an
    /// Excel download instead of opening the viewer.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        string rptType = "Normal";
        string swipecard = string.Empty;
        string desi = string.Empty;
        string userGroup = string.Empty;
        int shift_id = 0;
        string levels = string.Empty;
        string EmpSwipid = string.Empty;
        string LocBased_ReportsBasedOn="0";
        
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                LocBased_ReportsBasedOn = "0";
            }
            else
            {
                LocBased_ReportsBasedOn = Convert.ToString(Session["EmpAutoID"]);
            }
        }
        try
        {
            if (this.Page.IsValid)
            {

                if (txtFromDate.Text != "")////Condition Added For Showing Report between From Date and To Date
                    dtFrom = strFromdate;
                if (txtToDate.Text != "")
                    dtTo = strTodate;
                DataSet ds = new DataSet();
                shift_id = Convert.ToInt32(ddlShift.SelectedValue);
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    levels = string.Empty;
                    EmpSwipid = Convert.ToString(Session["EmployeeCodeId"]);
                    EmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empName = Convert.ToString(txtEmployeeName.Text);
                    EmpSwipid = Convert.ToString(txtEmployeeId.Text).Trim();
                    EmployeeId = Convert.ToString(txtEmployeeId.Text).Trim();
                    empName = txtEmployeeName.Text.Replace("'", "''");
                    levels = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = levels;
                }
                if (rbtSummary.Checked == true)
                {
                    rptType = "s";
                }
                else
                {
                    rptType = "D";
                }
                ds = rptEmp.SelectLessHoursWorkedReport(EmployeeId, dtFrom, dtTo, empName, Convert.ToInt16(ddlShift.SelectedValue), Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), txtSwipeCard.Text.Trim().ToString().Replace("'", "''"), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, rptType, Convert.ToInt64(LocBased_ReportsBasedOn));
                DataTable dt = new DataTable();
                // The organization header is fetched only when parentLevelId is non-zero.
                // Otherwise dt stays an empty table, and ExportExcel skips the heading row.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    dt = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
                }

                // With no rows, only a localized alert is registered, and no file is sent.
                if (ds.Tables["Table"].Rows.Count == 0)
                {
                    string strMessage;
                    strMessage = "<script language='javascript'>";
                    strMessage += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    strMessage += "</script>";
                    Page.RegisterStartupScript("Display Message", strMessage);
                    return;
                }
                else
                {
                    ExportExcel(ds,dt);
                }
            }
            
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion
    #region UserDefined Function
    /// <summary>
    /// Binds the shifts visible to the session's user group and level rights, then always inserts
    /// an item with value "0" at the top, even when no shifts come back.
    /// </summary>
    public void fillShift()/////User defined function to fill the shiftname to the dropdownlist
    {
        ShiftEvenData objHoliday = new ShiftEvenData();
        DataSet ds = new DataSet();
        string UserName = string.Empty;
        ds = objHoliday.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);
        foreach (DataRow dr1 in ds.Tables[0].Rows)
        {
            // Only the exact text "No Shift" is replaced with its localized caption; the change is
            // made in the DataSet before binding, so the list shows the translation.
            switch (dr1["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr1["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = ds;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = rm.GetString("ExportData_All", ci);
        ddlShift.Items.Insert(0, li);
        // Each shift item gets a title attribute so long names show as tooltips.
        foreach (ListItem li1 in ddlShift.Items)
        {
            li1.Attributes.Add("title", li1.Text);

        }
    }
    /// <summary>
    /// Fails for a from-date after today. The day difference is the from-date minus today, so today
    /// gives 0 and passes, yesterday gives -1 and passes, and tomorrow gives 1 and fails.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = this.Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dtToSystemDate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtFromDate = DateTime.Parse(strFromdate);
            TimeSpan FromSystemDate = dtFromDate.Subtract(dtToSystemDate);
            int validateFromSystemDate = FromSystemDate.Days;
            if (validateFromSystemDate <= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Same rule as ValidateFromDate, applied to the to-date: any date after today is invalid.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = this.Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dtToSystemDate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtToDate = DateTime.Parse(strTodate);
            TimeSpan ToSystemDate = dtToDate.Subtract(dtToSystemDate);
            int validateToSystemDate = ToSystemDate.Days;
            if (validateToSystemDate <= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Passes when the to-date is on or after the from-date. For example, from the 10th to the 10th
    /// gives 0 days and passes, while from the 10th to the 9th gives -1 and fails.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = this.Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dtToDate = DateTime.Parse(strTodate);
            DateTime dtFromDate = DateTime.Parse(strFromdate);
            TimeSpan TimeSpan = dtToDate.Subtract(dtFromDate);
            int result = TimeSpan.Days;
            if (result >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Sets every visible caption from the resource set for culture ci. It runs on every request,
    /// so text set in markup is always replaced.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text ="&nbsp;&nbsp;"+ rm.GetString("btn_View", ci);
        lblLessHrsWorkedReports.Text = rm.GetString("Dash_LessHoursWorked", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectShift", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        // These lines index the first items of the category and type lists and the first three
        // gender items directly, so those lists must already hold that many items when this runs.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both",ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbtSummary.Text =rm.GetString("EmployeeInOutSummary",ci);
        rbtDetail.Text =rm.GetString("EmployeeInOutDetails",ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel",ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text =  rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
    }
    /// <summary>
    /// Binds the common designation list and adds a title tooltip to every item. If the call
    /// returns null, the list keeps only its markup items.
    /// </summary>
    private void FillDesignation()
    {
        DataSet dsdesignation = new DataSet();
        dsdesignation = objEmployee.select_CommonDesignation();
        if (dsdesignation != null)
        {
            if (dsdesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsdesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            dsdesignation.Dispose();
            foreach (ListItem li1 in ddlDesignation.Items)
            {
                li1.Attributes.Add("title", li1.Text);

            }
        }
    }

    /// <summary>
    /// Binds the category list and then the type list, each from its own query with an empty
    /// argument. Items keep their markup entries when a query returns no rows.
    /// </summary>
    private void BindingEmployeeCategoryandType() /////////User defined function to bind the Employee Category to the Dropdownlist
    {
        DataSet dscategory = new DataSet();
        dscategory = objEmployee.SelectCategoryDetailsEmployee("");
        if (dscategory != null)
        {
            if (dscategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dscategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dscategory.Dispose();
            foreach (ListItem li1 in ddlEmpCatagory.Items)
            {
                li1.Attributes.Add("title", li1.Text);

            }
        }
        DataSet dstype = new DataSet();
        dstype = objEmployee.SelectTypeDetailsEmployee("");
        if (dstype != null)
        {
            if (dstype.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dstype;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dstype.Dispose();
            foreach (ListItem li1 in ddlEmpType.Items)
            {
                li1.Attributes.Add("title", li1.Text);

            }
        }
    }
    #endregion

    /// <summary>
    /// The same id 127 is passed to the menu call in Page_Load. A rights row whose viewPrv is null
    /// or 1 shows the View button; when no rights row exists, the user is sent to the landing page.
    /// </summary>
    private void UserRights()
    {

        ds_Checkuser = objCheckUser.checkRights(127, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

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
            // Response.Redirect(string) ends the current request, so nothing after UserRights in
            // Page_Load runs.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// Summary sheets use 9 columns (0 to 8), and detailed sheets use 12 (0 to 11). The merged
    /// title regions and the style loops depend on these widths.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp, DataTable dtLevelName)
    {
        string txtLabel = "";
        if (rbtSummary.Checked == true)
        {
            txtLabel = "Less Hours Worked Summary";
        }
        else
        {
            txtLabel = "Less Hours Worked Detailed";
        }
        HSSFWorkbook hwb = new HSSFWorkbook();
        ISheet sheet1 = hwb.CreateSheet(txtLabel);
        int rowIndex = 0;

        IRow rowHeading = sheet1.CreateRow(rowIndex);


        // style1 styles the column headings with a bold maroon 10-point font, a white solid fill
        // and thin borders. style2 centers the titles. style4 gives data cells thin borders only.
        HSSFFont myFont = (HSSFFont)hwb.CreateFont();
        myFont.Boldweight = (short)FontBoldWeight.Bold;
        myFont.Color = HSSFColor.Maroon.Index;
        myFont.FontHeightInPoints = (short)10;

        HSSFCellStyle style1 = (HSSFCellStyle)hwb.CreateCellStyle();
        style1.SetFont(myFont);
        style1.FillForegroundColor = IndexedColors.White.Index;
        style1.FillPattern = FillPattern.SolidForeground;
        style1.BorderTop = BorderStyle.Thin;
        style1.BorderBottom = BorderStyle.Thin;
        style1.BorderLeft = BorderStyle.Thin;
        style1.BorderRight = BorderStyle.Thin;

        HSSFCellStyle style2 = (HSSFCellStyle)hwb.CreateCellStyle();
        style2.SetFont(myFont);
        style2.Alignment = HorizontalAlignment.Center;
        HSSFCellStyle style3 = (HSSFCellStyle)hwb.CreateCellStyle();
        style3.SetFont(myFont);

        HSSFCellStyle style4 = (HSSFCellStyle)hwb.CreateCellStyle();
        style4.BorderTop = BorderStyle.Thin;
        style4.BorderBottom = BorderStyle.Thin;
        style4.BorderLeft = BorderStyle.Thin;
        style4.BorderRight = BorderStyle.Thin;

        // When a header exists, row 0 holds the first column of its first row, merged across the
        // sheet width, and the report title moves down to row 1.
        if (dtLevelName.Rows.Count > 0)
        {
            rowHeading.CreateCell(0).SetCellValue(Convert.ToString(dtLevelName.Rows[0][0]));
            if (rbtSummary.Checked == true)
            {
                sheet1.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 8));
            }
            else
            {
                sheet1.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
            }
            rowHeading.GetCell(0).CellStyle = style2;
            rowIndex++;
            rowHeading = sheet1.CreateRow(rowIndex);
        }

        // An ITimeFormat of "HH:mm" gives 24-hour in and out times; any other value gives 12-hour
        // times with AM/PM.
        string dtFormat=string.Empty;
        string strTimeFormat = this.Session["ITimeFormat"].ToString();
        if (strTimeFormat == "HH:mm")
        {
            dtFormat = "HH:mm";
        }
        else
        {
            dtFormat = "hh:mm tt";
        }
        if (rbtSummary.Checked == true)
        {
            rowHeading.CreateCell(0).SetCellValue("Less Hours Worked Summary Report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
            rowHeading.GetCell(0).CellStyle = style2;
            sheet1.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 8));
            rowIndex++;
        }
        else
        {
            rowHeading.CreateCell(0).SetCellValue("Less Hours Worked Report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
            rowHeading.GetCell(0).CellStyle = style2;
            sheet1.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
            rowIndex++;
        }
        // Leaves a blank row before the column headings. Traced: with a header, the rows are 0
        // header, 1 title, 2 blank, 3 headings, and data starts at 4; without a header, the
        // headings are on row 2 and data starts at 3.
        rowHeading = sheet1.CreateRow(rowIndex);
        rowIndex = rowIndex + 1;
        rowHeading = sheet1.CreateRow(rowIndex);


        #region Title
        //Title
        if (rbtSummary.Checked == true)
        {
            
            rowHeading.CreateCell(0).SetCellValue("Sl.No");
            rowHeading.CreateCell(1).SetCellValue("Employee Id");
            rowHeading.CreateCell(2).SetCellValue("Employee Name");
            rowHeading.CreateCell(3).SetCellValue("Designation");
            rowHeading.CreateCell(4).SetCellValue("Gender");
            rowHeading.CreateCell(5).SetCellValue("Total Hours Allocated");
            rowHeading.CreateCell(6).SetCellValue("Total Less Hours");
            rowHeading.CreateCell(7).SetCellValue("Total Days for Less Hours Taken");
            rowHeading.CreateCell(8).SetCellValue("Total Working Days");
            // Every heading cell was created just above, so GetCell never returns null inside this
            // loop.
            for (int i = 0; i <= 8; i++)
            {
                rowHeading.GetCell(i).CellStyle = style1;
            }
            rowIndex++;
        }
        else
        {
            
            rowHeading.CreateCell(0).SetCellValue("Sl.No");
            rowHeading.CreateCell(1).SetCellValue("Employee Id");
            rowHeading.CreateCell(2).SetCellValue("Employee Name");
            rowHeading.CreateCell(3).SetCellValue("Level");
            rowHeading.CreateCell(4).SetCellValue("Designation");
            rowHeading.CreateCell(5).SetCellValue("Gender");
            rowHeading.CreateCell(6).SetCellValue("Date");
            rowHeading.CreateCell(7).SetCellValue("InTime");
            rowHeading.CreateCell(8).SetCellValue("OutTime");
            rowHeading.CreateCell(9).SetCellValue("Hours Worked");
            rowHeading.CreateCell(10).SetCellValue("Defined Work Hours");
            rowHeading.CreateCell(11).SetCellValue("Total LessHours");
            for (int i = 0; i <= 11; i++)
            {
                rowHeading.GetCell(i).CellStyle = style1;
            }
            rowIndex++;
        }
        #endregion
        
       
        if (rbtSummary.Checked == true)
        {
            string empId = string.Empty;
            int s = 1;

            foreach (DataRow dr1 in dsEmp.Tables[0].Rows)
            {
                rowHeading = sheet1.CreateRow(rowIndex);
                #region Bind Values
                // The serial number goes up only when the employee id differs from the previous
                // row's. For example, rows for E1, E1, E2 show "1", "", "2", so rows for the same
                // employee must be next to each other in the data.
                if (empId == string.Empty || empId != Convert.ToString(dr1["Employee_id"]))
                {
                    rowHeading.CreateCell(0).SetCellValue(Convert.ToString(s));
                    s = s + 1;
                }
                else
                {
                    rowHeading.CreateCell(0).SetCellValue(string.Empty);
                }
                
                rowHeading.CreateCell(1).SetCellValue(Convert.ToString(dr1["Employee_id"]));
                rowHeading.CreateCell(2).SetCellValue(Convert.ToString(dr1["empName"]));
                rowHeading.CreateCell(3).SetCellValue(Convert.ToString(dr1["Designation"]));
                rowHeading.CreateCell(4).SetCellValue(Convert.ToString(dr1["Gender"]));
                rowHeading.CreateCell(5).SetCellValue(Convert.ToString(dr1["TotalMinsAllocated"]));
                rowHeading.CreateCell(6).SetCellValue(Convert.ToString(dr1["TotalLessHrs"]));
                rowHeading.CreateCell(7).SetCellValue(Convert.ToString(dr1["TotalLessHrsCountDays"]));
                rowHeading.CreateCell(8).SetCellValue(Convert.ToString(dr1["WorkingDays"]));
                #endregion
                empId = Convert.ToString(dr1["Employee_id"]);
                for (int i = 0; i <= 8; i++)
                {
                    rowHeading.GetCell(i).CellStyle = style4;
                    sheet1.AutoSizeColumn(i);
                }
                    rowIndex++;
            }
        }
        else
        {
            string empId = string.Empty;
            int s = 1;

            foreach (DataRow dr1 in dsEmp.Tables[0].Rows)
            {
                rowHeading = sheet1.CreateRow(rowIndex);
                #region Bind Values
                // Uses the same serial rule as the summary branch; a row gets a number only when
                // its employee differs from the previous row's.
                if (empId == string.Empty || empId != Convert.ToString(dr1["Employee_Id"]))
                {
                    rowHeading.CreateCell(0).SetCellValue(Convert.ToString(s));
                    s = s + 1;
                }
                else
                {
                    rowHeading.CreateCell(0).SetCellValue(string.Empty);
                }

                rowHeading.CreateCell(1).SetCellValue(Convert.ToString(dr1["Employee_Id"]));
                rowHeading.CreateCell(2).SetCellValue(Convert.ToString(dr1["empName"]));
                rowHeading.CreateCell(3).SetCellValue(Convert.ToString(dr1["BranchName"]));
                rowHeading.CreateCell(4).SetCellValue(Convert.ToString(dr1["Designation"]));
                rowHeading.CreateCell(5).SetCellValue(Convert.ToString(dr1["Gender"]));
                rowHeading.CreateCell(6).SetCellValue(Convert.ToString(dr1["Date"]));
                // A DBNull or empty InTime converts to "" and is written as is. Any other value is
                // parsed as a DateTime and reformatted with dtFormat, so a value that cannot be
                // parsed throws.
                if (Convert.ToString(dr1["InTime"]) == string.Empty)
                    rowHeading.CreateCell(7).SetCellValue(Convert.ToString(dr1["InTime"]));
                else
                {
                    rowHeading.CreateCell(7).SetCellValue(Convert.ToDateTime(Convert.ToString(dr1["InTime"])).ToString(dtFormat));
                }
                if (Convert.ToString(dr1["OutTime"]) == string.Empty)
                    rowHeading.CreateCell(8).SetCellValue(Convert.ToString(dr1["OutTime"]));
                else
                {
                    rowHeading.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr1["OutTime"])).ToString(dtFormat));
                }
                rowHeading.CreateCell(9).SetCellValue(Convert.ToString(dr1["HrsWork"]));
                rowHeading.CreateCell(10).SetCellValue(Convert.ToString(dr1["shift_TotalWorkingHours"]));
                rowHeading.CreateCell(11).SetCellValue(Convert.ToString(dr1["TotalLessHrs"]));
                #endregion
                // DataTable column lookups ignore case by default, so "Employee_id" here reads the
                // same column as "Employee_Id" above.
                empId = Convert.ToString(dr1["Employee_id"]);
                for (int i = 0; i <= 11; i++)
                {
                    rowHeading.GetCell(i).CellStyle = style4;
                    // AutoSizeColumn runs after every data row, so column widths follow the widest
                    // content written so far.
                    sheet1.AutoSizeColumn(i);
                }
                rowIndex++;
            }
        }
        using (MemoryStream exportData = new MemoryStream())
        {
            // The whole workbook is written to memory first, so the response gets one complete
            // byte array.
            hwb.Write(exportData);
            string saveAsFileName;
            if (rbtSummary.Checked == true)
            {
                // The "d" format gives the current culture's short date, and its slashes are
                // replaced with dashes so they do not end up in the download name.
                saveAsFileName = string.Format("LessHoursWorkedSummary-{0:d}.xls", DateTime.Now).Replace("/", "-");
            }
            else
            {
                saveAsFileName = string.Format("LessHoursWorkedDetailed-{0:d}.xls", DateTime.Now).Replace("/", "-");
            }
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            // Clear removes the buffered page output but keeps the content type and the
            // Content-Disposition header set just above.
            Response.Clear();


            Response.BinaryWrite(exportData.ToArray());
            Response.Flush();
            // SuppressContent stops the page markup from being appended after the file bytes, and
            // CompleteRequest skips the rest of the request pipeline.
            Response.SuppressContent = true;
            System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
}
