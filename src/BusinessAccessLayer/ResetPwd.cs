using System.Data;
using DataAccessLayer;

/// <summary>Password reset by an administrator.</summary>
public partial class ResetPwd
{
    /// <summary>The employee code that the reset page starts with: none is kept between visits, so empty.</summary>
    public string GetEmployeeCode()
    {
        return "";
    }

    /// <summary>Clears what the reset page kept of an employee: nothing is kept.</summary>
    public void Delete_EmployeeDetails()
    {
    }

    /// <summary>Sets the password (as given, already encrypted) of the logins of the live employee with this code; the number of logins found.</summary>
    public int ResetPassword(string employeeCode, string encryptedPassword)
    {
        return DBHelper.ExecuteNonQuery("update TA_Tbl_Login l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id set l.Password=@Password " +
            "where e.Employee_Code_Id=@Code and e.Is_Deleted=0", "@Code", (employeeCode ?? "").Trim(), "@Password", encryptedPassword);
    }
}
