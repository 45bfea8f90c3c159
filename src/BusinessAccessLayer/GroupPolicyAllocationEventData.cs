using System.Data;
using DataAccessLayer;

/// <summary>Group leave policy allocation: the employees a user has picked for a policy (kept per user until saved) and whether they hold one.</summary>
public partial class GroupPolicyAllocationEventData
{
    /// <summary>Empties the user's picked employees.</summary>
    public void DeleteEmpNameGroupPolicy(int loginEmployeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_GroupPolicyEmployee where Login_Emp_Id=@Login", "@Login", loginEmployeeId);
    }

    /// <summary>Takes one employee off the user's picked employees.</summary>
    public void DeleteEmpDetails(int employeeId, int loginEmployeeId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_GroupPolicyEmployee where Employee_Auto_Id=@Emp and Login_Emp_Id=@Login", "@Emp", employeeId, "@Login", loginEmployeeId);
    }

    /// <summary>Adds an employee to the user's picked employees (once).</summary>
    public void InsertEmpDetails(int employeeId, string employeeCodeId, string employeeName, int loginEmployeeId, string dateOfJoining, int levelId)
    {
        DBHelper.ExecuteNonQuery("insert ignore into TA_Tbl_GroupPolicyEmployee(Login_Emp_Id, Employee_Auto_Id, Employee_Code_Id, Employee_Name, DateOfJoining, Level_Id) values(@Login, @Emp, @Code, @Name, @Join, @Level)",
            "@Login", loginEmployeeId, "@Emp", employeeId, "@Code", employeeCodeId, "@Name", (employeeName ?? "").Replace("''", "'"), "@Join", System.DateTime.Parse(dateOfJoining).Date, "@Level", levelId);
    }

    /// <summary>The user's picked employees (EmpID, EmployeeId: the code, EmployeeName, DateOfJoining, LevelId, LoginEmployeeId) by code.</summary>
    public DataSet SelectEmployeeDetails(int loginEmployeeId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id as EmpID, Employee_Code_Id as EmployeeId, Employee_Name as EmployeeName, DateOfJoining, Level_Id as LevelId, Login_Emp_Id as LoginEmployeeId " +
            "from TA_Tbl_GroupPolicyEmployee where Login_Emp_Id=@Login order by Employee_Code_Id", "@Login", loginEmployeeId);
    }

    /// <summary>"Exists" when the employee holds a leave policy, else "".</summary>
    public string dsSelectPolicyAllocatedEmployeeDetails(int employeeId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp", "@Emp", employeeId)) > 0 ? "Exists" : "";
    }
}
