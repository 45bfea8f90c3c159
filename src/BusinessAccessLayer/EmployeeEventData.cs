using System;
using System.Data;
using DataAccessLayer;

/// <summary>Employee events: log-in and log-out times, the demo type chosen at the gate.</summary>
public partial class EmployeeEventData
{
    public DataSet GetLastLoginTime(string loginName)
    {
        return DBHelper.ExecuteDataSet("select Last_Login_Time as LastLoginTime, Last_Logout_Time as LastLogoutTime from TA_Tbl_Login where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertUpdateLastLogin(string loginName)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Login set Last_Login_Time=now() where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertUpdateLastLogout(string loginName)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Login set Last_Logout_Time=now() where Login_Name=@Login", "@Login", loginName);
    }

    public void InsertandUpdateDemoType(string demoType)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_Settings(Setting_Name, Setting_Value) values('DemoType', @Type)", "@Type", demoType);
    }
}
