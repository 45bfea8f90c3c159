using DataAccessLayer;

/// <summary>Encashment and bulk approval.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>Counts cashed days (negative: given back) as availed on the employee's balance of the leave type in the active year.</summary>
    public void updateYearclosureEncashment(string employeeId, double days, int leaveTypeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmpLeaveBalance(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, NoOffLeaveAvailed) " +
            "select @Emp, @Type, YearSettings_Id, greatest(@Days,0) from TA_Tbl_YearSettings where Is_Active=1 " +
            "on duplicate key update NoOffLeaveAvailed=greatest(NoOffLeaveAvailed+@Days,0)", "@Emp", System.Convert.ToInt32(employeeId), "@Type", leaveTypeId, "@Days", days);
    }
}
