using System.Data;
using DataAccessLayer;

/// <summary>The employee's permissions that a leave application meets (the leave application add page).</summary>
public partial class LeaveApplicationEventData
{
    // A permission in force: not deleted, not rejected.
    const string LivePermission = "Is_Deleted=0 and Permission_Status<>'Rejected'";

    /// <summary>The employee's permissions in force (permission_Date, Permission_FromTime, Permission_ToTime) before the leave period (LeaveBeforePermission: on the day after it),
    /// after it (LeaveAfterPermission: on the day before it) or on it (LeaveOnPermission: on its days); no row when none.</summary>
    public DataSet CheckLeaveBeforeAfterWithPermission(string fromDate, string toDate, string mode, int employeeId)
    {
        string day = mode == "LeaveBeforePermission" ? "Permission_Date=@To + interval 1 day" : mode == "LeaveAfterPermission" ? "Permission_Date=@From - interval 1 day" : "Permission_Date between @From and @To";
        return DBHelper.ExecuteDataSet("select Permission_Date as permission_Date, Permission_FromTime, Permission_ToTime from TA_Tbl_LeavePermission where Employee_Auto_Id=@Emp and " + LivePermission +
            " and " + day + " order by Permission_Date, Permission_FromTime", "@Emp", employeeId, "@From", D(fromDate), "@To", D(toDate));
    }

    /// <summary>How many permissions in force the employee has on the days of the period.</summary>
    public int CheckLeaveWithPermission(string fromDate, string toDate, int employeeId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePermission where Employee_Auto_Id=@Emp and " + LivePermission + " and Permission_Date between @From and @To",
            "@Emp", employeeId, "@From", D(fromDate), "@To", D(toDate)));
    }
}
