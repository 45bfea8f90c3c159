using System;
using System.Collections.Generic;
using System.Data;
using DataAccessLayer;

/// <summary>Temporary weekdays: days off that the organization units named work after all, until a closing time, in the shifts chosen.</summary>
public partial class TempWeekdayEvendata
{
    // Two entries that share a unit (or where one is for the whole organization, unit 0).
    const string SameUnit = "exists(select 1 from TA_Tbl_Temporary_WeeklyOff_Levels a join TA_Tbl_Temporary_WeeklyOff_Levels b on a.LevelId=b.LevelId or a.LevelId=0 or b.LevelId=0 " +
        "where a.TempWeekday_Id=t.TempWeekday_Id and b.TempWeekday_Id=o.TempWeekday_Id)";

    /// <summary>An entry for its page, one row per unit: from date, to date (display format), closing time, reason, LevelId; no row for id 0.</summary>
    public DataSet GetTemporaryWeekdayLevels(int tempWeekdayId)
    {
        DataSet ds = DBHelper.ExecuteDataSet("select t.Temporary_FromDate, t.Temporary_ToDate, t.Closing_Time, t.Reason, l.LevelId from TA_Tbl_Temporary_WeeklyOff t " +
            "join TA_Tbl_Temporary_WeeklyOff_Levels l on l.TempWeekday_Id=t.TempWeekday_Id where t.TempWeekday_Id=@Id order by l.LevelId", "@Id", tempWeekdayId);
        HolidayEventData.FormatDates(ds.Tables[0], "Temporary_FromDate", "Temporary_ToDate");
        return ds;
    }

    /// <summary>The shifts chosen for an entry (ShiftId).</summary>
    public DataSet GetShiftByWeekDayId(int tempWeekdayId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id as ShiftId from TA_Tbl_Temporary_WeeklyOff_Shifts where TempWeekday_Id=@Id", "@Id", tempWeekdayId);
    }

    /// <summary>The live shifts of the units of a comma separated list or of the whole organization: Shift_Id, Shift_ShortName, and Shift_StartTime and Shift_EndTime on 1 January 1900 (the end on the 2nd when the shift runs past midnight).</summary>
    public DataSet LoadShiftByLevels(string levelIds)
    {
        List<object> args = new List<object>();
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_ShortName, timestamp('1900-01-01', Shift_StartTime) as Shift_StartTime, " +
            "timestamp(if(Shift_EndTime<Shift_StartTime, '1900-01-02', '1900-01-01'), Shift_EndTime) as Shift_EndTime from TA_Tbl_Shift " +
            "where Isdeleted=0 and (Level_Id=0 or Level_Id in (" + HolidayEventData.InList(levelIds, args) + ")) order by Shift_ShortName", args.ToArray());
    }

    /// <summary>Mode "I": how many live global holidays fall in from–to (yyyy-MM-dd) for the whole organization or one of the units of a comma separated list; mode "R": the same for an entry's own dates and units.</summary>
    public int CheckTempWeekDayHoliday_Insert(int tempWeekdayId, string fromDate, string toDate, string mode, string levelIds)
    {
        List<object> args = new List<object> { "@Id", tempWeekdayId, "@From", fromDate, "@To", toDate };
        if (mode == "R")
            return Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct h.Holiday_Id) from TA_Tbl_Temporary_WeeklyOff t join TA_Tbl_Temporary_WeeklyOff_Levels tl on tl.TempWeekday_Id=t.TempWeekday_Id " +
                "join TA_Tbl_Holiday h on h.Is_Deleted=0 and h.Holiday_Type='G' and h.Holiday_FromDate<=t.Temporary_ToDate and h.Holiday_ToDate>=t.Temporary_FromDate " +
                "join TA_Tbl_Holiday_Levels hl on hl.Holiday_Id=h.Holiday_Id and (hl.LevelId=0 or tl.LevelId=0 or hl.LevelId=tl.LevelId) where t.TempWeekday_Id=@Id", args.ToArray()));
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct h.Holiday_Id) from TA_Tbl_Holiday h join TA_Tbl_Holiday_Levels hl on hl.Holiday_Id=h.Holiday_Id " +
            "where h.Is_Deleted=0 and h.Holiday_Type='G' and h.Holiday_FromDate<=@To and h.Holiday_ToDate>=@From and (hl.LevelId=0 or hl.LevelId in (" + HolidayEventData.InList(levelIds, args) + "))", args.ToArray()));
    }

    /// <summary>How many live entries fall in from–to for one of the units of a level list (XML), or for the whole organization.</summary>
    public int CheckTempWeekDay_Insert(string fromDate, string toDate, string levels, string closingTime, string shiftIds)
    {
        List<object> args = new List<object> { "@From", fromDate, "@To", toDate };
        string units = HolidayEventData.InList(levels, args);
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct t.TempWeekday_Id) from TA_Tbl_Temporary_WeeklyOff t join TA_Tbl_Temporary_WeeklyOff_Levels l on l.TempWeekday_Id=t.TempWeekday_Id " +
            "where t.Is_Deleted=0 and t.Temporary_FromDate<=@To and t.Temporary_ToDate>=@From and (l.LevelId=0 or l.LevelId in (" + units + ") or 0 in (" + units + "))", args.ToArray()));
    }

    /// <summary>Adds (id 0; first cell "1") or changes (first cell "updated") an entry with its units (XML) and shifts (comma separated).</summary>
    public DataSet InsertWeekday(string fromDate, string toDate, string closingTime, string reason, int empId, string levels, int tempWeekdayId, string shiftIds)
    {
        List<object> args = new List<object> { "@From", fromDate, "@To", toDate, "@Closing", closingTime, "@Reason", reason.Replace("''", "'"), "@Emp", empId, "@Id", tempWeekdayId };
        string save = tempWeekdayId == 0
            ? "insert into TA_Tbl_Temporary_WeeklyOff(Temporary_FromDate, Temporary_ToDate, Closing_Time, Reason, Modified_By, Modified_Date) values(@From, @To, @Closing, @Reason, @Emp, now()); set @Entry=last_insert_id(); "
            : "update TA_Tbl_Temporary_WeeklyOff set Temporary_FromDate=@From, Temporary_ToDate=@To, Closing_Time=@Closing, Reason=@Reason, Modified_By=@Emp, Modified_Date=now() where TempWeekday_Id=@Id; " +
              "set @Entry=@Id; delete from TA_Tbl_Temporary_WeeklyOff_Levels where TempWeekday_Id=@Id; delete from TA_Tbl_Temporary_WeeklyOff_Shifts where TempWeekday_Id=@Id; ";
        save += HolidayEventData.LevelInsert("TA_Tbl_Temporary_WeeklyOff_Levels", "@Entry", levels, args);
        if (!string.IsNullOrEmpty(shiftIds))
            save += "insert ignore into TA_Tbl_Temporary_WeeklyOff_Shifts select @Entry, Shift_Id from TA_Tbl_Shift where Shift_Id in (" + HolidayEventData.InList(shiftIds, args) + "); ";
        return DBHelper.ExecuteDataSet(save + "select '" + (tempWeekdayId == 0 ? "1" : "updated") + "' as Result", args.ToArray());
    }

    /// <summary>The entries for the list (deleted ones for SuperAdmin only), of a unit (0: all) and within start–end (yyyy-MM-dd; empty: open): tempWeekday_Id, Temporary_FromDate, Temporary_ToDate, Closing_Time, Reason, IsDeleted.</summary>
    public DataSet SelectTempweekday(string userGroupName, short parentLevelId, string startDate, string endDate)
    {
        DataSet ds = DBHelper.ExecuteDataSet("select t.TempWeekday_Id as tempWeekday_Id, t.Temporary_FromDate, t.Temporary_ToDate, t.Closing_Time, t.Reason, t.Is_Deleted as IsDeleted " +
            "from TA_Tbl_Temporary_WeeklyOff t where (t.Is_Deleted=0 or @Group='SuperAdmin') and (ifnull(@Start,'')='' or t.Temporary_FromDate>=@Start) and (ifnull(@End,'')='' or t.Temporary_ToDate<=@End) " +
            "and (@Level=0 or exists(select 1 from TA_Tbl_Temporary_WeeklyOff_Levels l where l.TempWeekday_Id=t.TempWeekday_Id and l.LevelId in (0, @Level))) order by t.Temporary_FromDate",
            "@Group", userGroupName ?? "", "@Level", (int)parentLevelId, "@Start", startDate ?? "", "@End", endDate ?? "");
        HolidayEventData.FormatDates(ds.Tables[0], "Temporary_FromDate", "Temporary_ToDate");
        return ds;
    }

    /// <summary>How many days of an entry attendance processing has handled: processed days (an attendance code given) of its units' employees in its dates.</summary>
    public int GetTempWeeklyOffProcessedDays(int tempWeekdayId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(distinct p.`Date`) from TA_Tbl_Temporary_WeeklyOff t join TA_Tbl_ProcessedData p on p.LeaveType<>'' " +
            "and str_to_date(p.`Date`, '%d/%m/%Y') between t.Temporary_FromDate and t.Temporary_ToDate join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id " +
            "where t.TempWeekday_Id=@Id and exists(select 1 from TA_Tbl_Temporary_WeeklyOff_Levels l where l.TempWeekday_Id=t.TempWeekday_Id and l.LevelId in (0, e.Level_Id))", "@Id", tempWeekdayId));
    }

    /// <summary>How many live entries clash with a deleted entry's dates and units, so that it can't be restored.</summary>
    public int CheckRestoreWeekdate(int tempWeekdayId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Temporary_WeeklyOff t join TA_Tbl_Temporary_WeeklyOff o on o.Is_Deleted=0 and o.TempWeekday_Id<>t.TempWeekday_Id " +
            "and o.Temporary_FromDate<=t.Temporary_ToDate and o.Temporary_ToDate>=t.Temporary_FromDate where t.TempWeekday_Id=@Id and " + SameUnit, "@Id", tempWeekdayId));
    }

    /// <summary>Marks the entries of a comma separated id list deleted.</summary>
    public void TemporaryDeleteTempWeekday(string ids, int empId)
    {
        SetDeleted(ids, 1, empId);
    }

    /// <summary>Restores the entries of a comma separated id list.</summary>
    public void RestoreTempWeekday(string ids, int empId)
    {
        SetDeleted(ids, 0, empId);
    }

    /// <summary>Deletes the entries of a comma separated id list for good, with their units and shifts.</summary>
    public void PermanentDeleteTempWeekday(string ids, int empId)
    {
        List<object> args = new List<object>();
        string list = HolidayEventData.InList(ids, args);
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Temporary_WeeklyOff_Levels where TempWeekday_Id in (" + list + "); delete from TA_Tbl_Temporary_WeeklyOff_Shifts where TempWeekday_Id in (" + list + "); " +
            "delete from TA_Tbl_Temporary_WeeklyOff where TempWeekday_Id in (" + list + ")", args.ToArray());
    }

    void SetDeleted(string ids, int deleted, int empId)
    {
        List<object> args = new List<object> { "@Deleted", deleted, "@Emp", empId };
        DBHelper.ExecuteNonQuery("update TA_Tbl_Temporary_WeeklyOff set Is_Deleted=@Deleted, Modified_By=@Emp, Modified_Date=now() where TempWeekday_Id in (" + HolidayEventData.InList(ids, args) + ")", args.ToArray());
    }
}
