using System;
using System.Data;
using DataAccessLayer;

/// <summary>Organization levels (TA_Tbl_Level: Company > Branch > ...) and their units (TA_Tbl_OrgLevel).</summary>
public partial class org_levelsEventData
{
    // The units from the top down to a unit (Id, Name, LevelID, ParentId), kept by GetOrgParentLevels_FromID.
    DataSet orgParentLevels;

    /// <summary>SQL for the rows from the row with id <paramref name="start"/> up to the top of a table, by its parent column, top first.</summary>
    static string Chain(string table, string parent, string columns, string start = "@Id")
    {
        return "with recursive c as (select t.*, 0 as Depth from " + table + " t where Level_Id=" + start +
            " union all select t.*, c.Depth+1 from " + table + " t join c on t.Level_Id=c." + parent + " where c.Depth<50) select " + columns + " from c order by Depth desc";
    }

    /// <summary>Every level, its name and the level above it (0 at the top).</summary>
    public DataSet selectLevels()
    {
        return DBHelper.ExecuteDataSet("select Level_Id as levelid, Level_Name as levelName, Parent_Level_Id as parentlevelid from TA_Tbl_Level order by Level_Id");
    }

    /// <summary>A level's row with its address details (levelName, ParentId, description, city ...).</summary>
    public DataSet selectLevelDetails(short levelId, string userGroupName, string levelRights, short parentLevelId)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as levelId, Level_Name as levelName, Parent_Level_Id as ParentId, Description as description, City as city, State as state, Country as country, " +
            "Zip as zip, Phone1 as phone1, Phone2 as phone2, Fax1 as fax1, Fax2 as fax2, Email as email, Web_Address as webAddress from TA_Tbl_Level where Level_Id=@Id", "@Id", levelId);
    }

    /// <summary>Saves a level's name and address details.</summary>
    public void ModifyLevel(short levelId, string name, string description, string city, string state, string country, string zip, string phone1, string phone2, string fax1, string fax2, string email, string webAddress)
    {
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_Level set Level_Name=@Name, Description=@Desc, City=@City, State=@State, Country=@Country, Zip=@Zip, Phone1=@P1, Phone2=@P2, Fax1=@F1, Fax2=@F2, Email=@Email, Web_Address=@Web where Level_Id=@Id",
            "@Id", levelId, "@Name", name, "@Desc", description, "@City", city, "@State", state, "@Country", country, "@Zip", zip, "@P1", phone1, "@P2", phone2, "@F1", fax1, "@F2", fax2, "@Email", email, "@Web", webAddress);
    }

    /// <summary>The level below a level (Id); no row at the lowest level.</summary>
    public DataSet selectChildLevel(short levelId)
    {
        return DBHelper.ExecuteDataSet("select Level_Id as Id, Level_Name as levelName from TA_Tbl_Level where Parent_Level_Id=@Id order by Level_Id limit 1", "@Id", levelId);
    }

    /// <summary>The level above a level (Id, levelName); no row at the top.</summary>
    public DataSet selectParentLevel(short levelId)
    {
        return DBHelper.ExecuteDataSet("select p.Level_Id as Id, p.Level_Name as levelName from TA_Tbl_Level c join TA_Tbl_Level p on p.Level_Id=c.Parent_Level_Id where c.Level_Id=@Id", "@Id", levelId);
    }

    /// <summary>The units of a level (parentId 0: under any parent), with their level and delete status.</summary>
    public DataTable selectLevelChild(int levelId, int parentId)
    {
        return DBHelper.ExecuteDataTable(
            "select Level_Id as id, Level_Name as name, Description as description, Level_Type as levelId, Parent_Id as parentId, if(Is_Deleted=1,'True','False') as isDeleted " +
            "from TA_Tbl_OrgLevel where Level_Type=@Level and (@Parent=0 or Parent_Id=@Parent) order by Level_Name", "@Level", levelId, "@Parent", parentId);
    }

    /// <summary>A unit's row (parentId, name, description, address, logo, Isdeleted).</summary>
    public DataSet selectOrgDetails(short unitId)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as id, Parent_Id as parentId, Level_Type as levelId, Level_Name as name, Description as description, City as city, State as state, Country as country, " +
            "Zip as zip, Phone1 as phone1, Phone2 as phone2, Fax1 as fax1, Fax2 as fax2, Email as email, Web_Address as webAddress, Logo as logo, Is_Deleted=1 as Isdeleted from TA_Tbl_OrgLevel where Level_Id=@Id", "@Id", unitId);
    }

    /// <summary>Result 1 when the parent unit stands at the level just above the level (0 for a top level), else 0.</summary>
    public DataSet SelectMinLevel(short levelId, short parentUnitId)
    {
        return DBHelper.ExecuteDataSet(
            "select case when l.Parent_Level_Id=0 then @Parent=0 else exists(select 1 from TA_Tbl_OrgLevel o where o.Level_Id=@Parent and o.Level_Type=l.Parent_Level_Id) end as Result " +
            "from TA_Tbl_Level l where l.Level_Id=@Level", "@Level", levelId, "@Parent", parentUnitId);
    }

    /// <summary>How many other units under the same parent have this name (0: the name is free).</summary>
    public int CheckLevelNameUpdate(short parentUnitId, int levelId, short unitId, string name)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_OrgLevel where Parent_Id=@Parent and Level_Name=@Name and Level_Id<>@Unit and Is_Deleted=0",
            "@Parent", parentUnitId, "@Name", name, "@Unit", unitId));
    }

    /// <summary>Saves a unit: mode "U" updates unit unitId, any other mode adds it under the parent at the level.</summary>
    public void InsertChildLevel(string mode, short levelId, string name, short parentUnitId, string description, string city, string state, string country, string zip,
        string phone1, string phone2, string fax1, string fax2, string email, string webAddress, short unitId, byte[] logo, string empAutoId)
    {
        string sql = mode == "U"
            ? "update TA_Tbl_OrgLevel set Level_Name=@Name, Parent_Id=@Parent, Level_Type=@Level, Description=@Desc, City=@City, State=@State, Country=@Country, Zip=@Zip, " +
              "Phone1=@P1, Phone2=@P2, Fax1=@F1, Fax2=@F2, Email=@Email, Web_Address=@Web, Logo=@Logo, Modified_By=@By where Level_Id=@Unit"
            : "insert into TA_Tbl_OrgLevel(Level_Name, Parent_Id, Level_Type, Description, City, State, Country, Zip, Phone1, Phone2, Fax1, Fax2, Email, Web_Address, Logo, Modified_By) " +
              "values(@Name, @Parent, @Level, @Desc, @City, @State, @Country, @Zip, @P1, @P2, @F1, @F2, @Email, @Web, @Logo, @By)";
        DBHelper.ExecuteNonQuery(sql, "@Unit", unitId, "@Name", name, "@Parent", parentUnitId, "@Level", levelId, "@Desc", description, "@City", city, "@State", state,
            "@Country", country, "@Zip", zip, "@P1", phone1, "@P2", phone2, "@F1", fax1, "@F2", fax2, "@Email", email, "@Web", webAddress, "@Logo", logo, "@By", empAutoId);
    }

    /// <summary>checkFlag: how many live units stand under the unit (above 0: it may not be deleted).</summary>
    public DataSet CheckForDel(int unitId, string mode, string action)
    {
        return DBHelper.ExecuteDataSet("select count(*) as checkFlag from TA_Tbl_OrgLevel where Parent_Id=@Id and Is_Deleted=0", "@Id", unitId);
    }

    /// <summary>Deletes a unit: "PermanentDelete" removes it, "Restore" brings it back, any other action marks it deleted.</summary>
    public void DelLevel(int unitId, string mode, string action)
    {
        DBHelper.ExecuteNonQuery(action == "PermanentDelete" ? "delete from TA_Tbl_OrgLevel where Level_Id=@Id"
            : "update TA_Tbl_OrgLevel set Is_Deleted=@Deleted where Level_Id=@Id", "@Id", unitId, "@Deleted", action == "Restore" ? 0 : 1);
    }

    /// <summary>How deep the level of a unit stands (1: top level; 0: no such unit).</summary>
    public int GetLevelId(int unitId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            Chain("TA_Tbl_Level", "Parent_Level_Id", "count(*)", "(select Level_Type from TA_Tbl_OrgLevel where Level_Id=@Id)"), "@Id", unitId));
    }

    /// <summary>How many levels stand above a level.</summary>
    public int getPrevLevelCount(int levelId)
    {
        return Math.Max(0, Convert.ToInt32(DBHelper.ExecuteScalar(Chain("TA_Tbl_Level", "Parent_Level_Id", "count(*)"), "@Id", levelId)) - 1);
    }

    /// <summary>MaxLevel: the highest unit id that the level rights name; NULL when the rights take in every unit ("0" or empty).</summary>
    public DataSet SelectMaxUserLevel(string levelRights, string userGroupName, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select max(Level_Id) as MaxLevel from TA_Tbl_OrgLevel where @Rights not in ('0','') and find_in_set(Level_Id, @Rights)", "@Rights", levelRights ?? "");
    }

    /// <summary>Finds the units from the top down to a unit, for GetOrgParentLevels.</summary>
    public void GetOrgParentLevels_FromID(int unitId)
    {
        orgParentLevels = DBHelper.ExecuteDataSet(Chain("TA_Tbl_OrgLevel", "Parent_Id", "Level_Id as Id, Level_Name as Name, Level_Id as LevelID, Parent_Id as ParentId, Level_Name as LevelName"), "@Id", unitId);
    }

    /// <summary>The units that GetOrgParentLevels_FromID found (Id, Name, LevelID: the id again, ParentId, LevelName: the name again), top first: the first row is the company.</summary>
    public DataSet GetOrgParentLevels()
    {
        return orgParentLevels;
    }

    /// <summary>The live units (id, name) directly under a unit (0: the top units), for the employee code check that walks a company's units.</summary>
    public DataSet selectChildLevel(int unitId)
    {
        return DBHelper.ExecuteDataSet("select Level_Id as id, Level_Name as name from TA_Tbl_OrgLevel where Parent_Id=@Id and Level_Id<>@Id and Is_Deleted=0 order by Level_Id", "@Id", unitId);
    }
}
