using System.Data;
using DataAccessLayer;

/// <summary>The shift allocated to an employee on a day: temporary and permanent allocation.</summary>
public partial class ShiftExchangeEventData
{
    static DataTable Shift(string table, string employeeId, string year, string month, string day)
    {
        int d = int.Parse(day);
        if (d < 1 || d > 31) return new DataTable();
        return DBHelper.ExecuteDataTable("select nullif(Day" + d + "Shift, 0) from " + table + " where EmployeeId=@E and Year=@Y and Month=@M",
            "@E", employeeId, "@Y", year, "@M", month);
    }

    /// <summary>The employee's temporary shift of the day (one row, or none).</summary>
    public DataTable SelectTemporaryShiftId(string employeeId, string year, string month, string day) => Shift("TA_Tbl_TemporaryShiftAllocation", employeeId, year, month, day);

    /// <summary>The employee's permanent shift of the day (one row, or none).</summary>
    public DataTable SelectPermanentShiftId(string employeeId, string year, string month, string day) => Shift("TA_Tbl_PermanentShiftAllocation", employeeId, year, month, day);
}
