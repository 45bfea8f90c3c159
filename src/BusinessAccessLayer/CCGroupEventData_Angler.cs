using System.Data;
using DataAccessLayer;

/// <summary>CC mail groups: for a company's designation, the user groups copied on the approval mails (planned and unplanned leave, others, on duty).</summary>
public partial class CCGroupEventData_Angler
{
    /// <summary>The companies the level rights allow (CompanyId, CompanyName) and the user groups (UserGroupId, UserGroupName).</summary>
    public DataSet GetCCGroupDetails(string userGroupName, string levelRights)
    {
        DataSet ds = new ShiftEvenData().SelectCompany(userGroupName, levelRights, 0);
        DataTable groups = DBHelper.ExecuteDataTable("select UserGroup_Id as UserGroupId, GroupName as UserGroupName from TA_Tbl_UserGroup order by GroupName").Copy();
        groups.TableName = "UserGroups";
        ds.Tables.Add(groups);
        return ds;
    }

    /// <summary>The live designations of a company (DesignationId, DesignationName).</summary>
    public DataSet GetCCGroupDesignation(int levelId)
    {
        return DBHelper.ExecuteDataSet("select TitleId as DesignationId, TitleName as DesignationName from TA_Tbl_Title where CompanyId=@Level and Is_Deleted=0 order by TitleName",
            "@Level", levelId);
    }

    /// <summary>How many CC groups the company's designation has (0 or 1).</summary>
    public int CheckCcGroupExists(int levelId, int designationId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_CCGroup where LevelID=@Level and DesignationID=@Designation",
            "@Level", levelId, "@Designation", designationId));
    }

    /// <summary>Adds ("I") the company's designation's CC group, or sets ("U") its second level flags; returns the group's id.</summary>
    public int InsertUpdateDelete_CCGroup(int levelId, int designationId, int secondLevelPlanned, int secondLevelUnPlanned, string mode)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar((mode == "I"
            ? "insert into TA_Tbl_CCGroup(LevelID, DesignationID, MailTo_SecondLevel_Planned, MailTo_SecondLevel_UnPlanned) values(@Level, @Designation, @P, @U); "
            : "update TA_Tbl_CCGroup set MailTo_SecondLevel_Planned=@P, MailTo_SecondLevel_UnPlanned=@U where LevelID=@Level and DesignationID=@Designation; ") +
            "select CCGroupID from TA_Tbl_CCGroup where LevelID=@Level and DesignationID=@Designation", "@Level", levelId, "@Designation", designationId,
            "@P", secondLevelPlanned, "@U", secondLevelUnPlanned));
    }

    /// <summary>The group (Tables[0]) and its user groups: planned (1), unplanned (2), others (3), on duty (4).</summary>
    public DataSet GetCCGroupById(int ccGroupId)
    {
        return DBHelper.ExecuteDataSet("select CCGroupID, LevelID, DesignationID, MailTo_SecondLevel_Planned, MailTo_SecondLevel_UnPlanned from TA_Tbl_CCGroup where CCGroupID=@Id; " +
            "select CC_Planned from TA_Tbl_CCGroup_Planned where CCGroupID=@Id; select CC_UnPlanned from TA_Tbl_CCGroup_UnPlanned where CCGroupID=@Id; " +
            "select CC_Others from TA_Tbl_CCGroup_Others where CCGroupID=@Id; select CC_ODApproval from TA_Tbl_CCGroup_ODApproval where CCGroupID=@Id", "@Id", ccGroupId);
    }

    public void InsertInto_TA_Tbl_CCGroup_Planned(DataTable rows) { Insert("TA_Tbl_CCGroup_Planned", "CC_Planned", rows); }

    public void InsertInto_TA_Tbl_CCGroup_UnPlanned(DataTable rows) { Insert("TA_Tbl_CCGroup_UnPlanned", "CC_UnPlanned", rows); }

    public void InsertInto_TA_Tbl_CCGroup_Others(DataTable rows) { Insert("TA_Tbl_CCGroup_Others", "CC_Others", rows); }

    public void InsertInto_TA_Tbl_CCGroup_ODApproval(DataTable rows) { Insert("TA_Tbl_CCGroup_ODApproval", "CC_ODApproval", rows); }

    static void Insert(string table, string column, DataTable rows)
    {
        foreach (DataRow row in rows.Rows)
            DBHelper.ExecuteNonQuery("insert ignore into " + table + "(CCGroupID, " + column + ") values(@Id, @Group)", "@Id", row["CCGroupID"], "@Group", row[column]);
    }

    /// <summary>Removes the group's user groups of one kind ("P" planned, "U" unplanned, "O" others, "OD" on duty), or ("A") the group with all of them.</summary>
    public void delete_CCGroupsInChildTables(string ccGroupId, string kind)
    {
        string sql = "";
        if (kind == "P" || kind == "A") sql += "delete from TA_Tbl_CCGroup_Planned where CCGroupID=@Id; ";
        if (kind == "U" || kind == "A") sql += "delete from TA_Tbl_CCGroup_UnPlanned where CCGroupID=@Id; ";
        if (kind == "O" || kind == "A") sql += "delete from TA_Tbl_CCGroup_Others where CCGroupID=@Id; ";
        if (kind == "OD" || kind == "A") sql += "delete from TA_Tbl_CCGroup_ODApproval where CCGroupID=@Id; ";
        if (kind == "A") sql += "delete from TA_Tbl_CCGroup where CCGroupID=@Id; ";
        if (sql != "") DBHelper.ExecuteNonQuery(sql, "@Id", System.Convert.ToInt32(ccGroupId));
    }
}
