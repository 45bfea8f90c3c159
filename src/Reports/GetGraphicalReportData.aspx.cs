/*
 * Serves report data as plain text for graphical report popups. Page_Load reads filters from the
 * query string and session into fields, converts the dates using the session date format and
 * builds the permitted level filter. It then picks one loader based on ReportName. Each loader
 * passes those fields to a GetReports query. When rows come back, the loader copies the first cell
 * of the first result table into Returnval; when none do, it clears blnCheckDataExits and
 * registers a localized alert script. For every report name except EmployeeShiftAllocation, a
 * first load writes Returnval and ends the response, so only that text reaches the caller.
 */
#region NameSpaces

using System;
using System.Data;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Web;

using BusinessAccessLayer;

#endregion

public partial class Reports_GetGraphicalReportData : Base.BasePage
{

    #region Common Class Objects

    /// <summary>
    /// The loaders share these data-access helpers; rptEmp supplies each report query as well as
    /// the header and level lookups.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();

    #endregion

    #region Variables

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
    /// Employee auto id passed to the shift allocation, absent, late entry and punctuality queries
    /// through Convert.ToInt64; Page_Load may replace it from the session.
    /// </summary>
    string strEmpAutoId = "0";
    int chkunplan = 0;

    #endregion

    #region Datasets

    DataSet dsEmp = new DataSet();
    DataSet dsLevelDetails = new DataSet();

    #endregion

    #region Global Variables

    /// <summary>
    /// The resource set for the session language and the thread culture; Page_Load sets both before
    /// any loader runs, and each no-data alert text is looked up through them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    int NoOfDays;
    int Designation;
    int AllSwipesReportType;
    int MonthlydataLoading = 0;
    int RawDataDashboard;

    /// <summary>
    /// A loader sets this false when its query returns no rows or, for absentees, an empty result
    /// string.
    /// </summary>
    bool blnCheckDataExits = true;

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
    /// <summary>
    /// Keeps "All" unless the request carries a punchTypeValue.
    /// </summary>
    string punchTypeValue = "All";
    /// <summary>
    /// Response body for the chart reports; it stays empty when a loader finds no data, so the
    /// caller then receives an empty body.
    /// </summary>
    string Returnval = "";
    /// <summary>
    /// Date format taken from the session and used to convert dtFrom and dtTo before any query sees
    /// them.
    /// </summary>
    string gstrDateFormat = "";

    #endregion

    #region Page Load

    /// <summary>
    /// Page Load event of report Popup
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        System.GC.Collect();
        // The base page load runs before this method reads any session or query value.
        base.Page_Load(sender, e);

        #region Read Resource File

        // The session's active language is the base name for looking up the global resource
        // strings.
        string strResourceKey = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strResourceKey, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        #endregion

        // Later, getNodes overwrites this value before the switch, so the level filter sent to the
        // queries is always built from the session's LevelRights rather than taken from the
        // request.
        Level = Request.QueryString["Level"];
        employeeName = Request.QueryString["EmpName"];

        // Percent signs become spaces and doubled single quotes collapse to one, so "A''B%C"
        // reaches the queries as "A'B C".
        employeeName = employeeName.Replace("%", " ");
        employeeName = employeeName.Replace("''", "'");
        this.empId = Request.QueryString["empid"];
        this.dtFrom = Request.QueryString["dtFrom"];
        this.dtTo = Request.QueryString["dtTo"];
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        // Each date is rewritten through DateConvertion with the session format only when it is
        // not empty; an empty date passes through unchanged.
        if (dtFrom != string.Empty)
            dtFrom = objCommon.DateConvertion(gstrDateFormat, dtFrom);
        if (dtTo != string.Empty)
            dtTo = objCommon.DateConvertion(gstrDateFormat, dtTo);
        // Convert.ToInt32 of a missing query value gives 0, so an absent category or type filter
        // arrives as 0.
        EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
        string strParentLevelId = Convert.ToString(Request.QueryString["ParentLevelId"]);
        // A missing or empty ParentLevelId ends up as 0, and then LoadShiftNotAllocatedReport
        // skips the header lookup; any other value is parsed as a 16-bit integer.
        if (strParentLevelId == "" || strParentLevelId == string.Empty)
        {
            this.ParentLevelid = 0;
        }
        else
        {
            this.ParentLevelid = Convert.ToInt16(strParentLevelId);
        }
        UserGroupName = Request.QueryString["UserGroupName"];
        GradeLevel = Request.QueryString["GradeLevel"];
        ReportName = Request.QueryString["ReportName"];
        TotalDays = Request.QueryString["TotalDays"];
        this.strMaxDeviationHrs = Convert.ToString(Request.QueryString["MaxDeviationHrs"]);
        this.strPunchType = Convert.ToString(Request.QueryString["PunchType"]);

        // The optional filters below are parsed only when present; otherwise they keep their field
        // defaults.
        if (Request.QueryString["absentType"] != null)
        {
            absentType = Convert.ToInt16(Request.QueryString["absentType"]);
        }
        // strEmpAutoId keeps "0" when the ReportsBasedOn session entry is missing or holds the
        // text "False"; for any other value it takes the session's EmpAutoID.
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);

            }
        }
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
            this.SanctionType = Convert.ToString(Request.QueryString["SanctionType"]);
        }
        if (Request.QueryString["ReportType"] != null)
        {
            this.ReportType = Convert.ToString(Request.QueryString["ReportType"]);
        }
        if (Request.QueryString["AllSwipesReportType"] != null)
        {
            AllSwipesReportType = Convert.ToInt32(Request.QueryString["AllSwipesReportType"]);
        }

        if (Request.QueryString["OverTimeReportType"] != null)
        {
            this.OverTimeReportType = Convert.ToString(Request.QueryString["OverTimeReportType"]);
        }
        if (Request.QueryString["LeaveReportType"] != null)
        {
            this.LeaveReportType = Convert.ToString(Request.QueryString["LeaveReportType"]);
        }
        if (Request.QueryString["OutTime"] != null)
        {
            dtOutTime = Request.QueryString["OutTime"];
        }
        if (Request.QueryString["InTime"] != null)
        {
            dtIntime = Request.QueryString["InTime"];
        }

        Gender = Request.QueryString["Gender"];
        // Designation is always converted, so a missing value becomes 0, while a missing Gender is
        // passed on as null.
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
        // getNodes combines the parent level with the session's LevelRights to build the level
        // filter. Every loader except the summary report uses it.
        Level = rptcommon.getNodes(Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));
        // Level details are fetched on every request before dispatch, whichever report is chosen.
        dsLevelDetails = rptEmp.SelectLevelDetails();
        // A report name that matches no case loads nothing and writes no text; the page simply
        // renders.
        switch (ReportName)
        {
            case "EmployeeShiftAllocation":
                {
                    // Only this case neither writes Returnval nor ends the response, so the page
                    // renders and any no-data alert script is emitted.
                    if (!IsPostBack)
                    {
                        LoadShiftNotAllocatedReport();
                    }
                    break;
                }
            case "Absentees":
                {
                    // The shift filter is read only when no ScheduleId is given; otherwise shft
                    // stays 0.
                    if (Request.QueryString["ScheduleId"] == null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadAbsentReport();
                        // Response.End stops page processing right after the text is written, so
                        // the caller receives only Returnval and any alert a loader registered is
                        // never rendered.
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            // The short name and the Report_ prefixed name lead to the same loader, here and in
            // the cases below.
            case "LateEntry":
            case "Report_Late_Entry":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadLateEntryReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            case "EarlyExit":
            case "Report_Early_Exit":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadEarlyExitReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            case "EarlyEntry":
            case "Report_EarltEntry":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadEarlyEntryReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            case "Discrepancy":
            case "Report_Discrepancy":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadDiscrepancyReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            case "SummaryReport":
            case "Report_SummaryReport":
                {
                    // Query string keys are matched without regard to case, so "Shft" reads the
                    // same value as the "shft" used in the other cases.
                    if (Request.QueryString["Shft"] != null)
                        shft = Convert.ToInt32(Request.QueryString["Shft"]);

                    if (!IsPostBack)
                    {
                        LoadSummaryReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
            case "Punctuality":
            case "Report_Punctuality":
                {
                    if (Request.QueryString["shft"] != null)
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadPunctualityReport();
                        Response.Write(Returnval);
                        Response.End();
                    }
                    break;
                }
        }
    }
    #endregion

    #region LOAD REPORTS

    /// <summary>
    /// LoadShiftNotAllocatedReport
    /// </summary>
    public void LoadShiftNotAllocatedReport()
    {
        // The header table is stored in the session under Ses_rptHeader_ShiftNotAllocated on every
        // call; it is an empty table when no parent level was chosen.
        DataSet ds = new DataSet();
        DataTable hdrDT = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            hdrDT = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_ShiftNotAllocated"] = hdrDT;
        }
        else
        {
            Session["Ses_rptHeader_ShiftNotAllocated"] = hdrDT;
        }

        DataSet dsshiftAllocate = new DataSet();
        dsshiftAllocate = rptEmp.SelectNotAllocationReport(dtFrom, dtTo, employeeName,
                            Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                            Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));

        // This report checks Tables[0] directly and never sets Returnval; an empty result only
        // clears the flag and registers the alert.
        if (dsshiftAllocate.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
    }

    /// <summary>
    /// LoadAbsentReport
    /// </summary>
    public void LoadAbsentReport()
    {
        // Fills the page-level dsEmp field, while the other loaders declare their own local data
        // set.
        dsEmp = rptEmp.SelectAbsent(dtFrom, dtTo, empId, shft, employeeName,
                          Level, EmployeeCategory, EmployeeType,
                          Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                          Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation),
                          Gender, absentType, Convert.ToInt64(strEmpAutoId), 2);

        // A missing result table or one with no rows counts as no data, and an alert keyed
        // DisplayMessage with the localized no-record text is registered.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            // The first cell of the first table holds the chart text; an empty string there is
            // also treated as no data.
            Returnval = dsEmp.Tables[0].Rows[0][0].ToString();
            if (Returnval == string.Empty)
            {
                blnCheckDataExits = false;
                string strMsg = "<script language='javascript'>";
                strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                strMsg = strMsg + "</script>";
                Page.RegisterStartupScript("DisplayMessage", strMsg);
            }
            else
            {
                // Drops the final character, then appends "~" and the first cell of the second
                // table; for example, "10,20," with "3" becomes "10,20~3".
                Returnval = Returnval.Remove(Returnval.Length - 1);
                Returnval = Returnval + "~" + Convert.ToString(dsEmp.Tables[1].Rows[0][0].ToString());
            }
        }
    }
    /// <summary>
    /// LoadLateEntryReport
    /// </summary>
    public void LoadLateEntryReport()
    {
        // This local dsEmp hides the page field of the same name, so the field is left untouched.
        DataSet dsEmp = new DataSet();
        string maxDeviationHrs = "";
        // MinExceptHours is sent as the deviation threshold; when it is absent an empty string
        // goes to the query.
        if (Request.QueryString["MinExceptHours"] != null)
        {
            maxDeviationHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
        }
        // No_Days is parsed as a 16-bit integer only when present; otherwise the query receives 0.
        int noofDays = 0;
        if (Request.QueryString["No_Days"] != null)
            noofDays = Convert.ToInt16(Request.QueryString["No_Days"]);
        dsEmp = rptEmp.SelectLateInstanceReport(empId, Level,
                   dtFrom, dtTo, employeeName, shft,
                   EmployeeCategory,
                   EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                   Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation),
                   Gender, Convert.ToInt64(strEmpAutoId), 0, maxDeviationHrs, noofDays, "");
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            Returnval = "";
            Returnval = dsEmp.Tables[0].Rows[0][0].ToString();

        }
    }

    /// <summary>
    /// LoadEarlyExitReport
    /// </summary>
    public void LoadEarlyExitReport()
    {
        // This local data set hides the page field of the same name, so LoadAbsentReport's copy is
        // left untouched.
        DataSet dsEmp = new DataSet();
        string maxDeviationHrs = "";
        if (Request.QueryString["MinExceptHours"] != null)
        {
            maxDeviationHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
        }
        // Takes the employee id straight from the session's EmpAutoID instead of strEmpAutoId, so
        // the ReportsBasedOn setting has no effect here; a missing session value converts to 0.
        dsEmp = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, empId, shft, employeeName,
                                  Level, EmployeeCategory,
                                  EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                                  Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation),
                                  Gender, 0, maxDeviationHrs, Convert.ToInt32(Session["EmpAutoID"]));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            Returnval = "";
            Returnval = dsEmp.Tables[0].Rows[0][0].ToString();
        }
    }
    /// <summary>
    /// LoadEarlyEntryReport
    /// </summary>
    public void LoadEarlyEntryReport()
    {
        DataSet dsEmp = new DataSet();
        string maxDeviationHrs = "";
        if (Request.QueryString["MinExceptHours"] != null)
        {
            maxDeviationHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
        }
        // Handles the threshold and the session employee id the same way as LoadEarlyExitReport,
        // but the query takes empId and Level as its first arguments.
        dsEmp = rptEmp.SelectEarlyEntryReport(empId, Level,
                    dtFrom, dtTo, employeeName, shft,
                    EmployeeCategory,
                    EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                    Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation),
                    Gender, 0, maxDeviationHrs, Convert.ToInt32(Session["EmpAutoID"]));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            Returnval = "";
            Returnval = dsEmp.Tables[0].Rows[0][0].ToString();
        }
    }

    /// <summary>
    /// LoadDiscrepancyReport
    /// </summary>
    public void LoadDiscrepancyReport()
    {
        DataSet dsEmp = new DataSet();
        // Passes fixed values 0L and 0 as the last two arguments, so neither strEmpAutoId nor the
        // session id reaches this query.
        dsEmp = rptEmp.SelectDiscrepancy(dtFrom, dtTo, empId, shft, employeeName,
                                  Level, EmployeeCategory, EmployeeType,
                                  Convert.ToString(Session["UserGroupName"]),
                                  GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation),
                                  Gender, 0L, 0);
        // With no rows, only the flag and the alert change, and Returnval keeps its empty initial
        // value.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);

        }
        else
        {
            Returnval = "";
            Returnval = dsEmp.Tables[0].Rows[0][0].ToString();
        }

    }

    /// <summary>
    /// LoadSummaryReport
    /// </summary>
    public void LoadSummaryReport()
    {

        DataSet ds = new DataSet();
        // Only the start date is passed; the end date, level filter and employee filters read in
        // Page_Load play no part in this report, and the employee id again comes straight from the
        // session.
        ds = rptEmp.SelectSummaryReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, 0, Convert.ToInt32(Session["EmpAutoID"]));

        // Treats a missing or empty first table as no data in the same way as the other loaders.
        if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            Returnval = "";
            Returnval = ds.Tables[0].Rows[0][0].ToString();
        }

    }

    /// <summary>
    /// LoadPunctualityReport
    /// </summary>
    public void LoadPunctualityReport()
    {
        DataSet ds = new DataSet();
        // Uses strEmpAutoId, as the absent and late entry reports do, with a fixed 0 as the last
        // argument.
        ds = rptEmp.SelectPunctuality(dtFrom, dtTo, empId, shft, employeeName, Level,
                                EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,
                                Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 0);

        if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strMsg = "<script language='javascript'>";
            strMsg = strMsg + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strMsg = strMsg + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strMsg);
        }
        else
        {
            // When rows exist, the first cell of the first table becomes the response text, as in
            // the other chart loaders.
            Returnval = "";
            Returnval = ds.Tables[0].Rows[0][0].ToString();
        }
    }

    #endregion
}
