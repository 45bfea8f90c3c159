using System.Data;
using DataAccessLayer;

/// <summary>Report data for the report pages.</summary>
public partial class GetReports
{
    /// <summary>The live organization units (id, Name, parentid) for the organization tree.</summary>
    public DataSet SelectLevelDetails()
    {
        return DBHelper.ExecuteDataSet("select Level_Id as id, Level_Name as Name, Parent_Id as parentid from TA_Tbl_OrgLevel where Is_Deleted=0 order by Level_Name");
    }

    /// <summary>The live organization units (id, Name, parentid) that a user group's level rights allow (none kept or "0": every unit).</summary>
    public DataSet SelectLevelDetailsBasedOnRights(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select o.Level_Id as id, o.Level_Name as Name, o.Parent_Id as parentid from TA_Tbl_OrgLevel o " +
            "left join (select r.LevelId from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName=@Group limit 1) r on 1=1 " +
            "where o.Is_Deleted=0 and (ifnull(r.LevelId,'') in ('', '0') or find_in_set(o.Level_Id, r.LevelId)) order by o.Level_Name", "@Group", userGroupName ?? "");
    }
}
