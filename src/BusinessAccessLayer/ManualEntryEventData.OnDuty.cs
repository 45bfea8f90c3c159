using System;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>On-duty applications (TA_Tbl_OnDutyEntry), their days (manual time entries with IsOnDuty 1) and their sanction.</summary>
public partial class ManualEntryEventData
{
    // A date as the pages hand it: yyyy-MM-dd, the site's dd/MM/yyyy or dd-MMM-yyyy, or M/d/yyyy (a day past the month's end: its last day).
    public static DateTime Day(string text)
    {
        string t = (text ?? "").Trim();
        if (t.Contains(" ")) t = t.Substring(0, t.IndexOf(' '));
        DateTime d;
        if (DateTime.TryParseExact(t, new[] { "yyyy-MM-dd", "dd/MM/yyyy", "dd-MMM-yyyy", "d-MMM-yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
        string[] p = t.Split('/');
        if (p.Length == 3)
        {
            int m = int.Parse(p[0]), y = int.Parse(p[2]);
            return new DateTime(y, m, Math.Min(int.Parse(p[1]), DateTime.DaysInMonth(y, m)));
        }
        return DateTime.Parse(t, CultureInfo.InvariantCulture);
    }

    // A time as typed ('09:00', '09:00:00 AM'), as 'hh:mm:ss AM'.
    static string Time(string text)
    {
        DateTime t;
        return DateTime.TryParse((text ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out t) ? t.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture) : (text ?? "");
    }

    /// <summary>Saves a new on-duty application (mode "I") of the employee with this code; returns its Onduty_Id. Mode "U" changes application id instead
    /// (its days marked deleted, to be saved again).</summary>
    public DataSet InsertOnDutyEntryForTable(string mode, int id, string employeeCode, DateTime entryDate, int dayType, int includeWeeklyOff, string fromDate, string fromTime,
        string toDate, string toTime, string reason, string status, int userId, string fromSession, string toSession)
    {
        if (mode == "U")
            return DBHelper.ExecuteDataSet("update TA_Tbl_OnDutyEntry set Onduty_EntryDate=@Entry, Onduty_Type=@Type, Include_WeeklyOff=@Week, Onduty_FromDate=@From, Onduty_FromTime=@FromTime, " +
                "Onduty_ToDate=@To, Onduty_ToTime=@ToTime, Onduty_Reason=@Reason, Onduty_Status=@Status, From_Session=@FS, To_Session=@TS, Modified_By=@User, Modified_Date=now() where Onduty_Id=@Id; " +
                "update TA_Tbl_ManualTimeEntry set IsDeleted=1, Modified_By=@User, Modified_Date=now() where Onduty_Id=@Id; select @Id as Onduty_Id",
                "@Id", id, "@Entry", entryDate.Date, "@Type", dayType, "@Week", includeWeeklyOff, "@From", Day(fromDate), "@FromTime", Time(fromTime), "@To", Day(toDate),
                "@ToTime", Time(toTime), "@Reason", (reason ?? "").Replace("''", "'"), "@Status", string.IsNullOrEmpty(status) ? "Pending" : status,
                "@FS", dayType == 1 ? null : fromSession, "@TS", dayType == 1 ? null : toSession, "@User", userId);
        return DBHelper.ExecuteDataSet("insert into TA_Tbl_OnDutyEntry(Employee_Auto_Id, Onduty_EntryDate, Onduty_Type, Include_WeeklyOff, Onduty_FromDate, Onduty_FromTime, Onduty_ToDate, " +
            "Onduty_ToTime, Onduty_Reason, Onduty_Status, From_Session, To_Session, Created_By, Modified_By, Modified_Date) select Employee_Auto_Id, @Entry, @Type, @Week, @From, @FromTime, @To, @ToTime, " +
            "@Reason, @Status, @FS, @TS, @User, @User, now() from TA_Tbl_Employee where Employee_Code_Id=@Code limit 1; select last_insert_id() as Onduty_Id",
            "@Code", employeeCode, "@Entry", entryDate.Date, "@Type", dayType, "@Week", includeWeeklyOff, "@From", Day(fromDate), "@FromTime", Time(fromTime), "@To", Day(toDate),
            "@ToTime", Time(toTime), "@Reason", (reason ?? "").Replace("''", "'"), "@Status", string.IsNullOrEmpty(status) ? "Pending" : status,
            "@FS", dayType == 1 ? null : fromSession, "@TS", dayType == 1 ? null : toSession, "@User", userId);
    }

    /// <summary>Saves one day of an on-duty application as an on-duty manual time entry (in and out punch of the day's duty).</summary>
    public void InsertOnDutyEntry(string employeeCode, DateTime entryDate, string inDate, string inTime, string inPunchType, string outDate, string outTime, string outPunchType,
        int inReaderId, int outReaderId, string reason, int punchType, string status, int userId, string yearSettingsId, int onDuty, string shiftId, string shiftDate, int ondutyId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, " +
            "ManualTimeEntry_OutDate, ManualTimeEntry_OutTime, ManualTimeEntry_OutPunchType, ManualTimeEntry_InReaderID, ManualTimeEntry_OutReaderID, ManualTimeEntry_Reason, ManualTimeEntry_Status, " +
            "IsOnDuty, Onduty_Id, Modified_By, Modified_Date) select Employee_Auto_Id, @Entry, @InDate, @InTime, @InPT, @OutDate, @OutTime, @OutPT, @InR, @OutR, @Reason, @Status, 1, nullif(@OD,0), @User, now() " +
            "from TA_Tbl_Employee where Employee_Code_Id=@Code limit 1", "@Code", employeeCode, "@Entry", entryDate.Date, "@InDate", Day(inDate), "@InTime", Time(inTime), "@InPT", inPunchType ?? "",
            "@OutDate", Day(outDate), "@OutTime", Time(outTime), "@OutPT", outPunchType ?? "", "@InR", inReaderId, "@OutR", outReaderId, "@Reason", (reason ?? "").Replace("''", "'"),
            "@Status", string.IsNullOrEmpty(status) ? "Pending" : status, "@OD", ondutyId, "@User", userId);
    }

    /// <summary>How many live on-duty days of the employee (not rejected) overlap the period from in to out.</summary>
    public int CheckManualODEntry(string employeeCode, string inDate, string inTime, string outDate, string outTime)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@Code and m.IsDeleted=0 and m.IsOnDuty=1 and m.ManualTimeEntry_Status<>'Rejected' " +
            "and timestamp(m.ManualTimeEntry_InDate, time(str_to_date(m.ManualTimeEntry_InTime,'%h:%i:%s %p')))<@Out " +
            "and timestamp(m.ManualTimeEntry_OutDate, time(str_to_date(m.ManualTimeEntry_OutTime,'%h:%i:%s %p')))>@In",
            "@Code", employeeCode, "@In", Day(inDate).Add(TimeOfDay(inTime)), "@Out", Day(outDate).Add(TimeOfDay(outTime))));
    }

    static TimeSpan TimeOfDay(string text)
    {
        DateTime t;
        return DateTime.TryParse((text ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out t) ? t.TimeOfDay : TimeSpan.Zero;
    }

    /// <summary>How many of the employee's permissions in force overlap the period from in to out.</summary>
    public int CheckPermissionForOnDuty(string employeeCode, string fromDate, string fromTime, string toDate, string toTime)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@Code and p.Is_Deleted=0 and p.Permission_Status<>'Rejected' and p.Permission_FromTime<@To and p.Permission_ToTime>@From",
            "@Code", employeeCode, "@From", Day(fromDate).Add(TimeOfDay(fromTime)), "@To", Day(toDate).Add(TimeOfDay(toTime))));
    }

    /// <summary>The employee's leave in force on the day: its sessions on that day (Leave_SessionFrom, Leave_SessionTo: 'First half', 'Second half'); no row when none.</summary>
    public DataTable CheckLeaveForOnDuty(string date, string employeeCode)
    {
        return DBHelper.ExecuteDataTable("select if(a.From_Date=@Day, ifnull(nullif(a.Session_From,''),'First half'), 'First half') as Leave_SessionFrom, " +
            "if(a.To_Date=@Day, ifnull(nullif(a.Session_To,''),'Second half'), 'Second half') as Leave_SessionTo from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@Code and a.Is_Deleted=0 and a.Leave_Status not in ('Rejected','Cancelled') and @Day between a.From_Date and a.To_Date limit 1", "@Code", employeeCode, "@Day", Day(date));
    }

    /// <summary>The employee's shift of the day (ShiftId; -1 when none) and its times as 'hh:mm:ss AM' (Shift_StartTime, Shift_EndTime, Shift_FirstHalf_EndTime, Shift_SecondHalf_StartTime).</summary>
    public DataSet SelectShiftIdforOnduty(string employeeCode, string year, string month, string day)
    {
        int shift = new ShiftExchangeEventData().SelectShiftId(employeeCode, year, month, day);
        const string f = "'%h:%i:%s %p'";
        return DBHelper.ExecuteDataSet("select @S as ShiftId, time_format(Shift_StartTime," + f + ") as Shift_StartTime, time_format(Shift_EndTime," + f + ") as Shift_EndTime, " +
            "time_format(ifnull(Shift_FirstHalf_EndTime, sec_to_time(time_to_sec(Shift_StartTime) + mod(time_to_sec(Shift_EndTime) - time_to_sec(Shift_StartTime) + 86400, 86400) div 2))," + f + ") as Shift_FirstHalf_EndTime, " +
            "time_format(ifnull(Shift_SecondHalf_StartTime, sec_to_time(time_to_sec(Shift_StartTime) + mod(time_to_sec(Shift_EndTime) - time_to_sec(Shift_StartTime) + 86400, 86400) div 2))," + f + ") as Shift_SecondHalf_StartTime " +
            "from TA_Tbl_Shift where Shift_Id=@S union all select -1, '', '', '', '' from dual where not exists(select 1 from TA_Tbl_Shift where Shift_Id=@S) and @S<>0", "@S", shift);
    }

    const string ODSelect = "select o.Onduty_Id, o.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name, e.Employee_Name as Employee_FirstName, ifnull(e.Employee_LastName,'') as Employee_LastName, " +
        "ifnull(e.Email_Id,'') as Emailid, ifnull(e.Level_Id,0) as levelid, ifnull(l.Level_Name,'') as LevelName, ifnull(e.Title_Id,0) as DesignationID, ifnull(e.Mobile_Number,'') as Mobile_Number, " +
        "date_format(o.Onduty_EntryDate,'%d-%b-%Y') as Onduty_EntryDate, date_format(o.Onduty_FromDate,'%d-%b-%Y') as Onduty_FromDate, o.Onduty_FromTime, date_format(o.Onduty_ToDate,'%d-%b-%Y') as Onduty_ToDate, " +
        "o.Onduty_ToTime, o.Onduty_Reason, o.Onduty_Status, o.Onduty_Type, ifnull(o.From_Session,'') as From_Session, ifnull(o.To_Session,'') as To_Session, ifnull(o.Onduty_Remarks,'') as Onduty_Remarks " +
        "from TA_Tbl_OnDutyEntry o join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id ";

    /// <summary>A live on-duty application with its employee (dates as dd-MMM-yyyy); Tables[1]: its latest comment (Comments).</summary>
    public DataSet SelectODEntryById(long id)
    {
        return DBHelper.ExecuteDataSet(ODSelect + "where o.Onduty_Id=@Id and o.IsDeleted=0; " +
            "select Comments from TA_Tbl_OnDutyConversation where Onduty_Id=@Id order by TimeStamp desc, Conversation_Id desc limit 1", "@Id", id);
    }

    /// <summary>Marks the application and its days deleted.</summary>
    public void DeleteOndutyEntry(long id, long userId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_OnDutyEntry set IsDeleted=1, Modified_By=@User, Modified_Date=now() where Onduty_Id=@Id; " +
            "update TA_Tbl_ManualTimeEntry set IsDeleted=1, Modified_By=@User, Modified_Date=now() where Onduty_Id=@Id", "@Id", id, "@User", userId);
    }

    /// <summary>The comments on an application (TimeStamp, Emp_Id, Comments, Status), oldest first.</summary>
    public DataSet GetOndutyConversation(long id)
    {
        return DBHelper.ExecuteDataSet("select TimeStamp, Emp_Id, Comments, Status from TA_Tbl_OnDutyConversation where Onduty_Id=@Id order by TimeStamp, Conversation_Id", "@Id", id);
    }

    /// <summary>Adds a comment (with the status it was given with) to an application.</summary>
    public void UpdateOnDutyApplicationConversation(long id, string status, string comments, int employeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_OnDutyConversation(Onduty_Id, Emp_Id, Comments, Status, TimeStamp) values(@Id, @Emp, @C, @S, now())",
            "@Id", id, "@Emp", employeeId, "@C", (comments ?? "").Replace("''", "'"), "@S", status);
    }

    /// <summary>Sets the status and remarks of an application and of its days; an approval or rejection drops the days' processed data so that the next process reads them.</summary>
    public void UpdateOndutyEntrySanction_Approvel(int id, string status, string remarks, int userId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_OnDutyEntry set Onduty_Status=@S, Onduty_Remarks=@R, Sanctioned_By=@User, Sanctioned_Date=now() where Onduty_Id=@Id; " +
            "update TA_Tbl_ManualTimeEntry set ManualTimeEntry_Status=@S, ManualTimeEntry_Remarks=@R, Sanctioned_By=@User, Sanctioned_Date=now() where Onduty_Id=@Id",
            "@S", status, "@R", (remarks ?? "").Replace("''", "'"), "@User", userId, "@Id", id);
        if (status == "Approved" || status == "Rejected")
            foreach (DataRow r in DBHelper.ExecuteDataTable("select e.Employee_Code_Id, o.Onduty_FromDate, o.Onduty_ToDate from TA_Tbl_OnDutyEntry o join TA_Tbl_Employee e on e.Employee_Auto_Id=o.Employee_Auto_Id where o.Onduty_Id=@Id", "@Id", id).Rows)
                ReprocessEmployeeData(Convert.ToDateTime(r["Onduty_FromDate"]), Convert.ToDateTime(r["Onduty_ToDate"]).AddDays(1), r["Employee_Code_Id"].ToString());
    }

    /// <summary>For an administrator: every live application in the period, filtered as GetOnDutySanctionForUser.</summary>
    public DataTable GetOnDutyEntrySanctionForSuperAdmin(int empAutoId, string levelIds, string status, string employeeCode, string employeeName, int category, int type,
        string fromDate, string toDate, string swipeCard, string userGroupName, short parentLevelId)
    {
        return OnDutySanctionList(0, levelIds, status, employeeCode, employeeName, category, type, fromDate, toDate, swipeCard);
    }

    /// <summary>The live applications (by entry date in the period; no date: any) of the employees who report to or are sanctioned by the user, of the statuses
    /// (one, "All", or several as the pages quote them: a','b), the units (with those under them), code, name, category, type (0: any) and card.</summary>
    public DataTable GetOnDutySanctionForUser(int empAutoId, string levelIds, string status, string employeeCode, string employeeName, int category, int type,
        string fromDate, string toDate, string swipeCard, string userGroupName, short parentLevelId)
    {
        return OnDutySanctionList(empAutoId, levelIds, status, employeeCode, employeeName, category, type, fromDate, toDate, swipeCard);
    }

    DataTable OnDutySanctionList(int self, string levelIds, string status, string employeeCode, string employeeName, int category, int type, string fromDate, string toDate, string swipeCard)
    {
        string statuses = (status ?? "").Replace("'", "").Replace(" ", "");
        return DBHelper.ExecuteDataTable("with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where find_in_set(Level_Id, @Levels) union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " + ODSelect +
            "where o.IsDeleted=0 and o.Onduty_EntryDate between @From and @To and (@Status in ('','All') or find_in_set(o.Onduty_Status, @Status)) " +
            "and (@Levels in ('','0') or e.Level_Id in (select Level_Id from u)) and (@Code='' or e.Employee_Code_Id=@Code) and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) " +
            "and (@Cat=0 or e.Category_Id=@Cat) and (@Type=0 or e.Type_Id=@Type) and (@Card='' or e.SwipeCardNo=@Card) and (@Self=0 or e.Reporting_To=@Self or e.Leave_Sanc_Authority=@Self) " +
            "order by o.Onduty_EntryDate desc, o.Onduty_Id desc", "@From", string.IsNullOrWhiteSpace(fromDate) ? new DateTime(1900, 1, 1) : Day(fromDate), "@To", string.IsNullOrWhiteSpace(toDate) ? new DateTime(9999, 12, 31) : Day(toDate), "@Status", statuses, "@Levels", (levelIds ?? "").Replace(" ", ""),
            "@Code", (employeeCode ?? "").Trim(), "@Name", (employeeName ?? "").Trim(), "@Cat", category, "@Type", type, "@Card", (swipeCard ?? "").Trim(), "@Self", self);
    }
}
