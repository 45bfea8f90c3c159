/*
 * Builds the daily deviation attendance report. On the first request the page fills the category,
 * type and designation lists, sets the dates to the start of the current month through today,
 * loads labels for the session language and checks view rights. On every request it converts the
 * two date boxes from the session display format into strFromdate and strTodate; the three custom
 * validators convert them again before a button handler reads them. View runs the report query and
 * opens the report viewer in a new window, passing the filters in a query string. Export runs the
 * same query with a final argument of 1 and streams an .xls workbook with a total row per
 * employee. Both store the result in Session["dsDailyDeviation"], and individual users are limited
 * to their own employee code.
 */
#region Namespaces

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;
using BusinessAccessLayer;
using System.Data.SqlClient;
using System.Web;

#endregion

public partial class Reports_TA_UI_Report_DailyDeviation : Base.BasePage
{
    #region Variables

    /// <summary>
    /// Resource manager for the active language.
    /// </summary>
    private ResourceManager rm;

    /// <summary>
    /// Culture of the current thread.
    /// </summary>
    private CultureInfo ci;

    /// <summary>
    /// Entered dates after DateConvertion into the session format; reset in Page_Load and again by
    /// the validators, then parsed with DateTime.Parse by the button handlers.
    /// </summary>
    private string strFromdate;
    /// <summary>
    /// Date pattern read from Session["MDateFormat"]; DateConvertion uses it to read the text in
    /// the date boxes.
    /// </summary>
    private string gstrDateFormat;
    private string strTodate;

    /// <summary>
    /// This is the object of Cls_CheckUser.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    /// <summary>
    /// Dataset to store the records of that user for the given page for userrights checking.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// This is the object for Header.
    /// </summary>
    HeaderInformation hdrTable = new HeaderInformation();

    /// <summary>
    /// Instance for Department.
    /// </summary>
    GetReports rptEmp = new GetReports();

    /// <summary>
    /// Instance for Report Common.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Instance for CommonFile
    /// </summary>
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Instance for Employee.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();

    /// <summary>
    /// Result of CheckIndividualUser for the session's user group, recomputed on each Page_Load; 1
    /// or more hides the employee filters and forces the report onto Session["EmployeeCodeId"].
    /// </summary>
    int intIndividualUser = 0;
    #endregion

    #region Events

    /// <summary>
    /// This is the event called at the starting of the page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Any exception here goes to Message, and the load steps after the failing one are skipped
        // for this request.
        try
        {
            // The base page load runs before anything on this page reads the session.
            base.Page_Load(sender, e);
            if (Page.IsPostBack == false)
            {
                // Puts the session's IDateFormat value into the page through Hidden1, on the first
                // request only.
                Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
                // CheckPages and the menu set-up run only on the first request, not on postbacks.
                base.CheckPages(0);
                objCommon.menu("Attendance Reports", "162");
            }
            string strPath;
            strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name comes from the session language and is loaded from
            // App_GlobalResources; rm must exist before LoadStrings runs.
            rm = new ResourceManager(strPath, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // The site map control uses the provider named in the session.
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            LoadStrings(ci);

            // Runs on every request, postbacks included, so rights are checked again before any
            // button handler runs; it can redirect away.
            UserRights();
            if (IsPostBack == false)
            {
                // The lists are bound only on the first request; postbacks keep the items the page
                // already holds.
                BindingEmployeeCategoryandType();
                //here fromdate is assigned with first day of current month..
                txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
                // ToShortDateString followed by Convert.ToDateTime drops the time of day, so the
                // To date is today formatted with MDateFormat.
                txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
                FillDesignation();
                // The tooltip handler is attached only on the first request.
                ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            }
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            if (intIndividualUser >= 1)
            {
                // For an individual user the placeholder's controls are removed and the employee
                // filter block is hidden, so that user can't enter another employee.
                PlaceHolderMonthlyAttendance.Controls.Clear();
                divEmployeeDetails.Visible = false;
            }
            // These conversions run on every request because btn_View_Click and btn_Export_Click
            // parse strFromdate and strTodate directly.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

            strFromdate = txtFromDate.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Load all the strings corresponding to the selected language.
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(CultureInfo ci)
    {
        // The two &nbsp; entities put space in front of the localized caption.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblDailyDeviationReport.Text = rm.GetString("Reports_DailyDeviation_DailyDeviationReport_Title", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblMinimumWorkHours.Text = rm.GetString("Report_Minimum_Work_Hours", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        // Uses fixed indexes, so ddlGender must have at least three items and ddlDesignation at
        // least one; otherwise an ArgumentOutOfRangeException reaches the Page_Load catch.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);

    }

    /// <summary>
    /// Checks the rights for the user for particular pages depending on the user group.
    /// </summary>
    private void UserRights()
    {
        //Check whether the user has rights to access this page or not
        ds_Checkuser = objCheckUser.checkRights(163, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        // With no rights row for page 163 the user is sent to the landing page; with a row, only
        // the visibility of btn_View is set here.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv counts as allowed, as does 1; any other number hides the View button.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value) || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
            // The one-argument Response.Redirect ends the current response.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// Bind the Employee categories and Employee types in the drop down lists.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        // The empty-string argument is passed as is; Tables[0] is read only after the null check,
        // so a dataset with no tables would throw.
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                //Bind the data in Category
                ddlEmpCatagory.DataSource = ds;
                // The result must contain CategoryName and CategoryId columns; with zero rows the
                // list keeps its markup items.
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // DataBind has already copied the rows into list items, so the dataset is released
            // afterward.
            ds.Dispose();
        }

        DataSet ds1 = new DataSet();
        // Types are bound in the same way, from the TypeName and TypeId columns.
        ds1 = objEmployee.SelectTypeDetailsEmployee("");
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                //Bind the data in Type
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds1.Dispose();
        }

    }

    /// <summary>
    /// Binds designations from TitleName and TitleId, then gives each item a title attribute equal
    /// to its text so the browser shows the full name on hover.
    /// </summary>
    private void FillDesignation()
    {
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
            dsDesignation.Dispose();
            // The tooltip loop runs even when no rows were bound, which covers the items from the
            // markup.
            foreach (ListItem item in ddlDesignation.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// URL-encodes the value and then escapes it for a JavaScript string literal, so it can sit
    /// inside the single-quoted window.open URL; for example, "A B" becomes "A+B", and null becomes
    /// an empty string.
    /// </summary>
    private static string UrlParam(object value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
    }

    /// <summary>
    /// Adds the same title attributes again just before the designation list renders.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem item in ddlDesignation.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }


    /// <summary>
    /// Rejects a From date later than today. For example, if today is the 10th and From is the
    /// 12th, Days is 2 and the check fails; today itself gives 0 and passes.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            // DateConvertion must return text that DateTime.Parse can read in the current thread
            // culture; a parse failure lands in the empty catch, which leaves e.IsValid unchanged.
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            // Today at midnight, so any later calendar day gives a Days value of at least 1.
            DateTime date1 = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime date2 = System.DateTime.Parse(strFromdate);
            TimeSpan difference = date2.Subtract(date1);
            Int32 days = difference.Days;

            if (days > 0)
            {
                Message("Enter Valid From Date");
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
    /// Same rule as ValidateFromDate, applied to the To date: a To date after today fails.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

            DateTime date1 = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime date2 = System.DateTime.Parse(strTodate);
            TimeSpan difference = date2.Subtract(date1);
            Int32 days = difference.Days;

            if (days > 0)
            {
                Message("Enter Valid To Date");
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
    /// custom validator for checking whether the todate is greater than the from date.
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Subtracts From from To. From the 15th to the 10th gives -5 and fails; equal dates give 0
        // and pass.
        try
        {
            // The fields are refreshed here because a validator can run before the values set in
            // Page_Load are used.
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime date1 = DateTime.Parse(strTodate);
            DateTime date2 = DateTime.Parse(strFromdate);
            TimeSpan difference = date1.Subtract(date2);
            Int32 days = difference.Days;
            if (days < 0)
            {
                Message("Select valid date compare with Fromdate");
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
    /// Fires when the view report button is clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_View_Click(Object sender, EventArgs e)
    {
        try
        {
            //Checks the server-side validation.
            if (Page.IsValid == true)
            {
                // A server validator that failed makes Page.IsValid false, and then neither the
                // query nor the script runs.
                int intEmpCategory = 0;
                int intEmpType = 0;
                string strEmpName = "";
                //create header table
                DataTable dt = new DataTable();
                dt = hdrTable.CreateHeader();
                dt.TableName = "Header";
                DataRow dr = dt.NewRow();
                dr["Link"] = 1;
                dr["Hdr1"] = "Sample Industries Limited";
                dr["Hdr2"] = "SAMPLE";
                dr["Address1"] = "HeadOffice";
                dr["Address2"] = "Central City";
                dr["ReportName"] = "Daily Deviation Report";
                if (txtFromDate.Text != "")
                {
                    DateTime fromdate;
                    fromdate = System.DateTime.Parse(strFromdate);
                    dr["FromDate"] = fromdate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["FromDate"] = "";

                if (txtToDate.Text != "")
                {
                    DateTime todate;
                    todate = System.DateTime.Parse(strTodate);
                    dr["ToDate"] = todate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["ToDate"] = "";

                dt.Rows.Add(dr);


                // A blank box leaves its date argument empty; otherwise the converted text from
                // Page_Load or the validators is used.
                String fromDate = "";
                String toDate = "";
                if (txtFromDate.Text != "") fromDate = strFromdate;
                if (txtToDate.Text != "") toDate = strTodate;
                // Convert.ToInt32 throws FormatException if SelectedValue is empty or not a
                // number, and the catch shows the message.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    intEmpCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    intEmpCategory = 0;
                }

                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    intEmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    intEmpType = 0;
                }

                DataSet ds = new DataSet();
                int Level = 0;
                string nodes = string.Empty;
                string strCodeName = string.Empty;
                string empName = string.Empty;
                string empID = string.Empty;

                // Individual users get no name filter and no level nodes, and the employee id
                // comes from the session instead of the text box.
                if (intIndividualUser >= 1)
                {
                    strEmpName = string.Empty;
                    Level = 0;
                    nodes = string.Empty;
                    empID = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmpName = Convert.ToString(txtEmployeeName.Text);
                    empID = Convert.ToString(txtEmployeeId.Text.Trim());
                    // Single quotes in the name are doubled before the name goes to the query and
                    // the URL.
                    strCodeName = txtEmployeeName.Text.Replace("'", "''");
                    strCodeName = strCodeName.Replace(' ', ' ');
                    // Level nodes come from the session's parentLevelId and LevelRights.
                    nodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                // The swipe card number is trimmed and has its single quotes doubled, as the name
                // does.
                string SwipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");
                string strMinWorkHrs = Convert.ToString(txtMinWorkHours.Text);
                string empAutoID = "0";
                // empAutoID stays "0" unless ReportsBasedOn is set and isn't exactly "False"; then
                // it takes Session["EmpAutoID"], and Convert.ToInt64 below throws if that value is
                // empty or not numeric.
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                    {
                        empAutoID = "0";
                    }
                    else
                    {
                        empAutoID = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                // Same call as in btn_Export_Click except for the final argument, which is 0 here
                // and 1 there.
                ds = rptEmp.SelectDailyDeviationReport(fromDate, toDate, strCodeName, nodes, empID, intEmpCategory, intEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), SwipeCard, Convert.ToInt64(empAutoID), Convert.ToInt16(Session["parentLevelId"]),Convert.ToInt32(ddlDesignation.SelectedValue),ddlGender.SelectedValue,0);
                // Each View or Export replaces this session entry, even when the result has no
                // rows.
                Session["dsDailyDeviation"] = ds;
                //Create the data table for employees
                DataTable dtEmp = new DataTable();

                //Check whether the dataset contains some records.
                if (ds.Tables[0] != null && ds.Tables[0].Rows.Count != 0)
                {
                    //Write the javascript for opening the report in another window.
                    string strReportName = "DailyDeviation";
                    String strscript = "";
                    string strPage = "TA_UI_Report_ReportViewer.aspx";


                    // Response.Write sends this text straight to the output, so it lands ahead of
                    // the page's rendered markup.
                    strscript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    strscript += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                    strscript += "<script language='javascript'>";
                    // String filters pass through UrlParam; category, type, parent level and
                    // designation are numbers appended as they are, and shft is always 0.
                    strscript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + strReportName +
                                 "&dtFrom=" + UrlParam(fromDate) + "&dtTo=" + UrlParam(toDate) + "&empid=" + UrlParam(empID) +
                                 "&shft=0" + "&EmpName=" + UrlParam(strCodeName) + "&Level=" + UrlParam(nodes) +
                                 "&EmpCategory=" + intEmpCategory + "&EmpType=" + intEmpType +
                                 "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName="+ UrlParam(Session["UserGroupName"]) + "&GradeLevel="+ UrlParam(Session["GradeLevel"]) + "&MinWorkHours="+ UrlParam(strMinWorkHrs) + "&SwipeCard="+ UrlParam(SwipeCard)+ "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + UrlParam(ddlGender.SelectedValue) +
                                 "','','left=10px, top=60px, width=1000px, height=600px," +
                                 "scrollbars=yes, status=no, resizable=yes');";
                    strscript += "</script>";
                    Response.Write(strscript);
                }
                else
                {
                    string strMessage = "<script language='javascript'>";
                    strMessage += "alert('There is no record ');";
                    strMessage += "</script>";
                    // The alert is registered under a fixed key, so only one copy is emitted for
                    // each request.
                    this.Page.RegisterStartupScript("Display Message", strMessage);
                }
            }
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }//ens btn_View_Click

    /// <summary>
    /// Fires when the export button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Export_Click(Object sender, EventArgs e)
    {
        try
        {
            //Checks the server-side validation.
            if (Page.IsValid == true)
            {
                // Export takes the same filter values as btn_View_Click; only the query flag and
                // the output differ.
                int intEmpCategory = 0;
                int intEmpType = 0;
                string strEmpName = "";
                //create header table
                DataTable dt = new DataTable();
                dt = hdrTable.CreateHeader();
                dt.TableName = "Header";
                DataRow dr = dt.NewRow();
                dr["Link"] = 1;
                dr["Hdr1"] = "Sample Industries Limited";
                dr["Hdr2"] = "SAMPLE";
                dr["Address1"] = "HeadOffice";
                dr["Address2"] = "Central City";
                dr["ReportName"] = "Daily Deviation Report";
                if (txtFromDate.Text != "")
                {
                    DateTime fromdate;
                    fromdate = System.DateTime.Parse(strFromdate);
                    dr["FromDate"] = fromdate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["FromDate"] = "";

                if (txtToDate.Text != "")
                {
                    DateTime todate;
                    todate = System.DateTime.Parse(strTodate);
                    dr["ToDate"] = todate.ToString("dd-MMM-yyyy");
                }
                else
                    dr["ToDate"] = "";

                dt.Rows.Add(dr);

                String fromDate = "";
                String toDate = "";
                if (txtFromDate.Text != "") fromDate = strFromdate;
                if (txtToDate.Text != "") toDate = strTodate;
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    intEmpCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    intEmpCategory = 0;
                }

                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    intEmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    intEmpType = 0;
                }

                DataSet ds = new DataSet();
                int Level = 0;
                string nodes = string.Empty;
                string strCodeName = string.Empty;
                string empName = string.Empty;
                string empID = string.Empty;

                if (intIndividualUser >= 1)
                {
                    strEmpName = string.Empty;
                    Level = 0;
                    nodes = string.Empty;
                    empID = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmpName = Convert.ToString(txtEmployeeName.Text);
                    empID = Convert.ToString(txtEmployeeId.Text.Trim());
                    strCodeName = txtEmployeeName.Text.Replace("'", "''");
                    strCodeName = strCodeName.Replace(' ', ' ');
                    nodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                string SwipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");
                string strMinWorkHrs = Convert.ToString(txtMinWorkHours.Text);
                string empAutoID = "0";
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                    {
                        empAutoID = "0";
                    }
                    else
                    {
                        empAutoID = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                // A final argument of 1 asks for the export form of the same report.
                ds = rptEmp.SelectDailyDeviationReport(fromDate, toDate, strCodeName, nodes, empID, intEmpCategory, intEmpType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), SwipeCard, Convert.ToInt64(empAutoID), Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue,1);

                Session["dsDailyDeviation"] = ds;
                //Check whether the dataset contains some records.
                if (ds.Tables[0] != null && ds.Tables[0].Rows.Count != 0)
                {
                    // HSSFWorkbook writes the binary .xls format, which matches the ms-excel
                    // content type and the file extension below.
                    NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                    NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("Daily Deviation");
                    sheet1.IsPrintGridlines = true;
                    sheet1.VerticallyCenter = true;

                    int rowIndex = 0;
                    // Row 0 holds the 13 column titles in columns 0 to 12, all with the bold
                    // maroon bordered style.
                    NPOI.SS.UserModel.IRow row = sheet1.CreateRow(rowIndex);
                    NPOI.HSSF.UserModel.HSSFFont fontTitle = (NPOI.HSSF.UserModel.HSSFFont)workbook.CreateFont();
                    fontTitle.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
                    fontTitle.Color = NPOI.HSSF.Util.HSSFColor.Maroon.Index;
                    NPOI.HSSF.UserModel.HSSFCellStyle SrNoCellStyleHeader = (NPOI.HSSF.UserModel.HSSFCellStyle)workbook.CreateCellStyle();
                    SrNoCellStyleHeader.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    SrNoCellStyleHeader.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    SrNoCellStyleHeader.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    SrNoCellStyleHeader.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    SrNoCellStyleHeader.SetFont(fontTitle);
                    row.CreateCell(0).SetCellValue("Sl.No");
                    row.CreateCell(1).SetCellValue("level");
                    row.CreateCell(2).SetCellValue("Emp.No");
                    row.CreateCell(3).SetCellValue("Employee Name");
                    row.CreateCell(4).SetCellValue("Designation");
                    row.CreateCell(5).SetCellValue("Gender");
                    row.CreateCell(6).SetCellValue("Employee Category");
                    row.CreateCell(7).SetCellValue("Date");
                    row.CreateCell(8).SetCellValue("Daily Minimum Working Hrs");
                    row.CreateCell(9).SetCellValue("Leave / Permission Hrs");
                    row.CreateCell(10).SetCellValue("Target Work Hrs");
                    row.CreateCell(11).SetCellValue("Actual Worked Hrs");
                    row.CreateCell(12).SetCellValue("Deviated Hrs");
                    // The loop bound 12 must match the last header cell created above, or GetCell
                    // returns null.
                    for (int i = 0; i <= 12; i++)
                    {
                        row.GetCell(i).CellStyle = SrNoCellStyleHeader;
                    }

                    rowIndex++;
                    // strEmpCodePrevious starts at "-1" so the first data row never counts as a
                    // continuation and no total row comes before it.
                    string strEmpCode = "0";
                    string strEmpCodePrevious = "-1";
                    string strTotalHrs = "";
                    string strEmpCodePreviousPrevious = "";
                    // Groups rows by looking only at the previous row's Emp. No, so it needs the
                    // rows of each employee to come together. For example, rows E1, E1, E2 give: a
                    // full E1 row, an E1 row with only columns 7 to 12, a total row for E1, a full
                    // E2 row, and after the loop a total row for E2.
                    foreach (DataRow drDailyDeviatedHours in ds.Tables[0].Rows)
                    {
                        row = sheet1.CreateRow(rowIndex);
                        row.Height = 300;
                        strEmpCode = Convert.ToString(drDailyDeviatedHours["Emp. No"]);

                        // Repeated rows of the same employee fill only the date and hour columns,
                        // so the employee details show once per group.
                        if (strEmpCode == strEmpCodePrevious)
                        {
                            row.CreateCell(7).SetCellValue(Convert.ToString(drDailyDeviatedHours["Date"]));
                            row.CreateCell(8).SetCellValue(Convert.ToString(drDailyDeviatedHours["Daily Minimum Working Hrs"]));
                            row.CreateCell(9).SetCellValue(Convert.ToString(drDailyDeviatedHours["Leave/Permission Hrs"]));
                            row.CreateCell(10).SetCellValue(Convert.ToString(drDailyDeviatedHours["Target Worked Hrs"]));
                            row.CreateCell(11).SetCellValue(Convert.ToString(drDailyDeviatedHours["Actual Worked Hrs"]));
                            row.CreateCell(12).SetCellValue(Convert.ToString(drDailyDeviatedHours["Deviated Hrs"]));
                            // The total shown is the TotaldeviationHrs of the group's last row,
                            // not a sum worked out here.
                            strTotalHrs = Convert.ToString(drDailyDeviatedHours["TotaldeviationHrs"]);
                        }
                        else
                        {
                            // When the employee changes, the row already created becomes the
                            // previous employee's total row, and a fresh row is created for the
                            // new employee.
                            if (strEmpCodePrevious != "-1")
                            {
                                if (strEmpCode != strEmpCodePrevious)
                                {
                                    row.CreateCell(11).SetCellValue("Total Deviated Hours");
                                    row.GetCell(11).CellStyle = SrNoCellStyleHeader;
                                    row.CreateCell(12).SetCellValue(strTotalHrs);
                                    row.GetCell(12).CellStyle = SrNoCellStyleHeader;
                                    strTotalHrs = "";
                                    // rowIndex moves past the total row so the new employee's
                                    // first row goes directly below it.
                                    rowIndex++;
                                    row = sheet1.CreateRow(rowIndex);
                                    row.Height = 300;
                                }
                            }
                            // Sl.No is written as a number; the other columns are written as text.
                            row.CreateCell(0).SetCellValue(Convert.ToInt32(drDailyDeviatedHours["Sl.No"]));
                            row.CreateCell(1).SetCellValue(Convert.ToString(drDailyDeviatedHours["level"]));
                            row.CreateCell(2).SetCellValue(Convert.ToString(drDailyDeviatedHours["Emp. No"]));
                            row.CreateCell(3).SetCellValue(Convert.ToString(drDailyDeviatedHours["Employee Name"]));
                            row.CreateCell(4).SetCellValue(Convert.ToString(drDailyDeviatedHours["Designation"]));
                            row.CreateCell(5).SetCellValue(Convert.ToString(drDailyDeviatedHours["Gender"]));
                            row.CreateCell(6).SetCellValue(Convert.ToString(drDailyDeviatedHours["Employee Category"]));
                            row.CreateCell(7).SetCellValue(Convert.ToString(drDailyDeviatedHours["Date"]));
                            row.CreateCell(8).SetCellValue(Convert.ToString(drDailyDeviatedHours["Daily Minimum Working Hrs"]));
                            row.CreateCell(9).SetCellValue(Convert.ToString(drDailyDeviatedHours["Leave/Permission Hrs"]));
                            row.CreateCell(10).SetCellValue(Convert.ToString(drDailyDeviatedHours["Target Worked Hrs"]));
                            row.CreateCell(11).SetCellValue(Convert.ToString(drDailyDeviatedHours["Actual Worked Hrs"]));
                            row.CreateCell(12).SetCellValue(Convert.ToString(drDailyDeviatedHours["Deviated Hrs"]));
                            strTotalHrs = Convert.ToString(drDailyDeviatedHours["TotaldeviationHrs"]);
                        }
                        // Updated after both branches, so the next row compares against this row's
                        // employee.
                        strEmpCodePrevious = strEmpCode;
                        rowIndex++;
                    }

                    // Always true here because at least one row was written; it adds the final
                    // employee's total row, which the loop never writes.
                    if (strEmpCodePrevious != "-1")
                    {
                        row = sheet1.CreateRow(rowIndex);
                        row.Height = 300;
                        row.CreateCell(11).SetCellValue("Total Deviated Hours");
                        row.GetCell(11).CellStyle = SrNoCellStyleHeader;
                        row.CreateCell(12).SetCellValue(strTotalHrs);
                        row.GetCell(12).CellStyle = SrNoCellStyleHeader;
                        strTotalHrs = "";
                    }
                    using (MemoryStream exportData = new MemoryStream())
                    {
                        workbook.Write(exportData);
                        // {0:d} gives the culture's short date, and slashes are replaced with
                        // hyphens because a slash can't appear in a file name.
                        string saveAsFileName = string.Format("Daily_Deviation_Report-{0:d}.xls", DateTime.Now).Replace("/", "-");
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
                        // Clear drops any buffered body text but keeps the content type and
                        // disposition header set above.
                        Response.Clear();
                        Response.BinaryWrite(exportData.ToArray());
                        // Sent now; the page's markup is suppressed and the request completed, without a thread abort.
                        Response.Flush();
                        Response.SuppressContent = true;
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                    }
                }
                else
                {

                    string strMessage = "<script language='javascript'>";
                    strMessage += "alert('There is no record ');";
                    strMessage += "</script>";
                    this.Page.RegisterStartupScript("Display Message", strMessage);

                }
            }
        }
        catch (Exception ex)
        {
            // Errors from the query, conversions or workbook writing are shown through Message and
            // nothing is downloaded.
            Message(ex.Message);
        }
    }
    #endregion
}
