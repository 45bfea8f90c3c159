using System;
using System.Data;
using DataAccessLayer;

/// <summary>The city and country lists, the state add and the lookups' modify pages.</summary>
public partial class GenericEventdata
{
    /// <summary>The cities for the city list; deleted ones only for SuperAdmin.</summary>
    public DataSet GetCityList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select t.Lookup_Id as ID, t.Lookup_Name as City, s.Lookup_Name as State, c.Lookup_Name as Country, t.Is_Deleted as IsDeleted " +
            "from TA_Tbl_Lookup t left join TA_Tbl_Lookup s on s.Lookup_Id=t.Parent_Id left join TA_Tbl_Lookup c on c.Lookup_Id=s.Parent_Id " +
            "where t.Lookup_Type=3 and (t.Is_Deleted=0 or @Group='SuperAdmin') order by t.Lookup_Name", "@Group", userGroupName ?? "");
    }

    /// <summary>The countries for the country list; deleted ones only for SuperAdmin.</summary>
    public DataSet GetCountryList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as Country, Is_Deleted as IsDeleted from TA_Tbl_Lookup " +
            "where Lookup_Type=1 and (Is_Deleted=0 or @Group='SuperAdmin') order by Lookup_Name", "@Group", userGroupName ?? "");
    }

    public void Insertstate(string name, int countryId, int empId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Lookup(Lookup_Type, Lookup_Name, Parent_Id, Modified_By, Modified_Date) values(2, @Name, @Country, @Emp, now())",
            "@Name", Plain(name), "@Country", countryId, "@Emp", empId);
    }

    /// <summary>A lookup's new name and parent (0: a country, which has none).</summary>
    public void UpdateLookup(int id, string name, int parentId, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Lookup set Lookup_Name=@Name, Parent_Id=nullif(@Parent, 0), Modified_By=@Emp, Modified_Date=now() where Lookup_Id=@Id",
            "@Name", Plain(name), "@Parent", parentId, "@Emp", empId, "@Id", id);
    }
}
