using System.Data;
using DataAccessLayer;

/// <summary>Permissions: the employee's permission policy, shifts and the mail ids of the reporting and sanctioning authorities.</summary>
public partial class PermissionEventData
{
    /// <summary>The permission rules of the employee's leave policy (PermissionBeforeLeave/PermissionAfterLeave as 'True'/'False').</summary>
    public DataSet GetMaxNoOfHours_ByLeavePolicy(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select p.Permission_MaxHrs_Month, p.Permission_MaxInstances_Month, p.Permission_MaxHrs_Instance, " +
            "case when p.PermissionBeforeLeave=1 then 'True' else 'False' end as PermissionBeforeLeave, case when p.PermissionAfterLeave=1 then 'True' else 'False' end as PermissionAfterLeave " +
            "from TA_Tbl_EmpLeavePolicy e join TA_Tbl_LeavePolicy p on p.Policy_Id=e.Policy_Id where e.Employee_Auto_Id=@Emp order by e.Emp_LeavePolicy_Id desc limit 1", "@Emp", employeeId);
    }

    /// <summary>The shift of the employee on a day (its permanent allocation; 0 when none).</summary>
    public DataSet GetShiftID(string employeeCodeId, int year, int month, int day)
    {
        return DBHelper.ExecuteDataSet("select ifnull((select a.Day" + System.Math.Max(1, System.Math.Min(31, day)) + "Shift from TA_Tbl_PermanentShiftAllocation a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId " +
            "where e.Employee_Code_Id=@Code and a.Year=@Year and a.Month=@Month limit 1),0) as Shift_Id", "@Code", employeeCodeId, "@Year", year, "@Month", month);
    }

    /// <summary>A shift's start and end times.</summary>
    public DataSet GetShiftTime(int shiftId)
    {
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_Shift where Shift_Id=@Id", "@Id", shiftId);
    }

    /// <summary>The mail id (EmailId) of the employee's reporting authority.</summary>
    public DataSet SelectMailIdOfReportingTo(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select r.Email_Id as EmailId, r.Employee_Auto_Id, r.Employee_Auto_Id as Employee_Id from TA_Tbl_Employee e join TA_Tbl_Employee r on r.Employee_Auto_Id=e.Reporting_To where e.Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>The mail id (EmailId) of the employee's leave sanctioning authority.</summary>
    public DataSet SelectMailIdOfSanctionAuthority(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select r.Email_Id as EmailId, r.Employee_Auto_Id, r.Employee_Auto_Id as Employee_Id from TA_Tbl_Employee e join TA_Tbl_Employee r on r.Employee_Auto_Id=e.Leave_Sanc_Authority where e.Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }
}
