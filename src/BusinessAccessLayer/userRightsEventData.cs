using System.Collections.Generic;
using System.Data;
using DataAccessLayer;

/// <summary>User group rights.</summary>
public partial class userRightsEventData
{
    /// <summary>The organization units a user group may see: a first row with all their ids (LevelId: a comma list), then a row for each live unit in it.</summary>
    public DataSet SelectLevelRights(int userGroupId)
    {
        return DBHelper.ExecuteDataSet("select LevelId from (select 0 as k, LevelId from TA_Tbl_LevelRights where UserGroup_Id=@Group union all " +
            "select 1, cast(o.Level_Id as char) from TA_Tbl_LevelRights r join TA_Tbl_OrgLevel o on find_in_set(o.Level_Id, r.LevelId) and o.Is_Deleted=0 where r.UserGroup_Id=@Group) x order by k",
            "@Group", userGroupId);
    }

    /// <summary>A user group's name (groupName).</summary>
    public DataSet getUserGroupNameById(int userGroupId)
    {
        return DBHelper.ExecuteDataSet("select GroupName as groupName from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", userGroupId);
    }

    /// <summary>Clears a user group's level rights.</summary>
    public void DeleteLevelWiseRights(int userGroupId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_LevelRights where UserGroup_Id=@Group", "@Group", userGroupId);
    }

    /// <summary>Keeps the level rights of the rows (GroupId, LevelId), a comma list for each group; a group without rows keeps none.</summary>
    public void InsertInto_TATblLevelRights(DataTable levelRights)
    {
        var groups = new System.Collections.Generic.Dictionary<int, string>();
        foreach (DataRow row in levelRights.Rows)
        {
            int group = System.Convert.ToInt32(row["GroupId"]);
            groups[group] = groups.ContainsKey(group) ? groups[group] + "," + row["LevelId"] : System.Convert.ToString(row["LevelId"]);
        }
        foreach (var group in groups)
            DBHelper.ExecuteNonQuery("replace into TA_Tbl_LevelRights(UserGroup_Id, LevelId) values(@Group, @Levels)", "@Group", group.Key, "@Levels", group.Value);
    }

    /// <summary>Adds an entry on a day and week for each unit of a level list (XML), or changes entry id to the first unit: first cell "1" when saved, "Exists" when a unit already has a live entry on that day and week, "0" when only a deleted one.</summary>
    public DataSet InsertAddWeeklyOff(string day, string week, int empId, string levels, int addlWeekOffId)
    {
        List<object> args = new List<object> { "@Day", day, "@Week", week, "@Emp", empId, "@Id", addlWeekOffId };
        string units = HolidayEventData.InList(levels, args);
        string save = addlWeekOffId == 0
            ? "insert into TA_Tbl_Additional_WeeklyOff(Addl_WeekOff_Day, Addl_WeekOff_Week, LevelId, Modified_By, Modified_Date) select @Day, @Week, o.Level_Id, @Emp, now() from TA_Tbl_OrgLevel o where o.Level_Id in (" + units + ") and @Result='1'; "
            : "update TA_Tbl_Additional_WeeklyOff set Addl_WeekOff_Day=@Day, Addl_WeekOff_Week=@Week, LevelId=@I0, Modified_By=@Emp, Modified_Date=now() where Addl_WeeklyOff_Id=@Id and @Result='1'; ";
        return DBHelper.ExecuteDataSet(
            "set @Result=(select case when max(Is_Deleted=0) then 'Exists' when count(*)>0 then '0' else '1' end from TA_Tbl_Additional_WeeklyOff " +
            "where Addl_WeekOff_Day=@Day and Addl_WeekOff_Week=@Week and Addl_WeeklyOff_Id<>@Id and LevelId in (" + units + ")); " + save + "select @Result as Result", args.ToArray());
    }
}
