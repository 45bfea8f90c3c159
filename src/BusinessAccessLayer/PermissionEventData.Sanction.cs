using System;
using System.Data;
using DataAccessLayer;

/// <summary>The permission sanction pages: the permissions to sanction, and the sanction itself.</summary>
public partial class PermissionEventData
{
    /// <summary>The permissions (not deleted) of employees in the units (one unit with the units under it, or a list; empty/"0": all), of the statuses ("All"/empty: every status;
    /// a list "A,B"; "Reject" reads "Rejected"), whose day falls in from–to, narrowed by card number, name and code; to (authority &gt; 0) those reporting to or sanctioned by the authority.
    /// Newest first: Permission_Id, LevelId, Employee_Code_Id, EmployeeName, Permission_AppliedDate, Permission_FromTime, Permission_ToTime, Permission_Hours, Permission_Status, LevelName, Permission_Reason.</summary>
    internal static DataTable SanctionList(int authority, string levelId, string status, string fromDate, string toDate, string card, string name, string code)
    {
        string levels = (levelId ?? "").Trim();
        if (levels != "" && levels != "0" && !levels.Contains(","))
            levels = new Rpt_Common().getNodes(Convert.ToInt32(levels), "0") is string nodes && nodes != "" ? nodes : levels;
        if (levels == "0") levels = "";
        string statuses = (status ?? "").Replace("'", "").Replace(" ", "").Trim();
        if (statuses == "All" || statuses == "-SelectStatus-") statuses = "";
        statuses = string.Join(",", Array.ConvertAll(statuses.Split(','), s => s == "Reject" ? "Rejected" : s));
        return DBHelper.ExecuteDataTable("select p.Permission_Id, ifnull(e.Level_Id,0) as LevelId, e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, " +
            "p.Permission_AppliedDate, p.Permission_FromTime, p.Permission_ToTime, p.Permission_Hours, p.Permission_Status, ifnull(l.Level_Name,'') as LevelName, ifnull(p.Permission_Reason,'') as Permission_Reason from TA_Tbl_LeavePermission p " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where p.Is_Deleted=0 and (@Levels='' or find_in_set(e.Level_Id, @Levels)) " +
            "and (@Status='' or find_in_set(p.Permission_Status, @Status)) and (@From is null or p.Permission_Date>=@From) and (@To is null or p.Permission_Date<=@To) " +
            "and (@Card='' or e.SwipeCardNo like concat('%',@Card,'%')) and (@Name='' or concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,'')) like concat('%',@Name,'%')) " +
            "and (@Code='' or e.Employee_Code_Id like concat('%',@Code,'%')) and (@Auth=0 or e.Reporting_To=@Auth or e.Leave_Sanc_Authority=@Auth) and p.Employee_Auto_Id<>@Auth " +
            "order by p.Permission_FromTime desc, p.Permission_Id desc",
            "@Levels", levels, "@Status", statuses, "@From", LeaveApplicationEventData.SanctionDay(fromDate), "@To", LeaveApplicationEventData.SanctionDay(toDate),
            "@Card", (card ?? "").Trim(), "@Name", (name ?? "").Replace("''", "'").Trim(), "@Code", (code ?? "").Replace("''", "'").Trim(), "@Auth", authority);
    }

    /// <summary>Every permission to sanction in the units (super administrator).</summary>
    public DataTable GetPermissionSanctionDetailsForSuperAdmin(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName,
        string employeeCodeId, string userGroupName, short parentLevelId, int pageIndex, int pageSize)
    {
        return PermissionEventData_Angler.AppliedDateAsText(SanctionList(0, levelId, status, fromDate, toDate, swipeCardNo, employeeName, employeeCodeId));
    }

    /// <summary>The permissions the employee sanctions (as reporting or sanctioning authority) in the units.</summary>
    public DataTable GetPermissionSanctionDetails(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName,
        string employeeCodeId, string userGroupName, short parentLevelId, int pageIndex, int pageSize)
    {
        return SanctionList(empAutoId, levelId, status, fromDate, toDate, swipeCardNo, employeeName, employeeCodeId);
    }

    /// <summary>Sets the permission's status and the sanctioning remarks.</summary>
    public void UpdatePermissionSanction(int permissionId, string status, string remarks, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeavePermission set Permission_Status=@Status, Remarks=@Remarks, Modified_By=@By, Modified_Date=now() where Permission_Id=@Id",
            "@Id", permissionId, "@Status", status, "@Remarks", (remarks ?? "").Replace("''", "'"), "@By", modifiedBy);
    }
}

public partial class LeaveApplicationEventData
{
    /// <summary>The permission's applicant's reporting and sanctioning authorities (Reporting_To, Leave_Sanc_Authority).</summary>
    public DataSet SelectReportingToSanctionAuthorityForPermission(int permissionId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(e.Reporting_To,0) as Reporting_To, ifnull(e.Leave_Sanc_Authority,0) as Leave_Sanc_Authority from TA_Tbl_LeavePermission p " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where p.Permission_Id=@Id", "@Id", permissionId);
    }
}

public partial class LeaveApplicationEventData_Angler
{
    public DataSet GetRecordsCountLeaveReportingTo(int empAutoId) { return new LeaveApplicationEventData().GetRecordsCountLeaveReportingTo(empAutoId); }

    public DataSet GetRecordsCountLeaveSanction(int empAutoId) { return new LeaveApplicationEventData().GetRecordsCountLeaveSanction(empAutoId); }

    public DataSet GetEmployeeGroupName(int empAutoId) { return new LeaveApplicationEventData().GetEmployeeGroupName(empAutoId); }

    public void UpdateProcessedDataFlag(int employeeId, string fromDate, string toDate, int mode) { new LeaveApplicationEventData().UpdateProcessedDataFlag(employeeId, fromDate, toDate, mode); }
}

public partial class PermissionEventData_Angler
{
    /// <summary>The permission with its employee, as the other flow's sanction page reads it: times as 'yyyy-MM-dd hh:mm:ss AM', IsDeleted, who entered it (Emp_Id).</summary>
    public DataTable GetPermissionByPermissionId(int permissionId) { return PermissionEventData.PermissionWithEmployee(permissionId, "%h:%i:%s %p"); }

    public void UpdatePermissionApplicationConversation(int permissionId, string status, int commentsBy, string comments, int employeeId) { data.UpdatePermissionApplicationConversation(permissionId, status, commentsBy, comments, employeeId); }

    public void UpdatePermissionSanction(int permissionId, string status, string remarks, int modifiedBy) { data.UpdatePermissionSanction(permissionId, status, remarks, modifiedBy); }
}
