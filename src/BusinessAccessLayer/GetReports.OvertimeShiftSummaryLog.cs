using System.Linq;
using System.Data;
using DataAccessLayer;

/// <summary>The overtime, schedule, shift, summary and system log reports' data.</summary>
public partial class GetReports
{
    /// <summary>Minutes of an "H:mm" (or minutes) text; 0 when empty or not a time.</summary>
    const string OTMinsOf = "(case when p.HrsOT like '%:%' then round(time_to_sec(p.HrsOT)/60) when p.HrsOT regexp '^[0-9]+$' then p.HrsOT+0 else 0 end)";

    /// <summary>The processed days with overtime (sanctioned minutes, else the computed ones) of the reports' employees between the dates, of the status
    /// ("All": any) and, when asked, only those taken as overtime (OverTime), as comp-off (CompOff) or either (OTCompOff; anything else: any); with the worked hours and, as the
    /// Excel exports read them, each kind's computed (Act*) and sanctioned hours and minutes and the minutes the sanction took off (RejectOTHours: all of a rejected day's).</summary>
    DataSet OverTimeDays(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string status,
        string swipeCard, int parentLevelId, int designation, string gender, string sanctionType, long empAutoId)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        string mins = "ifnull(p.OTMins, " + OTMinsOf + ")", kinds = "", act = "0", cur = "0";
        foreach (string[] k in new[] { new[] { "NormOT", "ActHrsOT", "HrsOT", "NormOTMins" }, new[] { "OffOT", "ActOffOT", "OffOT", "WeekOffOTMins" }, new[] { "HolOT", "ActHolOT", "HolOT", "HolidayOTMins" } })
        {
            string a = Mins("coalesce(nullif(p.Act" + k[0] + ",''), p." + k[0] + ")"), m = Mins("p." + k[0]);
            kinds += HhMm(a) + " as " + k[1] + ", " + HhMm(m) + " as " + k[2] + ", " + a + " as Act" + k[3] + ", " + m + " as " + k[3] + ", ";
            act += "+" + a;
            cur += "+" + m;
        }
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, pd.d as `Date`, " +
            "s.Shift_ShortName as Shift, p.InTime, p.OutTime, concat(floor(" + mins + "/60), ':', lpad(" + mins + " mod 60, 2, '0')) as OverTime, p.OverTimeStatus as Status, " +
            "if(p.CompOffSelection=1, 'CompOff', 'OverTime') as SanctionType, " + RptName + " as Employee_FirstName, e.Gender, s.Shift_ShortName as shiftName, p.HrsWork, " + kinds +
            "p.OverTimeStatus, if(p.OverTimeStatus='Rejected', " + act + ", " + act + "-(" + cur + ")) as RejectOTHours " + RptDays + "and " + mins + ">0 and (@Status in ('','All') or p.OverTimeStatus=@Status) " +
            "and (@Sanction<>'OverTime' or ifnull(p.CompOffSelection,0)=0) and (@Sanction<>'CompOff' or p.CompOffSelection=1) " +
            "and (@Sanction<>'OTCompOff' or p.CompOffSelection=1 or p.OTSelection=1) order by Employee_Name, e.Employee_Code_Id, pd.d",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId,
                "@From", from ?? to, "@To", to ?? from, "@Shift", shft, "@Min", 0, "@Status", status ?? "", "@Sanction", sanctionType ?? ""));
    }

    public DataSet SelectOverTime(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel,
        string status, string swipeCard, int parentLevelId, int designation, string gender, string sanctionType, long empAutoId)
        => OverTimeDays(dtFrom, dtTo, empId, shft, employeeName, level, category, type, userGroupName, status, swipeCard, parentLevelId, designation, gender, sanctionType, empAutoId);

    /// <summary>The overtime days taken as overtime or comp-off.</summary>
    public DataSet SelectOverTimeCompOff(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, string status, string swipeCard, int parentLevelId, int designation, string gender, int empAutoId)
        => OverTimeDays(dtFrom, dtTo, empId, shft, employeeName, level, category, type, userGroupName, status, swipeCard, parentLevelId, designation, gender, "OTCompOff", empAutoId);

    /// <summary>The shift of each day between the dates (at most a year) of the active employees named like the name: the temporary allocation's, else the permanent one's.</summary>
    public DataSet SelectEmpSchedule(string dtFrom, string dtTo, string empId, int levelSelectField, string employeeName, short parentLevelId)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        string shift = "nullif(coalesce(nullif(" + DayShift("tp", "d.Day") + ",0), " + DayShift("p", "d.Day") + "),0)";
        return DBHelper.ExecuteDataSet("with recursive d as (select @From as Day union all select Day + interval 1 day from d where Day < @To and Day < @From + interval 366 day) " +
            "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, d.Day as ScheduleDate, " +
            "case " + shift + " when -1 then 'Off' else sh.Shift_ShortName end as Shift, sh.Shift_StartTime as StartTime, sh.Shift_EndTime as EndTime " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join d on 1=1 left join TA_Tbl_PermanentShiftAllocation p on p.EmployeeId=e.Employee_Auto_Id and p.Year=year(d.Day) and p.Month=month(d.Day) " +
            "left join TA_Tbl_TemporaryShiftAllocation tp on tp.EmployeeId=e.Employee_Auto_Id and tp.Year=year(d.Day) and tp.Month=month(d.Day) " +
            "left join TA_Tbl_Shift sh on sh.Shift_Id=" + shift + " where e.Is_Deleted=0") + "and e.Is_Active=1 and " + shift + " is not null order by Employee_Name, d.Day",
            RptArgs(empId, (employeeName ?? "").Replace("''", "'"), "", parentLevelId, "", 0, 0, "", 0, "", 0, "@From", from ?? to, "@To", to ?? from));
    }

    /// <summary>The processed shift (the nearest one the process gave) of each employee on the date, of one shift (shift &gt; 0) or every one.</summary>
    public DataSet GetNearestShiftDetails(string date, string empId, int shift, string employeeName, int category, int type, string userGroupName, string gradeLevel,
        int parentLevelId, int designation, string gender, long empAutoId)
    {
        System.DateTime? day = RptDate(date);
        if (day == null) return NoRows();
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, pd.d as `Date`, s.Shift_ShortName as Shift, " +
            "s.Shift_StartTime as ShiftStart, s.Shift_EndTime as ShiftEnd, p.InTime, p.OutTime " + RptDays + "order by Employee_Name, e.Employee_Code_Id",
            RptArgs(empId, employeeName, "", parentLevelId, userGroupName, category, type, "", designation, gender, empAutoId, "@From", day, "@To", day, "@Shift", shift, "@Min", 0));
    }

    /// <summary>Each unit's head count and present, absent, leave, late and early counts on the date, with the summary export's columns (first table; mode 0: one cell
    /// holding them as JSON, for the chart) and each shift's (second table).</summary>
    public DataSet SelectSummaryReport(string date, string userGroupName, short parentLevelId, int shft, int mode, int empAutoId)
    {
        System.DateTime? day = RptDate(date);
        if (day == null) return NoRows(2);
        // A day's status as the process writes it and the monthly attendance report reads it (DayStatus: P, A, else a leave code).
        string counts = "count(*) as Total, sum((" + DayStatus + ")='P') as Present, sum((" + DayStatus + ")='A') as Absent, " +
            "sum((" + DayStatus + ") not in ('P','A')) as `Leave`, sum(p.LateIn not in ('','0','00:00','0:00')) as Late, sum(p.EarlyOut not in ('','0','00:00','0:00')) as Early ";
        // Also the summary page's export columns: a processed day keeps no sessions, so it counts in the first (FS) and the second (SS) alike; LOP apart from the other leave.
        string export = ", ifnull(o.Level_Name,'') as OrgLevel, count(*) as TotalEmployees" + string.Concat(new[] { "Present:='P'", "Absent:='A'", "Leave: not in ('P','A','LOP')", "LOP:='LOP'" }
            .Select(c => c.Split(':')).Select(c => ", sum((" + DayStatus + ")" + c[1] + ") as " + c[0] + "FS, sum((" + DayStatus + ")" + c[1] + ") as " + c[0] + "SS")) + " ";
        object[] args = RptArgs("", "", "", parentLevelId, userGroupName, 0, 0, "", 0, "", 0, "@From", day, "@To", day, "@Shift", shft, "@Min", 0);
        var ds = DBHelper.ExecuteDataSet("select ifnull(o.Level_Name,'') as LevelName, " + counts + export + RptDays + "group by o.Level_Name order by LevelName; " +
            "select ifnull(s.Shift_ShortName,'') as Shift, " + counts + RptDays + "group by s.Shift_ShortName order by Shift", args);
        if (mode != 0 || ds.Tables[0].Rows.Count == 0) return ds;
        var json = new System.Text.StringBuilder("[");
        foreach (DataRow r in ds.Tables[0].Rows)
            json.Append(json.Length > 1 ? "," : "").Append("{\"Name\":\"").Append(System.Web.HttpUtility.JavaScriptStringEncode(System.Convert.ToString(r["LevelName"]))).Append('"')
                .Append(string.Concat(new[] { "Total", "Present", "Absent", "Leave", "Late", "Early" }.Select(c => ",\"" + c + "\":" + System.Convert.ToInt64(r[c])))).Append('}');
        var chart = new DataTable("Table");
        chart.Columns.Add("Data");
        chart.Rows.Add(json.Append(']').ToString());
        var result = new DataSet();
        result.Tables.Add(chart);
        result.Tables.Add(ds.Tables[1].Copy());
        return result;
    }

    /// <summary>How many processed days the units' employees have on the date (ReportCount).</summary>
    public DataSet SelectSummaryReportCount(string date, string userGroupName, short parentLevelId)
    {
        System.DateTime? day = RptDate(date);
        return DBHelper.ExecuteDataSet("select count(*) as ReportCount " + RptDays,
            RptArgs("", "", "", parentLevelId, userGroupName, 0, 0, "", 0, "", 0, "@From", day, "@To", day, "@Shift", 0, "@Min", 0));
    }

    /// <summary>The employees' logins: details (mode 0: each login whose last sign-in or sign-out falls between the dates) or summary (one row an employee: logins and latest sign-in).</summary>
    public DataSet SelectSystemLogsDetail(string dtFrom, string dtTo, string empId, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, short parentLevelId, int designation, string gender, long empAutoId, int mode)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        string rows = RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_Login l on l.Employee_Auto_Id=e.Employee_Auto_Id where e.Is_Deleted=0") +
            "and ((@From is null or l.Last_Login_Time>=@From) and (@To is null or l.Last_Login_Time<@To) and l.Last_Login_Time is not null " +
            "or (@From is null or l.Last_Logout_Time>=@From) and (@To is null or l.Last_Logout_Time<@To) and l.Last_Logout_Time is not null) ";
        string sql = mode == 0
            ? "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, l.Login_Name, l.Last_Login_Time as LoginTime, l.Last_Logout_Time as LogoutTime " + rows + "order by l.Last_Login_Time desc, l.Login_Name"
            : "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, count(*) as Logins, max(l.Last_Login_Time) as LastLoginTime " + rows +
              "group by e.Employee_Auto_Id, e.Employee_Code_Id, Employee_Name, o.Level_Name order by Employee_Name";
        return DBHelper.ExecuteDataSet(sql, RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, "", designation, gender, empAutoId,
            "@From", from, "@To", to == null ? (object)null : to.Value.AddDays(1)));
    }
}
