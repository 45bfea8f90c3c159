/*
 * Builds the report view for one request during page init. Parameters come either from plain
 * query-string values, for interactive requests, or from a stored e-mail schedule row plus
 * encrypted query values, for requests that carry ScheduleId. They are stored in page fields, and
 * then the code dispatches on ReportName. Most cases follow one order: read report-specific query
 * values, call the report's loader only on the first request (not on postback), call LoadReport
 * only when blnCheckDataExits is true, and set the page title. Some cases also export and end the
 * response when isPDFExcel is present. Session values supply the resource language, date and time
 * formats, level rights and the employee scope, so they must be in place before this handler runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using System.Data.SqlClient;
using CrystalDecisions.CrystalReports.Engine;
using System.Threading;
using System.Resources;
using System.Reflection;

public partial class Reports_ReportViewer : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, postbacks included, so the field assignments below are repeated each
    /// time. Only the loader calls inside the switch are limited to the first request.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // Holds the resource base name; it is set either from the session language here or from
        // the decrypted Language parameter in the scheduled branch.
        string strResourceFile;
        // When no language is in the session, no ResourceManager is built here; a scheduled
        // request can still build one later from its own Language parameter.
        if (Session["Session_ActiveLanguage"] != null)
        {
            strResourceFile = Convert.ToString(Session["Session_ActiveLanguage"]);
            // Builds a ResourceManager for the base name taken from the session and loads its
            // resources from the App_GlobalResources assembly; the next line captures the current
            // thread culture next to it.
            rm = new ResourceManager(strResourceFile, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }
        // Hides the viewer's tool panel for every report, whichever branch follows.
        this.rptViewer.ToolPanelView = CrystalDecisions.Web.ToolPanelViewType.None;
        // Splits interactive requests, whose filters arrive as plain query values, from scheduled
        // ones identified by ScheduleId, whose filters come from the stored schedule row further
        // down.
        if (Request.QueryString["ScheduleId"] == null)
        {
            // Any Level taken here is replaced at the end of this branch by the result of
            // rptcommon.getNodes, so this value never reaches the switch.
            if (Request.QueryString["Level"] != null)
                this.Level = Request.QueryString["Level"];

            if (Request.QueryString["EmpName"] != null)
            {
                this.employeeName = Request.QueryString["EmpName"];

                // Turns each '%' into a space and each doubled single quote into one, so a value
                // arriving as "O''Neil%Ann" is stored as "O'Neil Ann".
                this.employeeName = this.employeeName.Replace("%", " ");
                this.employeeName = this.employeeName.Replace("''", "'");
            }
            if (Request.QueryString["empid"] != null)
                this.empId = Request.QueryString["empid"];
            if (Request.QueryString["dtFrom"] != null)
                this.dtFrom = Request.QueryString["dtFrom"];
            if (Request.QueryString["dtTo"] != null)
                this.dtTo = Request.QueryString["dtTo"];
            if (Request.QueryString["EmpCategory"] != null)
                this.EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
            if (Request.QueryString["EmpType"] != null)
                this.EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
            // ParentLevelid is set only when the key is present; a present but empty value gives
            // 0, and a missing key leaves the field at whatever value it already holds.
            if (Request.QueryString["ParentLevelId"] != null)
            {
                string ss = Convert.ToString(Request.QueryString["ParentLevelId"]);
                // Both comparisons test for the empty string. A non-empty value must parse as an
                // Int16 (from -32768 to 32767), or Convert.ToInt16 throws.
                if (ss != "" && ss != string.Empty)
                    this.ParentLevelid = Convert.ToInt16(Request.QueryString["ParentLevelId"]);
                else
                    this.ParentLevelid = 0;
            }
            if (Request.QueryString["UserGroupName"] != null)
                this.UserGroupName = Request.QueryString["UserGroupName"];
            if (Request.QueryString["GradeLevel"] != null)
                this.GradeLevel = Request.QueryString["GradeLevel"];
            if (Request.QueryString["ReportName"] != null)
                this.ReportName = Request.QueryString["ReportName"];
            if (Request.QueryString["TotalDays"] != null)
                this.TotalDays = Request.QueryString["TotalDays"];
            // Kept as text; no numeric check is made here, so whatever the query holds is passed
            // on unchanged.
            if (Request.QueryString["MaxDeviationHrs"] != null)
                this.strMaxDeviationHrs = Convert.ToString(Request.QueryString["MaxDeviationHrs"]);

            if (Request.QueryString["PunchType"] != null)
                this.strPunchType = Convert.ToString(Request.QueryString["PunchType"]);
            if (Request.QueryString["absentType"] != null)
            {
                // absentType and the other Int16 parameters that follow throw on values outside
                // the Int16 range, just as ParentLevelid does.
                this.absentType = Convert.ToInt16(Request.QueryString["absentType"]);
            }
            // Sets the employee scope from the session. The comparison is case-sensitive, so only
            // the exact text "False" gives "0"; a stored boolean false also converts to "False".
            // Any other value, including "false", takes the session EmpAutoID.
            if (Session["ReportsBasedOn"] != null)
            {
                if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                    this.strEmpAutoId = "0";
                else
                    this.strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }
            // Lets the query choose the employee only when reports are not restricted by the
            // session setting. For example, with ReportsBasedOn "True" a MyEmpAutoID in the URL is
            // ignored and the session EmpAutoID stays in force.
            if (Request.QueryString["MyEmpAutoID"] != null
                && (Session["ReportsBasedOn"] == null || Convert.ToString(Session["ReportsBasedOn"]) == "False"))
            {
                this.strEmpAutoId = Convert.ToString(Request.QueryString["MyEmpAutoID"]);
            }
            if (Request.QueryString["ProcessType"] != null)
            {
                this.ProcessType = Convert.ToInt16(Request.QueryString["ProcessType"]);
            }
            if (Request.QueryString["Planned"] != null)
            {
                // The Planned parameter is stored in chkunplan as an integer; a missing key leaves
                // the field untouched.
                this.chkunplan = Convert.ToInt32(Request.QueryString["Planned"]);
            }
            if (Request.QueryString["SanctionType"] != null)
            {
                this.SanctionType = Convert.ToString(Request.QueryString["SanctionType"]);
            }
            if (Request.QueryString["ReportType"] != null)
            {
                this.ReportType = Convert.ToString(Request.QueryString["ReportType"]);
            }

            // Only present keys overwrite fields here, so each report type reads only the
            // parameters its own page sends.
            if (Request.QueryString["AllSwipesReportType"] != null)
            {
                this.AllSwipesReportType = Convert.ToInt32(Request.QueryString["AllSwipesReportType"]);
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
                this.dtOutTime = Request.QueryString["OutTime"];
            }
            if (Request.QueryString["InTime"] != null)
            {
                this.dtIntime = Request.QueryString["InTime"];
            }
            //Gender
            if (Request.QueryString["Gender"] != null)
                this.Gender = Request.QueryString["Gender"];
            //For Designation Report purpose
            if (Request.QueryString["Designation"] != null)
                this.Designation = Convert.ToInt32(Request.QueryString["Designation"]);
            // The swipe filters are kept as raw strings and passed on unchanged.
            if (Request.QueryString["SwipOpt"] != null)
            {
                this.strSwipOpt = Convert.ToString(Request.QueryString["SwipOpt"]);
            }
            if (Request.QueryString["SwipeCard"] != null)
            {
                this.strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
            }
            if (Request.QueryString["MonthlydataLoadingVer"] != null)
            {
                this.MonthlydataLoading = Convert.ToInt32(Request.QueryString["MonthlydataLoadingVer"]);
            }
            if (Request.QueryString["punchTypeValue"] != null)
            {
                this.punchTypeValue = Convert.ToString(Request.QueryString["punchTypeValue"]);
            }
            if (Request.QueryString["RawDataDashboard"] != null)
            {
                this.RawDataDashboard = Convert.ToInt16(Request.QueryString["RawDataDashboard"]);
            }
            // Replaces Level with the node list from rptcommon.getNodes, built from the parent
            // level and the session LevelRights. A missing LevelRights converts to an empty
            // string, not null. This runs last in the branch so that ParentLevelid is already
            // final.
            this.Level = rptcommon.getNodes(Convert.ToInt16(this.ParentLevelid), Convert.ToString(Session["LevelRights"]));
        }
        else
        {
            // A scheduled request carries its own language in encrypted form, because the session
            // of the scheduled caller may not have one.
            if (Request.QueryString["Language"] != null)
            {
                string ss = string.Empty;
                // Only the exact decrypted text "English_US" selects the Resources.Resource_EN
                // base name. Every other result, including an empty one, selects
                // Resources.Resource_AR.
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["Language"]), "") == "English_US")
                {
                    ss = "Resources.Resource_EN";
                }
                else
                {
                    ss = "Resources.Resource_AR";
                }
                strResourceFile = ss;
                rm = new ResourceManager(strResourceFile, Assembly.Load("App_GlobalResources"));
                ci = Thread.CurrentThread.CurrentCulture;
            }
            // The decrypted date format is written to the session only when it is non-empty, so an
            // empty result keeps any earlier MDateFormat. This must run before the schedule block
            // below, which converts the dates with Session["MDateFormat"].
            if (Request.QueryString["DateFormat"] != null)
            {
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["DateFormat"]), "") != string.Empty)
                {
                    Session["MDateFormat"] = Encryption.Decrypt(Convert.ToString(Request.QueryString["DateFormat"]), "");

                }
            }
            // Handled the same way as DateFormat: an empty decrypted value leaves the existing
            // session MTimeFormat in place.
            if (Request.QueryString["TimeFormat"] != null)
            {
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["TimeFormat"]), "") != string.Empty)
                {
                    Session["MTimeFormat"] = Encryption.Decrypt(Convert.ToString(Request.QueryString["TimeFormat"]), "");

                }
            }
        }
        // This test repeats the earlier split, so it runs only for scheduled requests, after the
        // language and formats have been applied.
        if (Request.QueryString["ScheduleId"] != null)
        {
            DataSet ds = new DataSet();
            // The schedule id is decrypted and parsed as an Int32; a decrypted value that is not a
            // whole number throws before any query runs.
            ds = objEmailConfiguration.SelectEmailScheduleBasedOnId(Convert.ToInt32(Encryption.Decrypt(Request.QueryString["ScheduleId"], "")));
            // Only the first row of the first table is used; with no rows the fields keep their
            // defaults and the switch still runs, on whatever ReportName holds.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Filters holds the stored filter text, whose date tokens are replaced below once
                // the request's dates are known.
                this.Filters = Convert.ToString(ds.Tables[0].Rows[0]["Filters"]);
                this.ParentLevelid = Convert.ToInt16(ds.Tables[0].Rows[0]["CompanyId"]);
                this.ReportName = Convert.ToString(ds.Tables[0].Rows[0]["displayName"]);

                // The dates come from the request, not from the schedule, so one schedule can run
                // over different periods. Each date is decrypted first and then reformatted with
                // the session date format.
                this.dtFrom = Encryption.Decrypt(Convert.ToString(Request.QueryString["FromDate"]), "");
                this.dtFrom = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), this.dtFrom);
                this.dtTo = Encryption.Decrypt(Convert.ToString(Request.QueryString["ToDate"]), "");
                this.dtTo = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), this.dtTo);

                // The search text includes the spaces around each token, so they disappear with
                // it. For example, "a Duration_From b" becomes "a", then dtFrom, then "b", with no
                // spaces in between.
                this.Filters = this.Filters.Replace(" Duration_From ", dtFrom);
                this.Filters = this.Filters.Replace(" Duration_To ", dtTo);
                this.ReportType = Convert.ToString(ds.Tables[0].Rows[0]["ReportType"]);

                // Several scheduled reports share the display name Report_Late_Entry, and
                // ReportType picks the real report. A ReportType outside the four listed values
                // leaves Report_Late_Entry in place.
                if (this.ReportName == "Report_Late_Entry")
                {
                    if (this.ReportType == "LateEntry")
                        this.ReportName = "Report_Late_Entry";
                    else if (this.ReportType == "EarlyExit")
                        this.ReportName = "Report_Early_Exit";
                    else if (this.ReportType == "EarlyEntry")
                        this.ReportName = "Report_EarltEntry";
                    else if (this.ReportType == "LateExit")
                        this.ReportName = "Report_Late_Exit";
                }
                else if (this.ReportName == "Report_RawData" && this.ReportType == "0")
                {
                    // A scheduled raw-data report of type "0" is renamed so that the switch sends
                    // it to the RawData case instead of RawData_Latest.
                    this.ReportName = "RawDataDetailed";
                }

            }
        }
        // The report control's ID is set to the final ReportName, after the schedule renaming
        // above has taken effect.
        this.rptview.ID = this.ReportName;

        // Both short names and "Report_"-prefixed names are accepted for many reports. The
        // prefixed names arrive from scheduled requests. A name that matches no case leaves the
        // viewer without a report.
        switch (ReportName)
        {
            case "systemlogs":
                // The loader runs only on the first request; on a postback it is skipped, and the
                // report is loaded only if blnCheckDataExits is already true at this point.
                if (!IsPostBack)
                {
                    this.GetSystemLogDetails();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("systemlogs");
                    this.Page.Header.Title = "systemlogs";
                }
                break;
            case "NearestShift":
                if (!IsPostBack)
                {
                    this.NearestShiftDetails();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("NearestShift");
                    this.Page.Header.Title = "NearestShift";
                }
                break;
            case "DeviationWorkHours":
                if (!IsPostBack)
                {
                    this.LoadDeviationWorkHours();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("DeviationWorkHours");
                    this.Page.Header.Title = "ARMIS & Cumulative Work Hours Deviation Report";
                }
                break;
            // ForPayroll ends the response when isPDFExcel is present, without calling
            // ExportMethod in this case.
            case "ForPayroll":
                if (!IsPostBack)
                {
                    this.LoadWorkedDaysDetails();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("ForPayroll");
                    this.Page.Header.Title = "Worked Days Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    // Response.End stops the rest of the page processing for this request, so
                    // nothing after the switch and no later page events run.
                    Response.End();
                }
                break;
            case "InPunchDeviationHrs":
                if (!IsPostBack)
                {
                    this.LoadInPunchDeviationHrs();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("InPunchDeviationHrs");
                    this.Page.Header.Title = "In Punch Deviation Hours Report";
                }
                // The report is exported in the requested form and the response is ended, so the
                // viewer page itself is not rendered.
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                    Response.End();
                }
                break;
            case "DailyDeviation":
                if (!IsPostBack)
                {
                    this.LoadDailyDeviationReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("DailyDeviation");
                    this.Page.Header.Title = "Daily Minimum Work Hours Deviation Report";
                }
                break;
            // Both names take the same path and load the GeneralMonthlyAttendance layout.
            case "GeneralMonthlyAttendance":
            case "Report_GeneralMonthly_Attendance":
                if (!IsPostBack)
                {
                    // shft is read only on the first request here; a missing shft converts to 0,
                    // because Convert.ToInt32 of a null string returns 0.
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                    this.LoadGeneralMonthlyAttendanceReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("GeneralMonthlyAttendance");
                    this.Page.Header.Title = "General Monthly Attendance Report";
                }
                break;
            case "CountfactorWorkingdays":
            case "Report_CountFactor_WorkingDays":
                if (!IsPostBack)
                {
                    this.LoadCountfactorWorkingdays();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("CountfactorWorkingdays");
                    this.Page.Header.Title = "CountfactorWorkingdays";
                }
                break;
            case "LessHoursWorked":
            case "Report_LessHoursWorked":
                // When shft is present, SummaryOrDetail comes from its own query key. Otherwise it
                // is derived from ReportType: "0" gives "D", and any other value, including null,
                // gives lowercase "s".
                if (Request.QueryString["shft"] != null)
                {
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                    this.SummaryOrDetail = Request.QueryString["LessHoursWorked_SummaryOrDetail"];
                }
                else if (ReportType == "0")
                    SummaryOrDetail = "D";
                else
                    SummaryOrDetail = "s";

                if (!IsPostBack)
                {
                    this.LoadLessHoursWorkedReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("LessHoursWorked");
                    this.Page.Header.Title = "LessHoursWorked";
                }

                // Unlike the Absentees case, the export here does not end the response, so the
                // page still goes on to render after ExportMethod.
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            // Report_EarltEntry is the name the scheduled Late_Entry mapping above produces for
            // ReportType "EarlyEntry", so the two strings must stay identical.
            case "EarlyEntry":
            case "Report_EarltEntry":
                if (!IsPostBack)
                {
                    this.LoadEarlyEntryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("EarlyEntry");
                    this.Page.Header.Title = "Early Entry Report";
                }
                break;

            // The report type is read only on the first request, and the paper size is set to a C
            // sheet before LoadReport.
            case "EmployeeInOut_Old":
                if (!IsPostBack)
                {
                    this.strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                    this.LoadEmployeeInOutReportNew();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperCsheet;
                    this.LoadReport("EmployeeInOut");
                    this.Page.Header.Title = "Mustor Report";
                }
                break;
            case "EmployeeInOut":
            case "MustoRollReport":
                // Takes the report type from the query when present. Otherwise it is derived from
                // the scheduled ReportType: "0" gives "Summary", and anything else gives
                // "Details".
                if (Request.QueryString["ReportType"] != null)
                    this.strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                else if (ReportType == "0")
                    strReportType = "Summary";
                else
                    strReportType = "Details";
                // For detail layouts the default paper size is set first; when data exists, the
                // assignment before LoadReport replaces it with a C sheet.
                if (strReportType != "Summary")
                {
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
                }

                if (!IsPostBack)
                {
                    // This repeats the query read from above, so on a first request the query
                    // value wins again just before the loader runs.
                    if (Request.QueryString["ReportType"] != null)
                        this.strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                    this.LoadEmployeeInOutReportNew();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperCsheet;
                    this.LoadReport("EmployeeInOut");
                    this.Page.Header.Title = "Muster Report";
                }
                break;
            case "InOutReport":
                if (!IsPostBack)
                {
                    this.LoadInOutReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("InOutReport");
                    this.Page.Header.Title = "Employee In Out Report";
                }
                break;
            case "EmployeeHistory":
                if (!IsPostBack)
                {
                    this.LoadEmployeeHistoryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA4;
                    this.LoadReport("EmployeeHistory");
                    this.Page.Header.Title = "Employee History Report";
                }
                break;
            // shft is taken only when present; otherwise it keeps its current value.
            case "AllSwipes":
            case "Report_All_Swipes":
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadAllSwipesReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("AllSwipes");
                    this.Page.Header.Title = "All Swipes Report";
                }
                break;
            case "MatchedAllSwipes":
                // Reads shft on every request; a missing key gives 0.
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                if (!IsPostBack)
                {
                    this.LoadMatchedAllSwipesReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("MatchedAllSwipes");
                    this.Page.Header.Title = "All Swipes Report";
                }
                break;
            case "Absentees":
            case "Report_Absent":
                // Interactive requests supply shft and Normal in the query; scheduled requests
                // keep the field values they already have.
                if (Request.QueryString["ScheduleId"] == null)
                {
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                }
                if (!IsPostBack)
                {
                    this.LoadAbsentReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Absentees");
                    this.Page.Header.Title = "Absent Report";
                }
                // The export is followed by Response.End, so an export request returns only the
                // exported output.
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                    Response.End();
                }
                break;
            case "LateEntry":
            case "Report_Late_Entry":
                if (Request.QueryString["Normal"] != null)
                {
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                }
                if (Request.QueryString["shft"] != null)
                {
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                }
                if (!IsPostBack)
                {
                    this.LoadLateEntryReport();
                }

                // This case calls LoadReport without checking blnCheckDataExits, so the report is
                // loaded even when no data check has passed.
                this.LoadReport("LateEntry");
                this.Page.Header.Title = "Late Entry Report";

                // The export here is not followed by Response.End, so page processing continues
                // after it.
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);

                }
                break;
            case "Exception":
                if (Request.QueryString["shft"] != null)
                {
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                }
                if (!IsPostBack)
                {
                    this.LoadExceptionReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Exception");
                }
                break;
            case "EarlyExit":
            case "Report_Early_Exit":
                if (Request.QueryString["Normal"] != null)
                {
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                }
                if (Request.QueryString["shft"] != null)
                {
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                }
                if (!IsPostBack)
                {
                    this.LoadEarlyExitReport();
                }

                // Like the late-entry case, LoadReport is called here without checking
                // blnCheckDataExits.
                this.LoadReport("EarlyExit");
                this.Page.Header.Title = "Early Exit Report";

                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);

                }
                break;
            case "LateExit":
            case "Report_Late_Exit":
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                if (!IsPostBack)
                {
                    this.LoadLateExitReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("LateExit");
                    this.Page.Header.Title = "Late Exit Report";
                }
                break;
            case "OverTime":
            case "Report_Overtime":
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                // With a Status in the query, it is stored as a filter. Without one, SanctionType
                // is copied from ReportType, which a scheduled request takes from its schedule
                // row.
                if (Request.QueryString["Status"] != null)
                    this.Status = Convert.ToString(Request.QueryString["Status"]);
                else
                    this.SanctionType = this.ReportType;

                if (!IsPostBack)
                {
                    this.LoadOverTimeReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("OverTime");
                    this.Page.Header.Title = "Overtime Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            // shft and Status are read on every request; a missing shft gives 0, and a missing
            // Status gives an empty string.
            case "OverTimewithAmount":
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                this.Status = Convert.ToString(Request.QueryString["Status"]);

                if (!IsPostBack)
                {
                    this.LoadOverTimewithAmountReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("OverTimewithAmount");
                    this.Page.Header.Title = "Overtime with Amount Report";
                }
                break;
            case "Leave_Angler":
                // ToString is called directly on LeaveType, Status and Normal, so all three keys
                // must be present or a NullReferenceException is thrown.
                this.LeaveType = Request.QueryString["LeaveType"].ToString();
                this.Status = Request.QueryString["Status"].ToString();
                if (this.Status != null)
                {
                    // The placeholder text "-Select Status-" and the value "All" both clear
                    // Status, leaving the report unfiltered by status.
                    if (this.Status == "-Select Status-")
                    {
                        this.Status = null;
                    }
                }
                if (this.Status == "All")
                {
                    this.Status = null;
                }

                if (this.Status != null && this.Status != "")
                {
                    // Turns a comma list into a quoted-list fragment, so "A,B,C" becomes
                    // "A','B','C".
                    this.Status = Status.Replace(",", "','");
                }
                this.Normal = Request.QueryString["Normal"].ToString();
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadLeaveReport_Angler();
                }
                if (this.blnCheckDataExits == true)
                {
                    // Leave_Angler shares the Leave layout and differs only in its loader and its
                    // title.
                    this.LoadReport("Leave");
                    this.Page.Header.Title = "Unplanned (WI & WOI) Leave Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                    Response.End();
                }
                break;
            case "Leave":
            case "Report_Leave":
                // Each leave parameter is optional here, unlike in Leave_Angler; a missing key
                // leaves the field unchanged.
                if (Request.QueryString["LeaveType"] != null)
                    this.LeaveType = Convert.ToString(Request.QueryString["LeaveType"]);
                if (Request.QueryString["Status"] != null)
                    this.Status = Convert.ToString(Request.QueryString["Status"]);
                if (Request.QueryString["Normal"] != null)
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadLeaveReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Leave");
                    this.Page.Header.Title = "Leave Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "DetailedAttendance":
            case "Report_Detailed_Attendance":
                // Normal defaults to the text "True" when the query does not give it.
                if (Request.QueryString["Normal"] != null)
                {
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                }
                else
                {
                    this.Normal = "True";
                }

                if (!IsPostBack)
                {
                    this.LoadDetailedAttendanceReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("DetailedAttendance");
                    this.Page.Header.Title = "Detailed Attendance Report";
                }
                break;
            case "Report_Monthly_Attendance":
                // ReportType "1" selects the detail layout. Any other value, including a missing
                // one, selects the summary layout, which also handles Dashboard and export.
                if (this.ReportType == "1")
                {
                    if (Request.QueryString["MinWorkHours"] != null)
                        this.MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                    // A3 paper is set before the data is loaded, and the same is done for both
                    // layouts.
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA3;
                    if (Request.QueryString["shft"] != null)
                        this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                    if (!IsPostBack)
                    {
                        this.LoadMonthlyAttendanceReportDetail();
                    }
                    if (this.blnCheckDataExits == true)
                    {
                        this.LoadReport("MonthlyAttendanceDetail");
                        this.Page.Header.Title = "Monthly Attendance Detail Report";

                    }
                }
                else
                {
                    if (Request.QueryString["MinWorkHours"] != null)
                        this.MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                    this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA3;
                    if (Request.QueryString["shft"] != null)
                        this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (Request.QueryString["Dashboard"] != null)
                    {
                        this.Dashboard = Convert.ToString(Request.QueryString["Dashboard"]);
                    }
                    if (!IsPostBack)
                    {
                        this.LoadMonthlyAttendanceReport();
                    }
                    if (this.blnCheckDataExits == true)
                    {
                        this.LoadReport("MonthlyAttendance");
                        this.Page.Header.Title = "Monthly Attendance Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                    }
                }
                break;
            case "MonthlyAttendance":
                // A scheduled request keeps its MinWorkHours field; an interactive one overwrites
                // it from the query, with an empty string when the key is missing.
                if (Request.QueryString["ScheduleId"] == null)
                {
                    this.MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                }
                this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA3;
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);
                if (Request.QueryString["Dashboard"] != null)
                {
                    this.Dashboard = Convert.ToString(Request.QueryString["Dashboard"]);
                }
                if (!IsPostBack)
                {
                    this.LoadMonthlyAttendanceReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("MonthlyAttendance");
                    this.Page.Header.Title = "Monthly Attendance Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "MonthlyAttendanceDetail":
                // All three values are read unconditionally; a missing shft gives 0, and a missing
                // MinWorkHours gives an empty string.
                this.MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                this.rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA3;
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadMonthlyAttendanceReportDetail();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("MonthlyAttendanceDetail");
                    this.Page.Header.Title = "Monthly Attendance Detail Report";
                }
                break;
            case "TotalDays":
                // A missing NoOfDays gives 0, and a non-numeric one throws.
                this.NoOfDays = Convert.ToInt32(Request.QueryString["NoOfDays"]);

                if (!IsPostBack)
                {
                    this.LoadTotalDaysReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("TotalDays");
                    this.Page.Header.Title = "Total Days Report";
                }
                break;
            case "Punctuality":
            case "Report_Punctuality":
                if (Request.QueryString["Normal"] != null)
                {
                    this.Normal = Convert.ToString(Request.QueryString["Normal"]);
                }
                else
                {
                    this.Normal = "True";
                }
                if (Request.QueryString["shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadPunctualityReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Punctuality");
                    this.Page.Header.Title = "Punctuality Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "Discrepancy":
            case "Report_Discrepancy":
                // Reads shft unconditionally, so a scheduled request without shft runs with shift
                // 0.
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadDiscrepancyReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Discrepancy");
                    this.Page.Header.Title = "Discrepancy Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "Shift":
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadShiftReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Shift");
                    this.Page.Header.Title = "Shift Report";
                }
                break;
            case "EmployeeShiftAllocation":
            case "Report_Employee_Shift_Allocation":
                // Only the prefixed scheduled name is split on ReportType: "1" gives the
                // not-allocated report, and anything else gives the allocation report. The short
                // name always loads the allocation report.
                if (this.ReportName == "Report_Employee_Shift_Allocation")
                {
                    if (this.ReportType == "1")
                    {
                        if (!IsPostBack)
                        {
                            this.LoadShiftNotAllocatedReport();
                        }
                        if (this.blnCheckDataExits == true)
                        {
                            this.LoadReport("ShiftNotAllocated");
                            this.Page.Header.Title = "Shift Not Allocated Report";
                        }
                    }
                    else
                    {
                        if (!IsPostBack)
                        {
                            this.LoadEmployeeShiftAllocationReport();
                        }
                        if (this.blnCheckDataExits == true)
                        {
                            this.LoadReport("EmployeeShiftAllocation");
                            this.Page.Header.Title = "Shift Allocation Report";
                        }
                    }
                }
                else
                {
                    if (!IsPostBack)
                    {
                        this.LoadEmployeeShiftAllocationReport();
                    }
                    if (this.blnCheckDataExits == true)
                    {
                        this.LoadReport("EmployeeShiftAllocation");
                        this.Page.Header.Title = "Shift Allocation Report";
                    }
                }
                break;
            case "EmployeeDetails":
                // EmpStatus is read on every request; a missing key gives an empty string.
                this.EmpStatus = Convert.ToString(Request.QueryString["EmpStatus"]);
                if (!IsPostBack)
                {
                    this.LoadEmployeeDetailsReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("EmployeeDetails");
                    this.Page.Header.Title = "Employee Details Report";
                }

                break;
            case "DocumentExpiry":
                if (!IsPostBack)
                {
                    this.LoadDocumentExpiryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("DocumentExpiry");
                    this.Page.Header.Title = "Document Expiry Report";
                }
                break;
            case "AuditTrail":
                // Both audit filters are read on every request; missing keys give empty strings.
                this.TableDescription = Convert.ToString(Request.QueryString["TableDescription"]);
                this.Operation = Convert.ToString(Request.QueryString["Operation"]);
                if (!IsPostBack)
                {
                    this.LoadAuditTrailReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("AuditTrail");
                    this.Page.Header.Title = "Audit Trail Report";
                }
                break;
            case "MonthClosure":
                // The closure id is kept as text and is not parsed here.
                this.MonthClosureId = Convert.ToString(Request.QueryString["MonthClosureId"]);

                if (!IsPostBack)
                {
                    this.LoadMonthClosureReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("MonthClosure");
                    this.Page.Header.Title = "Month Closure Report";
                }
                break;
            case "YearClosure":
                // Like MonthClosureId, the year setting id is kept as text.
                this.YearSettingsId = Convert.ToString(Request.QueryString["YearSettingsId"]);
                if (!IsPostBack)
                {
                    this.LoadYearClosureReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("YearClosure");
                    this.Page.Header.Title = "Year Closure Report";
                }
                break;
            case "Permission":
            case "Report_Permission":
                // Status is optional; without it, the field keeps its current value.
                if (Request.QueryString["Status"] != null)
                    this.Status = Convert.ToString(Request.QueryString["Status"]);

                if (!IsPostBack)
                {
                    this.LoadPermissionReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("Permission");
                    this.Page.Header.Title = "Permission Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "ManualTimeEntry":
            case "Report_ManualTimeEntry":
                if (Request.QueryString["Status"] != null)
                    this.Status = Convert.ToString(Request.QueryString["Status"]);

                if (!IsPostBack)
                {
                    this.LoadManualTimeEntryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("ManualTimeEntry");
                    this.Page.Header.Title = "Manual Time Entry Report";
                }
                break;
            case "OnDutyEntry":
            case "Report_OnDutyEntry":
                if (Request.QueryString["Status"] != null)
                    this.Status = Convert.ToString(Request.QueryString["Status"]);

                if (!IsPostBack)
                {
                    this.LoadOnDutyEntryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("OnDutyEntry");
                    this.Page.Header.Title = "OnDuty Entry Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "ShiftNotAllocated":
                if (!IsPostBack)
                {
                    this.LoadShiftNotAllocatedReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("ShiftNotAllocated");
                    this.Page.Header.Title = "Shift Not Allocated Report";
                }
                break;
            case "LeavePolicyNotAllocated":
                if (!IsPostBack)
                {
                    this.LoadLeavePolicyNotAllocatedReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("LeavePolicyNotAllocated");
                    this.Page.Header.Title = "Leave Policy Not Allocated Report";
                }
                break;
            case "SummaryReport":
            case "Report_SummaryReport":
                // This case reads the key "Shft" with a capital S, unlike the other cases.
                if (Request.QueryString["Shft"] != null)
                    this.shft = Convert.ToInt32(Request.QueryString["Shft"]);

                if (!IsPostBack)
                {
                    this.LoadSummaryReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("SummaryReport");
                    this.Page.Header.Title = "Summary Report";
                }
                break;
            // RawDataDetailed is the name the scheduled mapping above produces for a
            // Report_RawData schedule with ReportType "0".
            case "RawData":
            case "RawDataDetailed":
                if (!IsPostBack)
                {
                    this.RawData();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("RawData");
                    this.Page.Header.Title = "Raw Data Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            // The prefixed scheduled name Report_RawData reaches this case only when ReportType is
            // not "0".
            case "RawData_Latest":
            case "Report_RawData":
                if (!IsPostBack)
                {
                    this.RawData_Latest();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("RawData_Latest");
                    this.Page.Header.Title = "Raw Data Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                }
                break;
            case "WeeklyWorkHours":
            case "Report_WeeklyWorkHours":

                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadWeeklyWorkHours();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("WeeklyWorkHours");
                    this.Page.Header.Title = "Cumulative Weekly Work Hours";
                }
                break;
            case "LeaveAnalysis":
                // Query-string decoding turns '+' into a space, so a value sent with '+' arrives
                // with spaces; this puts them back, turning "a b" into "a+b". All three keys must
                // be present, or Replace is called on null.
                this.strLeavePlanned = Request.QueryString["strLeavePlanned"].Replace(" ", "+").ToString();
                this.strLeaveWI = Request.QueryString["strLeaveWI"].Replace(" ", "+").ToString();
                this.strLeaveWOI = Request.QueryString["strLeaveWOI"].Replace(" ", "+").ToString();

                if (!IsPostBack)
                {
                    this.LoadLeaveAnalysisReport();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("LeaveAnalysis");
                    this.Page.Header.Title = "Leave Analysis Report";
                }
                if (Request.QueryString["isPDFExcel"] != null)
                {
                    this.ExportMethod(this.ReportName, Request.QueryString["isPDFExcel"]);
                    // The export ends the response, as in Absentees, so the viewer page is not
                    // rendered for export requests.
                    Response.End();
                }
                break;
            case "WeeklyWorkHours_Angler":
                this.shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    this.LoadWeeklyWorkHours_Angler();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("WeeklyWorkHours_Angler");
                    this.Page.Header.Title = "Cumulative Weekly Work Hours";
                }
                break;
            case "TotalLateHoursList":
                // MinWorkHours is read on every request; a missing key gives an empty string.
                this.MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                if (!IsPostBack)
                {
                    this.LoadTotalLateHoursList();
                }
                if (this.blnCheckDataExits == true)
                {
                    this.LoadReport("TotalLateHoursList");
                    this.Page.Header.Title = "Total Late Hours List";
                }
                break;
            // No loader is called here; LoadReport runs whenever Session["Source"] is set, whether
            // or not this is a postback.
            case "EmployeeSchedule":
                // The schedule page hands its data over in the session (Source, Hdr, Path, reportHeader).
                if (Session["Source"] != null)
                {
                    this.LoadReport("EmployeeSchedule");
                    this.Page.Header.Title = "Employee Schedule Report";
                }
                break;



        }



    }
}
