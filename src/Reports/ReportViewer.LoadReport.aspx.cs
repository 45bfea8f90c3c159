/*
 * Loads one Crystal report into the page's viewer, choosing what to load from a report name. The
 * calling pages must first put the report file path and its DataTables into session state under
 * keys this method knows. LoadReport copies them into page fields such as rptFileName, dtHdr,
 * dtSource and rptHeader, loads that file into the shared rptDoc and binds each table by name.
 * Before reading session, it may build the viewer's parameter collection with date and time
 * formats, and for EmployeeInOut also date range and display values. After the switch, exactly one
 * binding branch runs, and each branch ends by setting the viewer's ReportSource and calling
 * DataBind.
 */
using System;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using BusinessAccessLayer.Main.AttendanceReports;

public partial class Reports_ReportViewer : System.Web.UI.Page
{
    #region "LoadReport"
    /// <summary>
    /// Shows one report in the viewer. strReportName picks which session keys are read and which
    /// report tables are bound. The report file, its tables and the date and time format strings
    /// must already be in session. Any key that is missing leaves the page field (rptFileName,
    /// dtHdr, dtSource, rptHeader and so on) at whatever value it already held.
    /// </summary>
    public void LoadReport(string strReportName)
    {
        // Holds the second data table, which only MonthlyAttendanceDetail fills. It starts empty
        // rather than null, so the Rows.Count check further down is reached without a null result
        // for every other report.
        DataTable tbl = new DataTable();
        // Leave, UnPlanedLeaveReport and DeviationWorkHours get no viewer-level DtFormat and
        // TimeFormat parameters here. For the Leave files, the IntimationType parameter is added
        // to the viewer collection further down instead.
        if (strReportName != "Leave" && strReportName != "UnPlanedLeaveReport" && strReportName != "DeviationWorkHours")
        {
            // Each parameter is a ParameterField whose CurrentValues holds one
            // ParameterDiscreteValue. The field's Name has to match a parameter declared in the
            // .rpt file for the value to reach the report. The exclusion test above uses ordinal,
            // case-sensitive string equality, so a name such as "leave" in lowercase would still
            // enter this block.
            ParameterFields forparams = new ParameterFields();
            ParameterField forparam = new ParameterField();
            ParameterDiscreteValue fordisc = new ParameterDiscreteValue();
            // The same two names, DtFormat and TimeFormat, are set again directly on rptDoc at the
            // end of the generic path. Generic reports that pass through this block therefore
            // receive the formats both ways.
            forparam.Name = "DtFormat";
            // A missing session value becomes an empty string through Convert.ToString, not null,
            // so the report always receives a string.
            fordisc.Value = Convert.ToString(Session["MDateFormat"]);
            forparam.CurrentValues.Add(fordisc);
            forparams.Add(forparam);

            // A separate ParameterField and value pair is created for the time format. Reusing
            // forparam and setting its Name would rename the field already added for the date
            // format.
            ParameterField forparam2 = new ParameterField();
            ParameterDiscreteValue fordisc2 = new ParameterDiscreteValue();
            forparam2.Name = "TimeFormat";
            fordisc2.Value = Convert.ToString(Session["MTimeFormat"]);
            forparam2.CurrentValues.Add(fordisc2);
            forparams.Add(forparam2);

            // This replaces the viewer's whole parameter collection. A later assignment to
            // ParameterFieldInfo discards these two values.
            this.rptViewer.ParameterFieldInfo = forparams;
        }
        // dt is only bound for EmployeeInOut, where it ends up in Table1. For every other report
        // it stays an empty local that nothing reads.
        DataTable dt = new DataTable();
        // EmployeeInOut is prepared in two places. This block reads sessTable3, the header and a
        // parameter set before the switch, and its own case in the switch then reads the
        // EmployeeInOut keys again.
        if (strReportName == "EmployeeInOut")
        {
            // The as operator yields null when sessTable3 is absent or holds something other than
            // a DataTable. In either case dt is null when it is later bound to Table1.
            dt = Session["sessTable3"] as DataTable;
            if (Session["Ses_dtHdr_EmployeeInOut"] != null)
            {
                // The header has to be read this early because the FromDate and ToDate parameters
                // below take their values from its first row, and they are built before the switch
                // runs.
                dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeInOut"];
            }
            // The FromDate, ToDate and Display parameters are only supplied when strReportType is
            // not "Summary" and the session report type is non-empty.
            if (strReportType != "Summary")
            {
                // Two different values are tested: strReportType is a page field, and
                // Session["strReportType"] is a session entry. For example, strReportType "Detail"
                // with an empty session value skips this block, which leaves the DtFormat and
                // TimeFormat collection from above on the viewer.
                if (Convert.ToString(Session["strReportType"]) != string.Empty)
                {
                    // This is a new collection, and it replaces the one set above. DtFormat is
                    // therefore added again here, while TimeFormat is not carried over into it.
                    ParameterFields forparamsNew = new ParameterFields();
                    ParameterField forparamNew = new ParameterField();
                    ParameterDiscreteValue fordiscNew = new ParameterDiscreteValue();
                    forparamNew.Name = "DtFormat";

                    // This reads the same MDateFormat entry as the collection being replaced, so
                    // the date format that reaches the viewer does not change.
                    fordiscNew.Value = Convert.ToString(Session["MDateFormat"]);

                    forparamNew.CurrentValues.Add(fordiscNew);
                    forparamsNew.Add(forparamNew);

                    // FromDate and ToDate are taken from the header row as plain objects. They
                    // keep whatever type the FromDate and ToDate columns have in dtHdr, with no
                    // conversion here.
                    ParameterField forparamfromDate = new ParameterField();
                    ParameterDiscreteValue fordiscfromDate = new ParameterDiscreteValue();
                    forparamfromDate.Name = "FromDate";
                    // dtHdr must have at least one row when it is non-null, because Rows[0] is
                    // read. When it is null, FromDate is added with no value.
                    if (dtHdr != null)
                    {
                        fordiscfromDate.Value = dtHdr.Rows[0]["FromDate"];
                    }
                    forparamfromDate.CurrentValues.Add(fordiscfromDate);
                    forparamsNew.Add(forparamfromDate);


                    ParameterField forparamtoDate = new ParameterField();
                    ParameterDiscreteValue fordisctoDate = new ParameterDiscreteValue();
                    forparamtoDate.Name = "ToDate";
                    // Same rule as FromDate: dtHdr needs a row, and a null dtHdr leaves ToDate
                    // without a value.
                    if (dtHdr != null)
                    {
                        fordisctoDate.Value = dtHdr.Rows[0]["ToDate"];
                    }
                    forparamtoDate.CurrentValues.Add(fordisctoDate);
                    forparamsNew.Add(forparamtoDate);

                    ParameterField forparamDisplayType = new ParameterField();
                    ParameterDiscreteValue fordiscDisplayType = new ParameterDiscreteValue();
                    forparamDisplayType.Name = "Display";
                    // The report's Display parameter receives the same session text that gated
                    // this block, for example "Detail" when that is what the session holds.
                    fordiscDisplayType.Value = Convert.ToString(Session["strReportType"]);
                    forparamDisplayType.CurrentValues.Add(fordiscDisplayType);
                    forparamsNew.Add(forparamDisplayType);

                    // From this point the viewer holds four parameters for EmployeeInOut:
                    // DtFormat, FromDate, ToDate and Display, in that order of adding.
                    this.rptViewer.ParameterFieldInfo = forparamsNew;
                }
            }
            // This is the EmployeeInOut source before the switch runs. If
            // Ses_dtSource_EmployeeInOut is set, the switch overwrites it.
            dtSource = Session["SessTable2"] as DataTable;
        }

        // Each case reads up to four session entries: file name, header, source and report header.
        // Each entry is only applied when it is present. Some cases share keys. WeeklyWorkHours
        // and WeeklyWorkHours_Angler both read the Cumulative entries. OverTime takes its header
        // and source from the OverTimewithAmount entries. DeviationWorkHours reads the Deviation
        // entries, and ForPayroll reads the WorkedDaysNew entries.
        switch (strReportName)
        {
            // systemlogs is bound by the generic path below. It is the only report name kept out
            // of the SummaryShift binding there, whatever its file name is.
            case "systemlogs":
                // The null checks keep a missing entry from overwriting a value set earlier on the
                // page.
                if (Session["Ses_rptFileName_systemLogs"] != null)
                {
                    // Convert.ToString is used for the file name, so a non-string entry becomes
                    // its text form instead of failing a cast.
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_systemLogs"]);
                }

                if (Session["Ses_dtHdr_systemlogs"] != null)
                {
                    // This is a direct cast, not as. An entry that holds something other than a
                    // DataTable throws InvalidCastException here instead of becoming null.
                    dtHdr = (DataTable)Session["Ses_dtHdr_systemlogs"];
                }

                if (Session["Ses_dtSource_systemlogs"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_systemlogs"];
                }

                if (Session["Ses_rptHeader_systemlogs"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_systemlogs"];
                }
                break;

            // Like most cases, NearestShift reads four keys built from one suffix in the form
            // Ses_<kind>_NearestShift. It is then bound by the generic path, with dtHdr going to
            // Header, dtSource to Table and rptHeader to Table_1.
            case "NearestShift":
                if (Session["Ses_rptFileName_NearestShift"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_NearestShift"]);
                }

                if (Session["Ses_dtHdr_NearestShift"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_NearestShift"];
                }

                if (Session["Ses_dtSource_NearestShift"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_NearestShift"];
                }

                if (Session["Ses_rptHeader_NearestShift"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_NearestShift"];
                }
                break;

            // DailyDeviation follows the same four-key pattern. Its viewer-level format parameters
            // come from the block at the top of the method.
            case "DailyDeviation":
                if (Session["Ses_rptFileName_DailyDeviation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DailyDeviation"]);
                }

                if (Session["Ses_dtHdr_DailyDeviation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DailyDeviation"];
                }

                if (Session["Ses_dtSource_DailyDeviation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DailyDeviation"];
                }

                if (Session["Ses_rptHeader_DailyDeviation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DailyDeviation"];
                }
                break;

            // DeviationWorkHours is excluded from the format block at the top, so the viewer's
            // collection is not replaced for it. The generic path still sets DtFormat and
            // TimeFormat on rptDoc, so its file must declare both.
            case "DeviationWorkHours":
                if (Session["Ses_rptFileName_Deviation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Deviation"]);
                }

                if (Session["Ses_dtHdr_Deviation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Deviation"];
                }

                if (Session["Ses_dtSource_Deviation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Deviation"];
                }

                if (Session["Ses_rptHeader_Deviation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Deviation"];
                }
                break;

            // CountfactorWorkingdays is bound by its own branch after the switch. There rptHeader
            // goes to Table rather than Table_1, and no licence check runs.
            case "CountfactorWorkingdays":
                if (Session["Ses_rptFileName_CountfactorWorkingdays"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_CountfactorWorkingdays"]);
                }

                if (Session["Ses_dtHdr_CountfactorWorkingdays"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_CountfactorWorkingdays"];
                }

                if (Session["Ses_dtSource_CountfactorWorkingdays"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_CountfactorWorkingdays"];
                }

                if (Session["Ses_rptHeader_CountfactorWorkingdays"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_CountfactorWorkingdays"];
                }
                break;

            // The extra-table checks in the generic path look at rptFileName, not at the report
            // name. Which additional tables this report binds therefore depends only on the file
            // path stored in session.
            case "GeneralMonthlyAttendance":
                if (Session["Ses_rptFileName_GeneralMonthlyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_GeneralMonthlyAttendance"]);
                }

                if (Session["Ses_dtHdr_GeneralMonthlyAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_GeneralMonthlyAttendance"];
                }

                if (Session["Ses_dtSource_GeneralMonthlyAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_GeneralMonthlyAttendance"];
                }

                if (Session["Ses_rptHeader_GeneralMonthlyAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_GeneralMonthlyAttendance"];
                }
                break;

            // This name has no branch of its own below and is handled in the generic path. The
            // Angler-specific bindings there test the page field ReportName and the file name
            // rather than strReportName.
            case "WeeklyWorkHours_Angler":
                // This case shares the Cumulative session entries with WeeklyWorkHours. Whichever
                // page stored them last decides the data for both.
                if (Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Cumulative"]);
                }

                if (Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Cumulative"];
                }

                if (Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Cumulative"];
                }

                if (Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Cumulative"];
                }
                break;

            // The header key here is the same one read before the switch, so dtHdr is assigned the
            // same session table a second time. The FromDate and ToDate values already built from
            // it stay as they were.
            case "EmployeeInOut":
                if (Session["Ses_rptFileName_EmployeeInOut"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeInOut"]);
                }

                if (Session["Ses_dtHdr_EmployeeInOut"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeInOut"];
                }

                if (Session["Ses_dtSource_EmployeeInOut"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeInOut"];
                }

                if (Session["Ses_rptHeader_EmployeeInOut"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeInOut"];
                }
                break;

            // In the generic path, dtHdr goes to Header and dtSource to Table. rptHeader goes to
            // Table_1, or an empty table is bound there when rptHeader is null.
            case "LessHoursWorked":
                if (Session["Ses_rptFileName_LessHoursWorked"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LessHoursWorked"]);
                }

                if (Session["Ses_dtHdr_LessHoursWorked"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LessHoursWorked"];
                }

                if (Session["Ses_dtSource_LessHoursWorked"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LessHoursWorked"];
                }

                if (Session["Ses_rptHeader_LessHoursWorked"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LessHoursWorked"];
                }
                break;

            // EarlyEntry, EarlyExit, LateEntry and LateExit each use their own key suffix. Data
            // stored for one of them is never read by another.
            case "EarlyEntry":
                if (Session["Ses_rptFileName_EarlyEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EarlyEntry"]);
                }

                if (Session["Ses_dtHdr_EarlyEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EarlyEntry"];
                }

                if (Session["Ses_dtSource_EarlyEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EarlyEntry"];
                }

                if (Session["Ses_rptHeader_EarlyEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EarlyEntry"];
                }
                break;

            // The keys carry the WorkedDaysNew suffix rather than ForPayroll. The page that fills
            // session for this report has to use those names.
            case "ForPayroll":
                if (Session["Ses_rptFileName_WorkedDaysNew"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_WorkedDaysNew"]);
                }

                if (Session["Ses_dtHdr_WorkedDaysNew"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_WorkedDaysNew"];
                }

                if (Session["Ses_dtSource_WorkedDaysNew"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_WorkedDaysNew"];
                }

                if (Session["Ses_rptHeader_WorkedDaysNew"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_WorkedDaysNew"];
                }
                break;

            // InOutReport and EmployeeInOut use different keys. Only EmployeeInOut gets the
            // sessTable2 and sessTable3 handling before the switch.
            case "InOutReport":
                if (Session["Ses_rptFileName_InOutReport"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_InOutReport"]);
                }

                if (Session["Ses_dtHdr_InOutReport"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_InOutReport"];
                }

                if (Session["Ses_dtSource_InOutReport"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_InOutReport"];
                }

                if (Session["Ses_rptHeader_InOutReport"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_InOutReport"];
                }
                break;

            // Generic path. This report receives DtFormat and TimeFormat both through the viewer
            // collection and through SetParameterValue on the document.
            case "EmployeeHistory":
                if (Session["Ses_rptFileName_EmployeeHistory"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeHistory"]);
                }

                if (Session["Ses_dtHdr_EmployeeHistory"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeHistory"];
                }

                if (Session["Ses_dtSource_EmployeeHistory"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeHistory"];
                }

                if (Session["Ses_rptHeader_EmployeeHistory"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeHistory"];
                }
                break;

            // AllSwipes and MatchedAllSwipes read separate keys, so each keeps its own tables even
            // when both are present in one session.
            case "AllSwipes":
                if (Session["Ses_rptFileName_AllSwipes"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_AllSwipes"]);
                }

                if (Session["Ses_dtHdr_AllSwipes"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_AllSwipes"];
                }

                if (Session["Ses_dtSource_AllSwipes"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_AllSwipes"];
                }

                if (Session["Ses_rptHeader_AllSwipes"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_AllSwipes"];
                }
                break;

            case "MatchedAllSwipes":
                if (Session["Ses_rptFileName_MatchedAllSwipes"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MatchedAllSwipes"]);
                }

                if (Session["Ses_dtHdr_MatchedAllSwipes"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MatchedAllSwipes"];
                }

                if (Session["Ses_dtSource_MatchedAllSwipes"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MatchedAllSwipes"];
                }

                if (Session["Ses_rptHeader_MatchedAllSwipes"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MatchedAllSwipes"];
                }
                break;

            case "Absentees":
                if (Session["Ses_rptFileName_Absentees"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Absentees"]);
                }

                if (Session["Ses_dtHdr_Absentees"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Absentees"];
                }

                if (Session["Ses_dtSource_Absentees"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Absentees"];
                }

                if (Session["Ses_rptHeader_Absentees"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Absentees"];
                }
                break;

            case "LateEntry":
                if (Session["Ses_rptFileName_LateEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LateEntry"]);
                }

                if (Session["Ses_dtHdr_LateEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LateEntry"];
                }

                if (Session["Ses_dtSource_LateEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LateEntry"];
                }

                if (Session["Ses_rptHeader_LateEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LateEntry"];
                }
                break;

            // Exception has a dedicated branch below, where the source is bound to a table named
            // Exception instead of Table.
            case "Exception":
                if (Session["Ses_rptFileName_Exception"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Exception"]);
                }

                if (Session["Ses_dtHdr_Exception"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Exception"];
                }

                if (Session["Ses_dtSource_Exception"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Exception"];
                }

                if (Session["Ses_rptHeader_Exception"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Exception"];
                }
                break;

            case "EarlyExit":
                if (Session["Ses_rptFileName_EarlyExit"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EarlyExit"]);
                }

                if (Session["Ses_dtHdr_EarlyExit"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EarlyExit"];
                }

                if (Session["Ses_dtSource_EarlyExit"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EarlyExit"];
                }

                if (Session["Ses_rptHeader_EarlyExit"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EarlyExit"];
                }
                break;

            case "LateExit":
                if (Session["Ses_rptFileName_LateExit"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LateExit"]);
                }

                if (Session["Ses_dtHdr_LateExit"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LateExit"];
                }

                if (Session["Ses_dtSource_LateExit"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LateExit"];
                }

                if (Session["Ses_rptHeader_LateExit"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LateExit"];
                }
                break;

            // Of the four keys in this case, only the report header uses the OverTime suffix
            // itself, Ses_rptHeader_OverTime.
            case "OverTime":
                // The file name comes from OverTimeAmount, but the header and source are the
                // OverTimewithAmount tables. Both OverTime reports therefore show the same rows.
                if (Session["Ses_rptFileName_OverTimeAmount"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OverTimeAmount"]);
                }

                if (Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OverTimewithAmount"];
                }

                if (Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OverTimewithAmount"];
                }

                if (Session["Ses_rptHeader_OverTime"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OverTime"];
                }

                break;

            // This case reads the same header and source keys as OverTime, but has its own file
            // name and report header keys.
            case "OverTimewithAmount":
                if (Session["Ses_rptFileName_OverTimewithAmount"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OverTimewithAmount"]);
                }

                if (Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OverTimewithAmount"];
                }

                if (Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OverTimewithAmount"];
                }

                if (Session["Ses_rptHeader_OverTimewithAmount"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OverTimewithAmount"];
                }
                break;

            // If the stored file contains Rptleave.rpt, the generic path binds MonthName and
            // appends IntimationType to whatever parameter collection the viewer already holds.
            case "Leave":
                if (Session["Ses_rptFileName_Leave"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Leave"]);
                }

                if (Session["Ses_dtHdr_Leave"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Leave"];
                }

                if (Session["Ses_dtSource_Leave"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Leave"];
                }

                if (Session["Ses_rptHeader_Leave"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Leave"];
                }
                break;

            // rptHeaderLabels is only bound by the generic path. The dedicated licensed branch
            // binds table_1, Header and Table and returns before any HeaderLabels step.
            case "DetailedAttendance":
                if (Session["Ses_rptFileName_DetailedAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DetailedAttendance"]);
                }

                if (Session["Ses_dtHdr_DetailedAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DetailedAttendance"];
                }

                if (Session["Ses_dtSource_DetailedAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DetailedAttendance"];
                }

                if (Session["Ses_rptHeader_DetailedAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DetailedAttendance"];
                }

                // Only DetailedAttendance loads HeaderLabels data. It is bound further down when
                // the file name is detailedAttendance.rpt or detailedAttendance_AR.rpt.
                if (Session["Ses_rptHeaderLabels_DetailedAttendance"] != null)
                {
                    rptHeaderLabels = (DataTable)Session["Ses_rptHeaderLabels_DetailedAttendance"];
                }
                break;

            // Unlike MonthlyAttendanceDetail, this case reads no Data2 table. tbl therefore stays
            // empty, and Table1 is not bound from it.
            case "MonthlyAttendance":
                if (Session["Ses_rptFileName_MonthlyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthlyAttendance"]);
                }

                if (Session["Ses_dtHdr_MonthlyAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthlyAttendance"];
                }

                if (Session["Ses_dtSource_MonthlyAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthlyAttendance"];
                }

                if (Session["Ses_rptHeader_MonthlyAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthlyAttendance"];
                }
                break;

            case "MonthlyAttendanceDetail":
                if (Session["Ses_rptFileName_MonthlyAttendanceDetail"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthlyAttendanceDetail"]);
                }

                if (Session["Ses_dtHdr_MonthlyAttendanceDetail"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthlyAttendanceDetail"];
                }

                if (Session["Ses_dtSource_MonthlyAttendanceDetail"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthlyAttendanceDetail"];
                }

                if (Session["Ses_rptHeader_MonthlyAttendanceDetail"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthlyAttendanceDetail"];
                }

                // The only case that fills tbl. It is bound to Table1 further down only when it
                // has rows.
                if (Session["Ses_dtSource_MonthlyAttendanceDetailData2"] != null)
                {
                    // Example: a Data2 table with 30 rows is later bound to Table1, while one with
                    // 0 rows leaves Table1 without that binding.
                    tbl = (DataTable)Session["Ses_dtSource_MonthlyAttendanceDetailData2"];
                }
                break;

            case "TotalDays":
                if (Session["Ses_rptFileName_TotalDays"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_TotalDays"]);
                }

                if (Session["Ses_dtHdr_TotalDays"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_TotalDays"];
                }

                if (Session["Ses_dtSource_TotalDays"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_TotalDays"];
                }

                if (Session["Ses_rptHeader_TotalDays"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_TotalDays"];
                }
                break;

            case "Punctuality":
                if (Session["Ses_rptFileName_Punctuality"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Punctuality"]);
                }

                if (Session["Ses_dtHdr_Punctuality"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Punctuality"];
                }

                if (Session["Ses_dtSource_Punctuality"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Punctuality"];
                }

                if (Session["Ses_rptHeader_Punctuality"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Punctuality"];
                }
                break;

            case "Discrepancy":
                if (Session["Ses_rptFileName_Discrepancy"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Discrepancy"]);
                }

                if (Session["Ses_dtHdr_Discrepancy"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Discrepancy"];
                }

                if (Session["Ses_dtSource_Discrepancy"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Discrepancy"];
                }

                if (Session["Ses_rptHeader_Discrepancy"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Discrepancy"];
                }
                break;

            case "Shift":
                // ASP.NET session keys are case-insensitive, so the lowercase "ses_" prefix reads
                // the same entry as "Ses_".
                if (Session["ses_rptFileName_Shift"] != null)
                {
                    rptFileName = Convert.ToString(Session["ses_rptFileName_Shift"]);
                }

                if (Session["Ses_dtHdr_Shift"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Shift"];
                }

                if (Session["Ses_dtSource_Shift"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Shift"];
                }

                if (Session["Ses_rptHeader_Shift"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Shift"];
                }
                break;

            case "EmployeeShiftAllocation":
                if (Session["Ses_rptFileName_EmployeeShiftAllocation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeShiftAllocation"]);
                }

                if (Session["Ses_dtHdr_EmployeeShiftAllocation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeShiftAllocation"];
                }

                if (Session["Ses_dtSource_EmployeeShiftAllocation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeShiftAllocation"];
                }

                if (Session["Ses_rptHeader_EmployeeShiftAllocation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeShiftAllocation"];
                }
                break;

            case "EmployeeDetails":
                if (Session["Ses_rptFileName_EmployeeDetails"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeDetails"]);
                }

                if (Session["Ses_dtHdr_EmployeeDetails"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeDetails"];
                }

                if (Session["Ses_dtSource_EmployeeDetails"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeDetails"];
                }

                if (Session["Ses_rptHeader_EmployeeDetails"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeDetails"];
                }
                break;

            case "DocumentExpiry":
                if (Session["Ses_rptFileName_DocumentExpiry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DocumentExpiry"]);
                }

                if (Session["Ses_dtHdr_DocumentExpiry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DocumentExpiry"];
                }

                if (Session["Ses_dtSource_DocumentExpiry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DocumentExpiry"];
                }

                if (Session["Ses_rptHeader_DocumentExpiry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DocumentExpiry"];
                }
                break;

            case "AuditTrail":
                if (Session["Ses_rptFileName_AuditTrail"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_AuditTrail"]);
                }

                if (Session["Ses_dtHdr_AuditTrail"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_AuditTrail"];
                }

                if (Session["Ses_dtSource_AuditTrail"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_AuditTrail"];
                }

                if (Session["Ses_rptHeader_AuditTrail"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_AuditTrail"];
                }
                break;

            // MonthClosure and YearClosure use separate key suffixes and are both bound by the
            // generic path.
            case "MonthClosure":
                if (Session["Ses_rptFileName_MonthClosure"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthClosure"]);
                }

                if (Session["Ses_dtHdr_MonthClosure"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthClosure"];
                }

                if (Session["Ses_dtSource_MonthClosure"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthClosure"];
                }

                if (Session["Ses_rptHeader_MonthClosure"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthClosure"];
                }
                break;

            case "YearClosure":
                if (Session["Ses_rptFileName_YearClosure"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_YearClosure"]);
                }

                if (Session["Ses_dtHdr_YearClosure"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_YearClosure"];
                }

                if (Session["Ses_dtSource_YearClosure"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_YearClosure"];
                }

                if (Session["Ses_rptHeader_YearClosure"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_YearClosure"];
                }
                break;

            case "Permission":
                if (Session["Ses_rptFileName_Permission"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Permission"]);
                }

                if (Session["Ses_dtHdr_Permission"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Permission"];
                }

                if (Session["Ses_dtSource_Permission"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Permission"];
                }

                if (Session["Ses_rptHeader_Permission"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Permission"];
                }
                break;

            case "ManualTimeEntry":
                if (Session["Ses_rptFileName_ManualTimeEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_ManualTimeEntry"]);
                }

                if (Session["Ses_dtHdr_ManualTimeEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_ManualTimeEntry"];
                }

                if (Session["Ses_dtSource_ManualTimeEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_ManualTimeEntry"];
                }

                if (Session["Ses_rptHeader_ManualTimeEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_ManualTimeEntry"];
                }
                break;

            case "OnDutyEntry":
                if (Session["Ses_rptFileName_OnDutyEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OnDutyEntry"]);
                }

                if (Session["Ses_dtHdr_OnDutyEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OnDutyEntry"];
                }

                if (Session["Ses_dtSource_OnDutyEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OnDutyEntry"];
                }

                if (Session["Ses_rptHeader_OnDutyEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OnDutyEntry"];
                }
                break;

            // This report's data goes to Table. The MovShiftNotAllocated table below is bound only
            // for CopyMovementsEntry.rpt files, and it is fed from a different page field.
            case "ShiftNotAllocated":
                if (Session["Ses_rptFileName_ShiftNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_ShiftNotAllocated"]);
                }

                if (Session["Ses_dtHdr_ShiftNotAllocated"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_ShiftNotAllocated"];
                }

                if (Session["Ses_dtSource_ShiftNotAllocated"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_ShiftNotAllocated"];
                }

                if (Session["Ses_rptHeader_ShiftNotAllocated"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_ShiftNotAllocated"];
                }
                break;

            // The MonthName binding below depends only on the Rptleave.rpt and
            // RptUnPlanedleave.rpt file names, not on the word Leave in a report name.
            case "LeavePolicyNotAllocated":
                if (Session["Ses_rptFileName_LeavePolicyNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LeavePolicyNotAllocated"]);
                }

                if (Session["Ses_dtHdr_LeavePolicyNotAllocated"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LeavePolicyNotAllocated"];
                }

                if (Session["Ses_dtSource_LeavePolicyNotAllocated"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LeavePolicyNotAllocated"];
                }

                if (Session["Ses_rptHeader_LeavePolicyNotAllocated"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LeavePolicyNotAllocated"];
                }
                break;

            // The keys use the Summary suffix. When the stored path contains SummaryReport.rpt
            // after some prefix, the generic path also binds Ses_dtSource_SummaryShift to Table1.
            case "SummaryReport":
                if (Session["Ses_rptFileName_Summary"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Summary"]);
                }

                if (Session["Ses_dtHdr_Summary"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Summary"];
                }

                if (Session["Ses_dtSource_Summary"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Summary"];
                }

                if (Session["Ses_rptHeader_Summary"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Summary"];
                }
                break;

            // RawData and RawData_Latest each have a branch of their own below, and both bind the
            // source to a table named RawData.
            case "RawData":
                if (Session["Ses_rptFileName_RawData"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_RawData"]);
                }

                if (Session["Ses_dtHdr_RawData"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_RawData"];
                }

                if (Session["Ses_dtSource_RawData"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_RawData"];
                }

                if (Session["Ses_rptHeader_RawData"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_RawData"];
                }
                break;

            case "RawData_Latest":
                if (Session["Ses_rptFileName_RawData_Latest"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_RawData_Latest"]);
                }

                if (Session["Ses_dtHdr_RawData_Latest"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_RawData_Latest"];
                }

                if (Session["Ses_dtSource_RawData_Latest"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_RawData_Latest"];
                }

                if (Session["Ses_rptHeader_RawData_Latest"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_RawData_Latest"];
                }
                break;

            // This report has its own branch below, which needs four tables in the file: Table_1,
            // Weekly_Work_Hours, dt_Header and WeekDayDetails.
            case "WeeklyWorkHours":
                if (Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Cumulative"]);
                }

                if (Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Cumulative"];
                }

                if (Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Cumulative"];
                }

                // Only WeeklyWorkHours reads the details table from session here. The Angler path
                // takes its details from a different key when it binds.
                if (Session["Ses_dtSourceDetails_Cumulative"] != null)
                {
                    dtSourceDetails = (DataTable)Session["Ses_dtSourceDetails_Cumulative"];
                }

                if (Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Cumulative"];
                }
                break;

            case "LeaveAnalysis":
                if (Session["Ses_rptFileName_LeaveAnalysis"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LeaveAnalysis"]);
                }

                if (Session["Ses_dtHdr_LeaveAnalysis"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LeaveAnalysis"];
                }

                if (Session["Ses_dtSource_LeaveAnalysis"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LeaveAnalysis"];
                }

                if (Session["Ses_rptHeader_LeaveAnalysis"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LeaveAnalysis"];
                }
                break;

            case "TotalLateHoursList":
                if (Session["Ses_rptFileName_TotalLateHoursList"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_TotalLateHoursList"]);
                }

                if (Session["Ses_dtHdr_TotalLateHoursList"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_TotalLateHoursList"];
                }

                if (Session["Ses_dtSource_TotalLateHoursList"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_TotalLateHoursList"];
                }

                if (Session["Ses_rptHeader_TotalLateHoursList"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_TotalLateHoursList"];
                }
                break;

            // These keys carry no Ses_ prefix and no report suffix. Any page that writes Path,
            // Hdr, Source or reportHeader into session changes what this report shows.
            case "EmployeeSchedule":
                // The keys that the employee schedule page (109) writes.
                if (Session["Path"] != null)
                {
                    rptFileName = Convert.ToString(Session["Path"]);
                }

                if (Session["Hdr"] != null)
                {
                    dtHdr = (DataTable)Session["Hdr"];
                }

                if (Session["Source"] != null)
                {
                    dtSource = (DataTable)Session["Source"];
                }

                if (Session["reportHeader"] != null)
                {
                    rptHeader = (DataTable)Session["reportHeader"];
                }
                // A name that matches no case, such as UnPlanedLeaveReport, skips every read. The
                // bindings below then use whatever the page fields held before this call.
                break;
        }

        // CountfactorWorkingdays uses its own table names (Table, dt_TotalWorkingDays, dt_Header).
        // It is bound before the licence check, so it never depends on it.
        if (strReportName == "CountfactorWorkingdays")
        {
            // rptDoc is a page field shared by every report. Load puts the file at rptFileName
            // into it before any table is bound.
            rptDoc.Load(rptFileName);
            // Each table name must exist in the loaded .rpt file. Binding a name the file lacks
            // fails at this call.
            rptDoc.Database.Tables["Table"].SetDataSource((DataTable)rptHeader);
            // The source goes to dt_TotalWorkingDays and the header to dt_Header, the names this
            // file uses instead of Table and Header.
            rptDoc.Database.Tables["dt_TotalWorkingDays"].SetDataSource((DataTable)dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource((DataTable)dtHdr);
            // This branch makes no SetParameterValue call. The report gets DtFormat and TimeFormat
            // only through the viewer collection set at the top.
            this.rptViewer.ReportSource = rptDoc;
            this.rptViewer.DataBind();
        }
        else
        {
            int valid = 0;
            // Licence entry 185 only decides whether DetailedAttendance uses this dedicated
            // binding. If the licence check returns any value other than 1, DetailedAttendance
            // falls through to the generic path. There it is bound to Table_1, Table and
            // HeaderLabels by file name.
            valid = objCommon.CheckPageExistsInLicense(185);
            // The licence check runs for every report except CountfactorWorkingdays, although its
            // result only changes the path for DetailedAttendance.
            if (valid == 1)
            {
                if (strReportName == "DetailedAttendance")
                {
                    rptDoc.Load(rptFileName);
                    // In this layout the report header goes to table_1 and the source to Table.
                    // The generic path uses Table_1 for the header and Table for the source.
                    rptDoc.Database.Tables["table_1"].SetDataSource((DataTable)rptHeader);
                    // As in the generic path, dtHdr is bound to a table named Header.
                    rptDoc.Database.Tables["Header"].SetDataSource((DataTable)dtHdr);
                    rptDoc.Database.Tables["Table"].SetDataSource((DataTable)dtSource);
                    this.rptViewer.ReportSource = rptDoc;
                    this.rptViewer.DataBind();
                    // Returning here keeps the generic path from loading and binding the same
                    // report a second time.
                    return;
                }
            }
            // WeeklyWorkHours, RawData, Exception, RawData_Latest and the generic path form one
            // if/else chain. Exactly one of them runs for a given name.
            if (strReportName == "WeeklyWorkHours")
            {
                rptDoc.Load(rptFileName);
                rptDoc.Database.Tables["Table_1"].SetDataSource((DataTable)rptHeader);
                rptDoc.Database.Tables["Weekly_Work_Hours"].SetDataSource((DataTable)dtSource);
                rptDoc.Database.Tables["dt_Header"].SetDataSource((DataTable)dtHdr);
                // Needs the details table from the WeeklyWorkHours case. If that session entry was
                // absent, this binds whatever dtSourceDetails already held.
                rptDoc.Database.Tables["WeekDayDetails"].SetDataSource((DataTable)dtSourceDetails);
                // Only the detailed layout has the WeekDayDetails subreport. The format parameters
                // are set on that subreport by name, which is why the summary layout skips this
                // step.
                if (Convert.ToString(Session["Report_Type"]) == "DetailedReport")
                {
                    // The third argument names the subreport, so the value is set inside
                    // WeekDayDetails. The main report on this branch gets its formats only from
                    // the viewer collection set at the top.
                    rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]), "WeekDayDetails");
                    rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]), "WeekDayDetails");
                }
                this.rptViewer.ReportSource = rptDoc;
                this.rptViewer.DataBind();
            }
            else if (strReportName == "RawData")
            {
                // RawData and RawData_Latest bind their source to the same RawData table name.
                // They differ only in which session entries fed them.
                rptDoc.Load(rptFileName);
                // The three-table layout is the same as for Exception: report header to Table_1,
                // source to RawData and header to dt_Header.
                rptDoc.Database.Tables["Table_1"].SetDataSource((DataTable)rptHeader);
                rptDoc.Database.Tables["RawData"].SetDataSource((DataTable)dtSource);
                rptDoc.Database.Tables["dt_Header"].SetDataSource((DataTable)dtHdr);
                this.rptViewer.ReportSource = rptDoc;
                this.rptViewer.DataBind();
            }
            else if (strReportName == "Exception")
            {
                // Exception differs from RawData only in the name of the source table, Exception.
                rptDoc.Load(rptFileName);
                rptDoc.Database.Tables["Table_1"].SetDataSource((DataTable)rptHeader);
                rptDoc.Database.Tables["Exception"].SetDataSource((DataTable)dtSource);
                rptDoc.Database.Tables["dt_Header"].SetDataSource((DataTable)dtHdr);
                this.rptViewer.ReportSource = rptDoc;
                this.rptViewer.DataBind();
            }
            else if (strReportName == "RawData_Latest")
            {
                rptDoc.Load(rptFileName);
                rptDoc.Database.Tables["Table_1"].SetDataSource((DataTable)rptHeader);
                rptDoc.Database.Tables["RawData"].SetDataSource((DataTable)dtSource);
                rptDoc.Database.Tables["dt_Header"].SetDataSource((DataTable)dtHdr);
                this.rptViewer.ReportSource = rptDoc;
                this.rptViewer.DataBind();
            }
            else
            {
                // Generic path: the file is loaded and the header table bound before the file-name
                // checks below decide which extra tables the file needs.
                rptDoc.Load(rptFileName);
                // Every file that takes the generic path must contain a table named Header, since
                // no condition guards this call.
                rptDoc.Database.Tables["Header"].SetDataSource((DataTable)dtHdr);
                // The Angler layout keeps its report header in Table and its source in Summary.
                // Every other generic report puts its source in Table.
                if (ReportName != "WeeklyWorkHours_Angler")
                {
                    // ReportName is a page field, not the strReportName argument. This choice
                    // depends on the value the page gave ReportName before the call.
                    rptDoc.Database.Tables["Table"].SetDataSource((DataTable)dtSource);
                }
                else if (ReportName == "WeeklyWorkHours_Angler")
                {
                    // For the Angler layout, rptHeader, dtSource and dtSourceDetails go to Table,
                    // Summary and Details. dtSourceDetails is whatever the page field held at this
                    // point, because the switch does not read it for this report.
                    rptDoc.Database.Tables["Table"].SetDataSource((DataTable)rptHeader);
                    rptDoc.Database.Tables["Summary"].SetDataSource((DataTable)dtSource);
                    rptDoc.Database.Tables["Details"].SetDataSource((DataTable)dtSourceDetails);
                }

                // Detected by file name rather than report name, so any report whose file name
                // contains WeeklyWorkHours_Angler takes this path. The file is loaded again and
                // all three of its tables are bound.
                if (rptFileName.Contains("WeeklyWorkHours_Angler"))
                {
                    // Example: a rptFileName ending in WeeklyWorkHours_Angler.rpt reaches here,
                    // reloads and binds three tables. It then skips the SetParameterValue calls
                    // and the viewer ID change, which only the else branch below runs.
                    rptDoc.Load(rptFileName);
                    rptDoc.Database.Tables["Table"].SetDataSource((DataTable)rptHeader);
                    rptDoc.Database.Tables["Summary"].SetDataSource((DataTable)dtSource);
                    // The details table is read from the session entry
                    // Ses_rptFileName_CumulativeDetails.
                    dtSourceDetails = (DataTable)Session["Ses_rptFileName_CumulativeDetails"];
                    // This overwrites the dtSourceDetails page field, so code that reads that
                    // field after this call sees the table from this session entry.
                    rptDoc.Database.Tables["Details"].SetDataSource((DataTable)dtSourceDetails);
                    this.rptViewer.ReportSource = rptDoc;
                    this.rptViewer.DataBind();
                }
                else
                {
                    // dtEmp is created on each pass through this branch, but it is only used when
                    // rptHeader is null.
                    DataTable dtEmp = new DataTable();
                    // An empty table stands in for a missing report header, so Table_1 still gets
                    // a data source.
                    if (rptHeader == null)
                    {
                        rptHeader = dtEmp;
                    }

                    if (tbl != null)
                    {
                        // Table1 is only bound when tbl has rows. Reports whose file has no Table1
                        // never reach this call, because tbl stays empty for them.
                        if (tbl.Rows.Count > 0)
                        {
                            rptDoc.Database.Tables["Table1"].SetDataSource((DataTable)tbl);
                        }
                    }

                    // Runs after the tbl binding, so for EmployeeInOut the sessTable3 data is what
                    // Table1 ends up with.
                    if (strReportName == "EmployeeInOut")
                    {
                        rptDoc.Database.Tables["Table1"].SetDataSource((DataTable)dt);
                    }
                    // The Angler report header goes to Table. The other generic reports use
                    // Table_1.
                    if (ReportName != "WeeklyWorkHours_Angler")
                    {
                        // rptHeader cannot be null here, because a null header was replaced by the
                        // empty table above.
                        rptDoc.Database.Tables["Table_1"].SetDataSource((DataTable)rptHeader);
                    }
                    else
                    {
                        rptDoc.Database.Tables["Table"].SetDataSource((DataTable)rptHeader);
                    }
                    

                    // IndexOf > 0 needs the file name to appear after at least one character, as
                    // it does after a folder path. A bare "SummaryReport.rpt" at index 0 does not
                    // match.
                    if (rptFileName.IndexOf("SummaryReport.rpt") > 0 || rptFileName.IndexOf("SummaryReport_AR.rpt") > 0)
                    {
                        // systemlogs is excluded even when its file name matches, so it never
                        // binds the summary shift table.
                        if (strReportName != "systemlogs")
                        {
                            DataTable dt_SummaryShift = new DataTable();
                            // Read from session without a null check. The summary files expect the
                            // shift breakdown in Table1.
                            dt_SummaryShift = (DataTable)Session["Ses_dtSource_SummaryShift"];
                            // Example: rptFileName "Reports\SummaryReport_AR.rpt" gives -1 for the
                            // first IndexOf and 8 for the second. Unless the name is systemlogs,
                            // Table1 then gets the SummaryShift table, set after any earlier
                            // Table1 binding from tbl.
                            rptDoc.Database.Tables["Table1"].SetDataSource((DataTable)dt_SummaryShift);
                        }
                    }

                    // This matches only when CopyMovementsEntry.rpt appears after at least one
                    // character, the same rule as the summary check.
                    if (rptFileName.IndexOf("CopyMovementsEntry.rpt") > 0)
                    {
                        // Bound from a page field that no case in the switch sets.
                        rptDoc.Database.Tables["MovShiftNotAllocated"].SetDataSource((DataTable)dtMovShiftNotAllocated);
                    }

                    // The English and Arabic detailed attendance files both need the HeaderLabels
                    // table. The match is case-sensitive, so it only holds for the lowercase
                    // "detailedAttendance" spelling.
                    if (rptFileName.IndexOf("detailedAttendance.rpt") > 0)
                    {
                        // rptHeaderLabels is only read from session in the DetailedAttendance
                        // case. For any other report whose file matches, this binds whatever the
                        // page field already held.
                        rptDoc.Database.Tables["HeaderLabels"].SetDataSource((DataTable)rptHeaderLabels);
                    }

                    // A file named detailedAttendance_AR.rpt matches only this second test, since
                    // it does not contain the text detailedAttendance.rpt. Each of the two files
                    // therefore binds HeaderLabels once.
                    if (rptFileName.IndexOf("detailedAttendance_AR.rpt") > 0)
                    {
                        rptDoc.Database.Tables["HeaderLabels"].SetDataSource((DataTable)rptHeaderLabels);
                    }

                    // Contains is an ordinal, case-sensitive test, so the file names must match
                    // exactly. For example, RptLeave.rpt with a capital L skips this block.
                    if (rptFileName.Contains("Rptleave.rpt") || rptFileName.Contains("RptUnPlanedleave.rpt"))
                    {
                        // The leave files take month names from a separate session table bound to
                        // MonthName.
                        rptDoc.Database.Tables["MonthName"].SetDataSource(Session["Session_dtMonthName"]);
                        ParameterFields forparamsNew = new ParameterFields();
                        ParameterField forparamNew = new ParameterField();
                        ParameterDiscreteValue fordiscNew = new ParameterDiscreteValue();
                        // Both leave files must declare IntimationType, because the parameter is
                        // added whenever either file name matches.
                        forparamNew.Name = "IntimationType";
                        // IntimationType is true only when chkunplan is 0. Any other value passes
                        // false.
                        fordiscNew.Value = (chkunplan == 0);

                        forparamNew.CurrentValues.Add(fordiscNew);
                        // Appended to the viewer's current collection instead of replacing it.
                        // That keeps any parameters already attached to the viewer.
                        this.rptViewer.ParameterFieldInfo.Add(forparamNew);
                    }

                    // Every report reaching this line must declare DtFormat and TimeFormat.
                    // Setting a parameter the file lacks makes the call throw.
                    rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]));
                    rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]));
                    
                    this.rptViewer.ReportSource = rptDoc;
                    // The viewer's control ID becomes the report name. Anything that finds the
                    // viewer by ID must use that name.
                    this.rptViewer.ID = strReportName;
                    // Only this branch changes the viewer's ID. The other branches leave the
                    // viewer with the ID it already had.
                    this.rptViewer.DataBind();
                }
            }
        }
    }
    #endregion
}
