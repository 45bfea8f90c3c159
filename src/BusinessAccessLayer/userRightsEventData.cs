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
    /// <summary>The modules that rights are given on: the top menu rows that open a page or hold pages (pageId, displayName, path, pageGroupId), in the edition given ("": every edition).</summary>
    public DataSet GetPageName(string version)
    {
        return DBHelper.ExecuteDataSet(
            "select p.Page_Id as pageId, p.Display_Name as displayName, p.Page_Path as path, p.Parent_Id as pageGroupId from TA_Tbl_Page p " +
            "where p.Parent_Id=0 and (p.Page_Path<>'' or exists(select 1 from TA_Tbl_Page c where c.Parent_Id=p.Page_Id)) " +
            "and (ifnull(@Version,'')='' or ifnull(p.Edition,'')='' or find_in_set(@Version, p.Edition)) order by p.Page_Order, p.Page_Id", "@Version", version ?? "");
    }

    /// <summary>The pages under a module at any depth, in menu order, without the headings between (pageid, displayName, parentid: the row above, ReportMenus: 1 under Reports).</summary>
    public DataSet GetChildMenus(int moduleId)
    {
        return DBHelper.ExecuteDataSet(
            "with recursive c as (select Page_Id, Parent_Id, Display_Name, cast(concat(lpad(Page_Order,6,'0'), lpad(Page_Id,8,'0')) as char(420)) as Sort from TA_Tbl_Page where Parent_Id=@Module " +
            "union all select p.Page_Id, p.Parent_Id, p.Display_Name, concat(c.Sort, lpad(p.Page_Order,6,'0'), lpad(p.Page_Id,8,'0')) from TA_Tbl_Page p join c on p.Parent_Id=c.Page_Id where length(c.Sort)<400) " +
            "select Page_Id as pageid, Display_Name as displayName, Parent_Id as parentid, if(@Module=3,1,0) as ReportMenus from c " +
            "where not exists(select 1 from TA_Tbl_Page s where s.Parent_Id=c.Page_Id) order by Sort", "@Module", moduleId);
    }

    /// <summary>A user group's rights rows (pageId; addPrv, modifyPrv, deletePrv, viewPrv as True/False).</summary>
    public DataSet getUserRights(int userGroupId)
    {
        DataSet rows = DBHelper.ExecuteDataSet("select Page_Id as pageId, addPrv, modifyPrv, deletePrv, viewPrv from TA_Tbl_UserRights where UserGroup_Id=@Group", "@Group", userGroupId);
        DataTable rights = new DataTable();
        rights.Columns.Add("pageId", typeof(int));
        foreach (string c in new[] { "addPrv", "modifyPrv", "deletePrv", "viewPrv" }) rights.Columns.Add(c, typeof(bool));
        foreach (DataRow r in rows.Tables[0].Rows)
            rights.Rows.Add(r["pageId"], System.Convert.ToInt32(r["addPrv"]) == 1, System.Convert.ToInt32(r["modifyPrv"]) == 1, System.Convert.ToInt32(r["deletePrv"]) == 1, System.Convert.ToInt32(r["viewPrv"]) == 1);
        DataSet ds = new DataSet();
        ds.Tables.Add(rights);
        return ds;
    }

    /// <summary>Keeps a group's rights on a page (page 0: nothing), then gives each row above it the rights that any page under that row holds, so that the menu leads down to the page.</summary>
    public void insertUserRights(int userGroupId, int pageId, int pageGroupId, int add, int modify, int delete, int view, int modifiedBy)
    {
        if (pageId == 0) return;
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) values(@Group, @Page, @Add, @Modify, @Delete, @View) " +
            "on duplicate key update addPrv=@Add, modifyPrv=@Modify, deletePrv=@Delete, viewPrv=@View",
            "@Group", userGroupId, "@Page", pageId, "@Add", add, "@Modify", modify, "@Delete", delete, "@View", view);
        for (int parent = pageGroupId, depth = 0; parent != 0 && parent != pageId && depth < 10; depth++)
            parent = System.Convert.ToInt32(DBHelper.ExecuteScalar(
                "insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) " +
                "select @Group, @Parent, ifnull(max(r.addPrv),0), ifnull(max(r.modifyPrv),0), ifnull(max(r.deletePrv),0), ifnull(max(r.viewPrv),0) " +
                "from TA_Tbl_Page p join TA_Tbl_UserRights r on r.Page_Id=p.Page_Id and r.UserGroup_Id=@Group where p.Parent_Id=@Parent " +
                "on duplicate key update addPrv=values(addPrv), modifyPrv=values(modifyPrv), deletePrv=values(deletePrv), viewPrv=values(viewPrv); " +
                "select ifnull((select Parent_Id from TA_Tbl_Page where Page_Id=@Parent), 0)", "@Group", userGroupId, "@Parent", parent));
    }

    /// <summary>A user group's name ("" for an unknown group).</summary>
    public string selectUserGroupName(int userGroupId)
    {
        return System.Convert.ToString(DBHelper.ExecuteScalar("select GroupName from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", userGroupId));
    }

    /// <summary>The user groups whose name holds the text (groupId, groupName; the flags as True/False: IndividualUsers, HasSpecialRights, ReportsBasedOn, AllowLeaveApprovalPastEntry).</summary>
    public DataSet SelectUserGroups(string groupName)
    {
        return DBHelper.ExecuteDataSet(
            "select UserGroup_Id as groupId, GroupName as groupName, if(IndividualUsers=1,'True','False') as IndividualUsers, if(HasSpecialRights=1,'True','False') as HasSpecialRights, " +
            "if(Reports_BasedOn=1,'True','False') as ReportsBasedOn, if(Allow_LeaveApproval_PastEntry=1,'True','False') as AllowLeaveApprovalPastEntry " +
            "from TA_Tbl_UserGroup where GroupName like concat('%', @Name, '%') order by GroupName", "@Name", (groupName ?? "").Trim());
    }

    /// <summary>"I" adds a user group, "U" changes group userGroupId; the name comes quoted for SQL ('' for '). The fourth value is not kept.</summary>
    public void insertUserGroup(string mode, int userGroupId, string groupName, int unused, int individualUsers, int specialRights, string modifiedBy, System.DateTime modifiedDate,
        int reportsBasedOn, int allowLeaveApprovalPastEntry)
    {
        object[] args = { "@Id", userGroupId, "@Name", (groupName ?? "").Replace("''", "'").Trim(), "@Individual", individualUsers, "@Special", specialRights, "@By", modifiedBy,
            "@Date", modifiedDate, "@Reports", reportsBasedOn, "@Leave", allowLeaveApprovalPastEntry };
        DBHelper.ExecuteNonQuery(mode == "I"
            ? "insert into TA_Tbl_UserGroup(GroupName, IndividualUsers, HasSpecialRights, Reports_BasedOn, Allow_LeaveApproval_PastEntry, Modified_By, Modified_Date) values(@Name, @Individual, @Special, @Reports, @Leave, @By, @Date)"
            : "update TA_Tbl_UserGroup set GroupName=@Name, IndividualUsers=@Individual, HasSpecialRights=@Special, Reports_BasedOn=@Reports, Allow_LeaveApproval_PastEntry=@Leave, " +
              "Modified_By=@By, Modified_Date=@Date where UserGroup_Id=@Id", args);
    }

    /// <summary>"C": how many logins and employees a user group is given to (recCount); while any, it can't be deleted.</summary>
    public DataSet CheckUserGroupForDel(int userGroupId, string mode)
    {
        return DBHelper.ExecuteDataSet("select (select count(*) from TA_Tbl_Login where UserGroup_Id=@Id) + " +
            "(select count(*) from TA_Tbl_Employee where find_in_set(@Id, replace(ifnull(UserGroup_Ids,''),' ',''))) as recCount", "@Id", userGroupId);
    }

    /// <summary>"D": deletes a user group with its page and level rights.</summary>
    public void DelUserGroup(int userGroupId, string mode)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_UserRights where UserGroup_Id=@Id; delete from TA_Tbl_LevelRights where UserGroup_Id=@Id; " +
            "delete from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", userGroupId);
    }

    /// <summary>A group's dashboard items (attendance, approval, exception: DataId, BoardChildName, ViewPrev), its display flags and its name.</summary>
    public DataSet SelectDashboardRights(int userGroupId)
    {
        const string items = "select d.DataId, d.BoardChildName, ifnull(r.ViewPrev,0) as ViewPrev from TA_Tbl_DashboardData d " +
            "left join TA_Tbl_DashboardRights r on r.DataId=d.DataId and r.UserGroup_Id=@Group where d.BoardName='{0}' order by d.DataId; ";
        return DBHelper.ExecuteDataSet(string.Format(items, "AttendanceData") + string.Format(items, "ApprovalData") + string.Format(items, "ExceptionData") +
            "select max(Dash_Display) as Dash_Display, max(Grid_Display) as Grid_Display, max(Chart_Display) as Chart_Display from TA_Tbl_DashboardRights " +
            "where UserGroup_Id=@Group having count(*)>0; select GroupName as groupName from TA_Tbl_UserGroup where UserGroup_Id=@Group", "@Group", userGroupId);
    }

    /// <summary>Whether the group (by name) sees a dashboard item, and the group's display flags.</summary>
    public void InsertDashboardRightDetails(string groupName, int dataId, int dash, int grid, int chart, int modifiedBy, int view)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_DashboardRights(UserGroup_Id, DataId, ViewPrev, Dash_Display, Grid_Display, Chart_Display, Modified_By, Modified_Date) " +
            "select UserGroup_Id, @Data, @View, @Dash, @Grid, @Chart, @By, now() from TA_Tbl_UserGroup where GroupName=@Name " +
            "on duplicate key update ViewPrev=@View, Dash_Display=@Dash, Grid_Display=@Grid, Chart_Display=@Chart, Modified_By=@By, Modified_Date=now()",
            "@Data", dataId, "@View", view, "@Dash", dash, "@Grid", grid, "@Chart", chart, "@By", modifiedBy, "@Name", groupName);
    }
}
