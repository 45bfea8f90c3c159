using System.Data;
using DataAccessLayer;

/// <summary>The leave and permission daily report.</summary>
public partial class GetReports
{
    // The employee filters shared by both lists: units (comma list; empty: all), the manager the report is based on (0: all), the chosen reporting and sanctioning persons (0: any).
    const string DailyFilter = " and (@Levels='' or find_in_set(e.Level_Id, @Levels)) and (@Mgr=0 or e.Reporting_To=@Mgr or e.Leave_Sanc_Authority=@Mgr) " +
        "and (@Rep=0 or e.Reporting_To=@Rep) and (@Sanc=0 or e.Leave_Sanc_Authority=@Sanc)";

    /// <summary>The live leaves (not rejected or cancelled) that cover the day: type "P" planned (applied before the leave began), "U" unplanned (applied on or after). One table "Table".</summary>
    public DataSet SelectLeavePermissionDailyReport_Leaves_Angler(string date, string levels, string type, long managerId, long reportingTo, long sanctioning, int parentLevelId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, ifnull(l.Level_Name,'') as LevelName, " +
            "a.From_Date, a.To_Date, a.No_Of_Days, ifnull(t.LeaveType, a.Type_Of_Leave) as LeaveType, a.Leave_Status, ifnull(a.Reason,'') as Reason from TA_Tbl_LeaveApplication a " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id " +
            "where a.Is_Deleted=0 and a.Leave_Status not in ('Rejected','Cancelled') and @Day between a.From_Date and a.To_Date " +
            "and (ifnull(a.Application_Date, a.From_Date) < a.From_Date) = (@Type='P')" + DailyFilter + " order by e.Employee_Code_Id",
            "@Day", ReportDay(date), "@Type", type, "@Levels", (levels ?? "").Trim(), "@Mgr", managerId, "@Rep", reportingTo, "@Sanc", sanctioning);
    }

    /// <summary>The live permissions (not rejected) of the day: type "P" planned, "U" unplanned (UnPlanned: applied after the day). One table "Table".</summary>
    public DataSet SelectLeavePermissionDailyReport_Permission_Angler(string date, string levels, string type, long managerId, long reportingTo, long sanctioning, int parentLevelId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, ifnull(l.Level_Name,'') as LevelName, " +
            "p.Permission_Date, p.Permission_FromTime, p.Permission_ToTime, p.Permission_Hours, p.Permission_Status, ifnull(p.Permission_Reason,'') as Reason from TA_Tbl_LeavePermission p " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "where p.Is_Deleted=0 and p.Permission_Status<>'Rejected' and p.Permission_Date=@Day and p.UnPlanned=(@Type='U')" +
            DailyFilter + " order by e.Employee_Code_Id, p.Permission_FromTime",
            "@Day", ReportDay(date), "@Type", type, "@Levels", (levels ?? "").Trim(), "@Mgr", managerId, "@Rep", reportingTo, "@Sanc", sanctioning);
    }

    /// <summary>The company's header details (as getHeader), in a data set.</summary>
    public DataSet getHeader1_Angler(int levelId)
    {
        DataSet header = new DataSet();
        header.Tables.Add(getHeader(levelId).Copy());
        return header;
    }

    static System.DateTime? ReportDay(string date)
    {
        System.DateTime day;
        return System.DateTime.TryParse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out day) ? day.Date : (System.DateTime?)null;
    }
}

public partial class EmployeeEventData
{
    /// <summary>"-Select-" then the live employees whom someone reports to (Name, employee_id).</summary>
    public DataSet SelectReportingPerson_Angler() { return Authorities("Reporting_To"); }

    /// <summary>"-Select-" then the live employees who sanction someone's leave (Name, employee_id).</summary>
    public DataSet SelectSanctioningPerson_Angler() { return Authorities("Leave_Sanc_Authority"); }

    static DataSet Authorities(string column)
    {
        return DBHelper.ExecuteDataSet("select '-Select-' as Name, '-Select-' as employee_id union all (select trim(concat(a.Employee_Name,' ',ifnull(a.Employee_LastName,''))), cast(a.Employee_Auto_Id as char) " +
            "from TA_Tbl_Employee a where a.Is_Active=1 and exists(select 1 from TA_Tbl_Employee e where e." + column + "=a.Employee_Auto_Id) order by a.Employee_Name)");
    }
}
