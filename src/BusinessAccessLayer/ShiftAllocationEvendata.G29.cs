using System;
using System.Data;
using DataAccessLayer;

/// <summary>G29: an employee's allocated shifts day by day, the temporary allocation's month rows, and the employee picker of the shift exchange.</summary>
public partial class ShiftAllocationEvendata
{
    static DataSet ShiftsForDates(string table, DateTime from, DateTime to, string employeeId)
    {
        DataTable t = new DataTable("Table");
        t.Columns.Add("EmployeeId"); t.Columns.Add("ShiftDate", typeof(DateTime)); t.Columns.Add("ShiftId", typeof(int));
        for (DateTime d = from.Date; d <= to.Date; d = d.AddDays(1))
        {
            object s = DBHelper.ExecuteScalar("select Day" + d.Day + "Shift from " + table + " where EmployeeId=@E and Year=@Y and Month=@M", "@E", employeeId, "@Y", d.Year, "@M", d.Month);
            if (s != null && s != DBNull.Value) t.Rows.Add(employeeId, d, Convert.ToInt32(s));
        }
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    /// <summary>The permanent shift of each day of the dates that has a month row (EmployeeId, ShiftDate, ShiftId).</summary>
    public DataSet SelectPermanentShiftAllocationForDates(DateTime from, DateTime to, string employeeId) => ShiftsForDates("TA_Tbl_PermanentShiftAllocation", from, to, employeeId);

    /// <summary>The temporary shift of each day of the dates that has a month row (EmployeeId, ShiftDate, ShiftId).</summary>
    public DataSet SelectTemporarayShiftAllocationForDates(DateTime from, DateTime to, string employeeId) => ShiftsForDates("TA_Tbl_TemporaryShiftAllocation", from, to, employeeId);

    /// <summary>1 when the employee has a temporary allocation row for the month, else 0.</summary>
    public int CheckTempShiftAllocation(int employeeId, int year, int month)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_TemporaryShiftAllocation where EmployeeId=@E and Year=@Y and Month=@M", "@E", employeeId, "@Y", year, "@M", month));
    }

    /// <summary>Gives the employee an empty temporary allocation row for the month.</summary>
    public void InsertTempShiftAllocation(int employeeId, int year, int month, int createdBy, string createdOn, string startDate)
    {
        DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_TemporaryShiftAllocation (EmployeeId, Year, Month) values (@E, @Y, @M)", "@E", employeeId, "@Y", year, "@M", month);
    }

    /// <summary>The live, active employees of the units that the user may see, narrowed by code, name (begins with), category and type (0: any):
    /// Employee_Id, Employee_Code_Id, "Employee Name".</summary>
    public DataSet SelectEmployeeforpopup(int empAutoId, string nodes, string userGroupName, string gradeLevel, int levelId, string empCode, string empName, int category, int type, string isFrom)
    {
        return SelectEmployeeForShiftAlloc(empAutoId, nodes, userGroupName, gradeLevel, (empCode ?? "").Trim(), levelId, empName, category, type, 0);
    }
}

/// <summary>G29: the nearest shift allocation's save.</summary>
public partial class ShiftAllocationEvendata
{
    /// <summary>Allocates the shift to the employee on the day (temporary allocation, which goes before the permanent one) and to the day's processed record.</summary>
    public void InsertNearestShiftDetails(int empAutoId, DateTime day, int shiftId)
    {
        DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_TemporaryShiftAllocation (EmployeeId, Year, Month) values (@E, @Y, @M); " +
            "update TA_Tbl_TemporaryShiftAllocation set Day" + day.Day + "Shift=@S where EmployeeId=@E and Year=@Y and Month=@M; " +
            "update TA_Tbl_ProcessedData set Shift_Id=@S where `Date`=@D and Employee_Code_Id=(select SwipeCardNo from TA_Tbl_Employee where Employee_Auto_Id=@E)",
            "@E", empAutoId, "@Y", day.Year, "@M", day.Month, "@S", shiftId, "@D", day.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
    }
}
