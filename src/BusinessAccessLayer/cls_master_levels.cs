using System.Data;
using DataAccessLayer;

/// <summary>Organization levels.</summary>
public partial class cls_master_levels
{
    /// <summary>The organization levels below a parent that the user's level rights allow ("0": every level).</summary>
    public DataSet getOrgLevelUpdated(int parentId, string levelRights, int levelType, string userGroupName)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as levelid, Level_Name as levelname, Parent_Id as parentid, Level_Type as leveltype from TA_Tbl_OrgLevel " +
            "where Parent_Id=@Parent and (@Rights='0' or @Rights='' or find_in_set(Level_Id, @Rights)) order by Level_Name",
            "@Parent", parentId, "@Rights", levelRights ?? "");
    }
}
