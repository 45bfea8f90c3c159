using System.Data;
using DataAccessLayer;

/// <summary>Report data for the report pages.</summary>
public partial class GetReports
{
    /// <summary>The live organization units (id, Name, parentid) for the organization tree.</summary>
    public DataSet SelectLevelDetails()
    {
        return DBHelper.ExecuteDataSet("select Level_Id as id, Level_Name as Name, Parent_Id as parentid from TA_Tbl_OrgLevel where Is_Deleted=0 order by Level_Name");
    }

    /// <summary>The live organization units (id, Name, parentid) that a user group's level rights allow (none kept or "0": every unit).</summary>
    public DataSet SelectLevelDetailsBasedOnRights(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select o.Level_Id as id, o.Level_Name as Name, o.Parent_Id as parentid from TA_Tbl_OrgLevel o " +
            "left join (select r.LevelId from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName=@Group limit 1) r on 1=1 " +
            "where o.Is_Deleted=0 and (ifnull(r.LevelId,'') in ('', '0') or find_in_set(o.Level_Id, r.LevelId)) order by o.Level_Name", "@Group", userGroupName ?? "");
    }
}

/// <summary>The report viewer's data.</summary>
public partial class GetReports
{
    const string RptName = "concat_ws(' ', e.Employee_Name, nullif(e.Employee_MiddleName,''), nullif(e.Employee_LastName,''))";

    /// <summary>The reports' employees (e, with unit o, designation t): live ones matching the codes (comma list), the name (spaces: any text),
    /// the units (comma list; empty: every unit) and the unit chosen with those under it, the group's level rights ("0" or none: every unit),
    /// category, type, card (part, or a comma list of cards or codes), designation, gender ("Both" or empty: any) and, when reports go by reporting (@Self &gt; 0), that employee and who reports to them.</summary>
    const string RptEmployees = "from TA_Tbl_Employee e left join TA_Tbl_OrgLevel o on o.Level_Id=e.Level_Id left join TA_Tbl_Title t on t.TitleId=e.Title_Id " +
        "left join (select r.LevelId from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName=@Group limit 1) lr on 1=1 " +
        "where e.Is_Deleted=0 and (@Codes='' or find_in_set(e.Employee_Code_Id, @Codes)) and " + RptName + " like concat('%', replace(@Name,' ','%'), '%') " +
        "and (@Levels='' or find_in_set(e.Level_Id, @Levels)) and (ifnull(lr.LevelId,'') in ('','0') or find_in_set(e.Level_Id, lr.LevelId)) " +
        "and (@Parent<=0 or e.Level_Id in (with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@Parent union all " +
        "select c.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel c join u on c.Parent_Id=u.Level_Id where u.Depth<50) select Level_Id from u)) " +
        "and (@Category<=0 or e.Category_Id=@Category) and (@Type<=0 or e.Type_Id=@Type) and (@Card='' or e.SwipeCardNo like concat('%',@Card,'%') or find_in_set(e.SwipeCardNo, replace(@Card,' ','')) or find_in_set(e.Employee_Code_Id, replace(@Card,' ',''))) " +
        "and (@Designation<=0 or e.Title_Id=@Designation) and (ifnull(@Gender,'') in ('','Both') or e.Gender=@Gender) " +
        "and (@Self<=0 or e.Employee_Auto_Id=@Self or e.Reporting_To=@Self) ";

    static object[] RptArgs(string codes, string name, string levels, int parent, string group, int category, int type, string card, int designation, string gender, long self, params object[] more)
    {
        var args = new System.Collections.Generic.List<object> { "@Codes", (codes ?? "").Replace(" ", ""), "@Name", (name ?? "").Trim(), "@Levels", (levels ?? "").Replace(" ", ""),
            "@Parent", parent, "@Group", group ?? "", "@Category", category, "@Type", type, "@Card", (card ?? "").Trim(), "@Designation", designation, "@Gender", gender ?? "", "@Self", self };
        args.AddRange(more);
        return args.ToArray();
    }

    /// <summary>A date the report pages pass (the display format, or yyyy-MM-dd); null when empty or not a date.</summary>
    public static System.DateTime? RptDate(string text)
    {
        System.DateTime d;
        string format = System.Convert.ToString(DBHelper.ExecuteScalar("select Setting_Value from TA_Tbl_Settings where Setting_Name='MDateFormat'"));
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        if (System.DateTime.TryParseExact((text ?? "").Trim(), new[] { format == "" ? "dd-MMM-yyyy" : format, "dd-MMM-yyyy", "yyyy-MM-dd" }, inv, System.Globalization.DateTimeStyles.None, out d)
            || System.DateTime.TryParse((text ?? "").Trim(), inv, System.Globalization.DateTimeStyles.None, out d))
            return d.Date;
        return null;
    }

    /// <summary>The answer of a report whose data the program does not hold yet (processed attendance, applications, overtime, audit, payroll): no rows.</summary>
    static DataSet NoRows(int tables = 1)
    {
        var ds = new DataSet();
        for (int i = 0; i < tables; i++) ds.Tables.Add(i == 0 ? "Table" : "Table" + i);
        return ds;
    }

    /// <summary>The report header's from and to dates in the display format (one row; none when neither is a date).</summary>
    public DataTable GetDateMonth(string dtFrom, string dtTo)
    {
        var dt = new DataTable();
        dt.Columns.Add("FromDate");
        dt.Columns.Add("ToDate");
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        string format = System.Convert.ToString(DBHelper.ExecuteScalar("select ifnull(max(Setting_Value),'dd-MMM-yyyy') from TA_Tbl_Settings where Setting_Name='MDateFormat'"));
        if (from != null || to != null)
            dt.Rows.Add(from == null ? "" : from.Value.ToString(format, System.Globalization.CultureInfo.InvariantCulture), to == null ? "" : to.Value.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
        return dt;
    }

    /// <summary>Year, month and day of the from date (first row) and the to date (second row); no rows unless both are dates.</summary>
    public DataTable GetDateMonthYear(string dtFrom, string dtTo)
    {
        var dt = new DataTable();
        dt.Columns.Add("Year", typeof(int));
        dt.Columns.Add("Month", typeof(int));
        dt.Columns.Add("Day", typeof(int));
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from != null && to != null)
            foreach (var d in new[] { from.Value, to.Value }) dt.Rows.Add(d.Year, d.Month, d.Day);
        return dt;
    }

    /// <summary>The unit's header for a report: name, address, contacts and logo.</summary>
    public DataTable getHeader(int levelId)
    {
        return DBHelper.ExecuteDataTable("select Level_Name as name, Description, City as city, State, Country, Zip, Phone1, Fax1, Email, Web_Address, Logo as logo " +
            "from TA_Tbl_OrgLevel where Level_Id=@Id", "@Id", levelId);
    }

    /// <summary>The first live top unit (minID; null when none).</summary>
    public DataSet getMinLevel()
    {
        return DBHelper.ExecuteDataSet("select min(Level_Id) as minID from TA_Tbl_OrgLevel where Parent_Id=0 and Is_Deleted=0");
    }

    /// <summary>The live shifts' ids and short names.</summary>
    public DataTable GetShiftShortNameWithOutTime()
    {
        return DBHelper.ExecuteDataTable("select Shift_Id, Shift_ShortName from TA_Tbl_Shift where Isdeleted=0 order by Shift_Id");
    }

    /// <summary>The working days of a month (number or name) of a year: its days less the days of its live holidays (TotalWokingDays; no rows when not a month).</summary>
    public DataSet SelectTotalWorkingDays(string month, string year)
    {
        System.DateTime first;
        int m, y;
        if (!int.TryParse(year, out y) || y < 1 || y > 9999) return NoRows();
        if (!int.TryParse(month, out m) && System.DateTime.TryParseExact(month ?? "", new[] { "MMMM", "MMM" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out first)) m = first.Month;
        if (m < 1 || m > 12) return NoRows();
        first = new System.DateTime(y, m, 1);
        return DBHelper.ExecuteDataSet("with recursive d as (select @First as Day union all select Day + interval 1 day from d where Day < @Last) " +
            "select count(*) as TotalWokingDays from d where not exists (select 1 from TA_Tbl_Holiday h where h.Is_Deleted=0 and d.Day between h.Holiday_FromDate and h.Holiday_ToDate)",
            "@First", first, "@Last", first.AddMonths(1).AddDays(-1));
    }

    /// <summary>The employees' details; status "Active"/"InActive" (anything else: both), card option "Exists"/"NotExists" (anything else: any).</summary>
    public DataSet SelectEmployee(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string empStatus, string userGroupName,
        string gradeLevel, string swipeOption, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, e.Gender, o.Level_Name as LevelName, t.TitleName as Designation, " +
            "c.CategoryName, ty.TypeName, e.Date_Of_Joining, e.SwipeCardNo, e.Email_Id, e.Mobile_Number, if(e.Is_Active=1,'Active','InActive') as Status " +
            RptEmployees.Replace("where e.Is_Deleted=0", "left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id left join TA_Tbl_EmployeeType ty on ty.TypeId=e.Type_Id where e.Is_Deleted=0") +
            "and (@Status not in ('Active','InActive') or e.Is_Active=(@Status='Active')) " +
            "and (@Swipe<>'Exists' or ifnull(e.SwipeCardNo,'')<>'') and (@Swipe<>'NotExists' or ifnull(e.SwipeCardNo,'')='') order by Employee_Name",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@Status", empStatus ?? "", "@Swipe", swipeOption ?? ""));
    }

    /// <summary>The passports and visas that expire between the dates (either empty: no bound), soonest first.</summary>
    public DataSet SelectDocumentExpiry(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        string one = "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, '{0}' as Document, e.{0}_No as DocumentNo, " +
            "e.{0}_ExpiryDate as ExpiryDate " + RptEmployees + "and e.{0}_ExpiryDate is not null and (@From is null or e.{0}_ExpiryDate>=@From) and (@To is null or e.{0}_ExpiryDate<=@To) ";
        return DBHelper.ExecuteDataSet(string.Format(one, "Passport") + "union all " + string.Format(one, "Visa") + "order by ExpiryDate, Employee_Name",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@From", RptDate(dtFrom), "@To", RptDate(dtTo)));
    }

    /// <summary>The employees' official record with its effective dates (unit, designation, category, type, pay), of those who joined by the to date (or without a joining date).</summary>
    public DataSet SelectEmployeeHistory(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, e.Date_Of_Joining, o.Level_Name as LevelName, e.Level_EffDate, " +
            "t.TitleName as Designation, e.Title_EffDate, c.CategoryName, e.Category_EffDate, ty.TypeName, e.Type_EffDate, e.Basic_Salary, e.Basic_Salary_EffDate, " +
            "if(e.Is_Active=1,'Active','InActive') as Status, e.InActive_Date " +
            RptEmployees.Replace("where e.Is_Deleted=0", "left join TA_Tbl_EmployeeCategory c on c.CategoryId=e.Category_Id left join TA_Tbl_EmployeeType ty on ty.TypeId=e.Type_Id where e.Is_Deleted=0") +
            "and (@To is null or e.Date_Of_Joining is null or e.Date_Of_Joining<=@To) order by Employee_Name",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@To", RptDate(dtTo)));
    }

    /// <summary>The history in Arabic: the program keeps one set of names, so the same record.</summary>
    public DataSet SelectEmployeeHistory_Arabic(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return SelectEmployeeHistory(dtFrom, dtTo, empId, shft, employeeName, level, category, type, userGroupName, gradeLevel, swipeCard, parentLevelId, designation, gender, empAutoId);
    }

    /// <summary>The active employees with no leave policy over any part of the dates (either empty: no bound).</summary>
    public DataSet LeavePolicyNotAllocationReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, e.Gender " + RptEmployees +
            "and e.Is_Active=1 and not exists (select 1 from TA_Tbl_EmpLeavePolicy p where p.Employee_Auto_Id=e.Employee_Auto_Id " +
            "and (@To is null or p.From_Date is null or p.From_Date<=@To) and (@From is null or p.To_Date is null or p.To_Date>=@From)) order by Employee_Name",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@From", RptDate(dtFrom), "@To", RptDate(dtTo)));
    }

    /// <summary>The leave balances carried by a year's closure (year settings id), per employee and leave type.</summary>
    public DataSet SelectYearClosureReport(string level, string employeeName, string yearSettingsId, string empId, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId)
    {
        int year;
        int.TryParse(yearSettingsId, out year);
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, lt.LeaveType, y.Balance, " +
            "if(y.Is_Closed=1,'Closed','Open') as ClosureStatus, ys.From_Date as YearFrom, ys.To_Date as YearTo " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_YearClosure y on y.Employee_Auto_Id=e.Employee_Auto_Id and y.YearSettings_Id=@Year " +
            "join TA_Tbl_LeaveType lt on lt.LeaveType_Id=y.LeaveType_Id join TA_Tbl_YearSettings ys on ys.YearSettings_Id=y.YearSettings_Id where e.Is_Deleted=0") +
            "order by Employee_Name, lt.LeaveType",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@Year", year));
    }

    /// <summary>The terminals' punches of the employees (by card) between the dates (either empty: no bound); process type 0 every punch, 1 the processed ones
    /// (their card's processed day has an attendance code, as NonProcessed reads it), 2 the others; with the names, status (Process) and remedy (Resolution) that the Excel
    /// exports read. Its callers pass the login's own employee whatever the reporting choice, so that is a filter only when reports go by reporting, as in the late, early, hours and deviation reports.</summary>
    public DataSet RawData(string dtFrom, string dtTo, string empId, string employeeName, string userGroupName, int parentLevelId, int category, int type, int designation,
        string gender, int processType, int empAutoId)
    {
        System.DateTime? to = RptDate(dtTo);
        const string done = "exists(select 1 from TA_Tbl_ProcessedData p where p.Employee_Code_Id=r.SwipeCardNo and p.`Date`=date_format(r.PunchTime, '%d/%m/%Y') and p.LeaveType<>'')";
        return DBHelper.ExecuteDataSet("select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, r.SwipeCardNo, date(r.PunchTime) as PunchDate, " +
            "time_format(r.PunchTime,'%H:%i:%s') as PunchTime, ifnull(tm.Terminal_Name, tm.Terminal_ReaderID) as Terminal, r.PunchValue, " + RptName + " as EmployeeName, " +
            "ifnull(tm.Terminal_Name, tm.Terminal_ReaderID) as Terminal_Name, r.PunchValue as PunchType, if(" + done + ", 'Processed', 'Not Processed') as Process, " +
            "if(" + done + ", 'Processed', 'Process the day''s attendance') as Resolution " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join TA_Tbl_RawData r on r.SwipeCardNo=e.SwipeCardNo left join TA_Tbl_Terminal tm on tm.Terminal_Id=r.Terminal_Id where e.Is_Deleted=0") +
            "and (@Process=0 or (@Process=1)=exists(select 1 from TA_Tbl_ProcessedData p where p.Employee_Code_Id=r.SwipeCardNo and p.`Date`=date_format(r.PunchTime, '%d/%m/%Y') and p.LeaveType<>'')) " +
            "and (@From is null or r.PunchTime>=@From) and (@To is null or r.PunchTime<@To) order by Employee_Name, r.PunchTime",
            RptArgs(empId, employeeName, "", parentLevelId, userGroupName, category, type, "", designation, gender, ReportingEmployee(empAutoId),
                "@Process", processType, "@From", RptDate(dtFrom), "@To", to == null ? (object)null : to.Value.AddDays(1)));
    }

    /// <summary>The dashboard's raw data: every punch of the employees between the dates.</summary>
    public DataSet RawDataDashBoard(string dtFrom, string dtTo, string empId, string employeeName, string userGroupName, short parentLevelId, int category, int type, int designation,
        string gender, int empAutoId)
    {
        return RawData(dtFrom, dtTo, empId, employeeName, userGroupName, parentLevelId, category, type, designation, gender, 0, empAutoId);
    }
}

/// <summary>The shift reports' data (the shift allocations: a shift id for each day of a month; -1 off, 0 none).</summary>
public partial class GetReports
{
    /// <summary>The allocation's shift on a day (@Day) from the allocation row of alias a.</summary>
    static string DayShift(string a, string day = "@Day")
    {
        var days = new System.Text.StringBuilder();
        for (int i = 1; i <= 31; i++) days.Append(", ").Append(a).Append(".Day").Append(i).Append("Shift");
        return "elt(day(" + day + ")" + days + ")";
    }

    /// <summary>The employees of the shift reports (status "Active"/"InActive", anything else: both): empAutoId, Employee_Id (code), empname, name (unit), TitleName, Gender, Report_Exclude.</summary>
    public DataSet SelectEmployeeShiftNotAlloc(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string empStatus,
        string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, long empAutoId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id as empAutoId, e.Employee_Code_Id as Employee_Id, " + RptName + " as empname, o.Level_Name as name, t.TitleName, e.Gender, " +
            "e.Report_Exclude " + RptEmployees + "and (@Status not in ('Active','InActive') or e.Is_Active=(@Status='Active')) order by empname",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@Status", empStatus ?? ""));
    }

    /// <summary>How many allocations (permanent or temporary) give the employee a shift or an off on the day column ("Day1Shift".."Day31Shift") of the month.</summary>
    public int SelectShiftNotAllocatedEmployees(string dayColumn, int empAutoId, int year, int month)
    {
        if (!System.Text.RegularExpressions.Regex.IsMatch(dayColumn ?? "", "^Day([1-9]|[12][0-9]|3[01])Shift$")) return 0;
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select (select count(*) from TA_Tbl_PermanentShiftAllocation where EmployeeId=@Emp and Year=@Year and Month=@Month and " + dayColumn + "<>0)" +
            " + (select count(*) from TA_Tbl_TemporaryShiftAllocation where EmployeeId=@Emp and Year=@Year and Month=@Month and " + dayColumn + "<>0)",
            "@Emp", empAutoId, "@Year", year, "@Month", month));
    }

    static DataSet ShiftOnDay(string table, string date, string level, string empId, string employeeName, int category, int type, string userGroupName, string swipeCard,
        short parentLevelId, int designation, string gender, int shft, long empAutoId)
    {
        return DBHelper.ExecuteDataSet("select s.ShiftId, e.Employee_Auto_Id as EmployeeId, e.Employee_Code_Id, sh.Shift_ShortName, " + RptName + " as empname, o.Level_Name as name, t.TitleName, e.Gender " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join (select EmployeeId, " + DayShift("a") + " as ShiftId from " + table + " a where a.Year=year(@Day) and a.Month=month(@Day)) s " +
            "on s.EmployeeId=e.Employee_Auto_Id left join TA_Tbl_Shift sh on sh.Shift_Id=s.ShiftId where e.Is_Deleted=0") +
            "and (@Shift<=0 or s.ShiftId=@Shift) order by empname",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@Day", RptDate(date), "@Shift", shft));
    }

    /// <summary>The permanent allocation's shift of each employee on the date (ShiftId -1: off, 0: none), of one shift (shft &gt; 0) or every one.</summary>
    public DataSet SelectPermanentShiftReport(string date, string level, string empId, string employeeName, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, int shft, long empAutoId)
    {
        return ShiftOnDay("TA_Tbl_PermanentShiftAllocation", date, level, empId, employeeName, category, type, userGroupName, swipeCard, parentLevelId, designation, gender, shft, empAutoId);
    }

    /// <summary>The temporary allocation's shift of each employee on the date, as the permanent one.</summary>
    public DataSet SelectTempShiftReport(string date, string level, string empId, string employeeName, int category, int type, string userGroupName, string gradeLevel,
        string swipeCard, short parentLevelId, int designation, string gender, int shft, long empAutoId)
    {
        return ShiftOnDay("TA_Tbl_TemporaryShiftAllocation", date, level, empId, employeeName, category, type, userGroupName, swipeCard, parentLevelId, designation, gender, shft, empAutoId);
    }

    /// <summary>The allocation's months from the from date's month to the to date's (either empty: no bound): name, code, Year, Month, Day1Shift..Day31Shift,
    /// Gender, then the unit, designation, employee id and card.</summary>
    static DataSet Allocations(string table, string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName,
        string swipeCard, int parentLevelId, int designation, string gender, long empAutoId)
    {
        var days = new System.Text.StringBuilder();
        for (int i = 1; i <= 31; i++) days.Append("a.Day").Append(i).Append("Shift, ");
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        return DBHelper.ExecuteDataSet("select " + RptName + " as EmployeeName, e.Employee_Code_Id as EmployeeId, a.Year, a.Month, " + days + "e.Gender, o.Level_Name as LevelName, " +
            "t.TitleName, e.Employee_Auto_Id, e.SwipeCardNo " + RptEmployees.Replace("where e.Is_Deleted=0", "join " + table + " a on a.EmployeeId=e.Employee_Auto_Id where e.Is_Deleted=0") +
            "and (@From is null or a.Year*100+a.Month>=@From) and (@To is null or a.Year*100+a.Month<=@To) order by EmployeeName, a.Year, a.Month",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId,
                "@From", from == null ? (object)null : from.Value.Year * 100 + from.Value.Month, "@To", to == null ? (object)null : to.Value.Year * 100 + to.Value.Month));
    }

    /// <summary>The permanent shift allocations of the months of the dates.</summary>
    public DataSet SelectShiftAllocationReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int mode, long empAutoId)
    {
        return Allocations("TA_Tbl_PermanentShiftAllocation", dtFrom, dtTo, employeeName, level, empId, category, type, userGroupName, swipeCard, parentLevelId, designation, gender, empAutoId);
    }

    /// <summary>The temporary shift allocations of the months of the dates.</summary>
    public DataSet SelectTempShiftAllocationReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender, int mode, long empAutoId)
    {
        return Allocations("TA_Tbl_TemporaryShiftAllocation", dtFrom, dtTo, employeeName, level, empId, category, type, userGroupName, swipeCard, parentLevelId, designation, gender, empAutoId);
    }

    /// <summary>The days (from the from date to the to date, at most a year; one date alone: that day) on which an active employee has no shift or off
    /// in the temporary allocation nor in the permanent one; none when no date is given.</summary>
    public DataSet SelectNotAllocationReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName,
        string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, long empAutoId)
    {
        System.DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        return DBHelper.ExecuteDataSet("with recursive d as (select @From as Day union all select Day + interval 1 day from d where Day < @To and Day < @From + interval 366 day) " +
            "select e.Employee_Code_Id, " + RptName + " as Employee_Name, o.Level_Name as LevelName, t.TitleName as Designation, e.Gender, d.Day as NotAllocatedDate " +
            RptEmployees.Replace("where e.Is_Deleted=0", "join d on 1=1 left join TA_Tbl_PermanentShiftAllocation p on p.EmployeeId=e.Employee_Auto_Id and p.Year=year(d.Day) and p.Month=month(d.Day) " +
            "left join TA_Tbl_TemporaryShiftAllocation tp on tp.EmployeeId=e.Employee_Auto_Id and tp.Year=year(d.Day) and tp.Month=month(d.Day) where e.Is_Deleted=0") +
            "and e.Is_Active=1 and ifnull(" + DayShift("tp", "d.Day") + ",0)=0 and ifnull(" + DayShift("p", "d.Day") + ",0)=0 order by Employee_Name, d.Day",
            RptArgs(empId, employeeName, level, parentLevelId, userGroupName, category, type, swipeCard, designation, gender, empAutoId, "@From", from ?? to, "@To", to ?? from));
    }
}

/// <summary>The viewer's reports on data the program does not hold yet (punches per day, leave, permission, on-duty and
/// manual entries, audit trail, payroll): no rows, so the viewer says there is no record; their groups give them their SQL.</summary>
public partial class GetReports
{
    public DataSet SelectWeeklyWorkHours_Angler(string empId, string level, string dtFrom, string dtTo, string empName, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int empAutoId, int parentLevelId, int shft) => NoRows(2);
    public DataSet SelectWeeklyWorkHours(string empId, string level, string dtFrom, string dtTo, string empName, int category, int type, string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int shft, int designation, string gender, int empAutoId) => NoRows(2);
    public DataSet SelectInOutEmployee(string month, string year, string empId, string empName, string level, string category, string type, string userGroupName, string gradeLevel, string swipeCard) => NoRows();
    public DataSet SelectInOut(string month, string year, string empCode, string empName, string level, string category, string type) => NoRows(2);
    public DataSet SelectGeneralMonthlyAttendanceReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int shft, int empAutoId) => NoRows();
    public DataSet GetFirstInPunchDifference(string empId, string level, string dtFrom, string dtTo, string employeeName, int category, int type, string userGroupName, string gradeLevel, int empAutoId, string maxDeviation, string punchType, short parentLevelId) => NoRows();
    public DataSet SelectTotalDaysWorkedReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, int noOfDays, string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, string totalDays, int empAutoId) => NoRows();
    public DataSet SelectOverTimewithAmountDetails(string dtFrom, string dtTo, string empId, int shft, string employeeName, string level, int category, int type, string userGroupName, string gradeLevel, string status, string swipeCard, short parentLevelId, int designation, string gender, decimal amount, int empAutoId) => NoRows();
    public DataSet SelectOverTimewithAmountSummary() => NoRows();
    public DataSet SelectAuditTrailReport(string dtFrom, string dtTo, string tableDescription, string operation) => NoRows();
    public DataSet SelectPermissionReport(string dtFrom, string dtTo, string employeeName, string level, string empId, int category, int type, string userGroupName, string gradeLevel, string status, string swipeCard, short parentLevelId, int designation, string gender, long empAutoId) => NoRows();
    public DataSet SelectManualTimeEntryReport(string employeeName, string empId, string dtFrom, string dtTo, string level, int category, int type, string userGroupName, string gradeLevel, string status, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId) => NoRows();
    public DataSet SelectCountfactorWorkingdays(string employeeName, string empId, string dtFrom, string dtTo, string level, int category, int type, string userGroupName, string gradeLevel, string swipeCard, short parentLevelId, int designation, string gender, int empAutoId) => NoRows();
    public DataSet SelectDetailsReport(string date, string userGroupName, short parentLevelId, int shft, int empAutoId) => NoRows();
}

public partial class GetReports
{
    /// <summary>Every shift's id and short name.</summary>
    public DataTable GetShiftShortName()
    {
        return DBHelper.ExecuteDataTable("select Shift_Id, Shift_ShortName from TA_Tbl_Shift order by Shift_Id");
    }
}
