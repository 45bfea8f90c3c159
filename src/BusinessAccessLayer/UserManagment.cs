using DataAccessLayer;

/// <summary>Users as ShiftMasterBL needs them.</summary>
public class UserManagment
{
    /// <summary>The employee (Employee_Auto_Id) of a login name; 0 for an unknown one.</summary>
    public int GetUserKey(string loginName, DataConnector connector)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select ifnull(max(Employee_Auto_Id), 0) from TA_Tbl_Login where Login_Name=@Login", "@Login", loginName ?? ""));
    }
}
