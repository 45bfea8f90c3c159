using System;
using System.Data;
using DataAccessLayer;

/// <summary>Generic lookups: countries (type 1), states (type 2, parent a country) and cities (type 3, parent a state) in TA_Tbl_Lookup.</summary>
public partial class GenericEventdata
{
    /// <summary>Names reach the business methods with their quotes doubled for SQL text; parameters take them plain.</summary>
    internal static string Plain(string name)
    {
        return (name ?? "").Trim().Replace("''", "'");
    }

    /// <summary>The states for the state list; deleted ones only for SuperAdmin.</summary>
    public DataSet GetStates(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select s.Lookup_Id as ID, s.Lookup_Name as State, c.Lookup_Name as Country, s.Is_Deleted as IsDeleted " +
            "from TA_Tbl_Lookup s left join TA_Tbl_Lookup c on c.Lookup_Id=s.Parent_Id " +
            "where s.Lookup_Type=2 and (s.Is_Deleted=0 or @Group='SuperAdmin') order by s.Lookup_Name", "@Group", userGroupName ?? "");
    }

    /// <summary>The countries that are not deleted (ID, country), with an extra condition when one is given.</summary>
    public DataSet Getcountries(string strWhere)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Id as ID, Lookup_Name as country from TA_Tbl_Lookup where Lookup_Type=1 and Is_Deleted=0" +
            (string.IsNullOrEmpty(strWhere) ? "" : " and " + strWhere) + " order by Lookup_Name");
    }

    public DataSet Getcountry(int id, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Name as country, Is_Deleted as Isdeleted from TA_Tbl_Lookup " +
            "where Lookup_Id=@Id and Lookup_Type=1 and (Is_Deleted=0 or @Group='SuperAdmin')", "@Id", id, "@Group", userGroupName ?? "");
    }

    public DataSet Getstate(int id, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select c.Lookup_Name as country, s.Lookup_Name as state, s.Is_Deleted as Isdeleted, s.Parent_Id as countryID " +
            "from TA_Tbl_Lookup s left join TA_Tbl_Lookup c on c.Lookup_Id=s.Parent_Id " +
            "where s.Lookup_Id=@Id and s.Lookup_Type=2 and (s.Is_Deleted=0 or @Group='SuperAdmin')", "@Id", id, "@Group", userGroupName ?? "");
    }

    public DataSet Getcity(int id, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select c.Lookup_Name as country, s.Lookup_Name as state, t.Lookup_Name as city, t.Is_Deleted as Isdeleted, t.Parent_Id as stateID " +
            "from TA_Tbl_Lookup t left join TA_Tbl_Lookup s on s.Lookup_Id=t.Parent_Id left join TA_Tbl_Lookup c on c.Lookup_Id=s.Parent_Id " +
            "where t.Lookup_Id=@Id and t.Lookup_Type=3 and (t.Is_Deleted=0 or @Group='SuperAdmin')", "@Id", id, "@Group", userGroupName ?? "");
    }

    /// <summary>A state ("S") or city (other flags) by id: its name as state and its parent as countryID.</summary>
    public DataSet GetCityDetails(int id, string flag)
    {
        return DBHelper.ExecuteDataSet("select Lookup_Name as state, Parent_Id as countryID from TA_Tbl_Lookup where Lookup_Id=@Id and Lookup_Type=@Type",
            "@Id", id, "@Type", flag == "S" ? 2 : 3);
    }

    /// <summary>How many other live states (type 2) or cities (type 3) under the same parent have this name; "I" for a new one, "M" for record id.</summary>
    public int CheckStateCityInsertUpdate(string mode, int id, string name, int parentId, int type)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_Lookup where Lookup_Type=@Type and Parent_Id=@Parent and Lookup_Name=@Name and Is_Deleted=0 and (@Mode='I' or Lookup_Id<>@Id)",
            "@Type", type, "@Parent", parentId, "@Name", Plain(name), "@Mode", mode, "@Id", id));
    }

    /// <summary>How many other live countries have this name; "I" for a new one, "M" for record id.</summary>
    public int CheckCountryInsertUpdate(string mode, int id, string name)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_Lookup where Lookup_Type=1 and Lookup_Name=@Name and Is_Deleted=0 and (@Mode='I' or Lookup_Id<>@Id)",
            "@Name", Plain(name), "@Mode", mode, "@Id", id));
    }

    public void Insertcity(string name, int stateId, int empId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Lookup(Lookup_Type, Lookup_Name, Parent_Id, Modified_By, Modified_Date) values(3, @Name, @State, @Emp, now())",
            "@Name", Plain(name), "@State", stateId, "@Emp", empId);
    }

    /// <summary>How many lookups (deleted or not) and employees use this lookup: while any do, it may not be deleted.</summary>
    public int CountLookup(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select (select count(*) from TA_Tbl_Lookup where Parent_Id=@Id) + " +
            "(select count(*) from TA_Tbl_Employee where Country_Id=@Id or State_Id=@Id or City_Id=@Id)", "@Id", id));
    }

    /// <summary>Marks the comma separated lookups deleted.</summary>
    public void TemporaryDelete_lookupdata(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Lookup set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(Lookup_Id, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
    }

    public void Restore_lookupdata(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Lookup set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(Lookup_Id, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
    }

    /// <summary>Removes the comma separated lookups.</summary>
    public void PermanentDelete_lookupdata(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Lookup where find_in_set(Lookup_Id, @Ids)", "@Ids", ids.Replace(" ", ""));
    }

    /// <summary>The grades for the grade list (InUse: titles that take the grade); deleted ones only for SuperAdmin.</summary>
    public DataSet SelectGradeList(string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select g.Grade_ID, g.Grade_Name, g.Grade_Level, g.Is_Deleted as IsDeleted, (select count(*) from TA_Tbl_Title t where t.Grade_Id=g.Grade_ID) as InUse " +
            "from TA_Tbl_Grade g where g.Is_Deleted=0 or @Group='SuperAdmin' order by g.Grade_Level, g.Grade_Name", "@Group", userGroupName ?? "");
    }

    public DataSet Getgrade(int id, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select Grade_Name, Grade_Level, Is_Deleted as Isdeleted from TA_Tbl_Grade where Grade_ID=@Id and (Is_Deleted=0 or @Group='SuperAdmin')",
            "@Id", id, "@Group", userGroupName ?? "");
    }

    /// <summary>How many titles (deleted or not) take the grade: while any do, it may not be deleted.</summary>
    public int CountGrade(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Title where Grade_Id=@Id", "@Id", id));
    }

    /// <summary>How many other live grades have this grade's name: restoring it would repeat the name.</summary>
    public int CheckGradeName_Update(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_Grade g join TA_Tbl_Grade d on d.Grade_Name=g.Grade_Name and d.Grade_ID<>g.Grade_ID and d.Is_Deleted=0 where g.Grade_ID=@Id", "@Id", id));
    }

    /// <summary>Marks the comma separated grades deleted.</summary>
    public void TemporaryDeleteGrade(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Grade set Is_Deleted=1, Modified_By=@Emp, Modified_Date=now() where find_in_set(Grade_ID, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
    }

    public void RestoreGrade(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Grade set Is_Deleted=0, Modified_By=@Emp, Modified_Date=now() where find_in_set(Grade_ID, @Ids)", "@Ids", ids.Replace(" ", ""), "@Emp", empId);
    }

    /// <summary>Removes the comma separated grades.</summary>
    public void PermanentDeleteGrade(string ids, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Grade where find_in_set(Grade_ID, @Ids)", "@Ids", ids.Replace(" ", ""));
    }
}
