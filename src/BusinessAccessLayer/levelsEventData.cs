using System;
using System.Data;
using DataAccessLayer;

/// <summary>The organization's levels (TA_Tbl_Level: Company > Branch > ...), a chain in which each level has at most one level under it.</summary>
public partial class levelsEventData
{
    /// <summary>Every level (levelid, levelName, parentlevelid: 0 at the top), top first.</summary>
    public DataSet selectLevels()
    {
        return DBHelper.ExecuteDataSet("select Level_Id as levelid, Level_Name as levelName, Parent_Level_Id as parentlevelid from TA_Tbl_Level order by Level_Id");
    }

    /// <summary>A level's name (levelName); no row for an unknown level.</summary>
    public DataSet selectLevelDetails(int levelId)
    {
        return DBHelper.ExecuteDataSet("select Level_Id as levelid, Level_Name as levelName from TA_Tbl_Level where Level_Id=@Id", "@Id", levelId);
    }

    /// <summary>The level under a level (levelIds, levelName, parentlevelid, description).</summary>
    public DataTable selectChildLevels(int levelId)
    {
        return DBHelper.ExecuteDataTable("select Level_Id as levelIds, Level_Name as levelName, Parent_Level_Id as parentlevelid, Description as description " +
            "from TA_Tbl_Level where Parent_Level_Id=@Id and @Id<>0 order by Level_Id", "@Id", levelId);
    }

    /// <summary>Adds a level under a level (0: the top; the name comes with its quotes doubled): recCount 0 when added, above 0 when the name is taken, the parent is unknown or already has a level under it.</summary>
    public DataSet insertNewLevel(string levelName, int parentLevelId, string empAutoId)
    {
        string name = (levelName ?? "").Replace("''", "'").Trim();
        return DBHelper.ExecuteDataSet(
            "set @Count=(select count(*) from TA_Tbl_Level where Level_Name=@Name) + (select count(*) from TA_Tbl_Level where Parent_Level_Id=@Parent) " +
            "+ (@Parent<>0 and not exists(select 1 from TA_Tbl_Level where Level_Id=@Parent)) + (@Name=''); " +
            "insert into TA_Tbl_Level(Level_Name, Parent_Level_Id) select @Name, @Parent from dual where @Count=0; select @Count as recCount",
            "@Name", name, "@Parent", parentLevelId);
    }

    /// <summary>Renames a level: first cell "0" when saved, "1" when the name is empty or another level has it.</summary>
    public DataSet UpdateLevel(int levelid, string levelName)
    {
        string name = (levelName ?? "").Trim();
        return DBHelper.ExecuteDataSet(
            "set @Result=if(@Name='' or exists(select 1 from TA_Tbl_Level where Level_Name=@Name and Level_Id<>@Id), '1', '0'); " +
            "update TA_Tbl_Level set Level_Name=@Name where Level_Id=@Id and @Result='0'; select @Result as Result", "@Name", name, "@Id", levelid);
    }

    /// <summary>Mode "D" deletes the levels of a comma list that are free: no unit stands at them and no level outside the list stands under them.</summary>
    public void DelLev(string levelIds, string mode)
    {
        if (mode != "D" || string.IsNullOrEmpty(levelIds)) return;
        // Lowest levels first: a level becomes free once the listed levels under it are gone.
        while (DBHelper.ExecuteNonQuery(
            "delete from TA_Tbl_Level where find_in_set(Level_Id, @Ids) and not exists(select 1 from TA_Tbl_OrgLevel o where o.Level_Type=TA_Tbl_Level.Level_Id) " +
            "and Level_Id not in (select Parent_Level_Id from (select Parent_Level_Id from TA_Tbl_Level) c)", "@Ids", levelIds.Replace(" ", "")) > 0)
        {
        }
    }
}
