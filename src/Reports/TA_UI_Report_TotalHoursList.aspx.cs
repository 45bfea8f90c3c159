/*
 * Serves the filter form for a total-hours report. Every request checks the session language and
 * the user's rights. The first load fills the category, type and designation lists and sets a
 * default date range. Page_Load turns both date boxes into strFromdate and strTodate on every
 * request, and the three custom validators repeat that conversion while they check the range. When
 * the view button is clicked and validation passes, btn_View_Click gathers the filters and runs
 * the report query to see whether any rows exist. It then either shows an alert that nothing was
 * found or opens the report viewer in a new window with the filters in its query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DalveLor.TA.BusinessAccessLayer;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;

public partial class Reports_TA_UI_Report_TotalHoursList : System.Web.UI.Page
{
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Set on every request in Page_Load from the user group name; a value of 1 or more marks an
    /// individual user whose report is limited to their own employee code.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// rm and ci are set in Page_Load before LoadStrings runs, and btn_View_Click uses them again
    /// for the no-records alert text.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// strFromdate and strTodate hold the date box text after DateConvertion, refreshed in
    /// Page_Load and by each validator, and btn_View_Click later passes them to DateTime.Parse.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an active language no resources can be loaded, so the user goes back to the
        // start page; by default Response.Redirect ends the request here.
        if (Session["Session_ActiveLanguage"] == null)
            Response.Redirect("../index.aspx");
        else
        {
            String languageToLoad = Session["Session_ActiveLanguage"].ToString();
            rm = new ResourceManager(languageToLoad, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
        // Runs on postbacks too, so the view button's visibility is set again on every request.
        UserRights();
        if (!IsPostBack)
        {
            Hidden1.Value = Session["IDateFormat"].ToString();
            BindingEmployeeCategoryandType();
            // The from date comes from the session's SearchFromDate and the to date is today, both
            // shown in the session's MDateFormat.
            txtFromDate.Text = System.Convert.ToDateTime(System.Convert.ToString(Session["SearchFromDate"])).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            FillDesignation();
            // ListItem attributes are not kept in view state, so the title tooltips are added
            // again just before rendering.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
        }
        // Evaluated on every request, because btn_View_Click runs after Page_Load on a postback
        // and reads this value.
        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());
        if (intIndividualUser >= 1)
        {
            // Individual users get no employee filter controls; btn_View_Click puts their own
            // employee code in place of any filter.
            PlaceHolderEmployees.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }
        // Recomputed from the posted text boxes on every request so the click handler works with
        // the dates the user just submitted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }
    /// <summary>
    /// Binds designations by TitleName and TitleId; with no rows the list keeps only its markup
    /// items, and each item gets a title attribute so long names show in full as a tooltip.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        ListItem li;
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
            foreach (ListItem li_loopVariable in ddlDesignation.Items)
            {
                li = li_loopVariable;
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    private void LB_PreRender(object sender, EventArgs e)
    {
        ListItem li;
        foreach (ListItem li_loopVariable in ddlDesignation.Items)
        {
            li = li_loopVariable;
            li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// Binds the category and type lists from lookups called with an empty string argument; a list
    /// whose lookup returns no rows keeps its markup items.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dsdata = new DataSet();
        dsdata = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsdata != null)
        {
            if (dsdata.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsdata;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsdata.Dispose();
        }

        DataSet dsdata1 = new DataSet();
        dsdata1 = objEmployee.SelectTypeDetailsEmployee("");
        if (dsdata1 != null)
        {
            if (dsdata1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsdata1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsdata1.Dispose();
        }
    }
    /// <summary>
    /// Accepts only a from date on or before today. Today is written as MM/dd/yyyy and read back
    /// through Convert.ToDateTime, then subtracted from the parsed from date. Days is the whole-day
    /// difference: a from date two days ahead gives 2 and fails, and today gives 0 and passes. Any
    /// conversion error is swallowed, which leaves e.IsValid as it was passed in.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime date3, date2;
            TimeSpan date;
            int no_of_days;
            date3 = Convert.ToDateTime((DateTime.Today.Date).ToString("MM/dd/yyyy"));
            date2 = System.DateTime.Parse(strFromdate);
            date = date2.Subtract(date3);
            no_of_days = date.Days;
            if (no_of_days <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same rule as ValidateFromDate applied to the to date: a to date later than today fails, and
    /// a conversion error leaves e.IsValid unchanged.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime date3, date2;
            TimeSpan date;
            int no_of_days;
            date3 = Convert.ToDateTime((DateTime.Today.Date).ToString("MM/dd/yyyy"));
            date2 = System.DateTime.Parse(strTodate);
            date = date2.Subtract(date3);
            no_of_days = date.Days;
            if (no_of_days <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch
        {
        }
    }
    /// <summary>
    /// Subtracts the from date from the to date: equal dates give 0 and pass, while a from date one
    /// day after the to date gives -1 and fails. A conversion error leaves e.IsValid unchanged.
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
            DateTime date2 = System.DateTime.Parse(strTodate);
            DateTime date1 = System.DateTime.Parse(strFromdate);
            TimeSpan date = date2.Subtract(date1);
            int no_of_days = date.Days;
            if (no_of_days >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch
        {
        }
    }
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            // IsValid combines the results of the three server validators above, so a bad date
            // range stops the report here.
            if (this.Page.IsValid == true)
            {
                int intCatID = 0;
                int intTypeID = 0;
                DataTable dt = new DataTable();
                dt = hdrTable.CreateHeader();
                dt.TableName = "Header";
                DataRow dr = dt.NewRow();
                dr["Link"] = 1;
                dr["Hdr1"] = "Example Pharma Co";
                dr["Hdr2"] = "EXAMPLE";
                dr["Address1"] = "HeadOffice";
                dr["Address2"] = "Sample City";
                dr["ReportName"] = "Early Exit Report";
                if (txtFromDate.Text != "")
                {
                    DateTime fromdate = DateTime.Parse(strFromdate);
                    dr["FromDate"] = fromdate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["FromDate"] = "";
                if (txtToDate.Text != "")
                {
                    DateTime todate = DateTime.Parse(strTodate);
                    dr["ToDate"] = todate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["ToDate"] = "";
                dt.Rows.Add(dr);
                // Blank date boxes send empty strings to both the query and the viewer instead of
                // converted dates.
                string fdate = "";
                string tdate = "";
                if (txtFromDate.Text != "")
                    fdate = strFromdate;
                if (txtToDate.Text != "")
                    tdate = strTodate;
                // A value of 0 in either list means no filter; a value that is not numeric throws
                // and ends in the catch below.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                    intCatID = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                else
                    intCatID = 0;
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                    intTypeID = Convert.ToInt32(ddlEmpType.SelectedValue);
                else
                    intTypeID = 0;
                DataSet ds = new DataSet();
                string empname = "";
                string empid = "";
                empname = txtEmployeeName.Text.ToString().Trim();
                empid = txtEmpId.Text.ToString().Trim();
                // The name sent to the query and viewer has each single quote doubled.
                string data = txtEmployeeName.Text.Trim().Replace("'", "''");
                // Builds a node string from the session's parent level id and level rights; it is
                // sent with the other filters.
                string strnodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                // For an individual user, the name and node filters are cleared and the session's
                // own employee code is used instead.
                if (intIndividualUser >= 1)
                {
                    empname = string.Empty;
                    data = string.Empty;
                    strnodes = string.Empty;
                    empid = Session["EmployeeCodeId"].ToString();
                }
                // Stays "0" when ReportsBasedOn is missing or "False"; otherwise it takes
                // EmpAutoID, which must convert to Int64 for the query call.
                string result = "0";
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Session["ReportsBasedOn"].ToString() == "False")
                    {
                        result = "0";
                    }
                    else
                    {
                        result = Convert.ToString(Session["EmpAutoID"]);
                    }

                }

                string txtMinWorkHrs = txtMinWorkHours.Text.Trim();
                // "0" when the total-late option is chosen and "1" otherwise; the same flag goes
                // to the query and to the viewer.
                string SelBrkLate = "0";
                if (rbtnTotalLate.Checked == true)
                   SelBrkLate = "0";
                else
                    SelBrkLate = "1";
                
                // The result is used here only to check whether rows exist; the viewer page
                // receives the same filters through its query string.
                ds = rptEmp.SelectTotalHrsList_Angler(txtMinWorkHrs,fdate,tdate,empid, data, strnodes, intCatID, intTypeID, Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString(),
                Convert.ToInt64(result), SelBrkLate, (int)Convert.ToInt16(Session["parentLevelId"]),Convert.ToInt32(ddlDesignation.SelectedValue),ddlGender.SelectedValue);
                // With no rows, a startup script shows the alert in the page's language and the
                // viewer is never opened.
                if ((ds.Tables["Table"] == null) || (ds.Tables["Table"].Rows.Count == 0))
                {

                    string strMessage = "<script language='javascript'>";
                    strMessage = strMessage + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    strMessage += "</script>";
                    Page.RegisterStartupScript("Display Message", strMessage);
                    return;
                }
                string ReportType = string.Empty;
                // The report type is SummaryReport when that option is checked and DetailedReport
                // otherwise.
                if (rbtnSummaryReport.Checked == true)
                {
                    ReportType = "SummaryReport";
                }
                else
                {
                    ReportType = "DetailedReport";
                }
                string rptname = "TotalLateHoursList";
                string path = "TA_UI_Report_ReportViewer.aspx";
                string strScript = "";
                strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                strScript += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                strScript += "<script language='javascript'>";
                // Free-text and session values are URL-encoded, while numeric ids and fixed words
                // are appended as they are.
                string viewerUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=" + rptname + "&dtFrom=" + HttpUtility.UrlEncode(fdate) + "&dtTo=" + HttpUtility.UrlEncode(tdate) + "&empid=" + HttpUtility.UrlEncode(empid) + "&EmpName=" + HttpUtility.UrlEncode(data) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&EmpCategory=" + Convert.ToString(intCatID) + "&EmpType=" + Convert.ToString(intTypeID) + "&UserGroupName=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + HttpUtility.UrlEncode(Convert.ToString(Session["GradeLevel"])) + "&MinWorkHours=" + HttpUtility.UrlEncode(txtMinWorkHrs) + "&ReportType=" + ReportType + "&BreakLate=" + SelBrkLate + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + HttpUtility.UrlEncode(ddlGender.SelectedValue);
                // JavaScriptStringEncode keeps quotes or backslashes in the URL from ending the
                // single-quoted JavaScript string.
                strScript += "window.open('" + HttpUtility.JavaScriptStringEncode(viewerUrl) + "','','left=10px, top=60px, width=1000px, height=600px,scrollbars=yes, status=no, resizable=yes');";
                strScript += "</script>";
                // Response.Write puts this script ahead of the page markup in the response, so the
                // popup opens as the page loads.
                Response.Write(strScript);

            }
        }
        catch (Exception ex)
        {
            // Any exception raised while building the filters or running the query is written out
            // as text into the response.
            Response.Write(ex);
        }
    }
    /// <summary>
    /// Sets captions by fixed index, so the markup must declare at least three gender items and one
    /// designation item. It runs on every request, and on the first load it runs before the
    /// designation list is bound.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = rm.GetString("btn_View", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
    }
    /// <summary>
    /// Looks up the view right for this page and the session's user group. A row with a null value
    /// or 1 shows the view button, and any other value hides it. No row at all sends the user to
    /// the reports landing page.
    /// </summary>
    private void UserRights()
    {
        //Checking User Rights
        ds_Checkuser = objCheckUser.checkRights(74, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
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
}
