using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>The shift export: the permanent and temporary allocation months of the dates.</summary>
public partial class GetReports
{
    static DataSet ExportAllocation(string table, int empAutoId, string from, string to, string employeeName, string levels, string employeeId, string userGroupName)
    {
        DateTime f = DateTime.Parse(from), t = DateTime.Parse(to);
        string days = string.Join(", ", Enumerable.Range(1, 31).Select(d => "a.Day" + d + "Shift"));
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Name as `Employee Name`, e.Employee_Code_Id as `Employee Id`, a.Year, a.Month, " + days + ", ifnull(e.Gender,'') as Gender, ifnull(l.Level_Name,'') as Company_Name, " +
            "a.Month as MonthNo, e.Employee_Auto_Id, e.Level_Id from " + table + " a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.EmployeeId left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "where e.Is_Deleted=0 and a.Year*12+a.Month between @F and @T and (@Name='' or e.Employee_Name like concat('%', @Name, '%')) and (@Code='' or e.Employee_Code_Id=@Code) " +
            "and (@Levels='' or find_in_set(e.Level_Id, @Levels)) and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@G limit 1),0)<>1 or e.Employee_Auto_Id=@Self) " +
            "order by e.Employee_Name, a.Year, a.Month",
            "@F", f.Year * 12 + f.Month, "@T", t.Year * 12 + t.Month, "@Name", employeeName ?? "", "@Code", employeeId ?? "", "@Levels", (levels ?? "").Replace(" ", ""), "@G", userGroupName ?? "", "@Self", empAutoId);
    }

    /// <summary>The permanent allocation months between the dates of the employees asked for (name contains, code, units; "": any):
    /// Employee Name, Employee Id, Year, Month, Day1Shift..Day31Shift, Gender, Company_Name, MonthNo, Employee_Auto_Id, Level_Id.</summary>
    public DataSet ExportShiftAllocation(int empAutoId, string from, string to, string employeeName, string levels, string employeeId, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender)
        => ExportAllocation("TA_Tbl_PermanentShiftAllocation", empAutoId, from, to, employeeName, levels, employeeId, userGroupName);

    /// <summary>The same of the temporary allocation.</summary>
    public DataSet ExportTempShiftAllocation(int empAutoId, string from, string to, string employeeName, string levels, string employeeId, int category, int type, string userGroupName, string gradeLevel, string swipeCard, int parentLevelId, int designation, string gender)
        => ExportAllocation("TA_Tbl_TemporaryShiftAllocation", empAutoId, from, to, employeeName, levels, employeeId, userGroupName);
}

/// <summary>The nearest shift allocation: the processed days whose in punch lies nearer to another shift's start than to the allocated one's.</summary>
public partial class GetReports
{
    /// <summary>The reports' employees' processed days (dates; the allocated shift: temporary, else permanent, else the processed one; shift 0: any) with an in punch
    /// nearer another live shift of the company: AutoID, EmployeeAutoID, Employee_Code_Id, Employee_Name, ShiftDate, Format (yyyy-MM-dd), ASIT (in time),
    /// SST (allocated shift and start), NMS (nearest shift and start), ShiftID (the nearest shift), CompanyId.</summary>
    public DataSet GetNearestShiftDetails_ShiftAllocation(string dtFrom, string empId, int shift, string employeeName, int category, int type, string userGroupName,
        string gradeLevel, int parentLevelId, int designation, string gender, long empAutoId, string dtTo)
    {
        DateTime? from = RptDate(dtFrom), to = RptDate(dtTo);
        if (from == null && to == null) return NoRows();
        string days = RptDays.Replace("where e.Is_Deleted=0", "left join TA_Tbl_PermanentShiftAllocation pa on pa.EmployeeId=e.Employee_Auto_Id and pa.Year=year(pd.d) and pa.Month=month(pd.d) " +
            "left join TA_Tbl_TemporaryShiftAllocation ta on ta.EmployeeId=e.Employee_Auto_Id and ta.Year=year(pd.d) and ta.Month=month(pd.d) where e.Is_Deleted=0");
        const string gap = "least(abs(time_to_sec(n.Shift_StartTime)-x.InSec), 86400-abs(time_to_sec(n.Shift_StartTime)-x.InSec))";
        return DBHelper.ExecuteDataSet("with recursive lc as (select Level_Id, Level_Id as Company, 0 as Depth from TA_Tbl_OrgLevel where Parent_Id=0 union all " +
            "select o.Level_Id, lc.Company, lc.Depth+1 from TA_Tbl_OrgLevel o join lc on o.Parent_Id=lc.Level_Id where lc.Depth<50) " +
            "select y.AutoID, y.EmployeeAutoID, y.Employee_Code_Id, y.Employee_Name, date_format(y.D, '%d-%b-%Y') as ShiftDate, date_format(y.D, '%Y-%m-%d') as Format, y.ASIT, " +
            "concat(s.Shift_ShortName, ' (', time_format(s.Shift_StartTime, '%H:%i'), ')') as SST, concat(n.Shift_ShortName, ' (', time_format(n.Shift_StartTime, '%H:%i'), ')') as NMS, " +
            "y.ShiftID, y.CompanyId from (select x.*, (select n.Shift_Id from TA_Tbl_Shift n where n.Isdeleted=0 and n.Shift_Name<>'No Shift' and n.Level_Id in (0, x.CompanyId) " +
            "order by " + gap + ", n.Shift_Id<>x.AllocId, n.Shift_Id limit 1) as ShiftID from (select p.Process_Rec_ID as AutoID, e.Employee_Auto_Id as EmployeeAutoID, e.Employee_Code_Id, " +
            RptName + " as Employee_Name, pd.d as D, p.InTime as ASIT, time_to_sec(time(p.InTime)) as InSec, ifnull((select Company from lc where lc.Level_Id=e.Level_Id limit 1), 0) as CompanyId, " +
            "coalesce(nullif(" + DayShift("ta", "pd.d") + ", 0), nullif(" + DayShift("pa", "pd.d") + ", 0), p.Shift_Id) as AllocId " + days +
            "and p.InTime regexp '^[0-9]{1,2}:[0-9]{2}') x) y join TA_Tbl_Shift s on s.Shift_Id=y.AllocId join TA_Tbl_Shift n on n.Shift_Id=y.ShiftID " +
            "where y.ShiftID<>y.AllocId and (@S<=0 or y.AllocId=@S) order by y.Employee_Name, y.Employee_Code_Id, y.D",
            RptArgs(empId, employeeName, "", parentLevelId, userGroupName, category, type, "", designation, gender, empAutoId, "@From", from ?? to, "@To", to ?? from, "@Shift", 0, "@S", shift));
    }
}
