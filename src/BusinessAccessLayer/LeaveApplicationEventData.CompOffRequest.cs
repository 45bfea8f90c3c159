using System.Data;
using DataAccessLayer;

public partial class LeaveApplicationEventData
{
    /// <summary>A comp-off request (TA_Tbl_Compensation) with its employee: E_Employee_Id, Employee_Id (code), FromDate (duty date), ApplicationDate, DayWorked, times, WorkedHours, Comp_Status, Reason (also Employee_FirstName, LevelName, Compensation_Id, Process_RecID).</summary>
    public DataSet SelectCompensationDatabyid(int compensationId)
    {
        return DBHelper.ExecuteDataSet(CompensationColumns + "where c.Compensation_Id=@Id", "@Id", compensationId);
    }
}

public partial class LeaveApplicationEventData
{
    /// <summary>The employee's reporting and sanctioning authorities (Reporting_To, Leave_Sanc_Authority).</summary>
    public DataSet GetReportingToSanctionAuthorityforID(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select ifnull(Reporting_To,0) as Reporting_To, ifnull(Leave_Sanc_Authority,0) as Leave_Sanc_Authority from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }
}
