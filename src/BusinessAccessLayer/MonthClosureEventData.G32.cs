using System;
using System.Data;
using DataAccessLayer;

/// <summary>G32: month closures of the companies (list, add, overlap check).</summary>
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
        const string mins = "coalesce(substring_index(p.{0}, ':', 1) * 60 + if(p.{0} like '%:%', substring_index(substring_index(p.{0}, ':', 2), ':', -1), 0), 0)";
        Func<string, string> hrs = c => "round(sum(" + string.Format(mins, c) + ") / 60, 2)";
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
