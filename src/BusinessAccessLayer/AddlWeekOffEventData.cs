using System;
using System.Collections.Generic;
using System.Data;
using DataAccessLayer;

/// <summary>Additional weekly offs: a weekday of one week of each month (e.g. the second Saturday) that an organization unit has off.</summary>
public partial class AddlWeekOffEventData
{
    /// <summary>An entry (Addl_WeekOff_Day, Addl_WeekOff_Week, LevelId); no row for id 0.</summary>
    public DataSet SelectAdditionalWeekOffLevelRights(int addlWeekOffId)
    {
        return DBHelper.ExecuteDataSet("select Addl_WeekOff_Day, Addl_WeekOff_Week, LevelId from TA_Tbl_Additional_WeeklyOff where Addl_WeeklyOff_Id=@Id", "@Id", addlWeekOffId);
    }

    /// <summary>An entry with its unit's name (Name, Addl_WeekOff_Day, Addl_WeekOff_Week, LevelId, Isdeleted).</summary>
    public DataSet Select_AddlWeekoffdetails_view(int addlWeekOffId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select coalesce(o.Level_Name, '') as Name, w.Addl_WeekOff_Day, w.Addl_WeekOff_Week, w.LevelId, w.Is_Deleted as Isdeleted from TA_Tbl_Additional_WeeklyOff w " +
            "left join TA_Tbl_OrgLevel o on o.Level_Id=w.LevelId where w.Addl_WeeklyOff_Id=@Id", "@Id", addlWeekOffId);
    }

    /// <summary>An entry for its modify page (LevelId_Id, Addl_WeekOff_Day, Addl_WeekOff_Week).</summary>
    public DataSet Select_AddlWeekoffdetails_Modify(int addlWeekOffId)
    {
        return DBHelper.ExecuteDataSet("select LevelId as LevelId_Id, Addl_WeekOff_Day, Addl_WeekOff_Week from TA_Tbl_Additional_WeeklyOff where Addl_WeeklyOff_Id=@Id", "@Id", addlWeekOffId);
    }

    /// <summary>The entries for the list (deleted ones for SuperAdmin only): Addl_WeeklyOff_Id, Name, Addl_WeekOff_Day, Addl_WeekOff_Week, Isdeleted.</summary>
    public DataSet SelectAddlWeekoff(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("select w.Addl_WeeklyOff_Id, coalesce(o.Level_Name, '') as Name, w.Addl_WeekOff_Day, w.Addl_WeekOff_Week, w.Is_Deleted as Isdeleted from TA_Tbl_Additional_WeeklyOff w " +
            "left join TA_Tbl_OrgLevel o on o.Level_Id=w.LevelId where w.Is_Deleted=0 or @Group='SuperAdmin' order by o.Level_Name, w.Addl_WeeklyOff_Id", "@Group", userGroupName ?? "");
    }

    /// <summary>How many other live entries hold the same unit, day and week as a deleted entry, so that it can't be restored.</summary>
    public int CheckRestoreAddlWeekoff(int addlWeekOffId, string day, string week, string mode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Additional_WeeklyOff w join TA_Tbl_Additional_WeeklyOff o on o.Is_Deleted=0 and o.Addl_WeeklyOff_Id<>w.Addl_WeeklyOff_Id " +
            "and o.LevelId=w.LevelId and o.Addl_WeekOff_Day=@Day and o.Addl_WeekOff_Week=@Week where w.Addl_WeeklyOff_Id=@Id", "@Id", addlWeekOffId, "@Day", day, "@Week", week));
    }

    /// <summary>How many other live entries hold this unit, day and week.</summary>
    public int CheckAddlWeekoff_Update(int addlWeekOffId, int levelId, string day, string week)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Additional_WeeklyOff where Is_Deleted=0 and Addl_WeeklyOff_Id<>@Id and LevelId=@Level and Addl_WeekOff_Day=@Day and Addl_WeekOff_Week=@Week",
            "@Id", addlWeekOffId, "@Level", levelId, "@Day", day, "@Week", week));
    }

    /// <summary>Changes an entry's unit, day and week.</summary>
    public void Update_AddlWeekoffDetails(int addlWeekOffId, int levelId, string day, string week, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Additional_WeeklyOff set LevelId=@Level, Addl_WeekOff_Day=@Day, Addl_WeekOff_Week=@Week, Modified_By=@Emp, Modified_Date=now() where Addl_WeeklyOff_Id=@Id",
            "@Id", addlWeekOffId, "@Level", levelId, "@Day", day, "@Week", week, "@Emp", empId);
    }

    /// <summary>Marks an entry deleted.</summary>
    public void TemporaryDelete_AddlWeekoffInView(int addlWeekOffId, int empId)
    {
        SetDeleted(addlWeekOffId, 1, empId);
    }

    /// <summary>Restores a deleted entry.</summary>
    public void Restore_AddlWeekoffInView(int addlWeekOffId, int empId)
    {
        SetDeleted(addlWeekOffId, 0, empId);
    }

    /// <summary>Deletes an entry for good.</summary>
    public void PermanentDelete_AddlWeekoffInView(int addlWeekOffId, int empId)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Additional_WeeklyOff where Addl_WeeklyOff_Id=@Id", "@Id", addlWeekOffId);
    }

    void SetDeleted(int addlWeekOffId, int deleted, int empId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Additional_WeeklyOff set Is_Deleted=@Deleted, Modified_By=@Emp, Modified_Date=now() where Addl_WeeklyOff_Id=@Id",
            "@Id", addlWeekOffId, "@Deleted", deleted, "@Emp", empId);
    }
}
