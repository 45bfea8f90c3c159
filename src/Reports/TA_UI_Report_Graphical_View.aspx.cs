/*
 * Reads report criteria from the query string and session on every request, fills the chart-type
 * dropdown on first load according to the report name, and writes a startup script that calls
 * ajaxGetGraphicalReport with those criteria, so the chart data is fetched in the browser.
 * Changing the dropdown posts back and shows one of four chart panels. The back button redirects
 * to the criteria page that matches the report name. Page_Load always runs before the control
 * event handlers, so btnback_Click relies on the ReportName it sets, and loadcss picks
 * left-to-right or right-to-left stylesheets from the session language.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ESS_BAL;
using System.Drawing.Imaging;
using System.Resources;
using System.Globalization;
using System.Net.Mail;
/// <summary>
/// This page is used for to Generate various kind of graphical New view of Reports as per selected criteia Absentees/ Punctuality/ Summary/ LateComin-EarlyGoing/ Discrepancy.
/// </summary>

public partial class Reports_TA_UI_Report_Graphical_View : System.Web.UI.Page
{

    #region Variables Declaration
    /// <summary>
    /// Assigned in loadcss from the resource set named by the session's active language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    int NoOfDays;
    int Designation;
    int AllSwipesReportType;
    int RawDataDashboard;
    string rptFileName;
    string dtFrom;
    string dtTo;
    string UserGroupName;
    string GradeLevel;
    string ReportName;
    string Normal;
    string Status;
    string LeaveType;
    string MinWorkHours;
    string EmpStatus;
    string TableDescription;
    string Operation;
    string MonthClosureId;
    string YearSettingsId;
    string dtIntime;
    string dtOutTime;
    string MinExceptHours;
    cls_Common objCommon = new cls_Common();
    CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    int shft = 0;
    int absentType = 0;
    int EmployeeCategory = 0;
    int EmployeeType = 0;
    int ProcessType = 0;
    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    int ParentLevelid = 0;
    string strSwipOpt = "";
    string strSwipeCard = "";
    string strMaxDeviationHrs = string.Empty;
    string strPunchType = string.Empty;
    string Gender = string.Empty;
    string ReportType = string.Empty;
    string TotalDays = string.Empty;
    string OverTimeReportType = string.Empty;
    string LeaveReportType = string.Empty;
    string SanctionType = string.Empty;
    string SummaryOrDetail = string.Empty;
    string strReportType = string.Empty;
    /// <summary>
    /// Stays "0" unless the session says reports are based on a specific employee.
    /// </summary>
    string strEmpAutoId = "0";
    string ReportHeaderName = string.Empty;

    int chkunplan = 0;
    int MonthlydataLoading = 0;
    /// <summary>
    /// Default used when the query string has no punchTypeValue key.
    /// </summary>
    string punchTypeValue = "All";
    bool blnCheckDataExits = true;
    int Shift = 0;

    #endregion
    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        #region "Querystring Values Pass"

        // Fields are refilled here on every request, postbacks included, because page instance
        // fields do not survive between requests.
        Level = Request.QueryString["Level"];

        employeeName = Request.QueryString["EmpName"];

        // Percent signs become spaces and doubled single quotes collapse to one, so "A%B''C"
        // becomes "A B'C".
        employeeName = employeeName.Replace("%", " ");
        employeeName = employeeName.Replace("''", "'");

        empId = Request.QueryString["empid"];
        dtFrom = Request.QueryString["dtFrom"];
        dtTo = Request.QueryString["dtTo"];
        // Convert.ToInt32 turns a missing key (null) into 0, but a non-numeric value throws
        // FormatException.
        EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
        string strParentlevelid = Convert.ToString(Request.QueryString["ParentLevelId"]);
        // An empty value gives 0. A missing key also ends at 0, because the null skips this test
        // and Convert.ToInt16(null) returns 0. Values outside -32768..32767 throw
        // OverflowException.
        if (strParentlevelid == "" || strParentlevelid == string.Empty)
        {
            ParentLevelid = 0;
        }
        else
        {
            ParentLevelid = Convert.ToInt16(strParentlevelid);
        }
        UserGroupName = Request.QueryString["UserGroupName"];
        GradeLevel = Request.QueryString["GradeLevel"];
        ReportName = Request.QueryString["ReportName"];
        TotalDays = Request.QueryString["TotalDays"];
        strMaxDeviationHrs = Convert.ToString(Request.QueryString["MaxDeviationHrs"]);
        strPunchType = Convert.ToString(Request.QueryString["PunchType"]);
        
        // Optional keys are read only when present, so absent ones keep the field defaults
        // declared above.
        if (Request.QueryString["absentType"] != null)
        {
            absentType = Convert.ToInt16(Request.QueryString["absentType"]);
        }
        // A session value of exactly "False" forces auto id "0". Any other value takes EmpAutoID
        // from the session, and a missing key leaves the default "0".
        if (Session["ReportsBasedOn"] != null)
        {
            if(Convert.ToString(Session["ReportsBasedOn"])=="False")
            {
                strEmpAutoId="0";
            }
            else
            {
                strEmpAutoId=Convert.ToString(Session["EmpAutoID"]);
            }
        }
      
        // Convert.ToInt16 limits ProcessType to the Int16 range and throws on anything else.
        if (Request.QueryString["ProcessType"] != null)
        {
            ProcessType = Convert.ToInt16(Request.QueryString["ProcessType"]);
        }
        if (Request.QueryString["Planned"] != null)
        {
            chkunplan = Convert.ToInt32(Request.QueryString["Planned"]);
        }
        if (Request.QueryString["SanctionType"] != null)
        {
            SanctionType = Convert.ToString(Request.QueryString["SanctionType"]);
        }

        if (Request.QueryString["ReportType"] != null)
        {
            ReportType = Convert.ToString(Request.QueryString["ReportType"]);
        }
        if (Request.QueryString["AllSwipesReportType"] != null)
        {
            AllSwipesReportType = Convert.ToInt32(Request.QueryString["AllSwipesReportType"]);
        }
        if (Request.QueryString["OverTimeReportType"] != null)
        {
            OverTimeReportType = Convert.ToString(Request.QueryString["OverTimeReportType"]);
        }
        if (Request.QueryString["LeaveReportType"] != null)
        {
            LeaveReportType = Convert.ToString(Request.QueryString["LeaveReportType"]);
        }
        if (Request.QueryString["OutTime"] != null)
        {
            dtOutTime = Request.QueryString["OutTime"];
        }
        if (Request.QueryString["InTime"] != null)
        {
            dtIntime = Request.QueryString["InTime"];
        }
        if (Request.QueryString["MinExceptHours"] != null)
        {
            MinExceptHours = Request.QueryString["MinExceptHours"];
        }
        Gender = Request.QueryString["Gender"];
        Designation = Convert.ToInt32(Request.QueryString["Designation"]);
        if (Request.QueryString["SwipOpt"] != null)
        {
            strSwipOpt = Convert.ToString(Request.QueryString["SwipOpt"]);
        }
        if (Request.QueryString["SwipeCard"] != null)
        {
            strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        }
        if (Request.QueryString["MonthlydataLoadingVer"] != null)
        {
            MonthlydataLoading = Convert.ToInt32(Request.QueryString["MonthlydataLoadingVer"]);
        }
        if (Request.QueryString["punchTypeValue"] != null)
        {
            punchTypeValue = Convert.ToString(Request.QueryString["punchTypeValue"]);

        }
        if (Request.QueryString["RawDataDashboard"] != null)
        {
            RawDataDashboard = Convert.ToInt16(Request.QueryString["RawDataDashboard"]);
        }
        if (Request.QueryString["ReportHeaderName"] != null)
        {
            this.ReportHeaderName = Convert.ToString(Request.QueryString["ReportHeaderName"]);

        }
        // Items are added only on the first load. On postback the dropdown restores them from view
        // state, and adding them again would duplicate them.
        if (IsPostBack == false)
        {
            // A null ReportName passes this test, matches none of the names and gets the final
            // Spline/Column pair, the same as any unknown name.
            if (ReportName != string.Empty)
            {
                if (ReportName == "Absentees")
                {

                    // The item values select panels in ddlReportType_SelectedIndexChanged: 0
                    // spline, 1 column, 2 pie, 3 doughnut. Absentees therefore offers 0, 2 and 3
                    // and never shows the column panel.
                    ListItem item1 = new ListItem();
                    item1.Value = "0";
                    item1.Text = "Spline Chart";
                    ddlReportType.Items.Insert(0, item1);

                    ListItem item2 = new ListItem();
                    item2.Value = "2";
                    item2.Text = "Pie Chart";
                    ddlReportType.Items.Insert(1, item2);

                    ListItem item3 = new ListItem();
                    item3.Value = "3";
                    item3.Text = "Doughnut Chart";
                    ddlReportType.Items.Insert(2, item3);

                }
                else if (ReportName == "Punctuality")
                {

                    ListItem item1 = new ListItem();
                    item1.Value = "0";
                    item1.Text = "Spline Chart";
                    ddlReportType.Items.Insert(0, item1);

                    // With value "1", the change handler shows the CloumnChart panel for this
                    // item.
                    ListItem item2 = new ListItem();
                    item2.Value = "1";
                    item2.Text = "Spline Area Chart";
                    ddlReportType.Items.Insert(1, item2);

                }
                else if (ReportName == "SummaryReport")
                {
                    ListItem item1 = new ListItem();
                    item1.Value = "0";
                    item1.Text = "Cloumn Chart";
                    ddlReportType.Items.Insert(0, item1);

                    ListItem item2 = new ListItem();
                    item2.Value = "1";
                    item2.Text = "Spline Chart";
                    ddlReportType.Items.Insert(1, item2);
                }
                else if (ReportName == "Discrepancy")
                {
                    // With value "0", the change handler shows the SplineChart panel for this
                    // item.
                    ListItem item1 = new ListItem();
                    item1.Value = "0";
                    item1.Text = "Spline Area Chart";
                    ddlReportType.Items.Insert(0, item1);

                    ListItem item2 = new ListItem();
                    item2.Value = "1";
                    item2.Text = "Cloumn Chart";
                    ddlReportType.Items.Insert(1, item2);

                }
                else
                {
                    ListItem item1 = new ListItem();
                    item1.Value = "0";
                    item1.Text = "Spline Chart";
                    ddlReportType.Items.Insert(0, item1);

                    ListItem item2 = new ListItem();
                    item2.Value = "1";
                    item2.Text = "Cloumn Chart";
                    ddlReportType.Items.Insert(1, item2);
                }
            }
        }
        #endregion

        // Replaces the Level read from the query string, so the script receives the value getNodes
        // builds from the parent level and the session's LevelRights.
        Level = rptcommon.getNodes((Int16)Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));

        #region loading Css file
        // Runs on every request, so the stylesheet links follow the session language after each
        // postback too.
        loadcss();
        #endregion

        #region Calling Javascript Function based on Parameters

        // Every string argument goes through JavaScriptStringEncode, so quotes or backslashes in
        // the criteria cannot close the script literal. Integer fields are written bare.
        // GradeLevel fills two argument positions via JsNumberLiteral, for example "3" becomes 3
        // and "A1" becomes 'A1'.
        string js = "<script language='javascript'>";
        js += "ajaxGetGraphicalReport('" + HttpUtility.JavaScriptStringEncode(ReportName) + "','" + HttpUtility.JavaScriptStringEncode(dtFrom) + "','" + HttpUtility.JavaScriptStringEncode(dtTo) + "','" + HttpUtility.JavaScriptStringEncode(employeeName) + "','" + HttpUtility.JavaScriptStringEncode(empId) + "','" + HttpUtility.JavaScriptStringEncode(Level) + "'," + EmployeeCategory + "," + EmployeeType + "," + ParentLevelid + ",'" + HttpUtility.JavaScriptStringEncode(UserGroupName) + "'," + JsNumberLiteral(GradeLevel) + ",'" + HttpUtility.JavaScriptStringEncode(strSwipeCard) + "'," + Designation + ",'" + HttpUtility.JavaScriptStringEncode(Gender) + "'," + Shift + ",'" + HttpUtility.JavaScriptStringEncode(ReportType) + "'," + JsNumberLiteral(GradeLevel) + "," + absentType + ",'" + HttpUtility.JavaScriptStringEncode(ReportHeaderName) + "','" + HttpUtility.JavaScriptStringEncode(MinExceptHours) + "'); ";
        js += "</script>";
        // The key "Re" identifies the script, and registering the same key again on one page keeps
        // only the first. The script is emitted near the end of the form, so it runs after the
        // chart elements exist.
        this.Page.RegisterStartupScript("Re", js);
        #endregion
    }

    #endregion

    #region "Methods And Functions"

    //on dropdown changed node based on Generate Chart
    protected void ddlReportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Values other than 0 to 3 leave the panels' display styles as they were.
        if (ddlReportType.SelectedValue == "0")
        {
            // Each branch sets the display style of all four panels, so only one is visible after
            // the change. Style.Add overwrites any display value already set.
            SplineChart.Style.Add("display", "block");
            PieChart.Style.Add("display", "none");
            DoughnutChart.Style.Add("display", "none");
            CloumnChart.Style.Add("display", "none");
        }
        else if (ddlReportType.SelectedValue == "1")
        {
            SplineChart.Style.Add("display", "none");
            PieChart.Style.Add("display", "none");
            DoughnutChart.Style.Add("display", "none");
            CloumnChart.Style.Add("display", "block");
        }
        else if (ddlReportType.SelectedValue == "2")
        {
            SplineChart.Style.Add("display", "none");
            PieChart.Style.Add("display", "block");
            DoughnutChart.Style.Add("display", "none");
            CloumnChart.Style.Add("display", "none");
        }
        else if (ddlReportType.SelectedValue == "3")
        {
            SplineChart.Style.Add("display", "none");
            PieChart.Style.Add("display", "none");
            DoughnutChart.Style.Add("display", "block");
            CloumnChart.Style.Add("display", "none");
        }
    }

    //on back button click node redirect to query string values Reports
    protected void btnback_Click(object sender, EventArgs e)
    {
        // ReportName was filled by Page_Load earlier in this same postback. A null name passes
        // this test and redirects to the late-instance page, as any unknown name does.
        if (ReportName != string.Empty)
        {
            if (ReportName == "Absentees")
            {

                // Response.Redirect ends the current response, so no later code in this handler
                // runs after a redirect.
                Response.Redirect("TA_UI_Report_Absentes.aspx");

            }
            else if (ReportName == "Punctuality")
            {

                Response.Redirect("TA_UI_Report_Punctuality.aspx");

            }
            else if (ReportName == "SummaryReport")
            {

                Response.Redirect("TA_UI_Report_Summary.aspx");
            }
            else if (ReportName == "Discrepancy")
            {

                Response.Redirect("TA_UI_Report_Discrepancy.aspx");

            }
            else
            {

                Response.Redirect("TA_UI_Report_LateInstance.aspx");

            }
        }
    }

    //writes a numeric value as a script number, anything else as a quoted script string
    private static string JsNumberLiteral(string value)
    {
        // NumberStyles.Float accepts surrounding whitespace, a sign, a decimal point and an
        // exponent, but not thousands separators. The invariant culture makes "1.5" numeric on any
        // server culture, while "1,5" and "1,000" fail and are quoted.
        decimal number;
        if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // The trimmed original text is returned rather than the parsed decimal, so " 12 " is
            // written as 12 and "1e3" stays 1e3, which is still a valid script number.
            return value.Trim();
        }
        // Non-numeric text is encoded and quoted, so the argument list stays valid script whatever
        // the query string holds.
        return "'" + HttpUtility.JavaScriptStringEncode(value) + "'";
    }

    //loading Css file
    private void loadcss()
    {
        //ResourceManager   from app.global.resource
        rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]),
                            System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo cli = System.Threading.Thread.CurrentThread.CurrentCulture;
        String Language_name1 = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Only the exact name "Resources.Resource_AR" selects the right-to-left stylesheets. Any
        // other value, including a missing session entry, gets the left-to-right set.
        if (Language_name1 == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            // fonts.css is the same file in both branches, so only the bootstrap, font-awesome,
            // AdminLTE and custom sheets change with direction.
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }

    }
    #endregion
}
