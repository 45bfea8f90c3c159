using System;
using System.Data;
using DataAccessLayer;

/// <summary>Organization levels.</summary>
public partial class cls_master_levels
{
    /// <summary>The live organization units (id, name, ParentId, LevelType) under a parent (0: all) at a level (0: all) that the user's level rights allow ("0" or empty: every unit).</summary>
    public DataSet getOrgLevelUpdated(int parentId, string levelRights, int levelType, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as id, Level_Name as name, Parent_Id as ParentId, Level_Type as LevelType, Level_Id as levelid, Level_Name as levelname from TA_Tbl_OrgLevel " +
            "where Is_Deleted=0 and (@Parent=0 or Parent_Id=@Parent) and (@Type=0 or Level_Type=@Type) and (@Rights='0' or @Rights='' or find_in_set(Level_Id, @Rights)) order by Level_Name",
            "@Parent", parentId, "@Type", levelType, "@Rights", levelRights ?? "");
    }

    /// <summary>The live units (id, name) directly under a unit (0: the top units).</summary>
    public DataSet getLevel(int unitId)
    {
        return DBHelper.ExecuteDataSet("select Level_Id as id, Level_Name as name from TA_Tbl_OrgLevel where Parent_Id=@Id and Is_Deleted=0 order by Level_Name", "@Id", unitId);
    }

    /// <summary>How many levels the organization has.</summary>
    public int getNoLevel()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Level"));
    }

    /// <summary>The lowest level (the last one that no level stands under); 0 without levels.</summary>
    public int getMaxLevel()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar(
            "select coalesce(max(Level_Id), 0) from TA_Tbl_Level l where not exists(select 1 from TA_Tbl_Level c where c.Parent_Level_Id=l.Level_Id)"));
    }
}
