using System;
using DataAccessLayer;

/// <summary>Year closure: the leave balances carried from one year into the next.</summary>
public partial class YearClosureEventdata
{
    /// <summary>How many of the employee's year closure balances are closed: then the employee's leave policy can't be changed.</summary>
    public int CheckYearClosed(int employeeId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearClosure where Employee_Auto_Id=@Emp and Is_Closed=1", "@Emp", employeeId));
    }
}
