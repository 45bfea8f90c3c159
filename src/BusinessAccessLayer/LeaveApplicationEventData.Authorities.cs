using System.Data;
using DataAccessLayer;

/// <summary>An employee's authorities, as the on-duty sanction page reads them.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The employee's reporting and sanctioning authorities (Reporting_To, Leave_Sanc_Authority) and their names (ReportingToEmployee, SanctioningEmployee).</summary>
    public DataTable GetApprovalAuthorityIds(int employeeId)
    {
        return DBHelper.ExecuteDataTable("select e.Reporting_To, e.Leave_Sanc_Authority, ifnull(r.Employee_Name,'') as ReportingToEmployee, ifnull(s.Employee_Name,'') as SanctioningEmployee " +
            "from TA_Tbl_Employee e left join TA_Tbl_Employee r on r.Employee_Auto_Id=e.Reporting_To left join TA_Tbl_Employee s on s.Employee_Auto_Id=e.Leave_Sanc_Authority where e.Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }
}
