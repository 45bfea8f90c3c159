using System.Data;
using DataAccessLayer;

/// <summary>Who may sanction (approve) or forward applications, as the bulk sanction pages ask.</summary>
public partial class PermissionEventData
{
    /// <summary>How many employees have the user as their sanctioning authority (first column).</summary>
    public DataSet CheckSanctioningPerson(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as SanctionCount from TA_Tbl_Employee where Leave_Sanc_Authority=@E and Is_Active=1", "@E", empAutoId);
    }

    /// <summary>How many employees report to the user (first column).</summary>
    public DataSet CheckReportingPerson(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as ReportingCount from TA_Tbl_Employee where Reporting_To=@E and Is_Active=1", "@E", empAutoId);
    }

    /// <summary>The employee's reporting person (first column and Reporting_to; 0 when none).</summary>
    public DataSet CheckODForwardingPerson(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(Reporting_To,0) as Reporting_to from TA_Tbl_Employee where Employee_Auto_Id=@E", "@E", employeeId);
    }

    /// <summary>The employee's sanctioning authority (first column and Leave_Sanc_Authority; 0 when none).</summary>
    public DataSet CheckODApprovalPerson(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(Leave_Sanc_Authority,0) as Leave_Sanc_Authority from TA_Tbl_Employee where Employee_Auto_Id=@E", "@E", employeeId);
    }
}
