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

    // The leave application add page. Dates come as the page gives them (short date text) and go to SQL as dates.
    static System.DateTime D(string date) { return System.DateTime.Parse(date); }

    // An application in force: not deleted, not rejected or cancelled.
    const string Live = "Is_Deleted=0 and Leave_Status not in ('Rejected','Cancelled')";

    /// <summary>The employee's names, code, unit name (levelName), unit (Level_Id), comp-off and ESI eligibility and mail id.</summary>
    public DataSet GetEmployeeDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Name as Employee_FirstName, ifnull(e.Employee_LastName,'') as Employee_LastName, e.Employee_Code_Id, ifnull(l.Level_Name,'') as levelName, " +
            "ifnull(e.Level_Id,0) as Level_Id, ifnull(e.Level_Id,0) as LevelId, ifnull(e.Title_Id,0) as Designation_Id, e.Date_Of_Joining as DateOfJoining, e.SwipeCardNo, e.CompOff_Eligible, e.ESI_Eligible, e.Email_Id, ifnull(e.Email_Id,'') as emailId, " +
            "r.Email_Id as ReportingToEmailID, a.Email_Id as ApprovalAuthorityEmailID from TA_Tbl_Employee e left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "left join TA_Tbl_Employee r on r.Employee_Auto_Id=e.Reporting_To left join TA_Tbl_Employee a on a.Employee_Auto_Id=e.Leave_Sanc_Authority where e.Employee_Auto_Id=@Emp", "@Emp", employeeId);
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
            "e.Mobile_Number, e.Employee_Name as Employee_FirstName, e.Employee_Code_Id, " +
            // The names the sanction pages read.
            "a.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id as EmployeeId, a.Application_Date as Leave_ApplicationDate, a.No_Of_Days * 1e0 as NumberOfDays, date_format(a.From_Date,'%d-%b-%Y') as Leave_FromDate, " +
            "date_format(a.To_Date,'%d-%b-%Y') as Leave_ToDate, ifnull(l.Level_Name,'') as LevelName, ifnull(e.Level_Id,0) as LevelId, a.Type_Of_Leave as Type, a.Session_From as Leave_SessionFrom, " +
            "a.Session_To as Leave_SessionTo, a.Leave_Status as Status, if(a.Borrow_Leave=1,'True','False') as IsBorrow from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where a.LeaveApp_Id=@Id", "@Id", leaveApplicationId);
    }

    /// <summary>Books days on the employee's leave balance of the year: A/AB (applied, borrowed) add them to the days availed, R/RB (revoked) take them off.</summary>
    public void UpdateYearClosureByLeaveSanction(double days, int leaveTypeId, int employeeId, string mode, int modifiedBy, int yearSettingsId)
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

public partial class LeaveApplicationEventData
{
    /// <summary>Marks everyone's processed attendance of from–to for processing again (kept by data processing).</summary>
    public void UpdateProcessedDataFlagWithOutEmployeeID(int employeeId, string fromDate, string toDate, int mode) { }
}

public partial class LeaveApplicationEventData
{
    /// <summary>How many employees report to the employee (RecordsCount).</summary>
    public DataSet GetRecordsCountLeaveReportingTo(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as RecordsCount from TA_Tbl_Employee where Reporting_To=@Id and Employee_Auto_Id<>@Id", "@Id", empAutoId);
    }

    /// <summary>How many employees have the employee as sanctioning authority (RecordsCount).</summary>
    public DataSet GetRecordsCountLeaveSanction(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as RecordsCount from TA_Tbl_Employee where Leave_Sanc_Authority=@Id and Employee_Auto_Id<>@Id", "@Id", empAutoId);
    }

    /// <summary>The user group (GroupName) of the login with this employee id; no row when none.</summary>
    public DataSet GetEmployeeGroupName(int empAutoId)
    {
        return DBHelper.ExecuteDataSet("select g.GroupName from TA_Tbl_Login l join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id where l.Employee_Auto_Id=@Id limit 1", "@Id", empAutoId);
    }

    /// <summary>The company's number of successive leave days allowed in a year (shift settings of the unit), 0 when not set.</summary>
    public int GetSuccessiveDaysCount(int levelId)
    {
        object o = DBHelper.ExecuteScalar("select NoOfSuccessiveDaysInYear from TA_Tbl_ShiftSettings where CompanyId=@Id", "@Id", levelId);
        return o == null || o == System.DBNull.Value ? 0 : System.Convert.ToInt32(o);
    }

    // The leave application list.

    /// <summary>The applications not deleted, newest first: the employee's own, or everyone's (all); narrowed by code, name, card number and a leave period (dates in the display format).</summary>
    public DataTable SelectLeaveApplicationList(int employeeId, bool all, string code, string name, string swipeCard, string fromDate, string toDate, string dateFormat)
    {
        var common = new cls_Common();
        string from = common.DateConvertion(dateFormat, fromDate ?? ""), to = common.DateConvertion(dateFormat, toDate ?? "");
        return DBHelper.ExecuteDataTable("select a.LeaveApp_Id as LeaveApplication_Id, date_format(a.Application_Date,'%d-%b-%Y') as ApplicationDate, a.Application_Date as Leave_ApplicationDate, " +
            "e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName, ifnull(l.Level_Name,'') as levelName, " +
            "concat(date_format(a.From_Date,'%d-%b-%Y'),' - ',date_format(a.To_Date,'%d-%b-%Y'),' (',a.No_Of_Days * 1e0,')') as Duration, " +
            "case a.Type_Of_Leave when 'Leave' then concat('Leave / ', ifnull(t.LeaveType,'')) else a.Type_Of_Leave end as LeaveType, a.Leave_Status as Status, a.Reason, '' as Remarks " +
            "from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id " +
            "left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id where a.Is_Deleted=0 and (@All or a.Employee_Auto_Id=@Emp) " +
            "and (@Code='' or e.Employee_Code_Id like concat('%',@Code,'%')) and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) and (@Card='' or e.SwipeCardNo like concat('%',@Card,'%')) " +
            "and (@From='' or a.To_Date>=@From) and (@To='' or a.From_Date<=@To) order by a.LeaveApp_Id desc",
            "@Emp", employeeId, "@All", all, "@Code", (code ?? "").Trim(), "@Name", (name ?? "").Trim(), "@Card", (swipeCard ?? "").Trim(), "@From", from, "@To", to);
    }

    /// <summary>One application as the list and view read it (Status, Type, IsBorrow as True/False...).</summary>
    public DataSet SelectLeaveApplication(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select a.LeaveApp_Id as LeaveApplication_Id, a.Employee_Auto_Id as Employee_Id, ifnull(a.YearSettings_Id,0) as YearSettings_Id, a.Leave_Status as Status, " +
            "a.Type_Of_Leave as Type, a.LeaveType_Id, a.From_Date as Leave_FromDate, a.To_Date as Leave_ToDate, if(a.Borrow_Leave=1,'True','False') as IsBorrow, a.No_Of_Days * 1e0 as NumberOfDays, " +
            "a.Application_Date as Leave_ApplicationDate, a.Reason, case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, " +
            "a.Session_From as Leave_SessionFrom, a.Session_To as Leave_SessionTo, e.Employee_Code_Id, trim(concat(e.Employee_Name,' ',ifnull(e.Employee_LastName,''))) as EmployeeName " +
            "from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id where a.LeaveApp_Id=@Id",
            "@Id", leaveApplicationId);
    }

    /// <summary>Deletes an application; a restricted holiday it took is free again.</summary>
    public void Delete_LeaveApplication(int leaveApplicationId, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("delete r from TA_Tbl_LeaveRestrictedHoliday r join TA_Tbl_LeaveApplication a on a.Employee_Auto_Id=r.Employee_Auto_Id and a.LeaveType_Id=r.Holiday_Id " +
            "where a.LeaveApp_Id=@Id and a.Type_Of_Leave='Restricted Holiday'; update TA_Tbl_LeaveApplication set Is_Deleted=1, Modified_By=@By, Modified_Date=now() where LeaveApp_Id=@Id",
            "@Id", leaveApplicationId, "@By", modifiedBy);
    }

    /// <summary>How many borrowed applications of the leave type the employee has in force after the period (they must go first).</summary>
    public int CheckBorrowLeaveExists(string fromDate, string toDate, int leaveTypeId, int employeeId)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and LeaveType_Id=@Type and Borrow_Leave=1 and From_Date>@To and " + Live,
            "@Emp", employeeId, "@Type", leaveTypeId, "@To", D(toDate)));
    }

    // The leave quota window. A leave type's days are those of the employee's policy plus last year's balance, less the days availed in the year.
    const string Quota = "from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id " +
        "left join TA_Tbl_EmpLeaveBalance b on b.Employee_Auto_Id=p.Employee_Auto_Id and b.LeaveType_Id=d.LeaveType_Id and b.YearSettings_Id=@Year " +
        "where p.Employee_Auto_Id=@Emp and (@Type=-1 or d.LeaveType_Id=@Type) and p.Emp_LeavePolicy_Id=(select max(Emp_LeavePolicy_Id) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp) and d.LossOfPay=";

    /// <summary>The days remaining (NumberOfDays; RemainingNoOfLeaves with two decimals) of each leave type (-1: every type) of the employee's policy in the year.</summary>
    public DataSet GetRemainingNumberOfLeavesForLeaveApplication(int employeeId, int leaveTypeId, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select d.LeaveType_Id, t.LeaveType, (d.MaxDays_applicable + ifnull(b.PreviousYearBalance,0) - ifnull(b.NoOffLeaveAvailed,0)) * 1e0 as NumberOfDays, " +
            "cast(d.MaxDays_applicable + ifnull(b.PreviousYearBalance,0) - ifnull(b.NoOffLeaveAvailed,0) as decimal(6,2)) as RemainingNoOfLeaves " + Quota + "0 order by t.LeaveType",
            "@Emp", employeeId, "@Type", leaveTypeId, "@Year", yearSettingsId);
    }

    /// <summary>The loss-of-pay days remaining (NumberOfDays) of each loss-of-pay leave type of the employee's policy in the year.</summary>
    public DataSet GetRemainingNoOfLOP(int employeeId, int leaveTypeId, string fromDate, string toDate, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select d.LeaveType_Id, t.LeaveType, (d.Max_LOP_Days - ifnull(b.NoOffLeaveAvailed,0)) * 1e0 as NumberOfDays " + Quota + "1 order by t.LeaveType",
            "@Emp", employeeId, "@Type", leaveTypeId, "@Year", yearSettingsId);
    }

    /// <summary>How many restricted holidays of the year the employee has taken (NumberOfDays, HolidaysTaken), with the asked holiday (holiday_Id; -1: none) and its dates.</summary>
    public DataSet GetNumberOfHolidaysTaken(int employeeId, int holidayId, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select count(*) as NumberOfDays, count(*) as HolidaysTaken, @Holiday as holiday_Id, (select Holiday_FromDate from TA_Tbl_Holiday where Holiday_Id=@Holiday) as Holiday_FromDate, " +
            "(select Holiday_ToDate from TA_Tbl_Holiday where Holiday_Id=@Holiday) as Holiday_ToDate from TA_Tbl_LeaveRestrictedHoliday r join TA_Tbl_Holiday h on h.Holiday_Id=r.Holiday_Id " +
            "where r.Employee_Auto_Id=@Emp and h.YearSettings_Id=@Year", "@Emp", employeeId, "@Holiday", holidayId, "@Year", yearSettingsId);
    }

    /// <summary>The employee's comp-off days (CompOffDays): the approved compensation entries (TA_Tbl_Compensation) not availed nor deleted, with duty dates up to the date (all when none is given).</summary>
    public DataSet GetCompOffDays(int employeeId, int yearSettingsId, string toDate)
    {
        return DBHelper.ExecuteDataSet("select count(*) as CompOffDays from TA_Tbl_Compensation where Employee_Auto_Id=@Emp and Comp_Status='Approved' and Availed=0 and IsDeleted=0 " +
            "and (@To is null or Duty_Date<=@To)", "@Emp", employeeId, "@To", Day(toDate));
    }

    // The leave application view.

    /// <summary>The comments made on an application (TimeStamp, Emp_Id, Comments), oldest first.</summary>
    public DataSet GetLeaveConversation(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select TimeStamp, Emp_Id, Comments from TA_Tbl_LeaveConversation where LeaveApp_Id=@Id order by TimeStamp, Conversation_Id", "@Id", leaveApplicationId);
    }

    /// <summary>An employee's full name ('' when unknown).</summary>
    public string GetEmployeeName(int employeeId)
    {
        return System.Convert.ToString(DBHelper.ExecuteScalar("select trim(concat(Employee_Name,' ',ifnull(Employee_LastName,''))) from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId));
    }

    // The administrator's leave application list.

    /// <summary>The restricted holidays of the active year, with whether the employee has taken each (Taken).</summary>
    public DataSet SelectRestrictedHolidayDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select h.Holiday_Id, h.Holiday_Description, h.Holiday_FromDate, h.Holiday_ToDate, (r.Holiday_Id is not null) as Taken from TA_Tbl_Holiday h " +
            "join TA_Tbl_YearSettings y on y.YearSettings_Id=h.YearSettings_Id and y.Is_Active=1 left join TA_Tbl_LeaveRestrictedHoliday r on r.Holiday_Id=h.Holiday_Id and r.Employee_Auto_Id=@Emp " +
            "where h.Holiday_Type<>'G' and h.Is_Deleted=0 order by h.Holiday_FromDate", "@Emp", employeeId);
    }

    /// <summary>The list of SelectLeaveApplicationList with the dates as the site's culture (en-GB) writes them: dd/MM/yyyy (ApplicationDate; Duration "from - to") for the administrator's page.</summary>
    public DataTable SelectLeaveApplicationAdminList(int employeeId, bool all, string code, string name, string swipeCard, string fromDate, string toDate, string dateFormat)
    {
        DataTable table = SelectLeaveApplicationList(employeeId, all, code, name, swipeCard, fromDate, toDate, dateFormat);
        foreach (DataRow row in DBHelper.ExecuteDataTable("select LeaveApp_Id, date_format(Application_Date,'%d/%m/%Y') as A, concat(date_format(From_Date,'%d/%m/%Y'),' - ',date_format(To_Date,'%d/%m/%Y')) as D " +
            "from TA_Tbl_LeaveApplication where Is_Deleted=0").Rows)
            foreach (DataRow r in table.Select("LeaveApplication_Id=" + row["LeaveApp_Id"]))
            {
                r["ApplicationDate"] = row["A"];
                r["Duration"] = row["D"];
            }
        return table;
    }
}
