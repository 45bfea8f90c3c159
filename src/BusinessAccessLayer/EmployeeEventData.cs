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

    /// <summary>The live states of a country (ID, Title).</summary>
    public DataSet SelectStates(int countryId)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Title from TA_Tbl_Lookup where Lookup_Type=2 and Parent_Id=@Id and Is_Deleted=0 order by Lookup_Name", "@Id", countryId);
    }

    /// <summary>The live cities of a state (ID, Title).</summary>
    public DataSet SelectCities(int stateId)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Title from TA_Tbl_Lookup where Lookup_Type=3 and Parent_Id=@Id and Is_Deleted=0 order by Lookup_Name", "@Id", stateId);
    }

    /// <summary>The live employee categories (CategoryId, CategoryName) for the lists.</summary>
    public DataSet SelectCategoryDetailsEmployee(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select CategoryId, CategoryName from TA_Tbl_EmployeeCategory where Is_Deleted=0 order by CategoryName");
    }

    /// <summary>The live employee types (TypeId, TypeName) for the lists.</summary>
    public DataSet SelectTypeDetailsEmployee(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select TypeId, TypeName from TA_Tbl_EmployeeType where Is_Deleted=0 order by TypeName");
    }

    /// <summary>The live designations of every company, each name once (TitleId, TitleName).</summary>
    public DataSet select_CommonDesignation()
    {
        return DBHelper.ExecuteDataSet("select min(TitleId) as TitleId, TitleName from TA_Tbl_Title where Is_Deleted=0 group by TitleName order by TitleName");
    }
}
