using System;
using System.Data;
using DataAccessLayer;

/// <summary>Bonus leave granted to employees: a quota a year (TA_Tbl_BonusLeave); the days taken are the processed days of leave code 'BL'.</summary>
public partial class BonusLeave
{
    /// <summary>The live employees of the units (a comma list) matching the filters (code, name with '%' for spaces, card: parts; category, type: 0 any),
    /// with their quota of the year (EmployeeId: the code, EmpAutoId, EmployeeName, Department, BonusLeaveQuota, BonusLeaveTaken, BonusLeaveAvailable, DateOfJoining).</summary>
    public DataSet SelectBonusLeaveDetails(int empAutoId, string employeeCode, string employeeName, string nodes, int category, int type, string userGroupName, string gradeLevel,
        int yearSettingId, string swipeCardNo, int levelId)
    {
        DataSet ds = DBHelper.ExecuteDataSet("select e.Employee_Code_Id as EmployeeId, e.Employee_Auto_Id as EmpAutoId, e.Employee_Name as EmployeeName, ifnull(l.Level_Name,'') as Department, " +
            "ifnull(b.BonusLeaveQuota,0) as BonusLeaveQuota, 0 as BonusLeaveTaken, 0 as BonusLeaveAvailable, ifnull(e.Date_Of_Joining, '1900-01-01') as DateOfJoining " +
            "from TA_Tbl_Employee e left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id left join TA_Tbl_BonusLeave b on b.Employee_Auto_Id=e.Employee_Auto_Id and b.YearSettings_Id=@Year " +
            "where e.Is_Deleted=0 and find_in_set(e.Level_Id, @Nodes) and e.Employee_Code_Id like concat('%',@Code,'%') and e.Employee_Name like concat('%',@Name,'%') " +
            "and ifnull(e.SwipeCardNo,'') like concat('%',@Card,'%') and (@Category=0 or e.Category_Id=@Category) and (@Type=0 or e.Type_Id=@Type) order by e.Employee_Name",
            "@Year", yearSettingId, "@Nodes", (nodes ?? "").Replace(" ", ""), "@Code", employeeCode ?? "", "@Name", (employeeName ?? "").Replace("''", "'"), "@Card", (swipeCardNo ?? "").Replace("''", "'"),
            "@Category", category, "@Type", type);
        foreach (string column in new[] { "BonusLeaveQuota", "BonusLeaveTaken", "BonusLeaveAvailable" })
            ds.Tables[0].Columns[column].ReadOnly = false;
        return ds;
    }

    /// <summary>The employee's (by code) processed days of bonus leave (leave code 'BL') in the period (BonusLeaveCount).</summary>
    public DataTable SelectProcessDataBonusLeaveDetails(string employeeCode, DateTime fromDate, DateTime toDate)
    {
        return DBHelper.ExecuteDataTable("select count(*) as BonusLeaveCount from TA_Tbl_ProcessedData where Employee_Code_Id=@Code and LeaveType='BL' " +
            "and str_to_date(`Date`,'%d/%m/%Y') between @From and @To", "@Code", employeeCode, "@From", fromDate.Date, "@To", toDate.Date);
    }

    /// <summary>Sets the employee's bonus leave quota of the year.</summary>
    public void InsertUpdateBonusLeave(int yearSettingId, int empAutoId, int bonusLeaveQuota, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_BonusLeave(YearSettings_Id, Employee_Auto_Id, BonusLeaveQuota, Modified_By, Modified_Date) values(@Year, @Emp, @Quota, @By, now()) " +
            "on duplicate key update BonusLeaveQuota=@Quota, Modified_By=@By, Modified_Date=now()", "@Year", yearSettingId, "@Emp", empAutoId, "@Quota", bonusLeaveQuota, "@By", modifiedBy);
    }

    /// <summary>Sends the employee's (by code) processed days from the date back to processing, so that they are processed again with the new quota.</summary>
    public void UpdateProcessFlagForBonusLeave(string employeeCode, string fromDate)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ProcessedData where Employee_Code_Id=@Code and str_to_date(`Date`,'%d/%m/%Y')>=@From",
            "@Code", employeeCode, "@From", Convert.ToDateTime(fromDate).Date);
    }
}
