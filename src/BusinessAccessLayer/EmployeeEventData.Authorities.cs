using System.Data;
using DataAccessLayer;

/// <summary>An employee's authorities by code.</summary>
public partial class EmployeeEventData
{
    /// <summary>The reporting person (Reporting_To) and sanctioning authority (Leave_Sanc_Authority) of the employee with this code.</summary>
    public DataSet GetReportingToSanctionAuthorityByCodeID(string employeeCode)
    {
        return DBHelper.ExecuteDataSet("select Reporting_To, Leave_Sanc_Authority from TA_Tbl_Employee where Employee_Code_Id=@C", "@C", employeeCode ?? "");
    }
}
