using System.Data;
using DataAccessLayer;

/// <summary>Users: log-in check and page rights.</summary>
public partial class Cls_CheckUser
{
    /// <summary>The user whose login name and password hash match, with the employee and group; no row when they don't.</summary>
    public DataSet CheckUser(string loginName, string passwordHash)
    {
        return DBHelper.ExecuteDataSet(
            "select l.Login_Name, l.UserGroup_Id, e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name, e.Email_Id, e.Grade_Level, g.GroupName " +
            "from TA_Tbl_Login l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id " +
            "where l.Login_Name=@Login and l.Password=@Password", "@Login", loginName, "@Password", passwordHash);
    }
}
