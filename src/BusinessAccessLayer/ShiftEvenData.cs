using System.Data;
using DataAccessLayer;

/// <summary>Shift business methods, and the company list that several pages share.</summary>
public partial class ShiftEvenData
{
    /// <summary>The live companies (organization units at level 1) that the user's level rights allow ("0" or "": every one).</summary>
    public DataSet SelectCompany(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet(
            "select Level_Id as CompanyId, Level_Name as CompanyName from TA_Tbl_OrgLevel where Level_Type=1 and Is_Deleted=0 " +
            "and (@Rights='0' or @Rights='' or find_in_set(Level_Id, @Rights)) and (@Company=0 or Level_Id=@Company) order by Level_Name",
            "@Rights", levelRights ?? "", "@Company", companyId);
    }

    /// <summary>The companies a shift pattern may be added for: those of SelectCompany (the approval type, e.g. "P", narrows nothing here).</summary>
    public DataSet SelectCompanyWithApprovalSettings(string userGroupName, string levelRights, int companyId, string approvalType)
    {
        return SelectCompany(userGroupName, levelRights, companyId);
    }

    // The shift pages. Times are kept as TIME; texts come as the pages send them (quotes doubled).
    static readonly string[] TimeColumns = { "Shift_StartTime", "Shift_EndTime", "Shift_FirstHalf_StartTime", "Shift_FirstHalf_EndTime", "Shift_SecondHalf_StartTime",
        "Shift_SecondHalf_EndTime", "Shift_BreakStartTime1", "Shift_BreakEndTime1", "Shift_BreakStartTime2", "Shift_BreakEndTime2", "Shift_BreakStartTime3", "Shift_BreakEndTime3" };

    static string Text(string s) { return (s ?? "").Replace("''", "'"); }

    /// <summary>A time text ("10:00 PM", "22:00") as a time of day; empty: none.</summary>
    public static object Time(string s) { return string.IsNullOrEmpty(s) ? (object)null : System.Convert.ToDateTime(s).TimeOfDay; }

    /// <summary>A shift with its company's name (Name), its times as "hh:mm:ss AM" text (the on-duty page tests AM/PM in it); no row for an unknown id.</summary>
    public DataSet SelectShiftById(int shiftId)
    {
        string times = string.Concat(System.Array.ConvertAll(TimeColumns, c => ", time_format(s." + c + ", '%h:%i:%s %p') as " + c));
        return DBHelper.ExecuteDataSet("select s.Shift_Id, s.Level_Id, o.Level_Name as Name, s.Shift_Name, s.Shift_ShortName, s.Shift_Description, s.DefaultShift, s.ShiftType, " +
            "s.`24HrsShift`, s.Isdeleted, s.Shift_GraceInTime, s.Shift_GraceOutTime, s.Shift_MinTimeOT, s.Shift_MaxTimeOT, s.Shift_WorkingDay_OverTime, s.Shift_TotalWorkingHours, " +
            "s.Shift_FirstHalfWorkingHours, s.Shift_SecondHalfWorkingHours" + times + " from TA_Tbl_Shift s left join TA_Tbl_OrgLevel o on o.Level_Id=s.Level_Id where s.Shift_Id=@Id", "@Id", shiftId);
    }

    /// <summary>The live shifts (the list restores none: deleted ones stay out) of the companies the level rights allow and those of every unit, newest first: name, short name, start and end (shiftstart, shiftend), company.</summary>
    public DataSet SelectShiftDetails(string userGroupName, string levelRights)
    {
        return DBHelper.ExecuteDataSet("select s.Shift_Id, s.Shift_Name, s.Shift_ShortName, timestamp('1900-01-01', s.Shift_StartTime) as shiftstart, " +
            "timestamp('1900-01-01', s.Shift_EndTime) as shiftend, o.Level_Name as CompanyName, s.Isdeleted from TA_Tbl_Shift s left join TA_Tbl_OrgLevel o on o.Level_Id=s.Level_Id " +
            "where s.Isdeleted=0 and (@Rights='0' or @Rights='' or s.Level_Id=0 or find_in_set(s.Level_Id, @Rights)) order by s.Shift_Id desc", "@Rights", levelRights ?? "");
    }

    /// <summary>The live shifts of a company (0: every company) and of every unit, with the short name (0 shift: all of them).</summary>
    public DataSet SearchShift(int shiftId, int companyId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_Name, Shift_ShortName from TA_Tbl_Shift where Isdeleted=0 and (@Company=0 or Level_Id in (0, @Company)) " +
            "and (@Id=0 or Shift_Id=@Id) order by Shift_ShortName", "@Company", companyId, "@Id", shiftId);
    }

    public DataSet SelectShiftByCompany(int companyId)
    {
        return SearchShift(0, companyId);
    }

    /// <summary>The live shifts of a company (0: every company) whose short name begins with the text.</summary>
    public DataSet SearchShiftByShortName(string shortName, int companyId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_Name, Shift_ShortName from TA_Tbl_Shift where Isdeleted=0 and (@Company=0 or Level_Id in (0, @Company)) " +
            "and Shift_ShortName like concat(@Short, '%') order by Shift_ShortName", "@Company", companyId, "@Short", shortName ?? "");
    }

    /// <summary>How often the shift is in use (live shift patterns, temporary weekdays): then it can't be deleted or changed.</summary>
    public int CheckShift_Delete(int shiftId)
    {
        return new ShiftPatternEventData().CheckShiftPattern_Delete(shiftId) + System.Convert.ToInt32(DBHelper.ExecuteScalar(
            "select count(*) from TA_Tbl_Temporary_WeeklyOff_Shifts where Shift_Id=@Id", "@Id", shiftId));
    }

    /// <summary>How many live shifts of the deleted shift's company have its name or short name (then it can't be restored).</summary>
    public int CheckShift_Restore(int shiftId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Shift s join TA_Tbl_Shift d on d.Shift_Id=@Id and d.Isdeleted=1 " +
            "where s.Isdeleted=0 and s.Level_Id=d.Level_Id and (s.Shift_Name=d.Shift_Name or s.Shift_ShortName=d.Shift_ShortName)", "@Id", shiftId));
    }

    /// <summary>Marks the shifts of the comma list deleted (they can be restored).</summary>
    public void DeleteShiftAll(string shiftIds, string mode, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Shift set Isdeleted=1, Modified_By=@By, Modified_Date=now() where find_in_set(Shift_Id, @Ids)", "@Ids", shiftIds.Replace(" ", ""), "@By", modifiedBy);
    }

    public void RestoreShiftAll(string shiftIds, string mode, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Shift set Isdeleted=0, Modified_By=@By, Modified_Date=now() where find_in_set(Shift_Id, @Ids)", "@Ids", shiftIds.Replace(" ", ""), "@By", modifiedBy);
    }

    public void PermanentDeleteShiftAll(string shiftIds, string mode, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_Shift where find_in_set(Shift_Id, @Ids)", "@Ids", shiftIds.Replace(" ", ""));
    }

    /// <summary>How many other live shifts of the company have the name (0 shift: any).</summary>
    public int CheckShiftNameUpdate(int levelId, int shiftId, string shiftName)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Shift where Isdeleted=0 and Level_Id=@Level and Shift_Id<>@Id and Shift_Name=@Name",
            "@Level", levelId, "@Id", shiftId, "@Name", Text(shiftName).Trim()));
    }

    public int CheckShiftShortNameUpdate(int levelId, int shiftId, string shortName)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Shift where Isdeleted=0 and Level_Id=@Level and Shift_Id<>@Id and Shift_ShortName=@Name",
            "@Level", levelId, "@Id", shiftId, "@Name", Text(shortName).Trim()));
    }

    /// <summary>How many other live shifts are the company's default shift.</summary>
    public int SelectDefaultShiftcountForUpdate(int levelId, int shiftId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_Shift where Isdeleted=0 and Level_Id=@Level and Shift_Id<>@Id and DefaultShift=1",
            "@Level", levelId, "@Id", shiftId));
    }

    /// <summary>Saves a shift (0: a new one; the 24-hours flag only then) with its times ("hh:mm tt"; empty break: none); a default shift becomes the company's only one. Returns the shift's id.</summary>
    public int SaveShift(int levelId, int shiftId, string name, string shortName, string description, string[] times, string graceIn, string graceOut, string minOT, string maxOT,
        float overTimeWorkingDays, string totalHours, string firstHalfHours, string secondHalfHours, string modifiedBy, int defaultShift, int freeScan, int hours24)
    {
        var args = new System.Collections.Generic.List<object> { "@Level", levelId, "@Id", shiftId, "@Name", Text(name).Trim(), "@Short", Text(shortName).Trim(), "@Descr", Text(description),
            "@GraceIn", graceIn, "@GraceOut", graceOut, "@MinOT", minOT, "@MaxOT", maxOT, "@OTDays", overTimeWorkingDays, "@Total", totalHours, "@FH", firstHalfHours, "@SH", secondHalfHours,
            "@By", modifiedBy, "@Default", defaultShift, "@FreeScan", freeScan, "@H24", hours24 };
        string set = "Level_Id=@Level, Shift_Name=@Name, Shift_ShortName=@Short, Shift_Description=@Descr, Shift_GraceInTime=@GraceIn, Shift_GraceOutTime=@GraceOut, " +
            "Shift_MinTimeOT=@MinOT, Shift_MaxTimeOT=@MaxOT, Shift_WorkingDay_OverTime=@OTDays, Shift_TotalWorkingHours=@Total, Shift_FirstHalfWorkingHours=@FH, " +
            "Shift_SecondHalfWorkingHours=@SH, DefaultShift=@Default, ShiftType=@FreeScan, Modified_By=@By, Modified_Date=now()";
        for (int i = 0; i < TimeColumns.Length; i++)
        {
            set += ", " + TimeColumns[i] + "=@T" + i;
            args.Add("@T" + i);
            args.Add(Time(times[i]));
        }
        string sql = shiftId == 0
            ? "insert into TA_Tbl_Shift set " + set + ", `24HrsShift`=@H24, Created_By=@By, Created_Date=now(); set @NewId=last_insert_id(); "
            : "update TA_Tbl_Shift set " + set + " where Shift_Id=@Id; set @NewId=@Id; ";
        return System.Convert.ToInt32(DBHelper.ExecuteScalar(sql + "update TA_Tbl_Shift set DefaultShift=0 where @Default=1 and Level_Id=@Level and Shift_Id<>@NewId; select @NewId",
            args.ToArray()));
    }

    /// <summary>The modify page's save: the shift's fields and times as "hh:mm tt" texts.</summary>
    public void UpdateShift(int levelId, int shiftId, string name, string shortName, string description, string shiftIn, string shiftOut, string firstHalfStart, string firstHalfEnd,
        string secondHalfStart, string secondHalfEnd, string graceIn, string graceOut, string break1Start, string break1End, string break2Start, string break2End, string break3Start,
        string break3End, string minOT, string maxOT, float overTimeWorkingDays, string totalHours, string firstHalfHours, string secondHalfHours, string modifiedBy, int defaultShift, int freeScan)
    {
        SaveShift(levelId, shiftId, name, shortName, description, new[] { shiftIn, shiftOut, firstHalfStart, firstHalfEnd, secondHalfStart, secondHalfEnd, break1Start, break1End,
            break2Start, break2End, break3Start, break3End }, graceIn, graceOut, minOT, maxOT, overTimeWorkingDays, totalHours, firstHalfHours, secondHalfHours, modifiedBy, defaultShift, freeScan, 0);
    }

    // The approval settings of a company (the shift settings page saves them, its approval answer reads them).
    /// <summary>The company's approval flags (Pattern, Roster, ManualEntry, LeaveSanction, ODEntry, PermissionSanction, OTApproval, Approval); no row when never saved.</summary>
    public DataSet SelectApprovalSettings(int companyId)
    {
        return DBHelper.ExecuteDataSet("select Pattern, Roster, ManualEntry, LeaveSanction, ODEntry, PermissionSanction, OTApproval, Approval from TA_Tbl_ApprovalSettings " +
            "where CompanyId=@Company", "@Company", companyId);
    }

    public void InsertUpdateApprovalSettings(int companyId, int pattern, int roster, int overTime, int leaveSanction, int permissionSanction, int manualEntry, int onDuty,
        int approval, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("replace into TA_Tbl_ApprovalSettings(CompanyId, Pattern, Roster, OTApproval, LeaveSanction, PermissionSanction, ManualEntry, ODEntry, Approval, " +
            "Modified_By, Modified_Date) values(@Company, @P, @R, @OT, @L, @PS, @M, @OD, @A, @By, now())", "@Company", companyId, "@P", pattern, "@R", roster, "@OT", overTime,
            "@L", leaveSanction, "@PS", permissionSanction, "@M", manualEntry, "@OD", onDuty, "@A", approval, "@By", modifiedBy);
    }

    /// <summary>The status a new application of the employee starts with under the approval flow ("Pending": the first level decides).</summary>
    public string GetApprovalStatus(int loggedInEmployeeId, string employeeId, bool reportsBasedOn)
    {
        return "Pending";
    }

    /// <summary>The live shifts within the level rights (a unit id: 0 for any), for the dashboard's shift list.</summary>
    public DataSet SelectShift(string userGroupName, string levelRights, int levelId)
    {
        return DBHelper.ExecuteDataSet("select Shift_Id, Shift_Name from TA_Tbl_Shift where Isdeleted=0 and (@Rights='0' or @Rights='' or Level_Id=0 or find_in_set(Level_Id, @Rights)) " +
            "and (@Level=0 or Level_Id in (0, @Level)) order by Shift_Name", "@Rights", levelRights ?? "", "@Level", levelId);
    }
}
