using System;
using DataAccessLayer;

/// <summary>Shift exchange business methods (the shift of a day, for the manual entry).</summary>
public partial class ShiftExchangeEventData
{
    /// <summary>The shift allocated to the employee with this code on the day (temporary allocation first, then permanent); 0 when none.</summary>
    public int SelectShiftId(string employeeCode, string year, string month, string day)
    {
        int d = Convert.ToInt32(day);
        if (d < 1 || d > 31) return 0;
        string col = "Day" + d + "Shift";
        return Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull((select nullif(t." + col + ",0) from TA_Tbl_TemporaryShiftAllocation t join TA_Tbl_Employee e on e.Employee_Auto_Id=t.EmployeeId " +
            "where e.Employee_Code_Id=@Code and t.Year=@Y and t.Month=@M limit 1), ifnull((select p." + col + " from TA_Tbl_PermanentShiftAllocation p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.EmployeeId " +
            "where e.Employee_Code_Id=@Code and p.Year=@Y and p.Month=@M limit 1),0))", "@Code", employeeCode ?? "", "@Y", Convert.ToInt32(year), "@M", Convert.ToInt32(month)));
    }
}
