using System;
using System.Data;
using System.IO;
using DataAccessLayer;

/// <summary>The employees chosen for an allocation (per login) and the permanent allocation's months.</summary>
public partial class ShiftAllocationEvendata
{
    /// <summary>The employees the login chose (EmpID auto id, EmployeeId code, EmployeeName, LoginEmployeeId).</summary>
    public DataSet SelectEmployeeDetails(int loginEmployeeId)
    {
        return DBHelper.ExecuteDataSet("select EmpID, EmployeeId, EmployeeName, LoginEmployeeId from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L order by EmployeeId", "@L", loginEmployeeId);
    }

    /// <summary>Adds an employee to the login's choice (once).</summary>
    public void InsertEmpDetails(int empId, string empCode, string empName, int loginEmployeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_TempShiftAllocation (EmpID, EmployeeId, EmployeeName, LoginEmployeeId) select @E, @C, @N, @L from dual " +
            "where not exists (select 1 from TA_Tbl_TempShiftAllocation where EmpID=@E and LoginEmployeeId=@L)", "@E", empId, "@C", empCode, "@N", empName, "@L", loginEmployeeId);
    }

    /// <summary>Takes an employee out of the login's choice.</summary>
    public void DeleteEmpDetails(int empId, int loginEmployeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_TempShiftAllocation where EmpID=@E and LoginEmployeeId=@L", "@E", empId, "@L", loginEmployeeId);
    }

    /// <summary>Empties the login's choice.</summary>
    public void DeleteEmpShiftDetails(int loginEmployeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L", "@L", loginEmployeeId);
    }

    /// <summary>An employee's code and name ("Employee Name").</summary>
    public DataSet GetEmployee(int empId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Code_Id, Employee_Name as `Employee Name` from TA_Tbl_Employee where Employee_Auto_Id=@E", "@E", empId);
    }

    /// <summary>An employee by code (what the view's rows show) or else by auto id; Employee_Id: the auto id the allocation rows carry.</summary>
    public DataSet EmployeeInformation(string employee)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id as Employee_Id, Employee_Code_Id, Employee_Name from TA_Tbl_Employee where Is_Deleted=0 and (Employee_Code_Id=@E or Employee_Auto_Id=@E) " +
            "order by Employee_Code_Id=@E desc limit 1", "@E", employee);
    }

    /// <summary>The live patterns of a company (and those of no company).</summary>
    public DataSet SelectShiftPatternForShiftAllocation(int companyId)
    {
        return DBHelper.ExecuteDataSet("select ShiftPattern_Id, Pattern_Name from TA_Tbl_ShiftPattern where Isdeleted=0 and Level_Id in (0, @C) order by Pattern_Name", "@C", companyId);
    }

    /// <summary>The live rosters of a company (and those of no company).</summary>
    public DataSet SelectShiftRoasterForShiftAllocation(int companyId)
    {
        return DBHelper.ExecuteDataSet("select ShiftRoaster_Id, ShiftRoaster_Name from TA_Tbl_ShiftRoaster where IsDeleted=0 and Level_Id in (0, @C) order by ShiftRoaster_Name", "@C", companyId);
    }

    /// <summary>A pattern's row (Shift_days, Day1_Shift..).</summary>
    public DataSet Shiftpattern(int patternId)
    {
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_ShiftPattern where ShiftPattern_Id=@Id", "@Id", patternId);
    }

    /// <summary>Gives each employee of the xml (rows with EmpID) a permanent row for the month when there is none.</summary>
    public void InsertShiftAllocation(int year, int month, int loginEmployeeId, string createdOn, string startDate, string employeesXml)
    {
        DataSet ds = new DataSet();
        if (!string.IsNullOrEmpty(employeesXml)) ds.ReadXml(new StringReader(employeesXml));
        if (ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("EmpID")) return;
        foreach (DataRow r in ds.Tables[0].Rows)
            DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_PermanentShiftAllocation (EmployeeId, Year, Month) values (@E, @Y, @M)", "@E", Convert.ToInt32(r["EmpID"]), "@Y", year, "@M", month);
    }

    /// <summary>Runs the allocation's own update (built by the page from numbers and ids only).</summary>
    public void UpdateShiftAllocation(string updateSql)
    {
        if (!string.IsNullOrEmpty(updateSql) && updateSql.StartsWith("UPDATE ", System.StringComparison.OrdinalIgnoreCase) && updateSql.IndexOf(" WHERE ", System.StringComparison.OrdinalIgnoreCase) > 0) DBHelper.ExecuteNonQuery(updateSql);
    }

    /// <summary>Sets the days (a list "DayNShift=0,...") of a month of the employees the login chose, in the permanent and the temporary allocation.</summary>
    public void Update_ShiftAllocation(string columns, int year, int month, string loginEmployeeId)
    {
        if (!System.Text.RegularExpressions.Regex.IsMatch(columns ?? "", @"^Day\d{1,2}Shift=0(,Day\d{1,2}Shift=0)*$")) return;
        foreach (string t in new[] { "TA_Tbl_PermanentShiftAllocation", "TA_Tbl_TemporaryShiftAllocation" })
            DBHelper.ExecuteNonQuery("update " + t + " set " + columns + " where Year=@Y and Month=@M and EmployeeId in (select EmpID from TA_Tbl_TempShiftAllocation where LoginEmployeeId=@L)",
                "@Y", year, "@M", month, "@L", loginEmployeeId);
    }

    /// <summary>The shift (permanent P_, temporary T_) of an employee on the day before the first and after the last date; nulls where none.</summary>
    public DataSet SelectPermanentTemporaryShiftDates(DateTime before, DateTime after, string employeeId)
    {
        return DBHelper.ExecuteDataSet("select " + Day("TA_Tbl_PermanentShiftAllocation", "@F") + " as P_FromShiftId, " + Day("TA_Tbl_PermanentShiftAllocation", "@T") + " as P_ToShiftId, " +
            Day("TA_Tbl_TemporaryShiftAllocation", "@F") + " as T_FromShiftId, " + Day("TA_Tbl_TemporaryShiftAllocation", "@T") + " as T_ToShiftId",
            "@F", before.Date, "@T", after.Date, "@E", employeeId);
    }

    static string Day(string table, string date)
    {
        string c = "case day(" + date + ")";
        for (int i = 1; i <= 31; i++) c += " when " + i + " then Day" + i + "Shift";
        return "(select nullif(" + c + " end, 0) from " + table + " where EmployeeId=@E and Year=year(" + date + ") and Month=month(" + date + "))";
    }

    /// <summary>The first leave of the chosen employees in from–to: its message key ("" when none).</summary>
    public DataSet CheckLeaveAndPermissionWhileDeleteEmpShift(string loginEmployeeId, string fromDate, string toDate, string mode)
    {
        if (mode == "SEC" || mode == "SRA") // The shift exchange names the two employees (auto ids, comma list), the re-allocation its grid's XML
            return DBHelper.ExecuteDataSet("select case when exists (select 1 from TA_Tbl_LeaveApplication a where find_in_set(a.Employee_Auto_Id, @L) and a.Is_Deleted=0 " +
                "and a.From_Date<=@T and a.To_Date>=@F) then @Key else '' end as Result", "@Key", mode == "SEC" ? "Alert_LeaveExistsCannotExchangeShift" : "Alert_LeaveExistsCannotReAllocateShift",
                "@L", mode == "SRA" ? IdsOf(loginEmployeeId) : (loginEmployeeId ?? "").Replace(" ", ""), "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date);
        return DBHelper.ExecuteDataSet("select case when exists (select 1 from TA_Tbl_LeaveApplication a join TA_Tbl_TempShiftAllocation t on t.EmpID=a.Employee_Auto_Id and t.LoginEmployeeId=@L " +
            "where a.Is_Deleted=0 and a.From_Date<=@T and a.To_Date>=@F) then 'Alert_LeaveExistsCannotDeleteShift' else '' end as Result",
            "@L", loginEmployeeId, "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date);
    }

    /// <summary>The chosen employees' processed attendance of the dates is due again: rebuilt from their punches (first in, last out), not processed.</summary>
    public void ShiftAllocationReprocess_ProcessedData(DateTime from, DateTime to, string loginEmployeeId)
    {
        const string cards = "(select e.SwipeCardNo from TA_Tbl_TempShiftAllocation t join TA_Tbl_Employee e on e.Employee_Auto_Id=t.EmpID where t.LoginEmployeeId=@L)";
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ProcessedData where Employee_Code_Id in " + cards + " and str_to_date(`Date`, '%d/%m/%Y') between @F and @T; " +
            "insert into TA_Tbl_ProcessedData(Employee_Code_Id, `Date`, InTime, OutTime, LeaveType) select Clk_EmpId, Clk_InDate, Clk_InTime, Clk_OutTime, '' from TA_Tbl_ClockDetails " +
            "where Clk_EmpId in " + cards + " and str_to_date(Clk_InDate, '%d/%m/%Y') between @F and @T", "@L", loginEmployeeId, "@F", from.Date, "@T", to.Date);
    }
    /// <summary>As above, for clock details (kept by data processing).</summary>
    public void ShiftAllocationReprocess_ClockDetails(DateTime from, DateTime to, string loginEmployeeId) { }
    /// <summary>As above, for manual entries (kept by data processing).</summary>
    public void ShiftAllocationReprocess_ManualEntry(DateTime from, DateTime to, string loginEmployeeId) { }
    /// <summary>As above, for raw punches (kept by data processing).</summary>
    public void ShiftAllocationReprocess_RawData(DateTime from, DateTime to, string loginEmployeeId) { }
    /// <summary>An employee's attendance of the dates is due again (kept by data processing).</summary>
    public void ReprocessEmployeeData(DateTime from, DateTime to, string empAutoId) { }
}

public partial class ShiftAllocationEvendata
{
    /// <summary>Imports the rows (Employee_Code_Id, Year, Mon, Day1..Day31: shift short names, 'Off' or empty) into the permanent allocation; the weekdays of
    /// the list (1 Sunday .. 7 Saturday) become off; with skip, days already allocated stay. Answers the rows refused (Employee_Id, Year, Month, RawData) or a "Msg:" row.</summary>
    public DataSet EmployeeShiftAllcationImport(string xml, string daysOfWeekOff, bool skip)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(new StringReader(xml));
        DataTable bad = new DataTable("Table");
        foreach (string c in new[] { "Employee_Id", "Year", "Month", "RawData" }) bad.Columns.Add(c);
        string[] off = (daysOfWeekOff ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        int done = 0;
        foreach (DataRow r in (ds.Tables.Count > 0 ? ds.Tables[0].Rows : new DataTable().Rows))
        {
            // The xml has no schema: an empty cell of every row is no column at all.
            Func<string, string> cell = c => r.Table.Columns.Contains(c) ? Convert.ToString(r[c]).Trim() : "";
            string code = cell("Employee_Code_Id");
            object emp = DBHelper.ExecuteScalar("select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@C and Is_Deleted=0", "@C", code);
            int year, month;
            int.TryParse(cell("Year"), out year);
            string mon = cell("Mon");
            if (!int.TryParse(mon, out month)) { DateTime m; month = DateTime.TryParseExact(mon, new[] { "MMM", "MMMM" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out m) ? m.Month : 0; }
            string set = "";
            bool ok = emp != null && year > 1900 && month >= 1 && month <= 12;
            for (int d = 1; ok && d <= DateTime.DaysInMonth(year, month); d++)
            {
                string s = cell("Day" + d);
                int shift = 0;
                if (Array.IndexOf(off, ((int)new DateTime(year, month, d).DayOfWeek + 1).ToString()) >= 0 || s.Equals("Off", StringComparison.OrdinalIgnoreCase)) shift = -1;
                else if (s != "")
                {
                    object id = DBHelper.ExecuteScalar("select Shift_Id from TA_Tbl_Shift where Isdeleted=0 and Shift_ShortName=@S limit 1", "@S", s);
                    if (id == null) ok = false; else shift = Convert.ToInt32(id);
                }
                set += (set == "" ? "" : ",") + "Day" + d + "Shift=" + (skip ? "if(Day" + d + "Shift<>0,Day" + d + "Shift," + shift + ")" : shift.ToString());
            }
            if (!ok) { bad.Rows.Add(code, cell("Year"), mon, string.Join(",", r.ItemArray)); continue; }
            DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_PermanentShiftAllocation (EmployeeId, Year, Month) values (@E, @Y, @M); update TA_Tbl_PermanentShiftAllocation set " + set +
                " where EmployeeId=@E and Year=@Y and Month=@M", "@E", emp, "@Y", year, "@M", month);
            done++;
        }
        DataSet result = new DataSet();
        if (bad.Rows.Count > 0) result.Tables.Add(bad);
        else { DataTable t = result.Tables.Add("Table"); t.Columns.Add("Message"); t.Rows.Add("Msg: " + done + " imported"); }
        return result;
    }
}

public partial class ShiftAllocationEvendata
{
    /// <summary>The live, active employees in the units of the list that the user may see (a group of individual users: the user), narrowed by code, name (begins with),
    /// category, type and religion (0: any): Employee_Id (auto id), Employee_Code_Id, "Employee Name".</summary>
    public DataSet SelectEmployeeForShiftAlloc(int empAutoId, string nodes, string userGroupName, string gradeLevel, string empCode, int levelId, string empName, int category, int type, int religion)
    {
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name as `Employee Name` from TA_Tbl_Employee e " +
            "where e.Is_Deleted=0 and e.Is_Active=1 and find_in_set(e.Level_Id, @Nodes) and (@Code='' or e.Employee_Code_Id=@Code) and e.Employee_Name like concat(@Name, '%') " +
            "and (@Cat=0 or e.Category_Id=@Cat) and (@Type=0 or e.Type_Id=@Type) and (@Rel=0 or e.Religion_Id=@Rel) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1 or e.Employee_Auto_Id=@Self) order by e.Employee_Code_Id",
            "@Nodes", (nodes ?? "").Replace(" ", ""), "@Code", empCode ?? "", "@Name", (empName ?? "").Trim(), "@Cat", category, "@Type", type, "@Rel", religion, "@Group", userGroupName ?? "", "@Self", empAutoId);
    }
}
