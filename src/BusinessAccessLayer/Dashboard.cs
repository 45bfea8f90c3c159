using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>The calendar's and the dashboards' data: the day's attendance from the punches, holidays and leave applications.</summary>
public partial class Dashboard
{
    /// <summary>The user's holidays of the year and leave applications, as the calendar's script takes them: "yyyy-MM-dd~text" joined by "|".</summary>
    public DataSet GetMyCalendarData(string userGroupName, string employeeId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(group_concat(concat(d, '~', t) order by d separator '|'),'') as MyCalendarOutput from (" +
            "select date_format(h.Holiday_FromDate,'%Y-%m-%d') as d, h.Holiday_Description as t from TA_Tbl_Holiday h where " + HolidayOf("@Emp") +
            " and year(h.Holiday_FromDate)=year(curdate()) union all select date_format(l.From_Date,'%Y-%m-%d'), concat(t.LeaveType, ' ', " +
            "date_format(l.From_Date,'%Y-%m-%d'), ' - ', date_format(l.To_Date,'%Y-%m-%d')) from TA_Tbl_LeaveApplication l join TA_Tbl_LeaveType t on t.LeaveType_Id=l.LeaveType_Id " +
            "where l.Employee_Auto_Id=@Emp and l.Is_Deleted=0 and year(l.From_Date)=year(curdate())) x", "@Emp", ToInt(employeeId));
    }

    /// <summary>The leave of the user's team this month (SuperAdmin: everyone's): "name~from~to" joined by "|".</summary>
    public DataSet GetMyCalendarDataTeam(string userGroupName, string employeeId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(group_concat(concat(e.Employee_Name, '~', date_format(l.From_Date,'%Y-%m-%d'), '~', date_format(l.To_Date,'%Y-%m-%d')) " +
            "order by l.From_Date separator '|'),'') as MyCalendarOutput from TA_Tbl_LeaveApplication l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id " +
            "where l.Is_Deleted=0 and l.From_Date<=last_day(curdate()) and l.To_Date>=date_format(curdate(),'%Y-%m-01') and (@Group='SuperAdmin' or " +
            "(l.Employee_Auto_Id<>@Emp and (e.Reporting_To=@Emp or e.Leave_Sanc_Authority=@Emp)))", "@Emp", ToInt(employeeId), "@Group", userGroupName ?? "");
    }

    /// <summary>The employees whose leave the user sanctions or who report to the user (none: the user has no team).</summary>
    public DataSet GetIsSanctionUser(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id from TA_Tbl_Employee where Is_Deleted=0 and Employee_Auto_Id<>@Emp and (Reporting_To=@Emp or Leave_Sanc_Authority=@Emp)",
            "@Emp", ToInt(employeeId));
    }

    /// <summary>Each day of the month of the date (yyyy-MM-dd; none: this month): its shift, first in and last out punch, hours, late and early minutes and
    /// mark (L leave, H holiday, P present, A absent, empty: to come); then the month's counts.</summary>
    public DataSet GetMyCalendarDataforIndividual(string shiftDate, string employeeId)
    {
        DateTime day;
        if (!DateTime.TryParse(shiftDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out day)) day = DateTime.Today;
        DateTime first = new DateTime(day.Year, day.Month, 1), last = first.AddMonths(1).AddDays(-1);
        DataSet data = DBHelper.ExecuteDataSet(
            "select date(r.PunchTime) as d, min(r.PunchTime) as inTime, max(r.PunchTime) as outTime from TA_Tbl_RawData r join TA_Tbl_Employee e on e.SwipeCardNo=r.SwipeCardNo " +
            "where e.Employee_Auto_Id=@Emp and ifnull(e.SwipeCardNo,'')<>'' and r.PunchTime>=@First and r.PunchTime<@Next group by date(r.PunchTime); " +
            "select h.Holiday_FromDate as f, h.Holiday_ToDate as t from TA_Tbl_Holiday h where " + HolidayOf("@Emp") + " and h.Holiday_FromDate<=@Last and h.Holiday_ToDate>=@First; " +
            "select From_Date as f, To_Date as t from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and Is_Deleted=0 and From_Date<=@Last and To_Date>=@First; " +
            "select * from TA_Tbl_PermanentShiftAllocation where EmployeeId=@Emp and Year=@Year and Month=@Month",
            "@Emp", ToInt(employeeId), "@First", first, "@Last", last, "@Next", last.AddDays(1), "@Year", first.Year, "@Month", first.Month);
        DataTable shifts = DBHelper.ExecuteDataTable("select Shift_Id, Shift_Name, Shift_StartTime, Shift_EndTime, Shift_TotalWorkingHours, DefaultShift from TA_Tbl_Shift where Isdeleted=0");
        DataRow allocation = data.Tables[3].Rows.Count > 0 ? data.Tables[3].Rows[0] : null;
        DataRow defaultShift = shifts.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["DefaultShift"]) == 1);

        DataTable days = new DataTable();
        foreach (string c in new[] { "Date", "ShiftName", "hrsWork", "InTime", "OutTime", "LateIn", "EarlyOut", "LunchHrs", "AttendanceData", "Shift_TotalWorkingHours", "BrackHrs" })
            days.Columns.Add(c);
        int present = 0, absent = 0, leave = 0, holiday = 0;
        for (DateTime d = first; d <= last; d = d.AddDays(1))
        {
            DataRow shift = defaultShift;
            if (allocation != null && Convert.ToInt32(allocation["Day" + d.Day + "Shift"]) > 0)
                shift = shifts.Rows.Cast<DataRow>().FirstOrDefault(s => Convert.ToInt32(s["Shift_Id"]) == Convert.ToInt32(allocation["Day" + d.Day + "Shift"])) ?? defaultShift;
            DataRow punch = data.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToDateTime(r["d"]) == d);
            string mark = Covers(data.Tables[2], d) ? "L" : Covers(data.Tables[1], d) ? "H" : punch != null ? "P" : d < DateTime.Today ? "A" : "";
            if (mark == "L") leave++; else if (mark == "H") holiday++; else if (mark == "P") present++; else if (mark == "A") absent++;
            DataRow row = days.NewRow();
            row["Date"] = d.ToString("yyyy-MM-dd");
            row["ShiftName"] = shift == null ? "" : Convert.ToString(shift["Shift_Name"]);
            row["Shift_TotalWorkingHours"] = shift == null ? "" : Convert.ToString(shift["Shift_TotalWorkingHours"]);
            row["AttendanceData"] = mark;
            row["LunchHrs"] = row["BrackHrs"] = "00:00";
            row["hrsWork"] = row["InTime"] = row["OutTime"] = row["LateIn"] = row["EarlyOut"] = "";
            if (punch != null)
            {
                DateTime inTime = Convert.ToDateTime(punch["inTime"]), outTime = Convert.ToDateTime(punch["outTime"]);
                row["InTime"] = inTime.ToString("HH:mm");
                row["OutTime"] = outTime.ToString("HH:mm");
                row["hrsWork"] = Hours(outTime - inTime);
                if (shift != null)
                {
                    row["LateIn"] = Hours(inTime - d.Add((TimeSpan)shift["Shift_StartTime"]));
                    row["EarlyOut"] = Hours(d.Add((TimeSpan)shift["Shift_EndTime"]) - outTime);
                }
            }
            days.Rows.Add(row);
        }
        DataTable summary = new DataTable();
        foreach (string c in new[] { "Present", "Absent", "Leave", "Holiday", "WeeklyOff", "MonthName" }) summary.Columns.Add(c);
        summary.Rows.Add(present, absent, leave, holiday, 0, first.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture));
        DataSet result = new DataSet();
        result.Tables.Add(days);
        result.Tables.Add(summary);
        return result;
    }

    /// <summary>The condition that a holiday (alias h, global 'G') is the employee's: for the whole organization, no unit, or the employee's unit.</summary>
    static string HolidayOf(string employee)
    {
        return "h.Is_Deleted=0 and h.Holiday_Type='G' and (not exists(select 1 from TA_Tbl_Holiday_Levels hl where hl.Holiday_Id=h.Holiday_Id) or exists(select 1 from TA_Tbl_Holiday_Levels hl " +
            "where hl.Holiday_Id=h.Holiday_Id and (hl.LevelId=0 or hl.LevelId=(select Level_Id from TA_Tbl_Employee where Employee_Auto_Id=" + employee + "))))";
    }

    static bool Covers(DataTable periods, DateTime day)
    {
        return periods.Rows.Cast<DataRow>().Any(r => Convert.ToDateTime(r["f"]) <= day && Convert.ToDateTime(r["t"]) >= day);
    }

    /// <summary>A time span as HH:mm; none when not positive.</summary>
    static string Hours(TimeSpan span)
    {
        return span <= TimeSpan.Zero ? "" : ((int)span.TotalHours).ToString("00") + ":" + span.Minutes.ToString("00");
    }

    static int ToInt(string value)
    {
        int result;
        return int.TryParse(value, out result) ? result : 0;
    }

    /// <summary>The day's attendance of the active employees (of a shift by its permanent allocation; 0: all): present (punched), on leave, absent (neither, on a
    /// working day gone by or today), and the employees counted.</summary>
    public DataSet GetDashboardCounts(DateTime day, int shiftId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as TotalEmployee, ifnull(sum(p),0) as Present, ifnull(sum(l),0) as LeaveTaken, " +
            "ifnull(sum(case when p=0 and l=0 and h=0 and @Day<=curdate() then 1 else 0 end),0) as Absent from (select " +
            "exists(select 1 from TA_Tbl_RawData r where r.SwipeCardNo=e.SwipeCardNo and ifnull(e.SwipeCardNo,'')<>'' and r.PunchTime>=@Day and r.PunchTime<@Next) as p, " +
            "exists(select 1 from TA_Tbl_LeaveApplication a where a.Employee_Auto_Id=e.Employee_Auto_Id and a.Is_Deleted=0 and @Day between a.From_Date and a.To_Date) as l, " +
            "exists(select 1 from TA_Tbl_Holiday h where " + HolidayOf("e.Employee_Auto_Id") + " and @Day between h.Holiday_FromDate and h.Holiday_ToDate) as h " +
            "from TA_Tbl_Employee e where e.Is_Active=1 and e.Is_Deleted=0 and (@Shift=0 or exists(select 1 from TA_Tbl_PermanentShiftAllocation s where s.EmployeeId=e.Employee_Auto_Id " +
            "and s.Year=year(@Day) and s.Month=month(@Day) and elt(day(@Day), " + string.Join(", ", Enumerable.Range(1, 31).Select(d => "s.Day" + d + "Shift")) + ")=@Shift))) x",
            "@Day", day.Date, "@Next", day.Date.AddDays(1), "@Shift", shiftId);
    }

    /// <summary>The second dashboard's data for the dates (yyyy-MM-dd) and an employee code (none: all): 0 each employee's day (code, name, date, first in,
    /// last out, status P/L/A, none for a day to come), 1 the employees active or blocked, 2 each day's counts, 3 each month's present days of the year, 4 the employees expected
    /// today who have not punched. Every table comes back; an export (isExport 1) of "BE" drops table 0 (the employees' status comes first), of "MD" takes
    /// the days of the chosen year (to today), of "QD" the days from the first of the current four-month block to today.</summary>
    public DataSet GetDashboardData_Quavilor(string flag, string fromDate, string toDate, string employeeCode, string loginEmployeeId, string userGroupName,
        int daily, int present, int weekly, int quarterly, int absent, int isExport, int selectedYear)
    {
        DateTime from, to;
        if (!DateTime.TryParse(fromDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out from)) from = DateTime.Today;
        if (!DateTime.TryParse(toDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out to) || to < from) to = from;
        if (isExport == 1 && flag == "MD") { from = new DateTime(selectedYear, 1, 1); to = selectedYear < DateTime.Today.Year ? new DateTime(selectedYear, 12, 31) : DateTime.Today; }
        if (isExport == 1 && flag == "QD") { from = new DateTime(DateTime.Today.Year, (DateTime.Today.Month - 1) / 4 * 4 + 1, 1); to = DateTime.Today; }
        const string days = "(select adddate(@From, n) as d from (select a.i + b.i * 10 + c.i * 100 as n from (select 0 i union select 1 union select 2 union select 3 union select 4 " +
            "union select 5 union select 6 union select 7 union select 8 union select 9) a, (select 0 i union select 1 union select 2 union select 3 union select 4 union select 5 " +
            "union select 6 union select 7 union select 8 union select 9) b, (select 0 i union select 1 union select 2 union select 3) c) k where adddate(@From, n)<=@To)";
        const string mark = "case when exists(select 1 from TA_Tbl_LeaveApplication a where a.Employee_Auto_Id=e.Employee_Auto_Id and a.Is_Deleted=0 and dd.d between a.From_Date and a.To_Date) " +
            "then 'L' when r.inTime is not null then 'P' when dd.d<=curdate() then 'A' else '' end";
        const string punches = "left join (select SwipeCardNo, date(PunchTime) as d, min(PunchTime) as inTime, max(PunchTime) as outTime from TA_Tbl_RawData " +
            "where PunchTime>=@From and PunchTime<adddate(@To,1) group by SwipeCardNo, date(PunchTime)) r on r.SwipeCardNo=e.SwipeCardNo and r.d=dd.d ";
        const string employees = "from TA_Tbl_Employee e join " + days + " dd " + punches + "where e.Is_Active=1 and e.Is_Deleted=0 and (@Code='' or e.Employee_Code_Id=@Code)";
        DataSet ds = DBHelper.ExecuteDataSet(
            "select e.Employee_Code_Id, e.Employee_Name, date_format(dd.d,'%Y-%m-%d') as Date, time_format(r.inTime,'%H:%i') as InTime, time_format(r.outTime,'%H:%i') as OutTime, " +
            mark + " as Status " + employees + " order by dd.d, e.Employee_Code_Id; " +
            "select Employee_Code_Id, Employee_Name, if(Is_Active=1,'Active','Blocked') as Status from TA_Tbl_Employee where Is_Deleted=0 and (@Code='' or Employee_Code_Id=@Code) order by Is_Active, Employee_Code_Id; " +
            "select sum(st='P') as Present, sum(st='A') as Absent, sum(st='L') as LeaveTaken, count(*) as Total, date_format(d,'%Y-%m-%d') as Date from (select dd.d, " + mark + " as st " +
            employees + ") x group by d order by d; " +
            "select month(r.PunchTime) as Month, count(distinct e.Employee_Auto_Id, date(r.PunchTime)) as Present from TA_Tbl_RawData r join TA_Tbl_Employee e on e.SwipeCardNo=r.SwipeCardNo " +
            "where year(r.PunchTime)=@Year and e.Is_Deleted=0 and (@Code='' or e.Employee_Code_Id=@Code) group by month(r.PunchTime) order by Month; " +
            "select e.Employee_Code_Id, e.Employee_Name from TA_Tbl_Employee e where e.Is_Active=1 and e.Is_Deleted=0 and (@Code='' or e.Employee_Code_Id=@Code) and not exists(select 1 " +
            "from TA_Tbl_RawData r where r.SwipeCardNo=e.SwipeCardNo and r.PunchTime>=curdate()) and not exists(select 1 from TA_Tbl_LeaveApplication a where " +
            "a.Employee_Auto_Id=e.Employee_Auto_Id and a.Is_Deleted=0 and curdate() between a.From_Date and a.To_Date) order by e.Employee_Code_Id",
            "@From", from.Date, "@To", to.Date, "@Code", (employeeCode ?? "").Trim(), "@Year", selectedYear);
        if (isExport == 1 && flag == "BE") ds.Tables.RemoveAt(0);
        return ds;
    }
}
