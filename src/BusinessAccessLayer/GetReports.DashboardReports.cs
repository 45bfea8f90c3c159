using System.Data;
using DataAccessLayer;

/// <summary>The reports that the dashboard's counts open and export (absentees, leave, present days, on-duty, punctuality, discrepancy) and the day's
/// applications board, on the processed days (TA_Tbl_ProcessedData, as processing writes them: P, A or a leave code) and the applications; columns as the
/// dashboard's Excel export (ExportReportData) reads them.</summary>
public partial class GetReports
{
    /// <summary>The processed days (p) of the reports' employees from @From to @To of shift @Shift (0: any) that meet the condition.</summary>
    static string ProcessedDaysWhere(string where) => RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin) + "and (@Shift<=0 or p.Shift_Id=@Shift) and " + where + " ";

    /// <summary>A processed day's date as the reports show it.</summary>
    const string ProcessedDateText = "date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%d-%b-%Y')";

    /// <summary>A processed time, empty for none ('' or '0').</summary>
    static string ProcessedTimeOrEmpty(string column) => "if(" + column + " in ('','0'),''," + column + ")";

    /// <summary>An approved application (leave or on-duty) covers the day of p.</summary>
    const string ApprovedAbsenceCoversDay = "exists(select 1 from TA_Tbl_LeaveApplication a where a.Employee_Auto_Id=e.Employee_Auto_Id and a.Is_Deleted=0 and a.Leave_Status='Approved' " +
        "and str_to_date(p.`Date`,'%d/%m/%Y') between a.From_Date and a.To_Date) or exists(select 1 from TA_Tbl_OnDutyEntry d where d.Employee_Auto_Id=e.Employee_Auto_Id " +
        "and d.IsDeleted=0 and d.Onduty_Status='Approved' and str_to_date(p.`Date`,'%d/%m/%Y') between d.Onduty_FromDate and d.Onduty_ToDate)";

    /// <summary>Absentees: the days marked absent (no in punch, or A) that no approved leave or on-duty covers. Mode 2 (the graphical view's chart text) is not kept: no rows.</summary>
    public DataSet SelectAbsent(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, int absentType, long empAutoId, int mode)
    {
        if (mode == 2) return NoRows(2);
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as `Employee Id`, " + RptName + " as `Employee Name`, t.TitleName as Designation, o.Level_Name as `Level Name`, e.Gender, " +
            "s.Shift_ShortName, " + ProcessedDateText + " as `Date`, 'A' as `First Session`, 'A' as `Second Session` " + ProcessedDaysWhere("(" + DayStatus + ")='A' and not (" + ApprovedAbsenceCoversDay + ")") +
            "order by `Employee Name`, str_to_date(p.`Date`,'%d/%m/%Y')",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft, "@Min", 0));
    }

    /// <summary>The monthly attendance layout's columns (as its Excel exports read them) of a processed day p with shift s, other than its designation, gender, date,
    /// in, out and worked hours (which the monthly attendance report names otherwise); each session the day's status.</summary>
    static string MonthlyAttendanceColumns
    {
        get
        {
            string ot = "";
            foreach (string c in new[] { "NormOT", "OffOT", "HolOT" }) ot += HhMm(Mins("p." + c)) + " as " + c.ToUpper() + ", " + Mins("p." + c) + " as " + c.ToUpper() + "MIN, ";
            return "e.Employee_Code_Id as EMPLOYEE_ID, o.Level_Name as BRANCHNAME, " + RptName + " as EMPNAME, s.Shift_ShortName as SHIFT_SHORTNAME, '' as BREAKHOURS, 0 as BREAKHOURSMINS, " +
                "'' as LUNCHHOURS, 0 as LUNCHHOURSMINS, " + WorkedMins + " as TOTALMINSWORKED, " + Mins("p.LateIn") + " as LATEINMIN, " + Mins("p.EarlyOut") + " as EARLYOUTMIN, " + ot +
                Mins("s.Shift_TotalWorkingHours") + " as TOTSUPWORKHRS, " + Mins("p.WorkHrs") + " as TOTDEFWORKHRS, (" + DayStatus + ") as FIRSTSESSION, (" + DayStatus + ") as SECONDSESSION";
        }
    }

    /// <summary>The present days (P: an in punch, and the minimum work hours when given) of the monthly attendance, one row a day.</summary>
    public DataSet SelectMonthlyAttendanceReportDashboard(string minWorkHours, string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int shft, int dataLoading, long empAutoId)
    {
        return DBHelper.ExecuteDataSet("select " + MonthlyAttendanceColumns + ", t.TitleName as DESIGNATION, e.Gender as GENDER, " + ProcessedDateText + " as `DATE`, " + ProcessedTimeOrEmpty("p.InTime") + " as INTIME, " +
            ProcessedTimeOrEmpty("p.OutTime") + " as OUTTIME, " + HhMm(WorkedMins) + " as HRSWORK " + ProcessedDaysWhere("(" + DayStatus + ")='P'") + "order by EMPNAME, EMPLOYEE_ID, str_to_date(p.`Date`,'%d/%m/%Y')",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft, "@Min", MinWorkMinutes(minWorkHours)));
    }

    /// <summary>Punctuality: the present days without a late entry, with the in time and the shift's start. Mode 0 (the graphical view's chart text) is not kept: no rows.</summary>
    public DataSet SelectPunctuality(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, long empAutoId, int mode)
    {
        if (mode == 0) return NoRows();
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_FirstName, o.Level_Name as `Level Name`, e.Gender, s.Shift_ShortName as Shift_Shortname, " +
            ProcessedDateText + " as `Date`, p.InTime, ifnull(time_format(s.Shift_StartTime,'%H:%i'),'') as ShiftIn " + ProcessedDaysWhere("(" + DayStatus + ")='P' and " + Mins("p.LateIn") + "=0") +
            "order by Employee_FirstName, e.Employee_Code_Id, str_to_date(p.`Date`,'%d/%m/%Y')",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft, "@Min", 0));
    }

    /// <summary>Late against punctual: each employee's present days late and on time.</summary>
    public DataSet Select_Graph_Late_PunctualityReport(string empId, string level, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, sum(" + Mins("p.LateIn") + ">0) as LateDays, " +
            "sum(" + Mins("p.LateIn") + "=0) as PunctualDays " + ProcessedDaysWhere("(" + DayStatus + ")='P'") + "group by e.Employee_Auto_Id order by Employee_Name",
            PeriodReportArgs(empId, employeeName, level, 0, userGroupName, category, type, swipeCard, 0, "", empAutoId, dtFrom, dtTo, shft, "@Min", 0));
    }

    /// <summary>Discrepancies: the processed days with one punch of the pair missing (no in, or no out: none, or the in punch alone).</summary>
    public DataSet SelectDiscrepancy(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, long empAutoId, int mode)
    {
        const string noIn = "(p.InTime in ('','0'))", noOut = "(p.OutTime in ('','0') or p.OutTime=p.InTime)";
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as clk_EmpId, " + RptName + " as empName, o.Level_Name as `Level Name`, t.TitleName as Designation, e.Gender, " +
            ProcessedDateText + " as ClockDate, if(" + noIn + ",''," + ProcessedDateText + ") as inDate, if(" + noIn + ",'',p.InTime) as clk_InTime, if(" + noOut + ",''," + ProcessedDateText + ") as outDate, " +
            "if(" + noOut + ",'',p.OutTime) as clk_OutTime, if(" + noIn + ",'Missing in punch','Missing out punch') as Reason " + ProcessedDaysWhere(noIn + "<>" + noOut) +
            "order by empName, clk_EmpId, str_to_date(p.`Date`,'%d/%m/%Y')",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft));
    }

    /// <summary>Statuses as a comma list ("A,B" or "A','B"; All or empty: any).</summary>
    static string StatusList(string status)
    {
        status = (status ?? "").Replace("'", "").Replace(" ", "");
        return status == "All" ? "" : status;
    }

    /// <summary>The leave type (All or empty: any; a type id; a kind: Restricted Holiday, Comp Off, LOP) and statuses of an application a.</summary>
    static object[] LeaveFilterArgs(string leaveType, string status)
    {
        int typeId;
        string kind = string.IsNullOrEmpty(leaveType) || leaveType == "All" || leaveType == "0" ? "" : leaveType;
        return new object[] { "@Kind", kind, "@TypeId", int.TryParse(kind, out typeId) ? typeId : 0, "@Status", StatusList(status) };
    }

    const string LeaveFilterWhere = "and (@Kind='' or (@TypeId>0 and a.Type_Of_Leave='Leave' and a.LeaveType_Id=@TypeId) or (@TypeId=0 and a.Type_Of_Leave=@Kind)) " +
        "and (@Status='' or find_in_set(a.Leave_Status, @Status)) ";

    const string ApplicationLeaveType = "case a.Type_Of_Leave when 'Leave' then ifnull(lt.LeaveType,'') else a.Type_Of_Leave end";

    /// <summary>The leave applications of the period (details), of the leave type and statuses.</summary>
    public DataSet SelectLeave(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, string leaveType, string status, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as Employee_Id, " + RptName + " as empname, t.TitleName as Titlename, e.Gender, o.Level_Name as LevelName, " +
            "date_format(a.From_Date,'%d-%b-%Y') as fromDate, date_format(a.To_Date,'%d-%b-%Y') as toDate, ifnull(a.Session_From,'') as Leave_SessionFrom, " +
            "ifnull(a.Session_To,'') as Leave_SessionTo, cast(a.No_Of_Days as char) as display, " + ApplicationLeaveType + " as leavetype, a.Leave_Status as Status, " +
            "ifnull(a.Reason,'') as Reason, a.No_Of_Days * 1e0 as NumberOfDays " + RptLeaves + LeaveFilterWhere + "order by empname, a.From_Date",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, 0, LeaveFilterArgs(leaveType, status)));
    }

    /// <summary>The leave of the period (summary): each employee's applications and days per leave type and status.</summary>
    public DataSet SelectLeaveSummary(string dtFrom, string dtTo, string empId, int shft, string employeeName, string leaveType, string status, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as Employee_Id, " + RptName + " as empname, t.TitleName as Titlename, e.Gender, o.Level_Name as LevelName, " +
            ApplicationLeaveType + " as leavetype, a.Leave_Status as Status, count(*) as Applications, sum(a.No_Of_Days) * 1e0 as NumberOfDays " + RptLeaves + LeaveFilterWhere +
            "group by e.Employee_Auto_Id, leavetype, a.Leave_Status order by empname, leavetype",
            PeriodReportArgs(empId, employeeName, "", parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, 0, LeaveFilterArgs(leaveType, status)));
    }

    /// <summary>The on-duty applications of the period with their status (comma list; All or empty: any).</summary>
    public DataSet SelectOnDutyEntryReport(string employeeName, string empId, string dtFrom, string dtTo, string level, int category, int type, string userGroupName, string gradeLevel,
        string status, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as Onduty_Employee_Id, " + RptName + " as Employee_Name, o.Level_Name as name, e.Gender, " +
            "date_format(d.Onduty_FromDate,'%d-%b-%Y') as Onduty_FromDate, d.Onduty_FromTime, date_format(d.Onduty_ToDate,'%d-%b-%Y') as Onduty_ToDate, d.Onduty_ToTime, " +
            "d.Onduty_Reason, d.Onduty_Status " + RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_OnDutyEntry d on d.Employee_Auto_Id=e.Employee_Auto_Id and d.IsDeleted=0 " +
            "where e.Is_Deleted=0") + "and d.Onduty_ToDate>=@From and d.Onduty_FromDate<=@To and (@Status='' or find_in_set(d.Onduty_Status, @Status)) order by Employee_Name, d.Onduty_FromDate",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, 0, "@Status", StatusList(status)));
    }

    /// <summary>The dashboard's applications board: the leave, on-duty and permission applications of the reports' employees that fall on the day, pending, forwarded and approved.</summary>
    public DataSet SelectDashboardApplications(string date, string empId, string level, string userGroupName, short parentLevelId, long empAutoId)
    {
        string one = "select '{0}' as Heading, count(if({1}='Pending',1,null)) as Pending, count(if({1}='Forwarded',1,null)) as Forwarded, count(if({1}='Approved',1,null)) as Approved " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join {2} x on x.Employee_Auto_Id=e.Employee_Auto_Id where e.Is_Deleted=0") + "and {3} ";
        return DBHelper.ExecuteDataSet(string.Format(one, "Leave", "x.Leave_Status", "TA_Tbl_LeaveApplication", "x.Is_Deleted=0 and @From between x.From_Date and x.To_Date") + "union all " +
            string.Format(one, "Onduty", "x.Onduty_Status", "TA_Tbl_OnDutyEntry", "x.IsDeleted=0 and @From between x.Onduty_FromDate and x.Onduty_ToDate") + "union all " +
            string.Format(one, "Permission", "x.Permission_Status", "TA_Tbl_LeavePermission", "x.Is_Deleted=0 and x.Permission_Date=@From"),
            PeriodReportArgs(empId, "", level, parentLevelId, userGroupName, 0, 0, "", 0, "", empAutoId, date, date, 0));
    }
}
