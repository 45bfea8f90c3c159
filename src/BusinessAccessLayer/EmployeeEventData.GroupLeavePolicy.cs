using System.Data;
using DataAccessLayer;

/// <summary>The group leave policy pages' employee methods.</summary>
public partial class EmployeeEventData
{
    /// <summary>The live employees of the units (comma list) the user may see (Employee_Id, Employee_Code_Id, "Employee Name", DateOfJoining, LevelID, Designation), narrowed by designation (null: any), code and name; the policy name is not a filter.</summary>
    public DataSet Select_EmployeeForGroupPolicy(int empAutoId, string units, string userGroupName, string gradeLevel, string designationId, string policyName, int levelId, string code, string name)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as `Employee Name`, " +
            "ifnull(e.Date_Of_Joining, curdate()) as DateOfJoining, ifnull(e.Level_Id,0) as LevelID from TA_Tbl_Employee e where e.Is_Active=1 and e.Is_Deleted=0 and find_in_set(e.Level_Id, @Units) " +
            "and (@Title is null or e.Title_Id=@Title) and (@Code='' or e.Employee_Code_Id like concat('%',@Code,'%')) and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) order by e.Employee_Code_Id",
            "@Units", units ?? "", "@Title", string.IsNullOrEmpty(designationId) ? null : designationId, "@Code", (code ?? "").Trim(), "@Name", (name ?? "").Trim());
    }

    /// <summary>Monthly policies are not kept (the group page's monthly path is never taken): removes the employee's policies as delete_EmployeeLeavePolicy does.</summary>
    public void delete_EmployeeMonthlyLeavePolicy(int employeeId)
    {
        delete_EmployeeLeavePolicy(employeeId);
    }

    /// <summary>The leave type's days under an employee's policy: the year's total of the month quotas.</summary>
    public void InsertEmpLeavePolicyDetailsMonthly(int employeeId, int empLeavePolicyId, int policyId, int leaveTypeId, int yearSettingsId, float m1, float m2, float m3, float m4, float m5, float m6,
        float m7, float m8, float m9, float m10, float m11, float m12, int modifiedBy)
    {
        InsertEmpLeavePolicyDetails(employeeId, empLeavePolicyId, policyId, leaveTypeId, (decimal)(m1 + m2 + m3 + m4 + m5 + m6 + m7 + m8 + m9 + m10 + m11 + m12), modifiedBy);
    }

    /// <summary>A month's quota: kept as the year closure balance of the leave type.</summary>
    public void InsertMonthlyLeaveClosure(int levelId, int employeeId, int leaveTypeId, System.DateTime month, decimal days, int modifiedBy)
    {
        InsertYearclosure_Modify(levelId, employeeId, leaveTypeId, days, modifiedBy);
    }

    /// <summary>As InsertMonthlyLeaveClosure.</summary>
    public void UpdateMonthlyLeaveClosure(int levelId, int employeeId, int leaveTypeId, System.DateTime month, decimal days, int modifiedBy)
    {
        InsertYearclosure_Modify(levelId, employeeId, leaveTypeId, days, modifiedBy);
    }
}
