using System;
using System.Data;
using DataAccessLayer;

/// <summary>Permission applications (TA_Tbl_LeavePermission) and the comments on them.</summary>
public partial class PermissionEventData
{
    // A permission in force: not deleted, not rejected.
    const string LivePermission = "p.Is_Deleted=0 and p.Permission_Status<>'Rejected'";

    /// <summary>The employee's permissions in force in the month of a day: how many (InstancesTaken) and their hours ('hh:mm', HoursTakenInMinutes).</summary>
    public DataSet GetHoursAlreadyTaken(int employeeId, DateTime permissionDate)
    {
        DataRow row = DBHelper.ExecuteDataTable("select count(*) as InstancesTaken, ifnull(sum(time_to_sec(p.Permission_Hours)) div 60, 0) as Minutes from TA_Tbl_LeavePermission p " +
            "where p.Employee_Auto_Id=@Emp and " + LivePermission + " and year(p.Permission_Date)=@Y and month(p.Permission_Date)=@M", "@Emp", employeeId, "@Y", permissionDate.Year, "@M", permissionDate.Month).Rows[0];
        long minutes = Convert.ToInt64(row["Minutes"]);
        var t = new DataTable();
        t.Columns.Add("InstancesTaken", typeof(int));
        t.Columns.Add("HoursTakenInMinutes", typeof(string));
        t.Rows.Add(Convert.ToInt32(row["InstancesTaken"]), (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00"));
        var ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    /// <summary>The employee's leave in force that meets the permission's day (Leave_SessionFrom, Leave_SessionTo): "PermissionBeforeLeave" leave that begins on the day,
    /// "PermissionAfterLeave" leave that ends on it, "PermissionOnLeave" leave that takes the whole day.</summary>
    public DataSet CheckPermissionBeforeAfterWithLeave(string fromTime, string toTime, string mode, int employeeId, string permissionDate)
    {
        string where = mode == "PermissionBeforeLeave" ? "a.From_Date=@Day" : mode == "PermissionAfterLeave" ? "a.To_Date=@Day"
            : "@Day between a.From_Date and a.To_Date and not (a.From_Date=@Day and ifnull(a.Session_From,'')='Second half') and not (a.To_Date=@Day and ifnull(a.Session_To,'')='First half')";
        return DBHelper.ExecuteDataSet("select a.LeaveApp_Id, a.From_Date, a.To_Date, ifnull(a.Session_From,'') as Leave_SessionFrom, ifnull(a.Session_To,'') as Leave_SessionTo from TA_Tbl_LeaveApplication a " +
            "where a.Employee_Auto_Id=@Emp and a.Is_Deleted=0 and a.Leave_Status not in ('Rejected','Cancelled') and " + where, "@Emp", employeeId, "@Day", DateTime.Parse(permissionDate).Date);
    }

    /// <summary>How many of the employee's permissions in force on the day overlap from–to (0: the time is free).</summary>
    public int CheckPermissionHours(int employeeId, string permissionDate, string fromTime, string toTime)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePermission p where p.Employee_Auto_Id=@Emp and " + LivePermission +
            " and p.Permission_Date=@Day and p.Permission_FromTime<@To and p.Permission_ToTime>@From",
            "@Emp", employeeId, "@Day", DateTime.Parse(permissionDate).Date, "@From", DateTime.Parse(fromTime), "@To", DateTime.Parse(toTime)));
    }

    /// <summary>Saves a permission (status '' = Pending); returns its Permission_Id, the employee's unit (LevelId), Status and UnPlanned (applied after the day).</summary>
    public DataSet InsertPermissionHours(int employeeId, string permissionDate, int permissionTypeId, string fromTime, string toTime, string reason, string createdBy,
        string yearSettingsId, string status, string ccMail, string hours)
    {
        return DBHelper.ExecuteDataSet("insert into TA_Tbl_LeavePermission(Employee_Auto_Id, Permission_Date, Permission_AppliedDate, Permission_Type, Permission_FromTime, Permission_ToTime, " +
            "Permission_Hours, Permission_Reason, Permission_Status, CcMail, YearSettings_Id, UnPlanned, Created_By) values(@Emp, @Day, now(), @Type, @From, @To, @Hours, @Reason, @Status, @Cc, @Year, @Day<curdate(), @By); " +
            "select p.Permission_Id, ifnull(e.Level_Id,0) as LevelId, p.Permission_Status as Status, p.UnPlanned from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id " +
            "where p.Permission_Id=last_insert_id()", "@Emp", employeeId, "@Day", DateTime.Parse(permissionDate).Date, "@Type", permissionTypeId, "@From", DateTime.Parse(fromTime),
            "@To", DateTime.Parse(toTime), "@Hours", Hhmm(hours), "@Reason", reason, "@Status", string.IsNullOrEmpty(status) ? "Pending" : status, "@Cc", ccMail,
            "@Year", int.TryParse(yearSettingsId, out int y) ? (object)y : DBNull.Value, "@By", int.TryParse(createdBy, out int b) ? (object)b : DBNull.Value);
    }

    // Hours as 'hh:mm' ("1:30:00" or "01:30" both give "01:30").
    static string Hhmm(string hours)
    {
        string[] parts = (hours ?? "").Split(':');
        return parts.Length < 2 ? "00:00" : int.Parse(parts[0]).ToString("00") + ":" + int.Parse(parts[1]).ToString("00");
    }

    /// <summary>Changes a permission; returns its status (first column), UnPlanned, Reason, Permission_Id and the employee's unit (LevelId).</summary>
    public DataSet EditPermissionApplication(int permissionId, int permissionTypeId, string permissionDate, string fromTime, string toTime, string reason, string modifiedBy,
        string status, string ccMail, string hours, string yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("update TA_Tbl_LeavePermission set Permission_Type=@Type, Permission_Date=@Day, Permission_FromTime=@From, Permission_ToTime=@To, Permission_Hours=@Hours, " +
            "Permission_Reason=@Reason, Permission_Status=@Status, CcMail=@Cc, YearSettings_Id=ifnull(@Year,YearSettings_Id), UnPlanned=(@Day<date(Permission_AppliedDate)), Modified_By=@By, Modified_Date=now() " +
            "where Permission_Id=@Id; select p.Permission_Status, p.UnPlanned, p.Permission_Reason as Reason, p.Permission_Id, ifnull(e.Level_Id,0) as LevelId from TA_Tbl_LeavePermission p " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id where p.Permission_Id=@Id", "@Id", permissionId, "@Type", permissionTypeId, "@Day", DateTime.Parse(permissionDate).Date,
            "@From", DateTime.Parse(fromTime), "@To", DateTime.Parse(toTime), "@Hours", Hhmm(hours), "@Reason", reason, "@Status", string.IsNullOrEmpty(status) ? "Pending" : status, "@Cc", ccMail,
            "@Year", int.TryParse(yearSettingsId, out int y) ? (object)y : DBNull.Value, "@By", int.TryParse(modifiedBy, out int b) ? (object)b : DBNull.Value);
    }

    /// <summary>The permission with its employee (mail id emailId, names, mobile number, code, unit...; times as 'yyyy-MM-dd HH:mm:ss').</summary>
    public DataTable GetPermissionByPermissionId(int permissionId)
    {
        return PermissionWithEmployee(permissionId, "%H:%i:%s");
    }

    /// <summary>The permission with its employee, its unit (name, LevelId) and its times in the given MariaDB time format after 'yyyy-MM-dd '.</summary>
    internal static DataTable PermissionWithEmployee(int permissionId, string timeFormat)
    {
        return DBHelper.ExecuteDataTable("select p.Permission_Id, ifnull(e.Email_Id,'') as emailId, e.Employee_Name as Employee_FirstName, ifnull(e.Mobile_Number,'') as Mobile_Number, " +
            "p.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, ifnull(e.Employee_LastName,'') as Employee_LastName, ifnull(e.Level_Id,0) as LevelId, ifnull(e.Title_Id,0) as DesignationId, " +
            "ifnull(l.Level_Name,'') as name, p.Permission_Date, p.Permission_AppliedDate, date_format(p.Permission_FromTime, concat('%Y-%m-%d ', @F)) as Permission_FromTime, " +
            "date_format(p.Permission_ToTime, concat('%Y-%m-%d ', @F)) as Permission_ToTime, p.Permission_Hours, ifnull(p.Permission_Reason,'') as Permission_Reason, p.Permission_Status, " +
            "ifnull(p.Remarks,'') as Remarks, p.Is_Deleted as IsDeleted, ifnull(p.Created_By,0) as Emp_Id, p.YearSettings_Id from TA_Tbl_LeavePermission p " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where p.Permission_Id=@Id", "@Id", permissionId, "@F", timeFormat);
    }

    /// <summary>A permission with its employee (Employee_Id, code, names, mail id, unit, designation): times as 'yyyy-MM-dd hh:mm:ss AM'.</summary>
    public DataSet SelectLeavePermissionByPermissionId(int permissionId)
    {
        return DBHelper.ExecuteDataSet("select p.Permission_Id, p.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name as Employee_FirstName, ifnull(e.Employee_LastName,'') as Employee_LastName, " +
            "ifnull(e.Email_Id,'') as EmailId, ifnull(e.Level_Id,0) as LevelId, ifnull(e.Title_Id,0) as DesignationId, ifnull(l.Level_Name,'') as name, '' as ToMailIds, '' as CCMailIds, " +
            "p.Permission_Status, p.Permission_AppliedDate, p.Permission_Date, date_format(p.Permission_FromTime,'%Y-%m-%d %h:%i:%s %p') as Permission_FromTime, " +
            "date_format(p.Permission_ToTime,'%Y-%m-%d %h:%i:%s %p') as Permission_ToTime, p.Permission_Hours, ifnull(p.Permission_Reason,'') as Permission_Reason, ifnull(p.Remarks,'') as Remarks, " +
            "p.Permission_Type, ifnull(p.CcMail,'') as CcMail, p.UnPlanned from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id " +
            "left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where p.Permission_Id=@Id", "@Id", permissionId);
    }

    /// <summary>The comments on a permission (CommentsBy, Emp_Id, Comments, TimeStamp), latest first.</summary>
    public DataSet GetPermissionConversation(int permissionId)
    {
        return DBHelper.ExecuteDataSet("select CommentsBy, Emp_Id, Comments, TimeStamp from TA_Tbl_PermissionConversation where Permission_Id=@Id order by TimeStamp desc, Conversation_Id desc", "@Id", permissionId);
    }

    /// <summary>Adds a comment (status e.g. "Reply") to a permission.</summary>
    public void UpdatePermissionApplicationConversation(int permissionId, string status, int commentsBy, string comments, int employeeId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_PermissionConversation(Permission_Id, Emp_Id, CommentsBy, Comments, Status, TimeStamp) values(@Id, @Emp, @By, @Comments, @Status, now())",
            "@Id", permissionId, "@Emp", employeeId, "@By", commentsBy, "@Comments", comments ?? "", "@Status", status);
    }

    /// <summary>Deletes a permission (kept, marked deleted).</summary>
    public void Delete_PermissionApplication(int permissionId, int deletedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LeavePermission set Is_Deleted=1, Modified_By=@By, Modified_Date=now() where Permission_Id=@Id", "@Id", permissionId, "@By", deletedBy);
    }

    /// <summary>The employee's code (Employee_code_Id), card number and date of joining (the epoch when not given).</summary>
    public DataSet GetEmployeeCodeID(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Code_Id as Employee_code_Id, ifnull(SwipeCardNo,'') as SwipeCardNo, ifnull(Date_Of_Joining,'1900-01-01') as DateOfJoining " +
            "from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>The permission list: the employee's own (all = false) or everyone's, filtered by code, name, card number and permission days (dates in the session's format; '' = any).</summary>
    public DataSet SelectPermissionList(int employeeId, bool all, string code, string name, string swipeCard, string fromDate, string toDate, string dateFormat)
    {
        DateTime from = fromDate == "" ? DateTime.MinValue : DateTime.ParseExact(fromDate, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
        DateTime to = toDate == "" ? DateTime.MaxValue : DateTime.ParseExact(toDate, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
        return DBHelper.ExecuteDataSet("select p.Permission_Id, p.Permission_AppliedDate as ApplicationDate, e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, " +
            "ifnull(l.Level_Name,'') as levelName, p.Permission_Hours as Duration, p.Permission_FromTime, p.Permission_ToTime, p.Permission_Status as Status, ifnull(p.Permission_Reason,'') as Reason, " +
            "ifnull(p.Remarks,'') as Remarks from TA_Tbl_LeavePermission p join TA_Tbl_Employee e on e.Employee_Auto_Id=p.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "where p.Is_Deleted=0 and (@All or p.Employee_Auto_Id=@Emp) and e.Employee_Code_Id like concat('%',@Code,'%') and concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,'')) like concat('%',@Name,'%') " +
            "and ifnull(e.SwipeCardNo,'') like concat('%',@Card,'%') and p.Permission_Date between @From and @To order by p.Permission_FromTime desc, p.Permission_Id desc",
            "@All", all, "@Emp", employeeId, "@Code", code ?? "", "@Name", name ?? "", "@Card", swipeCard ?? "", "@From", from.Date, "@To", to.Date);
    }
}
