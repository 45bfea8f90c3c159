using System;
using System.Data;
using DataAccessLayer;

/// <summary>The leave sanction pages: the applications to sanction, and the sanction itself.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The applications (not deleted) of employees in the units (a list of unit ids, or one unit with the units under it; empty: all), of the statuses
    /// ("All"/empty: every status; a list "A,B" or "A','B"), whose period meets from–to, narrowed by card number, name and code; to (authority &gt; 0) those
    /// reporting to or sanctioned by the authority. Newest first: LeaveApplication_Id, EmployeeName, ApplicationDate and Duration ("from - to", dd/MM/yyyy), Status.</summary>
    internal static DataTable SanctionList(int authority, string levelId, string status, DateTime? from, DateTime? to, string card, string name, string code)
    {
        string levels = (levelId ?? "").Trim();
        if (levels != "" && levels != "0" && !levels.Contains(","))
            levels = new Rpt_Common().getNodes(Convert.ToInt32(levels), "0") is string nodes && nodes != "" ? nodes : levels;
        if (levels == "0") levels = "";
        string statuses = (status ?? "").Replace("'", "").Trim();
        if (statuses == "All" || statuses == "-Select Status-") statuses = "";
        return DBHelper.ExecuteDataTable("select a.LeaveApp_Id as LeaveApplication_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, e.Employee_Code_Id, " +
            "date_format(a.Application_Date,'%d/%m/%Y') as ApplicationDate, concat(date_format(a.From_Date,'%d/%m/%Y'),' - ',date_format(a.To_Date,'%d/%m/%Y')) as Duration, a.Leave_Status as Status, " +
            "case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, a.No_Of_Days * 1e0 as NumberOfDays, a.Reason " +
            "from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id " +
            "where a.Is_Deleted=0 and (@Levels='' or find_in_set(e.Level_Id, @Levels)) and (@Status='' or find_in_set(a.Leave_Status, @Status)) " +
            "and (@From is null or a.To_Date>=@From) and (@To is null or a.From_Date<=@To) and (@Card='' or e.SwipeCardNo like concat('%',@Card,'%')) " +
            "and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) and (@Code='' or e.Employee_Code_Id like concat('%',@Code,'%')) " +
            "and (@Auth=0 or e.Reporting_To=@Auth or e.Leave_Sanc_Authority=@Auth) and a.Employee_Auto_Id<>@Auth order by a.LeaveApp_Id desc",
            "@Levels", levels, "@Status", statuses.Replace(" ", ""), "@From", from, "@To", to, "@Card", (card ?? "").Trim(), "@Name", (name ?? "").Replace("''", "'").Trim(),
            "@Code", (code ?? "").Replace("''", "'").Trim(), "@Auth", authority);
    }

    /// <summary>A date as the pages pass it (yyyy-MM-dd, or M/d/yyyy), null when empty or not a date.</summary>
    internal static DateTime? SanctionDay(string date)
    {
        DateTime value;
        if (DateTime.TryParseExact((date ?? "").Trim(), new[] { "yyyy-MM-dd", "M/d/yyyy", "dd-MMM-yyyy" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
            return value;
        return null;
    }

    /// <summary>Every application to sanction in the units (super administrator).</summary>
    public DataTable GetLeaveSanctionDetailsForSuperAdmin(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName, string employeeCodeId,
        string userGroupName, short parentLevelId, int pageIndex, int pageSize)
    {
        return SanctionList(0, levelId, status, SanctionDay(fromDate), SanctionDay(toDate), swipeCardNo, employeeName, employeeCodeId);
    }

    /// <summary>The applications the employee sanctions (as reporting or sanctioning authority) in the units.</summary>
    public DataTable GetLeaveSanctionDetails(int empAutoId, string levelId, string status, DateTime fromDate, DateTime toDate, string swipeCardNo, string employeeName, string employeeCodeId,
        string userGroupName, short parentLevelId, int pageIndex, int pageSize)
    {
        return SanctionList(empAutoId, levelId, status, fromDate, toDate, swipeCardNo, employeeName, employeeCodeId);
    }

    /// <summary>The applicant's reporting and sanctioning authorities (Reporting_To, Leave_Sanc_Authority).</summary>
    public DataSet SelectReportingToSanctionAuthority(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(e.Reporting_To,0) as Reporting_To, ifnull(e.Leave_Sanc_Authority,0) as Leave_Sanc_Authority from TA_Tbl_LeaveApplication a " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where a.LeaveApp_Id=@Id", "@Id", leaveApplicationId);
    }

    /// <summary>The days of the leave type remaining to the employee in the active year (RemainingNoOfLeaves); no row when the type is not in the employee's policy.</summary>
    public DataSet GetRemainingNumberOfLeaves(int employeeId, int leaveTypeId)
    {
        int year = Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(YearSettings_Id),0) from TA_Tbl_YearSettings where Is_Active=1"));
        return GetRemainingNumberOfLeavesForLeaveApplication(employeeId, leaveTypeId, year);
    }

    /// <summary>How many applications of the leave type, not borrowed and still to sanction (Pending, Forwarded), the employee has before the period.</summary>
    public int CheckLeaveExistsBeforeBorrow(string fromDate, string toDate, int leaveTypeId, int employeeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and LeaveType_Id=@Type and Borrow_Leave=0 and Is_Deleted=0 " +
            "and Leave_Status in ('Pending','Forwarded') and From_Date<@From", "@Emp", employeeId, "@Type", leaveTypeId, "@From", D(fromDate)));
    }

    /// <summary>Sets the application's status and the sanctioning remarks.</summary>
    public void UpdateLeaveApplicationSanction(int leaveApplicationId, string status, string remarks, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeaveApplication set Leave_Status=@Status, Remarks=@Remarks, Modified_By=@By, Modified_Date=now() where LeaveApp_Id=@Id",
            "@Id", leaveApplicationId, "@Status", status, "@Remarks", (remarks ?? "").Replace("''", "'"), "@By", modifiedBy);
    }

    /// <summary>Adds the sanctioning remarks (when any) to the application's comments.</summary>
    public void UpdateLeaveApplicationConversation(int leaveApplicationId, string status, int commentsBy, string remarks, int employeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LeaveConversation(LeaveApp_Id, Emp_Id, Comments, TimeStamp) select @Id, @Emp, @Remarks, now() from dual where @Remarks<>''",
            "@Id", leaveApplicationId, "@Emp", employeeId, "@Remarks", (remarks ?? "").Replace("''", "'").Trim());
    }
}

/// <summary>The sanction list of the other approval flow.</summary>
public partial class LeaveApplicationEventData_Angler
{
    public DataTable GetLeaveSanctionDetailsForSuperAdmin(string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, short parentLevelId)
    {
        return LeaveApplicationEventData.SanctionList(0, levelId, status, LeaveApplicationEventData.SanctionDay(fromDate), LeaveApplicationEventData.SanctionDay(toDate), swipeCardNo, employeeName, employeeCodeId);
    }

    public DataTable GetLeaveSanctionDetails(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, short parentLevelId)
    {
        return LeaveApplicationEventData.SanctionList(empAutoId, levelId, status, LeaveApplicationEventData.SanctionDay(fromDate), LeaveApplicationEventData.SanctionDay(toDate), swipeCardNo, employeeName, employeeCodeId);
    }
}
