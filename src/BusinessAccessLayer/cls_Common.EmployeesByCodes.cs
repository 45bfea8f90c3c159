using System.Data;
using DataAccessLayer;

/// <summary>Employees by a list of codes.</summary>
public partial class cls_Common
{
    /// <summary>The live employees whose codes are in the comma list: Employee_Id (auto id), Employee_code_Id.</summary>
    public DataSet getEmployeeAutoId(string employeeCodes)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id as Employee_Id, Employee_Code_Id as Employee_code_Id from TA_Tbl_Employee where Is_Active=1 " +
            "and find_in_set(Employee_Code_Id, @Codes) order by Employee_Code_Id", "@Codes", (employeeCodes ?? "").Replace(" ", ""));
    }
}
