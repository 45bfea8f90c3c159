using System;
using System.Data;
using DataAccessLayer;

/// <summary>Month closures of the companies (list, add, overlap check).</summary>
public partial class MonthClosureEventData
{
    /// <summary>Every month closure with its company's name (name), newest first; dates as dd-MMM-yyyy.</summary>
    public DataSet SelectMonthClosures()
    {
        return DBHelper.ExecuteDataSet("select m.MonthClosure_Id, concat(m.MonthClosure_Month, ' ', m.MonthClosure_Year) as Month, o.Level_Name as name, " +
            "date_format(m.MonthClosure_StartDate, '%d-%b-%Y') as StartDate, date_format(m.MonthClosure_EndDate, '%d-%b-%Y') as EndDate, " +
            "date_format(m.MonthClosure_ClosingDate, '%d-%b-%Y') as ClosingDate from TA_Tbl_MonthClosure m left join TA_Tbl_OrgLevel o on o.Level_Id=m.OrgLevel_Id " +
            "order by m.MonthClosure_StartDate desc, m.MonthClosure_Id desc");
    }

    /// <summary>How many of the company's closures overlap the period (dates as text the site's culture reads).</summary>
    public int CheckMonthClosure_Insert(int companyId, string startDate, string endDate)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_MonthClosure where OrgLevel_Id=@C and MonthClosure_StartDate<=@E and MonthClosure_EndDate>=@S",
            "@C", companyId, "@S", DateTime.Parse(startDate).Date, "@E", DateTime.Parse(endDate).Date));
    }

    /// <summary>Adds the company's closure of the month (dates as text the site's culture reads; the created date is not read: now).</summary>
    public void InsertMonthClosureDetails(int companyId, string month, int year, string startDate, string endDate, string closingDate, int userId, string createdDate, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_MonthClosure(OrgLevel_Id, MonthClosure_Month, MonthClosure_Year, MonthClosure_StartDate, MonthClosure_EndDate, " +
            "MonthClosure_ClosingDate, YearSettings_Id, Created_By, Created_Date) values(@C, @M, @Y, @S, @E, @Cl, @YS, @U, now())",
            "@C", companyId, "@M", month, "@Y", year, "@S", DateTime.Parse(startDate).Date, "@E", DateTime.Parse(endDate).Date, "@Cl", DateTime.Parse(closingDate).Date,
            "@YS", yearSettingsId, "@U", userId);
    }
}

public partial class MonthClosureEventData
{
    /// <summary>The closure's payroll as processed so far: per employee of its company (code and name filters, name with % for spaces),
    /// from the processed attendance of its period: hours worked, overtime, late and early hours, present, leave, holiday, absent days.</summary>
    public DataSet SelectTempPayrollDetails(int monthClosureId, string employeeCode, string employeeName)
    {
        Func<string, string> hrs = c => "round(sum(" + string.Format(Minutes, "p." + c) + ") / 60, 2)";
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, e.Employee_Name, " + hrs("HrsWork") + " as HoursWorked, " + hrs("NormOT") + " as NormalOT, " +
            hrs("OffOT") + " as WeekOffOT, " + hrs("HolOT") + " as HolidayOT, " + hrs("LateIn") + " as LateInHours, " + hrs("EarlyOut") + " as EarlyOutHours, " +
            "sum(p.LeaveType='P') as PresentDays, sum(p.LeaveType='L') as LeaveDays, sum(p.LeaveType='H') as Holidays, sum(p.LeaveType='A') as AbsentDays, " +
            "sum(p.LeaveType='LOP') as LOPDays, 0 as PermissionHours " +
            "from TA_Tbl_MonthClosure m join TA_Tbl_Employee e on find_in_set(e.Level_Id, @Nodes) or e.Level_Id=m.OrgLevel_Id " +
            "join TA_Tbl_ProcessedData p on p.Employee_Code_Id=e.SwipeCardNo and str_to_date(p.`Date`, '%d/%m/%Y') between m.MonthClosure_StartDate and m.MonthClosure_EndDate " +
            "where m.MonthClosure_Id=@Id and (@Code='' or e.Employee_Code_Id like concat(@Code, '%')) and (@Name='' or e.Employee_Name like concat('%', @Name, '%')) " +
            "group by e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name order by e.Employee_Code_Id",
            "@Id", monthClosureId, "@Code", employeeCode ?? "", "@Name", employeeName ?? "", "@Nodes", Nodes(monthClosureId));
    }

    /// <summary>The closure's company and the units under it, as a comma list.</summary>
    static string Nodes(int monthClosureId)
    {
        object company = DBHelper.ExecuteScalar("select OrgLevel_Id from TA_Tbl_MonthClosure where MonthClosure_Id=@Id", "@Id", monthClosureId);
        return company == null ? "" : new Rpt_Common().getNodes(Convert.ToInt32(company), "0") ?? "";
    }
}

public partial class MonthClosureEventData
{
    const string Period = "str_to_date(p.`Date`, '%d/%m/%Y') between @S and @E";
    const string OfLevels = "join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id and find_in_set(e.Level_Id, @Nodes)";

    /// <summary>The closure's process flag (0: its payroll is not processed yet).</summary>
    public int CheckMonthClosureProcessFlag(int monthClosureId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select coalesce(max(Process_Flag), 0) from TA_Tbl_MonthClosure where MonthClosure_Id=@Id", "@Id", monthClosureId));
    }

    /// <summary>Marks the closure's payroll processed.</summary>
    public void UpdateMonthClosureProcessFlag(int monthClosureId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_MonthClosure set Process_Flag=1 where MonthClosure_Id=@Id", "@Id", monthClosureId);
    }

    /// <summary>Days of the units' employees in the period (yyyy-MM-dd) whose punches the data process has not processed yet.</summary>
    public DataTable GetDiscrepanciesForPayroll(string startDate, string endDate, string levels, string userGroupName, int levelId)
    {
        return DBHelper.ExecuteDataTable("select e.Employee_Code_Id, e.Employee_Name, p.`Date` from TA_Tbl_ProcessedData p " + OfLevels + " where " + Period +
            " and p.LeaveType='' order by e.Employee_Code_Id", "@S", startDate, "@E", endDate, "@Nodes", (levels ?? "").Replace(" ", ""));
    }

    /// <summary>Empty when every day of the units' employees in the period is processed, else a message with the number of employees left.</summary>
    public string ProcessDataCountEmployees(string levels, DateTime start, DateTime end, string reprocessXml, string userGroupName, int levelId)
    {
        int n = Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct e.Employee_Auto_Id) from TA_Tbl_ProcessedData p " + OfLevels + " where " + Period + " and p.LeaveType=''",
            "@S", start.Date, "@E", end.Date, "@Nodes", (levels ?? "").Replace(" ", "")));
        return n == 0 ? string.Empty : "Data of " + n + " employee(s) in this period is not processed yet. Run the data processing first.";
    }

    /// <summary>As ProcessDataCountEmployees (no Arabic texts here).</summary>
    public string ProcessDataCountEmployees_Arabic(string levels, DateTime start, DateTime end, string reprocessXml, string userGroupName, int levelId)
    {
        return ProcessDataCountEmployees(levels, start, end, reprocessXml, userGroupName, levelId);
    }

    /// <summary>The closure's processed payroll per employee.</summary>
    public DataSet SelectMonthClosureDetailsForModifyGrid(int monthClosureId, int levelId, string startDate, string endDate, string closedDate)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, e.Employee_Name, s.PresentDays, s.AbsentDays, s.LeaveDays, s.WeekOffDays, s.HolidayDays, s.WorkedHours, " +
            "s.NormOTMins, s.LateMins, s.EarlyMins from TA_Tbl_PayrollSummary s join TA_Tbl_Employee e on e.Employee_Auto_Id=s.Employee_Auto_Id " +
            "where s.MonthClosure_Id=@Id order by e.Employee_Code_Id", "@Id", monthClosureId);
    }

    /// <summary>Additional week-offs of the employee: none are kept here (Addl_WeekOff_Day, Addl_WeekOff_Week).</summary>
    public DataTable GetAdditionalWeekOff(string employeeId, string date)
    {
        var t = new DataTable();
        t.Columns.Add("Addl_WeekOff_Day");
        t.Columns.Add("Addl_WeekOff_Week");
        return t;
    }

    /// <summary>Drops the closure's leave rows before a reprocess.</summary>
    public void DeletePayrollLeaveDetails(int monthClosureId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_PayrollLeave where MonthClosure_Id=@Id", "@Id", monthClosureId);
    }

    /// <summary>Deletes the closure with its processed payroll.</summary>
    public void DeleteMonthCloureDetails(string monthClosureId, int userId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_PayrollSummary where MonthClosure_Id=@Id; delete from TA_Tbl_PayrollDaily where MonthClosure_Id=@Id; " +
            "delete from TA_Tbl_PayrollLeave where MonthClosure_Id=@Id; delete from TA_Tbl_MonthClosure where MonthClosure_Id=@Id", "@Id", Convert.ToInt32(monthClosureId));
    }

    /// <summary>Minutes of an "h:m" or "h:m:s" text ('0', empty: 0).</summary>
    public const string Minutes = "coalesce(substring_index(nullif({0}, ''), ':', 1) * 60 + if({0} like '%:%', substring_index(substring_index({0}, ':', 2), ':', -1), 0), 0)";

    /// <summary>Fills the closure's payroll (per day and per employee of the units; codes: only those employees, a comma list) from the processed attendance of its period; returns the summary.</summary>
    public DataSet ProcessPayroll(int monthClosureId, string levels, string codes = "")
    {
        Func<string, string> m = c => string.Format(Minutes, "p." + c);
        const string from = " from TA_Tbl_MonthClosure mc join TA_Tbl_ProcessedData p on str_to_date(p.`Date`, '%d/%m/%Y') between mc.MonthClosure_StartDate and mc.MonthClosure_EndDate " +
            "join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id and find_in_set(e.Level_Id, @Nodes) where mc.MonthClosure_Id=@Id and (@Codes='' or find_in_set(e.Employee_Code_Id, @Codes))";
        const string picked = " and (@Codes='' or Employee_Auto_Id in (select Employee_Auto_Id from TA_Tbl_Employee where find_in_set(Employee_Code_Id, @Codes)))";
        return DBHelper.ExecuteDataSet("delete from TA_Tbl_PayrollDaily where MonthClosure_Id=@Id" + picked + "; delete from TA_Tbl_PayrollSummary where MonthClosure_Id=@Id" + picked + "; " +
            "insert into TA_Tbl_PayrollDaily(MonthClosure_Id, Employee_Auto_Id, Att_Date, Attn_Code, In_Time, Out_Time, WorkedHours, OTMins) " +
            "select @Id, e.Employee_Auto_Id, str_to_date(p.`Date`, '%d/%m/%Y'), p.LeaveType, if(p.InTime like '%:%', timestamp(str_to_date(p.`Date`, '%d/%m/%Y'), p.InTime), null), " +
            "if(p.OutTime like '%:%', timestamp(str_to_date(p.`Date`, '%d/%m/%Y'), p.OutTime), null), round(" + m("HrsWork") + " / 60, 2), " + m("NormOT") + from + "; " +
            "insert into TA_Tbl_PayrollSummary(MonthClosure_Id, Employee_Auto_Id, PresentDays, AbsentDays, LeaveDays, WeekOffDays, HolidayDays, WorkedHours, NormOTMins, WeekOffOTMins, " +
            "HolidayOTMins, LateMins, EarlyMins) select @Id, e.Employee_Auto_Id, sum(p.LeaveType='P'), sum(p.LeaveType='A'), sum(p.LeaveType='L'), sum(p.LeaveType='WO'), " +
            "sum(p.LeaveType='H'), round(sum(" + m("HrsWork") + ") / 60, 2), sum(" + m("NormOT") + "), sum(" + m("OffOT") + "), sum(" + m("HolOT") + "), sum(" + m("LateIn") + "), " +
            "sum(" + m("EarlyOut") + ")" + from + " group by e.Employee_Auto_Id; " +
            "select * from TA_Tbl_PayrollSummary where MonthClosure_Id=@Id", "@Id", monthClosureId, "@Nodes", (levels ?? "").Replace(" ", ""), "@Codes", codes ?? "");
    }
}
