using System.Data;
using DataAccessLayer;

/// <summary>The attendance reports' data: the processed days (TA_Tbl_ProcessedData, by card) of the reports' employees.</summary>
public partial class GetReports
{
    /// <summary>Minutes worked on a processed day (p): its worked hours when the process kept them, else out less in.</summary>
    const string WorkedMins = "round(time_to_sec(if(p.HrsWork like '%:%', p.HrsWork, if(p.InTime in ('','0') or p.OutTime in ('','0'), '0:00', timediff(p.OutTime, p.InTime))))/60)";

    /// <summary>A day's status: its leave code, A without an in punch or below the minimum minutes (@Min &gt; 0), else P.</summary>
    const string DayStatus = "case when p.LeaveType<>'' then p.LeaveType when p.InTime in ('','0') then 'A' when @Min>0 and " + WorkedMins + "<@Min then 'A' else 'P' end";

    /// <summary>The processed days (p, day d) of the reports' employees between @From and @To, shift @Shift (0: any).</summary>
    static readonly string RptDays = RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_ProcessedData p on p.Employee_Code_Id=e.SwipeCardNo " +
        "join (select Process_Rec_ID, str_to_date(`Date`, '%d/%m/%Y') as d from TA_Tbl_ProcessedData) pd on pd.Process_Rec_ID=p.Process_Rec_ID " +
        "left join TA_Tbl_Shift s on s.Shift_Id=p.Shift_Id where e.Is_Deleted=0") + "and pd.d between @From and @To and (@Shift<=0 or p.Shift_Id=@Shift) ";

    /// <summary>Minimum work hours as typed ("8", "7.5" or "7:30") in minutes; 0 when empty or not a time.</summary>
    public static int MinWorkMinutes(string minWorkHours)
    {
        string t = (minWorkHours ?? "").Trim();
        double h;
        string[] hm = t.Split(':');
        int hh, mm;
        if (hm.Length == 2 && int.TryParse(hm[0], out hh) && int.TryParse(hm[1], out mm) && hh >= 0 && mm >= 0 && mm < 60) return hh * 60 + mm;
        if (double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out h) && h > 0) return (int)System.Math.Round(h * 60);
        return 0;
    }

    static int Num(string text) { int n; return int.TryParse(text, out n) ? n : 0; }

    /// <summary>The days of the reports' employees: code, name, unit, designation, gender, date, shift, in, out, worked hours (H:mm), late, early, overtime and status
    /// (and the further columns: more).</summary>
    DataSet AttendanceDays(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string swipeCard, int parentLevelId,
        int designation, string gender, int category, int type, int shft, long empAutoId, string minWorkHours, string more = "")
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, e.Gender, pd.d as `Date`, " +
            "s.Shift_ShortName as Shift, p.InTime, p.OutTime, concat(floor(" + WorkedMins + "/60), ':', lpad(" + WorkedMins + " mod 60, 2, '0')) as HrsWork, " +
            "p.LateIn, p.EarlyOut, p.HrsOT, " + DayStatus + " as Status" + more + " " + RptDays + "order by Employee_Name, e.Employee_Code_Id, pd.d",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId,
                "@From", from ?? to, "@To", to ?? from, "@Shift", shft, "@Min", MinWorkMinutes(minWorkHours)));
    }

    /// <summary>Each employee's totals over the days: present, absent and leave days, worked days and minutes.</summary>
    DataSet AttendanceTotals(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string swipeCard, int parentLevelId,
        int designation, string gender, int category, int type, int shft, long empAutoId, string minWorkHours)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        return DBHelper.ExecuteDataSet("select Employee_Code_Id, Employee_Name, LevelName, Designation, sum(Status='P') as PresentDays, sum(Status='A') as AbsentDays, " +
            "sum(Status not in ('P','A')) as LeaveDays, sum(Mins>0) as WorkedDays, concat(floor(sum(Mins)/60), ':', lpad(sum(Mins) mod 60, 2, '0')) as TotalHours from (" +
            "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, " + DayStatus + " as Status, " + WorkedMins + " as Mins " +
            RptDays + ") x group by Employee_Code_Id, Employee_Name, LevelName, Designation order by Employee_Name, Employee_Code_Id",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId,
                "@From", from ?? to, "@To", to ?? from, "@Shift", shft, "@Min", MinWorkMinutes(minWorkHours)));
    }

    // Callers that pass the login's own employee whatever the reporting choice (the in-out grid, the detailed attendance and its exports, the
    // horizontal monthly attendance) get every employee of the filters; the others pass it only when reports go by reporting.
    /// <summary>The in and out of each day (the in-out grid and report).</summary>
    public DataSet EmployeeInOutDetails(string empId, string dtFrom, string dtTo, string employeeName, int shft, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, int parentLevelId, int designation, string gender, int empAutoId)
        => AttendanceDays(dtFrom, dtTo, empId, employeeName, "", userGroupName, swipeCard, parentLevelId, designation, gender, category, type, shft, 0, "");

    /// <summary>The detailed attendance, as its Excel export and the report viewer read it: one row an employee (code, name, gender, present and absent days, late, early exit and overtime
    /// days and minutes, normal, week-off and holiday overtime minutes, the other days, unit, the category and type columns), then from the 20th column each day of
    /// the period (dd-MMM-yyyy) with the hours worked on it; and the further columns (more).</summary>
    DataSet DetailAttendTotals(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string swipeCard, int parentLevelId,
        int designation, string gender, int category, int type, string more)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        System.DateTime first = (from ?? to).Value, last = (to ?? from).Value;
        var args = new System.Collections.Generic.List<object>(RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, 0,
            "@From", first, "@To", last, "@Shift", 0, "@Min", 0));
        string days = "", status = "(" + DayStatus + ")";
        for (int n = 0; first.AddDays(n) <= last; n++)
        {
            days += ", round(sum(if(pd.d=@D" + n + ", " + WorkedMins + ", 0))/60, 2) as `" + first.AddDays(n).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) + "`";
            args.AddRange(new object[] { "@D" + n, first.AddDays(n) });
        }
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id as `Employee Id`, " + RptName + " as `Employee Name`, e.Gender, sum(" + status + "='P') as Present, " +
            "sum(" + status + "='A') as Absent, sum(" + Mins("p.LateIn") + ">0) as `Total Late Days`, sum(" + Mins("p.LateIn") + ") as `Total Late Hours`, " +
            "sum(" + Mins("p.EarlyOut") + ">0) as `Total Early Exit Days`, sum(" + Mins("p.EarlyOut") + ") as `Total Early Exit Hours`, sum(" + Mins("p.HrsOT") + ">0) as `Total OT Days`, " +
            "sum(" + Mins("p.HrsOT") + ") as `Total OT Hours`, sum(" + Mins("p.NormOT") + ") as `Norm OT Hrs`, sum(" + Mins("p.OffOT") + ") as `WeekOff OT Hrs`, " +
            "sum(" + Mins("p.HolOT") + ") as `Holiday OT Hrs`, sum(" + status + " not in ('P','A')) as Others, o.Level_Name as LevelName, '' as EmployeeCategory, '' as EmpCategory, " +
            "'' as EmployeeType" + days + more + " " + RptDays + "group by e.Employee_Auto_Id order by `Employee Name`, `Employee Id`", args.ToArray());
    }

    public DataSet SelectDetailAttend(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string gradeLevel, string swipeCard,
        int parentLevelId, int designation, string gender, int category, int type, int empAutoId)
        => DetailAttendTotals(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type, "");

    public DataSet SelectDetailAttend_Old(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string gradeLevel, string swipeCard,
        long empAutoId, int designation, string gender, int parentLevelId, int mode)
        => AttendanceDays(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, 0, 0, 0, empAutoId, "");

    public DataSet Select_DetailAttendanceforExportTally(string dtFrom, string dtTo, string empId, string employeeName, string level, string userGroupName, string gradeLevel,
        string swipeCard, int parentLevelId, int designation, string gender, int category, int type, int empAutoId)
        => DetailAttendTotals(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type,
            ", sum((" + DayStatus + ")='WO') as WeeklyOff, sum((" + DayStatus + ")='H') as Holiday, sum((" + DayStatus + ") not in ('P','A','WO','H','LOP')) as `Leave`, sum((" + DayStatus + ")='LOP') as LOP");

    /// <summary>The monthly attendance, one row a day (a day under the minimum work hours counts absent), with the monthly layout's further columns that its Excel
    /// exports read (the report page's and the dashboard's); an in or out of none ('0') is empty.</summary>
    public DataSet SelectMonthlyAttendanceReport(string minWorkHours, string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, int shft, int dataLoading, long empAutoId, int mode)
    {
        var ds = AttendanceDays(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type, shft, empAutoId, minWorkHours, ", " + MonthlyAttendanceColumns);
        foreach (DataRow r in ds.Tables[0].Rows) foreach (string c in new[] { "InTime", "OutTime" }) if (System.Convert.ToString(r[c]) == "0") r[c] = "";
        return ds;
    }

    /// <summary>The monthly attendance, one row an employee with the totals.</summary>
    public DataSet SelectMonthlyAttendanceDetailReport(string minWorkHours, string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, int shft, int dataLoading, int empAutoId)
        => AttendanceTotals(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type, shft, 0, minWorkHours);

    /// <summary>The worked days report (for payroll): each employee's totals.</summary>
    public DataSet SelectWorkedDaysDetailsWithDeviations_Angler(string empId, string level, string dtFrom, string dtTo, string employeeName, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, int empAutoId, int designation, int parentLevelId, string gender)
        => AttendanceTotals(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type, 0, empAutoId, "");

    public DataSet SelectWorkedDaysDetailsWithDeviationsExport_Angler(string empId, string level, string dtFrom, string dtTo, string employeeName, int category, int type,
        string userGroupName, string gradeLevel, string swipeCard, int empAutoId, int designation, int parentLevelId, string gender)
        => AttendanceTotals(dtFrom, dtTo, empId, employeeName, level, userGroupName, swipeCard, parentLevelId, designation, gender, category, type, 0, empAutoId, "");

    /// <summary>The employee in-out report, as the report and its detailed export read it: one row an employee (first table: SlNo, Name, Employee_Code_Id, Designation,
    /// then Day1..DayN, the period's days in order, each "in#out#worked hours#status") and the days' captions (second, one row: id, Day1..DayN).</summary>
    public DataSet SelectInOutEmployeeNew(string empId, string empName, string level, string category, string type, string userGroupName, string gradeLevel, string swipeCard,
        int parentLevelId, string dtFrom, string dtTo, int designation, string gender, int empAutoId)
    {
        DataTable days = AttendanceDays(dtFrom, dtTo, empId, empName, level, userGroupName, swipeCard, parentLevelId, designation, gender, Num(category), Num(type), 0, ReportingEmployee(empAutoId), "").Tables[0];
        System.DateTime from = RptDate(dtFrom) ?? RptDate(dtTo) ?? System.DateTime.Today, to = RptDate(dtTo) ?? from;
        var ds = NoRows(2);
        DataTable grid = ds.Tables[0], captions = ds.Tables[1];
        foreach (string c in new[] { "SlNo", "Name", "Employee_Code_Id", "Designation" }) grid.Columns.Add(c);
        captions.Columns.Add("id");
        DataRow caption = captions.Rows.Add(1), row = null;
        for (int k = 1; k <= (to - from).Days + 1; k++)
        {
            grid.Columns.Add("Day" + k);
            captions.Columns.Add("Day" + k);
            caption["Day" + k] = from.AddDays(k - 1).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }
        foreach (DataRow d in days.Rows)
        {
            if (row == null || System.Convert.ToString(row["Employee_Code_Id"]) != System.Convert.ToString(d["Employee_Code_Id"]))
                row = grid.Rows.Add(grid.Rows.Count + 1, d["Employee_Name"], d["Employee_Code_Id"], d["Designation"]);
            row["Day" + (((System.DateTime)d["Date"] - from).Days + 1)] = d["InTime"] + "#" + d["OutTime"] + "#" + d["HrsWork"] + "#" + d["Status"];
        }
        return ds;
    }

    /// <summary>The employee in-out summary: each employee's totals (first table; the second: none).</summary>
    public DataSet SelectInOutEmployeeSummary(string empId, string empName, string level, string category, string type, string userGroupName, string gradeLevel, string swipeCard,
        int parentLevelId, string dtFrom, string dtTo, int designation, string gender, int empAutoId)
    {
        var ds = AttendanceTotals(dtFrom, dtTo, empId, empName, level, userGroupName, swipeCard, parentLevelId, designation, gender, Num(category), Num(type), 0, ReportingEmployee(empAutoId), "");
        ds.Tables.Add("Table1");
        return ds;
    }

    /// <summary>A mail schedule's kept report filters (first table, one row: the names the report pages read) and report type (second table).</summary>
    public DataSet GetEmailSchedulerFilterDetails(int scheduleId)
    {
        var ds = DBHelper.ExecuteDataSet("select Filters, CompanyId from TA_Tbl_EmailScheduleFilters where ScheduleId=@Id; select ReportType from TA_Tbl_EmailScheduleFilters where ScheduleId=@Id", "@Id", scheduleId);
        var kept = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var filters = new DataTable("Table");
        if (ds.Tables[0].Rows.Count > 0)
        {
            foreach (string pair in System.Convert.ToString(ds.Tables[0].Rows[0]["Filters"]).Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) kept[pair.Substring(0, eq).Trim().TrimStart('@')] = pair.Substring(eq + 1);
            }
            kept["CompanyId"] = System.Convert.ToString(ds.Tables[0].Rows[0]["CompanyId"]);
            var row = new System.Collections.Generic.List<object>();
            foreach (var col in new[] { "EmployeeName", "EmployeeID|EmployeeId|empId", "empid|empId|EmployeeId", "EmployeeCategory|employeeCategory", "EmployeeType|employeeType",
                "DesignationID", "Gender", "EmpSwipeCard", "MinWorkHours", "shift", "ProcessType", "ParentID|ParentId|CompanyId" })
            {
                string[] names = col.Split('|');
                filters.Columns.Add(names[0]);
                string value = "";
                foreach (string n in names) if (value == "" && kept.ContainsKey(n)) value = kept[n];
                row.Add(value);
            }
            filters.Rows.Add(row.ToArray());
        }
        var result = new DataSet();
        result.Tables.Add(filters);
        result.Tables.Add(ds.Tables[1].Copy());
        return result;
    }
}
