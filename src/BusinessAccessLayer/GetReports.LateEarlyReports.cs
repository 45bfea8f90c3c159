using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>Late, early, hours and deviation reports on the processed attendance (TA_Tbl_ProcessedData, one row per card and day).</summary>
public partial class GetReports
{
    /// <summary>The processed days of the reports' employees (p, by card) from @From to @To, with the day's shift (s) and late-in reason (rs).</summary>
    const string ProcessedDaysJoin = "join TA_Tbl_ProcessedData p on p.Employee_Code_Id=e.SwipeCardNo and str_to_date(p.`Date`,'%d/%m/%Y') between @From and @To " +
        "left join TA_Tbl_Shift s on s.Shift_Id=p.Shift_Id left join TA_Tbl_LateInReason rs on rs.Process_Rec_ID=p.Process_Rec_ID where e.Is_Deleted=0";

    /// <summary>Minutes of a processed hours text ('00:30:00', '1:30', '0' or empty).</summary>
    static string Mins(string column) => "(ifnull(time_to_sec(nullif(" + column + ",'')),0) div 60)";

    /// <summary>Minutes as hh:mm (a minus sign before a negative value).</summary>
    static string HhMm(string minutes) => "concat(if(" + minutes + "<0,'-',''), lpad(floor(abs(" + minutes + ")/60),2,'0'), ':', lpad(abs(" + minutes + ") mod 60,2,'0'))";

    /// <summary>The employee and day columns that every day report shows.</summary>
    const string DayReportColumns = "p.Process_Rec_ID, e.Employee_Auto_Id, e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, e.Gender, " +
        "s.Shift_ShortName as Shift, date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%d-%b-%Y') as `Date`, p.InTime, p.OutTime, p.HrsWork";

    /// <summary>A minimum as minutes: "hh:mm" or hours as a number; 0 when empty or not a time.</summary>
    public static int HoursTextToMinutes(string text)
    {
        text = (text ?? "").Trim();
        TimeSpan span;
        decimal hours;
        if (text.Contains(":") && TimeSpan.TryParse(text, out span)) return (int)span.TotalMinutes;
        if (decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out hours)) return (int)(hours * 60);
        return 0;
    }

    /// <summary>The employee whose reports are asked for when reports go by reporting (setting ReportsBasedOn 'True'); otherwise 0 (everyone).</summary>
    static long ReportingEmployee(long empAutoId) =>
        Convert.ToString(DBHelper.ExecuteScalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='ReportsBasedOn'")) == "True" ? empAutoId : 0;

    static object[] PeriodReportArgs(string codes, string name, string levels, int parent, string group, int category, int type, string card, int designation, string gender, long self, string dtFrom, string dtTo, int shft, params object[] more)
    {
        DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        return RptArgs(codes, (name ?? "").Replace("''", "'"), levels == "0" ? "" : levels, parent, group, category, type, card, designation, gender, ReportingEmployee(self),
            new object[] { "@From", from ?? to ?? DateTime.Today, "@To", to ?? from ?? DateTime.Today, "@Shift", shft }.Concat(more).ToArray());
    }

    /// <summary>The days whose minutes (an expression on p and s) reach the minimum (more than none), of employees with at least minDays such days; with the minutes
    /// (column + "Mins"), the shift's short name and the further columns (more) that the Excel exports read.</summary>
    DataSet ExceptionDays(string minutes, string column, object[] args, string minHours, int minDays, string more = "")
    {
        var ds = DBHelper.ExecuteDataSet("select " + DayReportColumns + ", " + HhMm(minutes) + " as " + column + ", ifnull(rs.Reason,'') as Reason, ifnull(rs.Status,'-') as status, " +
            minutes + " as " + column + "Mins, s.Shift_ShortName as shift_shortName" + more + " " +
            RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin) + "and (@Shift<=0 or p.Shift_Id=@Shift) and " + minutes + ">0 and " + minutes + ">=@Min order by Employee_Name, str_to_date(p.`Date`,'%d/%m/%Y')",
            args.Concat(new object[] { "@Min", HoursTextToMinutes(minHours) }).ToArray());
        if (minDays > 0)
            foreach (var row in ds.Tables[0].Rows.Cast<DataRow>().GroupBy(r => r["Employee_Auto_Id"]).Where(g => g.Count() < minDays).SelectMany(g => g).ToList())
                ds.Tables[0].Rows.Remove(row);
        return ds;
    }

    /// <summary>Mode 0 (the graphical view): one cell holding the chart's points as JSON, each employee (Name) with the days (Count) and their minutes in all (Total).</summary>
    static DataSet EmployeeTotalsChart(DataSet ds, int mode, string column)
    {
        if (mode != 0 || ds.Tables[0].Rows.Count == 0) return ds;
        var chart = new DataSet();
        chart.Tables.Add("Table").Columns.Add("Data");
        chart.Tables[0].Rows.Add("[" + string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().GroupBy(r => r["Employee_Auto_Id"]).Select(g => "{\"Name\":\"" +
            System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(g.First()["Employee_Name"])) + "\",\"Count\":" + g.Count() + ",\"Total\":" + g.Sum(r => Convert.ToInt64(r[column + "Mins"])) + "}")) + "]");
        return chart;
    }

    /// <summary>Late entries: the days the employee came in late (LateIn), with the reason given and its status.</summary>
    public DataSet SelectLateInstanceReport(string empId, string level, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, long empAutoId, int mode, string minHours, int minDays, string extra) =>
        EmployeeTotalsChart(ExceptionDays(Mins("p.LateIn"), "LateIn", PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft), minHours, minDays,
            ", e.Employee_Code_Id as CardNo, " + RptName + " as `Employee Name`, o.Level_Name as `Level Name`, ifnull(time_format(s.Shift_StartTime,'%H:%i'),'') as Shift_StartTime, " + HhMm(Mins("p.LateIn")) + " as LateBy"), mode, "LateIn");

    /// <summary>Early exits: the days the employee left before the shift's end (EarlyOut).</summary>
    public DataSet SelectEarlyOutReportNew(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, int mode, string minHours, int empAutoId) =>
        EmployeeTotalsChart(ExceptionDays(Mins("p.EarlyOut"), "EarlyOut", PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft), minHours, 0,
            ", " + RptName + " as Employee_FirstName, t.TitleName, ifnull(time_format(s.Shift_EndTime,'%H:%i'),'') as shiftOut"), mode, "EarlyOut");

    /// <summary>Early entries: the days the employee came in before the shift's start.</summary>
    public DataSet SelectEarlyEntryReport(string empId, string level, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, int mode, string minHours, int empAutoId) =>
        EmployeeTotalsChart(ExceptionDays("(if(p.InTime in ('','0') or s.Shift_Id is null, 0, (time_to_sec(s.Shift_StartTime)-time_to_sec(p.InTime)) div 60))", "EarlyEntry",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft), minHours, 0), mode, "EarlyEntry");

    /// <summary>Late exits: the days the employee left after the shift's end.</summary>
    public DataSet SelectLateExit(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, string minHours, int empAutoId) =>
        ExceptionDays("(if(p.OutTime in ('','0') or s.Shift_Id is null, 0, (time_to_sec(p.OutTime)-time_to_sec(s.Shift_EndTime)) div 60))", "LateExit",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft), minHours, 0);

    /// <summary>Exceptions: the days with a late entry or an early exit (minutes: both together).</summary>
    public DataSet SelectExceptionReport(string empId, string level, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, string minHours, int empAutoId) =>
        ExceptionDays("(" + Mins("p.LateIn") + "+" + Mins("p.EarlyOut") + ")", "Exception",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft), minHours, 0);

    /// <summary>Less hours worked: the days worked short of the shift's hours (HrsLess; the details also under the names the Excel exports read);
    /// summary ("s"): per employee, the days and the hours short in all.</summary>
    public DataSet SelectLessHoursWorkedReport(string empId, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, string summaryOrDetail, long empAutoId)
    {
        var args = PeriodReportArgs(empId, employeeName, "", parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, shft);
        string from = RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin) + "and (@Shift<=0 or p.Shift_Id=@Shift) and " + Mins("p.HrsLess") + ">0 ";
        if (summaryOrDetail == "s")
            return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, e.Gender, count(*) as Days, " +
                HhMm("sum(" + Mins("p.HrsWork") + ")") + " as HrsWork, " + HhMm("sum(" + Mins("p.HrsLess") + ")") + " as HrsLess, e.Employee_Code_Id as Employee_id, " + RptName + " as empName, " +
                HhMm("ifnull(w.Mins,0)") + " as TotalMinsAllocated, " + HhMm("sum(" + Mins("p.HrsLess") + ")") + " as TotalLessHrs, count(*) as TotalLessHrsCountDays, ifnull(w.Days,0) as WorkingDays " +
                // The export's totals: the employee's working days in the period (processed, with a shift, no week off or holiday) and their shift hours.
                from.Replace(" where e.Is_Deleted=0", " left join (select d.Employee_Code_Id as Card, count(*) as Days, sum(" + Mins("ds.Shift_TotalWorkingHours") + ") as Mins from TA_Tbl_ProcessedData d " +
                "join TA_Tbl_Shift ds on ds.Shift_Id=d.Shift_Id where str_to_date(d.`Date`,'%d/%m/%Y') between @From and @To and (@Shift<=0 or d.Shift_Id=@Shift) and d.LeaveType not in ('','WO','H') " +
                "group by d.Employee_Code_Id) w on w.Card=e.SwipeCardNo where e.Is_Deleted=0") + "group by e.Employee_Auto_Id order by Employee_Name", args);
        return DBHelper.ExecuteDataSet("select " + DayReportColumns + ", s.Shift_TotalWorkingHours as WorkHours, " + HhMm(Mins("p.HrsLess")) + " as HrsLess, e.Employee_Code_Id as Employee_Id, " +
            RptName + " as empName, o.Level_Name as BranchName, s.Shift_TotalWorkingHours as shift_TotalWorkingHours, " + HhMm(Mins("p.HrsLess")) + " as TotalLessHrs " + from +
            "order by Employee_Name, str_to_date(p.`Date`,'%d/%m/%Y')", args);
    }

    /// <summary>Daily deviation: each day worked (in and out kept), the hours worked against the shift's hours (Deviation: worked less the shift's, signed).</summary>
    public DataSet SelectDailyDeviationReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName, string gradeLevel, string swipeCard, long empAutoId, int parentLevelId, int designation, string gender, int mode)
    {
        string deviation = "(" + Mins("p.HrsWork") + "-" + Mins("s.Shift_TotalWorkingHours") + ")";
        var args = PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, dtFrom, dtTo, 0);
        // Mode 1 (the Excel export): the same days under the names its loop reads, grouped by employee (Sl.No: the employee's number in the list), leave and
        // permission hours as the work hours deviation report keeps them (none), target the shift's hours, and on each row the employee's total deviation.
        if (mode == 1)
            return DBHelper.ExecuteDataSet("select dense_rank() over (order by " + RptName + ", e.Employee_Auto_Id) as `Sl.No`, o.Level_Name as level, e.Employee_Code_Id as `Emp. No`, " +
                RptName + " as `Employee Name`, t.TitleName as Designation, e.Gender, ifnull(c.CategoryName,'') as `Employee Category`, date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%d-%b-%Y') as `Date`, " +
                HhMm(Mins("s.Shift_TotalWorkingHours")) + " as `Daily Minimum Working Hrs`, '00:00' as `Leave/Permission Hrs`, " + HhMm(Mins("s.Shift_TotalWorkingHours")) + " as `Target Worked Hrs`, " +
                HhMm(Mins("p.HrsWork")) + " as `Actual Worked Hrs`, " + HhMm(deviation) + " as `Deviated Hrs`, " + HhMm("sum(" + deviation + ") over (partition by e.Employee_Auto_Id)") + " as TotaldeviationHrs " +
                RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin.Replace(" where", " left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id where")) +
                "and p.InTime not in ('','0') and p.OutTime not in ('','0') order by `Sl.No`, str_to_date(p.`Date`,'%d/%m/%Y')", args);
        return DBHelper.ExecuteDataSet("select " + DayReportColumns + ", s.Shift_TotalWorkingHours as WorkHours, " + HhMm(deviation) + " as Deviation " +
            RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin) + "and p.InTime not in ('','0') and p.OutTime not in ('','0') order by Employee_Name, str_to_date(p.`Date`,'%d/%m/%Y')",
            args);
    }

    /// <summary>Work hours deviation by week (weeks of seven days from the from date, up to five): per employee and week the target (the shift's hours of each
    /// day present or absent), the hours worked, leave hours (none kept) and the deviation (worked less target); report type 1: only employees with a deviation.</summary>
    public DataSet SelectMonthlyDeviationHrs(string empId, string level, string dtFrom, string dtTo, string empName, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int empAutoId, int reportType, int parentLevelId)
    {
        string week = "(datediff(str_to_date(p.`Date`,'%d/%m/%Y'), @From) div 7 + 1)", target = "if(p.LeaveType in ('P','A'), " + Mins("s.Shift_TotalWorkingHours") + ", 0)", worked = Mins("p.HrsWork");
        string columns = "";
        for (int w = 1; w <= 5; w++)
        {
            string t = "sum(if(" + week + "=" + w + "," + target + ",0))", a = "sum(if(" + week + "=" + w + "," + worked + ",0))";
            columns += ", " + HhMm(t) + " as TargetWorkHours_Week" + w + ", " + HhMm(a) + " as ActualWorkHours_Week" + w + ", " + HhMm(a) + " as ArmisWorkHours_Week" + w +
                ", '00:00' as Leave_Permision_Week" + w + ", " + HhMm(a + "-" + t) + " as DeviationHours_Week" + w;
        }
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as Employee_Code_ID, " + RptName + " as EmployeeName, ifnull(c.CategoryName,'') as CategoryName" + columns + " " +
            RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin.Replace(" where", " left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id where")) +
            "and " + week + "<=5 group by e.Employee_Auto_Id having @RptType<>1 or sum(" + worked + "-" + target + ")<>0 order by EmployeeName",
            PeriodReportArgs(empId, empName, level, parentLevelId, userGroupName, category, type, swipeCard, 0, "", empAutoId, dtFrom, dtTo, 0, "@RptType", reportType));
    }

    /// <summary>Total late hours per employee: days late, late minutes (break late "0": late entries and early exits together; otherwise late entries alone) and hours
    /// worked; with a minimum ("hh:mm" or hours), only employees whose late time reaches it.</summary>
    public DataSet SelectTotalHrsList_Angler(string minWorkHours, string dtFrom, string dtTo, string empId, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, long empAutoId, string breakLate, int parentLevelId, int designation, string gender)
    {
        string late = breakLate == "0" ? "(" + Mins("p.LateIn") + "+" + Mins("p.EarlyOut") + ")" : Mins("p.LateIn");
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, sum(" + late + ">0) as LateDays, " +
            HhMm("sum(" + late + ")") + " as TotalLateHours, " + HhMm("sum(" + Mins("p.HrsWork") + ")") + " as TotalWorkHours " +
            RptEmployees.Replace("where e.Is_Deleted=0", ProcessedDaysJoin) + "group by e.Employee_Auto_Id having sum(" + late + ")>0 and sum(" + late + ")>=@Min order by Employee_Name",
            PeriodReportArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, "", designation, gender, empAutoId, dtFrom, dtTo, 0, "@Min", HoursTextToMinutes(minWorkHours)));
    }

    /// <summary>Keeps the reason (and its status) an employee gives for a late entry; the rows written.</summary>
    public int ReasonEntry_LateIn(long processRecId, string reason, long empAutoId, string status) =>
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LateInReason(Process_Rec_ID, Employee_Auto_Id, Reason, Status, Modified_Date) values(@Id, @Emp, @Reason, @Status, now()) " +
            "on duplicate key update Reason=@Reason, Status=@Status, Modified_Date=now()", "@Id", processRecId, "@Emp", empAutoId, "@Reason", reason ?? "", "@Status", status ?? "Pending");
}

/// <summary>The late-entry mail's details.</summary>
public partial class Rpt_Common
{
    /// <summary>A processed day's late entry: the employee (Employee_Code_Id, empName, EmailId), the day, in time, late by, and whom the employee reports to (reportingTo: e-mail).</summary>
    public DataSet GetEmployeeLateEntryDetailsUsingProcessID(long processRecId) =>
        DBHelper.ExecuteDataSet("select e.Employee_Code_Id, e.Employee_Name as empName, ifnull(e.Email_Id,'') as EmailId, p.`Date`, p.InTime, p.LateIn, ifnull(r.Email_Id,'') as reportingTo " +
            "from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id left join TA_Tbl_Employee r on r.Employee_Auto_Id=e.Reporting_To " +
            "where p.Process_Rec_ID=@Id limit 1", "@Id", processRecId);
}
