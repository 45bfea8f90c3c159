using System.Data;
using DataAccessLayer;

/// <summary>Discrepancies: processed days (TA_Tbl_ProcessedData) with one punch of the pair missing.</summary>
public partial class DiscrepancyEventData
{
    /// <summary>An employee's discrepancy on a day (day as dd/MM/yyyy or yyyy-MM-dd): code, name, date, shift time, in/out date and time, reason.</summary>
    public DataSet SelectDiscrepancyData(string employeeCodeId, string date)
    {
        return DBHelper.ExecuteDataSet("select p.Employee_Code_Id, e.Employee_Name, p.`Date`, concat(time_format(s.Shift_StartTime,'%H:%i'),' - ',time_format(s.Shift_EndTime,'%H:%i')) as ShiftTime, " +
            "if(p.InTime='','',p.`Date`) as InDate, p.InTime, if(p.OutTime='','',p.`Date`) as OutDate, p.OutTime, " +
            "if(p.InTime='','Missing in punch','Missing out punch') as Reason from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.Employee_Code_Id=p.Employee_Code_Id " +
            "left join TA_Tbl_Shift s on s.Shift_Id=p.Shift_Id where p.Employee_Code_Id=@Emp and (p.`Date`=@D or str_to_date(p.`Date`,'%d/%m/%Y')=str_to_date(@D,'%Y-%m-%d')) " +
            "and ((p.InTime='') <> (p.OutTime=''))", "@Emp", employeeCodeId ?? "", "@D", date ?? "");
    }

    // Processed days of the filter (range as yyyy-MM-dd, employee code/name/card, shift, category, type, the company's subtree) in the discrepancy list's shape.
    static DataSet ListDays(string where, string fromDate, string toDate, string employeeCodeId, int shiftId, string employeeName, int categoryId, int typeId, string swipeCard, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select p.Process_Rec_ID as CLK_ID, p.Employee_Code_Id, e.Employee_Name, e.Employee_Auto_Id as EmployeeAutoId, " +
            "date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%Y-%m-%d') as ClockDate, p.Shift_Id, s.Shift_Name, time_format(s.Shift_StartTime,'%H:%i:%s') as Shift_StartTime, " +
            "time_format(s.Shift_EndTime,'%H:%i:%s') as Shift_EndTime, concat(date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%Y-%m-%d'),' ',time_format(s.Shift_StartTime,'%H:%i:%s')) as ShiftInDateTime, " +
            "'04:00:00' as MaxHoursBeforeShift, '00:00:00' as WeeklyOffStartHours, date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%Y-%m-%d') as InDate, p.InTime, " + Raw("In", true) + " as InPunchType, " +
            "date_format(str_to_date(p.`Date`,'%d/%m/%Y'),'%Y-%m-%d') as OutDate, p.OutTime, " + Raw("Out", true) + " as OutPunchType, '' as Reason, if(p.InTime='','I',if(p.OutTime='','O','A')) as DiscrepancyType, " +
            Raw("In") + " as InReaderID, " + Raw("Out") + " as OutReaderID, " +
            "if(exists(select 1 from TA_Tbl_ManualTimeEntry m where m.Employee_Auto_Id=e.Employee_Auto_Id and m.IsDeleted=0 " +
            "and m.ManualTimeEntry_Date=str_to_date(p.`Date`,'%d/%m/%Y')),'Yes','No') as ManualEntryAlreadyExists " +
            "from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.Employee_Code_Id=p.Employee_Code_Id join TA_Tbl_Shift s on s.Shift_Id=p.Shift_Id " +
            "where " + where + " and str_to_date(p.`Date`,'%d/%m/%Y') between @F and @T and (@Emp='' or p.Employee_Code_Id=@Emp) and (@Shift=0 or p.Shift_Id=@Shift) " +
            "and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) and (@Cat=0 or e.Category_Id=@Cat) and (@Type=0 or e.Type_Id=@Type) and (@Card='' or e.SwipeCardNo=@Card) " +
            "and (@L=0 or e.Level_Id in (with recursive t(id) as (select @L union all select o.Level_Id from TA_Tbl_OrgLevel o join t on o.Parent_Id=t.id) select id from t)) " +
            "order by p.Employee_Code_Id, str_to_date(p.`Date`,'%d/%m/%Y')",
            "@F", fromDate ?? "", "@T", toDate ?? "", "@Emp", employeeCodeId ?? "", "@Shift", shiftId, "@Name", (employeeName ?? "").Replace("''", "'").Replace('%', ' ').Trim(),
            "@Cat", categoryId, "@Type", typeId, "@Card", swipeCard ?? "", "@L", parentLevelId);
    }

    // The terminal (or its punch type's name) of the employee's raw punch at the day's in or out time ('' when none).
    static string Raw(string punch, bool type = false)
    {
        return "ifnull((select " + (type ? "t.PunchType" : "r.Terminal_Id") + " from TA_Tbl_RawData r " + (type ? "join TA_Tbl_PunchTypes t on t.Terminal_Id=r.Terminal_Id and t.`Value`=r.PunchValue and t.IsDeleted=0 " : "") +
            "where r.SwipeCardNo=e.SwipeCardNo and r.PunchTime=timestamp(str_to_date(p.`Date`,'%d/%m/%Y'), p." + punch + "Time) limit 1),'')";
    }

    /// <summary>Days with one punch of the pair missing (DiscrepancyType I: in missing, O: out missing).</summary>
    public DataSet SelectDiscrepancyList(string fromDate, string toDate, string employeeCodeId, int shiftId, string employeeName, string flag, int categoryId, int typeId,
        string userGroupName, string gradeLevel, string swipeCard, int companyId, int parentLevelId, int loginEmpAutoId)
    {
        return ListDays("(p.InTime='') <> (p.OutTime='')", fromDate, toDate, employeeCodeId, shiftId, employeeName, categoryId, typeId, swipeCard, parentLevelId);
    }

    /// <summary>Days with no punch and no leave (DiscrepancyType A: both to be entered).</summary>
    public DataSet SelectAbsentRecords(string fromDate, string toDate, string employeeCodeId, int shiftId, string employeeName, string flag, int categoryId, int typeId,
        string userGroupName, string gradeLevel, string swipeCard, int companyId, int parentLevelId)
    {
        return ListDays("p.InTime='' and p.OutTime='' and p.LeaveType in ('','A','AB')", fromDate, toDate, employeeCodeId, shiftId, employeeName, categoryId, typeId, swipeCard, parentLevelId);
    }

    /// <summary>The shift of the employee's processed day (-1 when none is known).</summary>
    public int GetShiftIdBeforeWeekOff(int employeeAutoId, string date)
    {
        object v = DBHelper.ExecuteScalar("select p.Shift_Id from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.Employee_Code_Id=p.Employee_Code_Id where e.Employee_Auto_Id=@E " +
            "and str_to_date(p.`Date`,'%d/%m/%Y')=date(@D) and p.Shift_Id>0", "@E", employeeAutoId, "@D", System.Convert.ToDateTime(date));
        return v == null ? -1 : System.Convert.ToInt32(v);
    }

    /// <summary>The punch types of a direction ("In"/"Out": names ending so) of a terminal (all terminals when it has none): PunchType_Id ("terminal-type"), PunchType.</summary>
    public DataSet LoadingPunchTypes(string terminalId, string punchType)
    {
        return DBHelper.ExecuteDataSet("select concat(Terminal_Id,'-',PunchType) as PunchType_Id, PunchType from TA_Tbl_PunchTypes where IsDeleted=0 and PunchType like concat('%',@P) " +
            "and (Terminal_Id=@T or not exists(select 1 from TA_Tbl_PunchTypes x where x.IsDeleted=0 and x.Terminal_Id=@T)) order by PunchType", "@T", terminalId ?? "", "@P", punchType ?? "");
    }

    /// <summary>For a punch's type (In/Out names), the terminal's punch type of the other direction; for "Shift In"/"Shift Out", that type itself ('' when the master has none).</summary>
    public string CheckPunchTypeForDiscrepancy(string terminalId, string punchType)
    {
        return System.Convert.ToString(DBHelper.ExecuteScalar("select PunchType from TA_Tbl_PunchTypes where IsDeleted=0 and Terminal_Id=@T and " +
            "if(@P like 'Shift %', PunchType=@P, PunchType like if(@P like '%Out','%In','%Out')) order by length(PunchType) limit 1", "@T", terminalId ?? "", "@P", punchType ?? ""));
    }

    /// <summary>The terminal (Reader_Id) when it has a punch type of the direction (In/Out).</summary>
    public DataSet SelectMatchingDevice(string terminalId, string direction)
    {
        return DBHelper.ExecuteDataSet("select Terminal_Id as Reader_Id from TA_Tbl_PunchTypes where IsDeleted=0 and Terminal_Id=@T and PunchType like concat('%',@P) limit 1", "@T", terminalId ?? "", "@P", direction ?? "");
    }

    /// <summary>Saves a discrepancy as the employee's manual time entry (dates MM/dd/yyyy, times as typed; the day is the in date, or the out date).</summary>
    public void InsertDiscrepancy(string employeeCodeId, string inDate, string inTime, string inPunchType, int inReaderId, string outDate, string outTime, string outPunchType,
        int reasonId, int createdBy, string status, string reason)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, " +
            "ManualTimeEntry_OutDate, ManualTimeEntry_OutTime, ManualTimeEntry_OutPunchType, ManualTimeEntry_InReaderID, ManualTimeEntry_Reason, ManualTimeEntry_Status, Modified_By, Modified_Date) " +
            "select Employee_Auto_Id, coalesce(str_to_date(nullif(@InD,''),'%m/%d/%Y'), str_to_date(nullif(@OutD,''),'%m/%d/%Y')), str_to_date(nullif(@InD,''),'%m/%d/%Y'), @InT, @InP, " +
            "str_to_date(nullif(@OutD,''),'%m/%d/%Y'), @OutT, @OutP, @R, @Reason, @S, @By, now() from TA_Tbl_Employee where Employee_Code_Id=@C",
            "@C", employeeCodeId, "@InD", inDate ?? "", "@InT", inTime ?? "", "@InP", inPunchType ?? "", "@OutD", outDate ?? "", "@OutT", outTime ?? "", "@OutP", outPunchType ?? "",
            "@R", inReaderId, "@Reason", (reason ?? "").Replace("''", "'"), "@S", status ?? "Pending", "@By", createdBy);
    }
}
