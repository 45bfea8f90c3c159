using System.Data;
using DataAccessLayer;

/// <summary>Leave applications and the mail texts sent about them.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The mail text (ScriptText) kept under a name, e.g. "License Request"; no row when there is none.</summary>
    public DataTable GetEmailScripts(string scriptName)
    {
        return DBHelper.ExecuteDataTable("select ScriptText from TA_Tbl_EmailScripts where Script_Name=@Name", "@Name", scriptName);
    }

    /// <summary>Marks an employee's (0: everyone's) processed attendance of from–to for processing again; no processed attendance is kept yet (data processing brings it).</summary>
    public void UpdateProcessedDataFlag(int employeeId, string fromDate, string toDate, int mode)
    {
    }

    // G19: the leave application add page. Dates come as the page gives them (short date text) and go to SQL as dates.
    static System.DateTime D(string date) { return System.DateTime.Parse(date); }

    // An application in force: not deleted, not rejected or cancelled.
    const string Live = "Is_Deleted=0 and Leave_Status not in ('Rejected','Cancelled')";

    /// <summary>The employee's names, code, unit name (levelName), unit (Level_Id), comp-off and ESI eligibility and mail id.</summary>
    public DataSet GetEmployeeDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Name as Employee_FirstName, ifnull(e.Employee_LastName,'') as Employee_LastName, e.Employee_Code_Id, ifnull(l.Level_Name,'') as levelName, " +
            "ifnull(e.Level_Id,0) as Level_Id, e.CompOff_Eligible, e.ESI_Eligible, e.Email_Id from TA_Tbl_Employee e left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where e.Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>The rules (MaxDays_Avail, MinDays_Avail, Spells...) of the leave type in the employee's policy in force over the period; no row when none.</summary>
    public DataSet GetLeavePolicyDetailsLeaveApplication(int employeeId, int leaveTypeId, System.DateTime fromDate, System.DateTime toDate)
    {
        return DBHelper.ExecuteDataSet("select d.* from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id and d.LeaveType_Id=@Type " +
            "where p.Employee_Auto_Id=@Emp and ifnull(p.From_Date,@From)<=@From and ifnull(p.To_Date,@To)>=@To order by p.Emp_LeavePolicy_Id desc limit 1",
            "@Emp", employeeId, "@Type", leaveTypeId, "@From", fromDate, "@To", toDate);
    }

    /// <summary>How many applications (spells) of the leave type the employee has in force in the active year (SpellCount).</summary>
    public DataSet GetSpellCountByLeaveType(int employeeId, int leaveTypeId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as SpellCount from TA_Tbl_LeaveApplication a join TA_Tbl_YearSettings y on y.Is_Active=1 and a.From_Date between y.From_Date and y.To_Date " +
            "where a.Employee_Auto_Id=@Emp and a.LeaveType_Id=@Type and a.Type_Of_Leave='Leave' and a." + Live.Replace(" and ", " and a."), "@Emp", employeeId, "@Type", leaveTypeId);
    }

    /// <summary>The employee's permissions before (LeaveBeforePermission: on the day after the period), after (LeaveAfterPermission: on the day before) or on (LeaveOnPermission) the leave period. No permission is kept yet (the permission pages bring them): no row.</summary>
    public DataSet CheckLeaveBeforeAfterWithPermission(string fromDate, string toDate, string mode, int employeeId)
    {
        return DBHelper.ExecuteDataSet("select curdate() as permission_Date, now() as Permission_FromTime, now() as Permission_ToTime from dual where false");
    }

    /// <summary>How many permissions the employee has in the period; none is kept yet (the permission pages bring them).</summary>
    public int CheckLeaveWithPermission(string fromDate, string toDate, int employeeId)
    {
        return 0;
    }

    /// <summary>How many of the employee's applications in force overlap the period.</summary>
    public int CheckLeaveApplication(int employeeId, string fromDate, string toDate)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and From_Date<=@To and To_Date>=@From and " + Live,
            "@Emp", employeeId, "@From", D(fromDate), "@To", D(toDate)));
    }

    /// <summary>How many overlapping applications clash by session: all but a half day on the same single day in the other half.</summary>
    public int CheckHalfDayLeave(int employeeId, string fromDate, string toDate, string sessionFrom, string sessionTo)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and From_Date<=@To and To_Date>=@From and " + Live +
            " and not (@From=@To and From_Date=To_Date and Session_From=Session_To and @SFrom=@STo and @SFrom in ('First half','Second half') and Session_From in ('First half','Second half') and Session_From<>@SFrom)",
            "@Emp", employeeId, "@From", D(fromDate), "@To", D(toDate), "@SFrom", sessionFrom ?? "", "@STo", sessionTo ?? ""));
    }

    /// <summary>How many times the employee has taken the restricted holiday.</summary>
    public int CheckLeaveApplicationRestrictedHolidays(int employeeId, int holidayId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveRestrictedHoliday where Employee_Auto_Id=@Emp and Holiday_Id=@Holiday", "@Emp", employeeId, "@Holiday", holidayId));
    }

    /// <summary>Saves an application (status: the approval status given, else Pending); a restricted holiday is noted as taken. Returns LeaveApplicationId, LeaveApplicationStatus, LevelID.</summary>
    public DataSet InsertLeaveApplication(int employeeId, string applicationDate, int leaveTypeId, string typeOfLeave, string fromDate, string toDate, string sessionFrom, string sessionTo,
        decimal days, string reason, int borrowLeave, string modifiedBy, string yearSettingsId, string approvalStatus, int successiveYear, string intervening)
    {
        return DBHelper.ExecuteDataSet("insert into TA_Tbl_LeaveApplication(Employee_Auto_Id, LeaveType_Id, From_Date, To_Date, No_Of_Days, Application_Date, Type_Of_Leave, Session_From, Session_To, " +
            "Reason, Borrow_Leave, YearSettings_Id, Leave_Status, Successive_Year, Intervening, Modified_By, Modified_Date) values(@Emp, @Type, @From, @To, @Days, @App, @Kind, @SFrom, @STo, " +
            "@Reason, @Borrow, @Year, if(@Status='', 'Pending', @Status), @Next, @Intervening, @By, now()); set @id=last_insert_id(); " +
            "insert ignore into TA_Tbl_LeaveRestrictedHoliday(Employee_Auto_Id, Holiday_Id) select @Emp, @Type from dual where @Kind='Restricted Holiday'; " +
            "select a.LeaveApp_Id as LeaveApplicationId, a.Leave_Status as LeaveApplicationStatus, ifnull(e.Level_Id,0) as LevelID from TA_Tbl_LeaveApplication a " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where a.LeaveApp_Id=@id",
            "@Emp", employeeId, "@Type", leaveTypeId, "@From", D(fromDate), "@To", D(toDate), "@Days", days, "@App", D(applicationDate), "@Kind", typeOfLeave, "@SFrom", sessionFrom,
            "@STo", sessionTo, "@Reason", reason, "@Borrow", borrowLeave, "@Year", yearSettingsId, "@Status", approvalStatus ?? "", "@Next", successiveYear, "@Intervening", intervening,
            "@By", modifiedBy);
    }

    /// <summary>An application with its leave type's name (LeaveType: the type, the holiday or the kind), the employee's mail id (emailId), mobile number and names.</summary>
    public DataTable GetLeaveApplicationByLeaveApplicationId(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataTable("select a.*, case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, ifnull(e.Email_Id,'') as emailId, " +
            "e.Mobile_Number, e.Employee_Name as Employee_FirstName, e.Employee_Code_Id from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id where a.LeaveApp_Id=@Id", "@Id", leaveApplicationId);
    }

    /// <summary>Books days on the employee's leave balance of the year: A/AB (applied, borrowed) add them to the days availed, R/RB (revoked) take them off.</summary>
    public void UpdateYearClosureByLeaveSanction(double days, int leaveTypeId, int employeeId, string mode, int modifiedBy, short yearSettingsId)
    {
        double sign = mode == "A" || mode == "AB" ? 1 : -1;
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmpLeaveBalance(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, NoOffLeaveAvailed) values(@Emp, @Type, @Year, greatest(@Days,0)) " +
            "on duplicate key update NoOffLeaveAvailed=greatest(NoOffLeaveAvailed+@Days,0)", "@Emp", employeeId, "@Type", leaveTypeId, "@Year", yearSettingsId, "@Days", sign * days);
    }

    /// <summary>Keeps a mail about an application that could not be sent.</summary>
    public void InsertLeaveApplicationDetailsInEmailTrigger(int applicationId, string fromId, string toId, string ccId, string subject, string body, string bccId, string applicationType)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmailTrigger(Application_Id, From_Id, To_Id, CC_Id, Subject, Body, Bcc_Id, Application_Type, Created_Date) values(@Id, @From, @To, @CC, @Subject, @Body, @Bcc, @Type, now())",
            "@Id", applicationId, "@From", fromId, "@To", toId, "@CC", ccId, "@Subject", subject, "@Body", body, "@Bcc", bccId, "@Type", applicationType);
    }
}

// G28
public partial class LeaveApplicationEventData
{
    /// <summary>Marks everyone's processed attendance of from–to for processing again (kept by data processing).</summary>
    public void UpdateProcessedDataFlagWithOutEmployeeID(int employeeId, string fromDate, string toDate, int mode) { }
}
