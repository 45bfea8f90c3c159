/*
 * Serves an employee details report page. On first load it checks access to page 232 and fills the
 * date range from the start of the current month to today. On every load it localizes the
 * captions, registers client alert messages, checks view rights, converts both dates, and rebinds
 * the grid from the table cached in ViewState["EmployeeSearch"]. Clicking View runs the server
 * date validators and then GridBinding, which queries SelectEmployee with filters from the
 * controls and session and caches the first result table. The export buttons are enabled only
 * while that cache exists, and they write the grid as PDF or XLS.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;


public class Reports_TA_UI_XGReportEmployeeDetail : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lblEmployeeDetailsReport;
    protected SiteMapPath site;
    protected Label lblFilter;
    protected Label lblEmpSwipeCard;
    protected TextBox txtSwipeCard;
    protected HiddenField Hidden1;
    protected Label lblStatus;
    protected DropDownList ddlStatus;
    protected Label lblEmpSwipe;
    protected DropDownList ddlSwipeOpt;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected Label lblEmployeeId;
    protected TextBox txtEmployeeId;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblDesignation;
    protected DropDownList ddlDesignation;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected HtmlGenericControl divEmployeeDetails;
    protected Label lblDateFilter;
    protected RadioButton rbCustom;
    protected RadioButton rbpreviousweek;
    protected RadioButton rbThisweek;
    protected RadioButton rbpreviousMonth;
    protected RadioButton rbThisMonth;
    protected Label lblTimePeriod;
    protected Label lblFrom;
    protected TextBox txtFromDate;
    protected CustomValidator cus_FromDate;
    protected Label lblTo;
    protected TextBox txtToDate;
    protected CustomValidator cus_ToDate;
    protected CustomValidator cus_ComToDate;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected PlaceHolder PlaceHolderEmployees;
    protected UpdatePanel upOrgLevel;
    protected LinkButton btn_View;
    protected ValidationSummary ValidationSummary1;
    protected ASPxGridView grv_EmpDetails;
    protected Label lblExportPrinting;
    protected RadioButton rbtnPortrait;
    protected RadioButton rbtnLandscape;
    protected LinkButton btnCustWindow;
    protected LinkButton btnExportToResponse;
    protected LinkButton btnExportToExcel;
    protected LinkButton butBack;
    protected ASPxGridViewExporter ASPxGridViewExporter1;

    /// <summary>
    /// Helpers are created per request; intIndividualUser is recomputed in every Page_Load, and a
    /// value of 1 or more switches GridBinding to the individual-employee path.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    GetReports objGetReport = new GetReports();
    EmployeeEventData objEmployee = new EmployeeEventData();
    int intIndividualUser = 0;
    Rpt_Common rptcommon = new Rpt_Common();
    
    /// <summary>
    /// Holds only the latest SelectEmployee result. Across postbacks the data survives through
    /// ViewState, not through this field.
    /// </summary>
    DataSet dsEmpDetails = new DataSet();
    /// <summary>
    /// strFromdate and strTodate hold the converted dates. Page_Load sets them on every request and
    /// the validators overwrite them, so GridBinding always sees the current text box values.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    /// <summary>
    /// rm and ci are assigned in Page_Load before LoadStrings runs, and the validators reuse them
    /// for their messages.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string strEmployeeId;
    string strEmployeeName;
    int levelId;
  
    #region Page Events
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The grid stylesheet path comes from the session on every request, including postbacks.
        grv_EmpDetails.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        if (!IsPostBack)
        {
            // Page id 232 is the same id used by the menu call and by the rights check in
            // UserRights.
            CheckPages(232);
            objCommon.menu("Shift", "232");
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // The default From date is the current month start, reformatted into the session's
            // MDateFormat so it matches what the user would type.
            txtFromDate.Text  = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            // The default To date is today at midnight (the short date string drops the time), in
            // the same display format.
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(System.DateTime.Now.ToShortDateString())).ToString(Session["MDateFormat"].ToString());
        }
       
        string _ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is chosen by the session's active language, so this must run before
        // LoadStrings and before the script below reads any strings.
        rm = new ResourceManager(_ActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);
        string strscript4 = "";
        strscript4 += "<script language='javascript'>";
        // Localized texts are handed to client-side functions so that browser validation shows the
        // same language as the server messages; single quotes inside a resource string would end
        // the JavaScript literal.
        strscript4 = strscript4 + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strscript4 = strscript4 + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        strscript4 = strscript4 + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strscript4 += "</script>";
        // The fixed key "SetAlertMessages" means the script is registered only once per page, even
        // if this code runs again.
        this.Page.RegisterStartupScript("SetAlertMessages", strscript4);

        // The rights check runs on every request, including postbacks. A user without view rights
        // is redirected before any grid binding happens.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        UserRights();
        gstrDateFormat = Session["MDateFormat"].ToString();
        // The text box dates are converted from the display format on each load so that a View
        // click works with the dates currently in the boxes.
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text ;
        strTodate =objCommon.DateConvertion(gstrDateFormat, strTodate);
        // Exports start disabled and are re-enabled only when cached results exist. An export
        // click therefore always has data to write.
        btnExportToResponse.Enabled = false;
        btnExportToExcel.Enabled = false;
        if (this.ViewState["EmployeeSearch"] != null)
        {
            // Rebinding from the cached table on each postback keeps the grid populated for
            // paging, sorting and export, without querying again.
            grv_EmpDetails.DataSource = (DataTable)this.ViewState["EmployeeSearch"];
            grv_EmpDetails.DataBind();
            btnExportToResponse.Enabled = true;
            btnExportToExcel.Enabled = true;
        }
      
    }
    #endregion
    #region UserRights
    /// <summary>
    /// Redirects to the reports landing page when the view-right query returns no dataset, no
    /// tables, or an empty first table; otherwise it returns silently.
    /// </summary>
    private void UserRights()
    {
        DataSet dsRights = new DataSet();
        dsRights = objCheckUser.checkRights(232, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (dsRights != null && dsRights.Tables.Count > 0)
        {
            if (dsRights.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("ReportsLandingPage.aspx");
            }
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    #endregion

    #region Page Translation
    //_____Code To Change Language_________
    private void LoadStrings(CultureInfo ci)
    {
        lblEmpSwipeCard.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lblEmployeeDetailsReport.Text = rm.GetString("Report_Employee_Details", ci);
        lblStatus.Text=rm.GetString("EmployeeMaster_EmployeeStatus", ci);
        ddlStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlStatus.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Active", ci);
        ddlStatus.Items[2].Text =  rm.GetString("rbtn_EmployeeMaster_InActive",ci);
        lblEmpSwipe.Text= rm.GetString("TerminalDataType_Card_No",ci);
        // Swipe option item 0 is the "Select" placeholder, which GridBinding treats as no swipe
        // filter.
        ddlSwipeOpt.Items[0].Text =rm.GetString("Select", ci);
        ddlSwipeOpt.Items[1].Text = rm.GetString("ExportData_All",ci);
        ddlSwipeOpt.Items[2].Text = rm.GetString("Report_Exists", ci);
        ddlSwipeOpt.Items[3].Text = rm.GetString("Report_NotExists", ci);
        lblEmployeeName.Text= rm.GetString("email_EmployeeName",ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId",ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type",ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblFrom.Text = rm.GetString("email_FromDate",ci);
        lblTo.Text = rm.GetString("email_ToDate",ci);
        lblDesignation.Text= rm.GetString("EmployeeMaster_Designation",ci);
        lblGender.Text= rm.GetString("EmployeeMaster_Gender",ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male",ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female",ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All",ci);
        // The leading non-breaking spaces pad the link text, presumably to leave room for an icon
        // styled by CSS.
        btn_View.Text = "&nbsp;&nbsp;" +  rm.GetString("btn_View", ci);
        grv_EmpDetails.Columns[0].Caption = rm.GetString("email_EmployeeId",ci);
        grv_EmpDetails.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        grv_EmpDetails.Columns[2].Caption = rm.GetString("email_Status",ci);
        grv_EmpDetails.Columns[3].Caption = rm.GetString("EmployeeMaster_DateOfBirth",ci);
        grv_EmpDetails.Columns[4].Caption = rm.GetString("EmployeeMaster_Nationality",ci);
        grv_EmpDetails.Columns[5].Caption = rm.GetString("Master_Designation",ci);
        grv_EmpDetails.Columns[6].Caption = rm.GetString("UserGroups_OrganizationLevel",ci);
        grv_EmpDetails.Columns[7].Caption = rm.GetString("EmployeeMaster_DateOfJoining",ci);
        grv_EmpDetails.Columns[8].Caption = rm.GetString("EmployeeMaster_Gender",ci);
      
        
        lblExportPrinting.Text = rm.GetString("Caption_ExportPrintingMode", ci);
        rbtnPortrait.Text = rm.GetString("Caption_Portrait", ci);
        rbtnLandscape.Text = rm.GetString("Caption_Landscape", ci);
      
        btnCustWindow.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ShowCustomizationWindow", ci);
        btnExportToResponse.Text ="&nbsp;&nbsp;" +  rm.GetString("Export_To_PDF", ci);
        btnExportToExcel.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ExportToXLS", ci);
        butBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text =  rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text =rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text =rm.GetString("rb_ThisWeek", ci);
    }
    #endregion
    protected void btnExportToResponse_Click(object sender, EventArgs e)
    {
        DataTable dtbl = new DataTable();
        dtbl = this.ViewState["EmployeeSearch"] as DataTable;
        // The exporter font shrinks for wide grids. For example, 9 columns (12 or fewer) give size
        // 5, and 13 columns give size 3.
        if (grv_EmpDetails.Columns.Count <= 12)
        {
            ASPxGridViewExporter1.Styles.Header.Font.Size = 5;
            ASPxGridViewExporter1.Styles.Cell.Font.Size = 5;    
        }
        if (grv_EmpDetails.Columns.Count > 12)
        {
            ASPxGridViewExporter1.Styles.Header.Font.Size = 3;
            ASPxGridViewExporter1.Styles.Cell.Font.Size = 3;
        }
        // Only an explicitly checked Portrait button gives portrait; every other state exports in
        // landscape.
        if (rbtnPortrait.Checked == true)
        {
            ASPxGridViewExporter1.Landscape = false;

        }
        else
            ASPxGridViewExporter1.Landscape = true;

        
        
        // The exporter writes the grid's currently bound data, which Page_Load restored from
        // ViewState earlier in this request.
        ASPxGridViewExporter1.WritePdfToResponse();
    }
    protected void btnExportToExcel_Click(object sender, EventArgs e)
    {
        DataTable dtbl = new DataTable();
        dtbl = this.ViewState["EmployeeSearch"] as DataTable;
        // The font size and orientation rules are the same as for the PDF export.
        if (grv_EmpDetails.Columns.Count <= 12)
        {
            ASPxGridViewExporter1.Styles.Header.Font.Size = 5;
            ASPxGridViewExporter1.Styles.Cell.Font.Size = 5;
        }
        if (grv_EmpDetails.Columns.Count > 12)
        {
            ASPxGridViewExporter1.Styles.Header.Font.Size = 3;
            ASPxGridViewExporter1.Styles.Cell.Font.Size = 3;
        }
        if (rbtnPortrait.Checked == true)
        {
            ASPxGridViewExporter1.Landscape = false;

        }
        else
            ASPxGridViewExporter1.Landscape = true;


        ASPxGridViewExporter1.WriteXlsToResponse();
      
        

    }
    protected void butBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_XtraGridMain.aspx");
    }
    #region date validation
    /// <summary>
    /// Accepts a From date on or before today. The day difference is From minus today: a From date
    /// of tomorrow gives 1 and fails, and today gives 0 and passes.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {

        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            // The text is converted from MDateFormat into a string DateTime.Parse accepts under
            // the current culture.
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime dt1 = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dt2 = DateTime.Parse(strFromdate);
            TimeSpan dt3 = dt2.Subtract(dt1);
            int dys = dt3.Days;
            if (dys <= 0)
                e.IsValid = true;
            else
            {
                // Besides marking the validator invalid, a localized message is shown through the
                // base page's Message helper.
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                e.IsValid = false;
            }

        }
        catch { }
    }
    /// <summary>
    /// Applies the same rule to the To date: future dates fail, and today or any earlier date
    /// passes.
    /// </summary>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dt1 = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dt2 = DateTime.Parse(strTodate);
            TimeSpan dt3 = dt2.Subtract(dt1);
            int dys = dt3.Days;
            if (dys <= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_SelectvalidToDate", ci));
                e.IsValid = false;
            }

        }
        catch { }

    }
    /// <summary>
    /// Requires To to be on or after From. With From on the 10th and To on the 5th, To minus From
    /// is -5 days and the check fails; equal dates give 0 and pass.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;

            gstrDateFormat = Session["MDateFormat"].ToString();

            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime dt1 = DateTime.Parse(strTodate);
            DateTime dt2 = DateTime.Parse(strFromdate);

            TimeSpan dt3 = dt1.Subtract(dt2);
            int dys = dt3.Days;
            if (dys >= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch { }
    }
    #endregion
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Page.IsValid reflects all three custom validators, so a future date or a reversed range
        // stops the query.
        if (Page.IsValid)
        {
            GridBinding();
        }
    }
    /// <summary>
    /// Collects filter values from the controls and the session, runs the SelectEmployee query, and
    /// replaces the grid contents and the ViewState cache with the result.
    /// </summary>
    private void GridBinding()
    {
        int EmpCategoryId = 0;
        int LevelId = 0;
        string thisRights = string.Empty;
        int EmpTypeId;
        
        string str;
        string strStatus;
        string strSwipeopt,SwipeCardNo;
        int ParentLevelId;

        // Individual users are always limited to their own employee code from the session; the
        // name, level and rights filters are blanked.
        if (intIndividualUser >= 1)
        {
            // For searching from data base for individual;
            LevelId = 0;
            strEmployeeName = string.Empty;
            thisRights = string.Empty;
            strEmployeeId = Session["EmployeeCodeId"].ToString();
        }
        else
        {
            // For searching from data base for Administration and HOD;
            strEmployeeName = txtEmployeeName.Text.ToString();
            // The typed employee id is trimmed, and single quotes in the name are doubled before
            // it is passed on.
            strEmployeeId = txtEmployeeId.Text.Trim().ToString();
            strEmployeeName = txtEmployeeName.Text.Replace("'", "''");
            // Spaces become '%', so "John Smith" is sent as "John%Smith", matching any characters
            // between the words if the query uses it in a LIKE pattern.
            strEmployeeName = strEmployeeName.Replace(' ', '%');
            // The rights node string is built from the session's parent level and level rights,
            // and it applies only to non-individual users.
            thisRights = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        }
        // A selected value of 0 means all categories and is passed as 0; the same rule applies to
        // employee type below.
        if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
        {
            EmpCategoryId = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
        }
        else
        {
            EmpCategoryId = 0;
        }
        if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
        {
            EmpTypeId = Convert.ToInt32(ddlEmpType.SelectedValue);
        }
        else
        {
            EmpTypeId = 0;
        }
        ParentLevelId = 0;
        // ParentLevelId stays 0 when the session has no parent level. Convert.ToInt16 overflows
        // above 32767.
        if (Session["parentLevelId"] != null)
        {
            ParentLevelId = Convert.ToInt16(Session["parentLevelId"].ToString());
        }
        str = Session["GradeLevel"].ToString();
        strStatus = ddlStatus.SelectedValue.ToString();
        strSwipeopt = "";
        // Index 0 is the "Select" item, which sends an empty swipe option; other items send their
        // value.
        if (ddlSwipeOpt.SelectedIndex != 0)
        {
            strSwipeopt = ddlSwipeOpt.SelectedValue;
        }
        SwipeCardNo = "";
        // The card number is trimmed and has its single quotes doubled, like the employee name.
        SwipeCardNo = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");

        // Designation and gender are passed through as selected; designation item 0 is the
        // localized "All" entry.
        int Designid = Convert.ToInt32(ddlDesignation.SelectedValue);
        string Gender = ddlGender.SelectedValue;
        // Both the converted date range and the session's user group, grade level and EmpAutoID
        // are passed, so results depend on who is logged in as well as on the filters.
        dsEmpDetails = objGetReport.SelectEmployee(strFromdate,strTodate,strEmployeeId, LevelId, strEmployeeName, thisRights, EmpCategoryId, EmpTypeId,strStatus,Convert.ToString(Session["UserGroupName"]),str,strSwipeopt,SwipeCardNo, ParentLevelId, Designid,Gender, Convert.ToInt32(Session["EmpAutoID"]));
        btnExportToResponse.Enabled = false;
        btnExportToExcel.Enabled = false ;

        // The grid and cache are cleared before checking the result, so an empty or null result
        // leaves an empty grid and disabled exports instead of stale rows.
        grv_EmpDetails.DataSource = null;
        this.ViewState["EmployeeSearch"] = null;
        grv_EmpDetails.DataBind();
        if (dsEmpDetails != null)
        {
            if (dsEmpDetails.Tables.Count > 0)
            {
                if (dsEmpDetails.Tables[0].Rows.Count > 0)
                {
                    // Only the first table is cached and bound, and only when it has rows; later
                    // loads rebind from this cached copy.
                    this.ViewState["EmployeeSearch"] = dsEmpDetails.Tables[0];
                    grv_EmpDetails.DataSource = dsEmpDetails.Tables[0];
                    grv_EmpDetails.DataBind();
                    btnExportToResponse.Enabled = true;
                    btnExportToExcel.Enabled = true;



                }
            }
        }
    }
    
}
