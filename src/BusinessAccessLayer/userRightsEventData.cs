using System.Data;
using DataAccessLayer;

/// <summary>User group rights.</summary>
public partial class userRightsEventData
{
    /// <summary>The organization levels a user group may see (LevelId: comma separated level ids).</summary>
    public DataSet SelectLevelRights(int userGroupId)
    {
        return DBHelper.ExecuteDataSet("select LevelId from TA_Tbl_LevelRights where UserGroup_Id=@Group", "@Group", userGroupId);
    }
}
