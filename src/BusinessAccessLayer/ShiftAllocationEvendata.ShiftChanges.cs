using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>An employee's allocated shifts day by day, the temporary allocation's month rows, and the employee picker of the shift exchange.</summary>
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

/// <summary>The nearest shift allocation's save.</summary>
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

/// <summary>The shift re-allocation: the chosen employees come as the grid's XML (EmployeeAutoID elements).</summary>
public partial class ShiftAllocationEvendata
{
    static string IdsOf(string xml) => string.Join(",", System.Text.RegularExpressions.Regex.Matches(xml ?? "", @"<EmployeeAutoID>(\d+)</EmployeeAutoID>")
        .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));

    /// <summary>The chosen employees holding (any day of their allocations) a shift that the new shift, worked the day before, runs into (first table:
    /// EmployeeAutoID), and their codes as one text (second table).</summary>
    public DataSet SelectOverLappedEmployee(int newShiftId, int loginEmpAutoId, string xml)
    {
        string days = string.Join(", ", Enumerable.Range(1, 31).Select(d => "a.Day" + d + "Shift"));
        string held = "select distinct a.EmployeeId, s2.Shift_Id from (select * from TA_Tbl_PermanentShiftAllocation union all select * from TA_Tbl_TemporaryShiftAllocation) a " +
            "join TA_Tbl_Shift s2 on s2.Shift_Id in (" + days + ") where find_in_set(a.EmployeeId, @Ids)";
        string over = "select distinct h.EmployeeId as EmployeeAutoID from (" + held + ") h join TA_Tbl_Shift s1 on s1.Shift_Id=@S join TA_Tbl_Shift s2 on s2.Shift_Id=h.Shift_Id " +
            "where time_to_sec(s1.Shift_EndTime) + if(s1.Shift_EndTime <= s1.Shift_StartTime, 86400, 0) > time_to_sec(s2.Shift_StartTime) + 86400";
        return DBHelper.ExecuteDataSet(over + "; select group_concat(e.Employee_Code_Id order by e.Employee_Code_Id separator ', ') from TA_Tbl_Employee e where e.Employee_Auto_Id in (" + over + ")",
            "@Ids", IdsOf(xml), "@S", newShiftId);
    }

    /// <summary>Sets the days (a list "DayNShift = case DayNShift when old then new else DayNShift end") of the month of the chosen employees, in the permanent and the temporary allocation.</summary>
    public void ShiftReAllocation(string columns, int year, int month, string loginEmpAutoId, string xml)
    {
        if ((columns ?? "").Split(',').Any(c => !System.Text.RegularExpressions.Regex.IsMatch(c, @"^Day(\d{1,2})Shift = case Day\1Shift when -?\d+ then -?\d+ else Day\1Shift end$"))) return;
        foreach (string t in new[] { "TA_Tbl_PermanentShiftAllocation", "TA_Tbl_TemporaryShiftAllocation" })
            DBHelper.ExecuteNonQuery("update " + t + " set " + columns + " where Year=@Y and Month=@M and find_in_set(EmployeeId, @Ids)", "@Y", year, "@M", month, "@Ids", IdsOf(xml));
    }

    /// <summary>The chosen employees' processed days of the dates that ran on the old shift take the day's allocated shift (temporary, else permanent).</summary>
    public void ShiftReAllocation_Reprocess_ProcessedData(DateTime from, DateTime to, string xml, int previousShiftId)
    {
        string day = "day(str_to_date(p.`Date`, '%d/%m/%Y'))", days = "";
        for (int i = 1; i <= 31; i++) days += " when " + i + " then {0}.Day" + i + "Shift";
        DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id " +
            "left join TA_Tbl_PermanentShiftAllocation pa on pa.EmployeeId=e.Employee_Auto_Id and pa.Year=year(str_to_date(p.`Date`, '%d/%m/%Y')) and pa.Month=month(str_to_date(p.`Date`, '%d/%m/%Y')) " +
            "left join TA_Tbl_TemporaryShiftAllocation ta on ta.EmployeeId=e.Employee_Auto_Id and ta.Year=pa.Year and ta.Month=pa.Month " +
            "set p.Shift_Id=coalesce(nullif(case " + day + string.Format(days, "ta") + " end, 0), case " + day + string.Format(days, "pa") + " end) " +
            "where find_in_set(e.Employee_Auto_Id, @Ids) and p.Shift_Id=@Old and str_to_date(p.`Date`, '%d/%m/%Y') between @F and @T " +
            "and coalesce(nullif(case " + day + string.Format(days, "ta") + " end, 0), case " + day + string.Format(days, "pa") + " end) > 0",
            "@Ids", IdsOf(xml), "@Old", previousShiftId, "@F", from.Date, "@T", to.Date);
    }
    /// <summary>As above, for clock details (kept by data processing).</summary>
    public void ShiftReAllocation_Reprocess_ClockDetails(DateTime from, DateTime to, string xml) { }
    /// <summary>As above, for manual entries (kept by data processing).</summary>
    public void ShiftReAllocation_Reprocess_ManualEntry(DateTime from, DateTime to, string xml) { }
    /// <summary>As above, for raw punches (kept by data processing).</summary>
    public void ShiftReAllocation_Reprocess_RawData(DateTime from, DateTime to, string xml) { }
}
