using System.Data;
using DataAccessLayer;

/// <summary>Shift rosters (TA_Tbl_ShiftRoaster): a company's run of up to ten shift patterns (Pattern1..Pattern10; 0: none).</summary>
public partial class ShiftRoasterEventData
{
    const string Rights = "(@Rights='0' or @Rights='' or find_in_set(r.Level_Id, @Rights))";

    /// <summary>The rosters the user's level rights allow ("0" or "": every company), deleted ones too.</summary>
    public DataSet SelectShiftRoaster(string userGroupName, string levelRights, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select r.* from TA_Tbl_ShiftRoaster r where " + Rights + " order by r.ShiftRoaster_Name", "@Rights", levelRights ?? "");
    }

    /// <summary>The patterns the user's level rights allow, deleted ones too (ShiftPattern_Id, Pattern_Name).</summary>
    public DataSet SelectShiftPattern(string userGroupName, string levelRights, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet(
            "select r.ShiftPattern_Id, r.Pattern_Name from TA_Tbl_ShiftPattern r where " + Rights + " order by r.Pattern_Name", "@Rights", levelRights ?? "");
    }

    /// <summary>The live patterns a company's roster may use.</summary>
    public DataSet SelectShiftPatternForShiftRoster(int companyId)
    {
        return DBHelper.ExecuteDataSet(
            "select ShiftPattern_Id, Pattern_Name from TA_Tbl_ShiftPattern where Isdeleted=0 and Level_Id=@Company order by Pattern_Name", "@Company", companyId);
    }

    /// <summary>The roster's row and its company's name (Name).</summary>
    public DataSet GetShiftRoasterDetailsById(int rosterId)
    {
        return DBHelper.ExecuteDataSet(
            "select r.*, o.Level_Name as Name from TA_Tbl_ShiftRoaster r left join TA_Tbl_OrgLevel o on o.Level_Id=r.Level_Id where r.ShiftRoaster_Id=@Id", "@Id", rosterId);
    }

    /// <summary>How many other live rosters of the company have the name (the caller doubles its quotes, as for SQL text).</summary>
    public int CheckShiftRoasterNameUpdate(int companyId, string rosterName, int rosterId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_ShiftRoaster where IsDeleted=0 and Level_Id=@Company and ShiftRoaster_Name=@Name and ShiftRoaster_Id<>@Id",
            "@Company", companyId, "@Name", (rosterName ?? "").Replace("''", "'").Trim(), "@Id", rosterId));
    }

    /// <summary>Saves the roster's name (quotes doubled by the caller), number of patterns and patterns.</summary>
    public void UpdateShiftRoaster(int companyId, int rosterId, string rosterName, int numberOfPatterns, int pattern1, int pattern2, int pattern3, int pattern4,
        int pattern5, int pattern6, int pattern7, int pattern8, int pattern9, int pattern10, string modifiedBy)
    {
        DBHelper.ExecuteNonQuery(
            "update TA_Tbl_ShiftRoaster set Level_Id=@Company, ShiftRoaster_Name=@Name, NumberOfPatterns=@N, Pattern1=@P1, Pattern2=@P2, Pattern3=@P3, Pattern4=@P4, " +
            "Pattern5=@P5, Pattern6=@P6, Pattern7=@P7, Pattern8=@P8, Pattern9=@P9, Pattern10=@P10, Modified_By=@By where ShiftRoaster_Id=@Id",
            "@Company", companyId, "@Name", (rosterName ?? "").Replace("''", "'").Trim(), "@N", numberOfPatterns, "@P1", pattern1, "@P2", pattern2, "@P3", pattern3,
            "@P4", pattern4, "@P5", pattern5, "@P6", pattern6, "@P7", pattern7, "@P8", pattern8, "@P9", pattern9, "@P10", pattern10, "@By", modifiedBy, "@Id", rosterId);
    }

    /// <summary>Deletes the rosters of the comma list: marks them deleted, or removes them (permanent).</summary>
    public void DeleteShiftRoaster(string rosterIds, bool permanent)
    {
        DBHelper.ExecuteNonQuery((permanent ? "delete from TA_Tbl_ShiftRoaster" : "update TA_Tbl_ShiftRoaster set IsDeleted=1") +
            " where find_in_set(ShiftRoaster_Id, @Ids)", "@Ids", (rosterIds ?? "").Replace(" ", ""));
    }

    /// <summary>Restores the deleted rosters of the comma list; one row: 'Exists' when a live roster of the same company has one's name (nothing restored), else 'Restored'.</summary>
    public DataSet RestoreShiftRoaster(string rosterIds)
    {
        string ids = (rosterIds ?? "").Replace(" ", "");
        int clashes = System.Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_ShiftRoaster d join TA_Tbl_ShiftRoaster r on r.IsDeleted=0 and r.Level_Id=d.Level_Id and r.ShiftRoaster_Name=d.ShiftRoaster_Name " +
            "and r.ShiftRoaster_Id<>d.ShiftRoaster_Id where find_in_set(d.ShiftRoaster_Id, @Ids)", "@Ids", ids));
        if (clashes == 0) DBHelper.ExecuteNonQuery("update TA_Tbl_ShiftRoaster set IsDeleted=0 where find_in_set(ShiftRoaster_Id, @Ids)", "@Ids", ids);
        return DBHelper.ExecuteDataSet("select @Result as Result", "@Result", clashes == 0 ? "Restored" : "Exists");
    }
}

public partial class ShiftRoasterEventData
{
    /// <summary>A roster's row (NumberOfPatterns, Pattern1..Pattern10).</summary>
    public DataSet SelectShiftRoasterById(int rosterId)
    {
        return DBHelper.ExecuteDataSet("select * from TA_Tbl_ShiftRoaster where ShiftRoaster_Id=@Id", "@Id", rosterId);
    }
}
