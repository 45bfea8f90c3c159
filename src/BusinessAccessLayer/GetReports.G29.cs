using System;
using System.Data;
using System.Linq;
using DataAccessLayer;

/// <summary>G29: the shift export: the permanent and temporary allocation months of the dates.</summary>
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
