using System;
using System.Data;
using System.IO;
using DataAccessLayer;

/// <summary>Manual time entries and their sanction (TA_Tbl_ManualTimeEntry).</summary>
public partial class ManualEntryEventData
{
    const string EntrySelect = "select m.ManualTimeEntry_Id, e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name, date_format(m.ManualTimeEntry_Date,'%d-%b-%Y') as Mdate, " +
        "date_format(m.ManualTimeEntry_InDate,'%d-%b-%Y') as InDate, m.ManualTimeEntry_InTime, m.ManualTimeEntry_InPunchType, date_format(m.ManualTimeEntry_OutDate,'%d-%b-%Y') as OutDate, " +
        "m.ManualTimeEntry_OutTime, m.ManualTimeEntry_OutPunchType, m.ManualTimeEntry_InReaderID, m.ManualTimeEntry_OutReaderID, m.Entrance_Id, n.Entrance_Name, " +
        "m.ManualTimeEntry_Reason, m.ManualTimeEntry_Status, ifnull(m.ManualTimeEntry_Remarks,'') as ManualTimeEntry_Remarks, m.IsOnDuty " +
        "from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id left join TA_Tbl_Entrance n on n.Entrance_Id=m.Entrance_Id ";

    /// <summary>One entry with its employee and entrance (no row when deleted or unknown).</summary>
    public DataSet SelectManualEntryById(long id)
    {
        return DBHelper.ExecuteDataSet(EntrySelect + "where m.ManualTimeEntry_Id=@Id and m.IsDeleted=0", "@Id", id);
    }

    /// <summary>1 when the entry's days were already processed (a processed-data row of the employee on its in or out date), else 0.</summary>
    public int CheckProcessedManualEntry(int id)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id " +
            "join TA_Tbl_ProcessedData p on p.Employee_Code_Id=e.Employee_Code_Id and p.`Date` in (date_format(m.ManualTimeEntry_InDate,'%d/%m/%Y'), date_format(m.ManualTimeEntry_OutDate,'%d/%m/%Y')) " +
            "where m.ManualTimeEntry_Id=@Id", "@Id", id)) > 0 ? 1 : 0;
    }

    /// <summary>The last closed payroll month's end (yyyy-MM-dd), "" when none was closed.</summary>
    public string SelectMaxPayrollClosureDate()
    {
        object o = DBHelper.ExecuteScalar("select date_format(max(MonthClosure_EndDate),'%Y-%m-%d') from TA_Tbl_MonthClosure where Process_Flag=1");
        return o == null || o == DBNull.Value ? "" : o.ToString();
    }

    /// <summary>How many other live manual entries (not on duty) of the employee have the same in or out date and time.</summary>
    public int CheckManualEntryUpdate(int id, string employeeCode, string inDate, string inTime, string outDate, string outTime)
    {
        return CheckEntry(id, employeeCode, inDate, inTime, outDate, outTime, 0);
    }

    /// <summary>As CheckManualEntryUpdate, among on-duty entries.</summary>
    public int CheckManualODEntryUpdate(int id, string employeeCode, string inDate, string inTime, string outDate, string outTime)
    {
        return CheckEntry(id, employeeCode, inDate, inTime, outDate, outTime, 1);
    }

    int CheckEntry(int id, string employeeCode, string inDate, string inTime, string outDate, string outTime, int onDuty)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@Code and m.ManualTimeEntry_Id<>@Id and m.IsDeleted=0 and m.IsOnDuty=@OD and m.ManualTimeEntry_Status<>'Rejected' and (" +
            "(@InDate<>'' and m.ManualTimeEntry_InDate=@InDate and time(str_to_date(m.ManualTimeEntry_InTime,'%h:%i:%s %p'))=time(@InTime)) or " +
            "(@OutDate<>'' and m.ManualTimeEntry_OutDate=@OutDate and time(str_to_date(m.ManualTimeEntry_OutTime,'%h:%i:%s %p'))=time(@OutTime)))",
            "@Code", employeeCode, "@Id", id, "@OD", onDuty, "@InDate", inDate ?? "", "@InTime", inTime ?? "", "@OutDate", outDate ?? "", "@OutTime", outTime ?? ""));
    }

    /// <summary>Saves an entry (id 0: a new pending one, dated entryDate or today) of the employee with this code; dates yyyy-MM-dd or "", times as typed.</summary>
    public void UpdateManualEntry(int id, string employeeCode, string entryDate, string inDate, string inTime, string inPunchType, string outDate, string outTime,
        string outPunchType, int inReaderId, int outReaderId, string reason, string modifiedDate, int userId)
    {
        object[] p = { "@Id", id, "@Code", employeeCode, "@MDate", entryDate ?? "", "@InDate", inDate ?? "", "@InTime", inTime ?? "", "@InPT", inPunchType ?? "",
            "@OutDate", outDate ?? "", "@OutTime", outTime ?? "", "@OutPT", outPunchType ?? "", "@InR", inReaderId, "@OutR", outReaderId, "@Reason", (reason ?? "").Replace("''", "'"), "@User", userId };
        string values = "Employee_Auto_Id=(select Employee_Auto_Id from TA_Tbl_Employee where Employee_Code_Id=@Code limit 1), ManualTimeEntry_InDate=nullif(@InDate,''), ManualTimeEntry_InTime=@InTime, " +
            "ManualTimeEntry_InPunchType=@InPT, ManualTimeEntry_OutDate=nullif(@OutDate,''), ManualTimeEntry_OutTime=@OutTime, ManualTimeEntry_OutPunchType=@OutPT, " +
            "ManualTimeEntry_InReaderID=@InR, ManualTimeEntry_OutReaderID=@OutR, Entrance_Id=(select Entrance_Id from TA_Tbl_EntranceTerminal where Reader_Id in (@InR,@OutR) limit 1), " +
            "ManualTimeEntry_Reason=@Reason, Modified_By=@User, Modified_Date=now()";
        if (id == 0)
            DBHelper.ExecuteNonQuery("insert into TA_Tbl_ManualTimeEntry set ManualTimeEntry_Date=ifnull(nullif(@MDate,''),curdate()), ManualTimeEntry_Status='Pending', " + values, p);
        else
            DBHelper.ExecuteNonQuery("update TA_Tbl_ManualTimeEntry set " + values + " where ManualTimeEntry_Id=@Id", p);
    }

    /// <summary>Drops the processed days of the employee between the dates, so that the next data process reads the approved entry.</summary>
    public void ReprocessEmployeeData(DateTime fromDate, DateTime toDate, string employeeCode)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_ProcessedData where Employee_Code_Id=@Code and str_to_date(`Date`,'%d/%m/%Y') between @From and @To",
            "@Code", employeeCode, "@From", fromDate.Date, "@To", toDate.Date);
    }

    /// <summary>Marks the entry deleted.</summary>
    public void DeleteManualTimeEntry(long id, long userId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_ManualTimeEntry set IsDeleted=1, Modified_By=@User, Modified_Date=now() where ManualTimeEntry_Id=@Id", "@Id", id, "@User", userId);
    }

    /// <summary>Sets the entry's status and remarks unless its days were processed: returns 1 (refused) then, else 0.</summary>
    public int UpdateManualTimeEntrySanction(int id, string status, string remarks, int userId)
    {
        if (CheckProcessedManualEntry(id) > 0) return 1;
        DBHelper.ExecuteNonQuery("update TA_Tbl_ManualTimeEntry set ManualTimeEntry_Status=@S, ManualTimeEntry_Remarks=@R, Sanctioned_By=@User, Sanctioned_Date=now() where ManualTimeEntry_Id=@Id",
            "@S", status, "@R", remarks ?? "", "@User", userId, "@Id", id);
        return 0;
    }

    /// <summary>Sets the status of the entries listed in the XML (rows with ManualTimeEntry_Id); processed ones keep theirs. One row: UpdateCount, ProcessedDataCount.</summary>
    public DataSet UpdateManualTimeEntrySanction_Group(string status, string remarks, int userId, string xml)
    {
        var rows = new DataSet();
        rows.ReadXml(new StringReader(xml ?? ""));
        int updated = 0, processed = 0;
        if (rows.Tables.Count > 0 && rows.Tables[0].Columns.Contains("ManualTimeEntry_Id"))
            foreach (DataRow r in rows.Tables[0].Rows)
                if (UpdateManualTimeEntrySanction(Convert.ToInt32(r["ManualTimeEntry_Id"]), status, remarks, userId) == 0) updated++; else processed++;
        return DBHelper.ExecuteDataSet("select @U as UpdateCount, @P as ProcessedDataCount", "@U", updated + processed, "@P", processed);
    }

    /// <summary>For an administrator: the live entries in the period (yyyy-MM-dd or any date text) of the status ("All": any), unit list, code, name, category, type (0: any) and card.</summary>
    public DataTable GetManualEntrySanctionDetailsForSuperAdmin(int empAutoId, string levelIds, string status, string employeeCode, string employeeName, int category, int type,
        string fromDate, string toDate, string swipeCard, string userGroupName, int parentLevelId)
    {
        return GetManualEntrySanctionDetails(0, levelIds, status, employeeCode, employeeName, category, type, Convert.ToDateTime(fromDate), Convert.ToDateTime(toDate), swipeCard, userGroupName, parentLevelId);
    }

    /// <summary>The live entries in the period (by entry date) for a sanctioning user (empAutoId: the employees who report to or are sanctioned by them; 0: all), filtered as above (the units with the units under them; in and out as 'date 00:00:00 time'); SelectedRecords 0.</summary>
    public DataTable GetManualEntrySanctionDetails(int empAutoId, string levelIds, string status, string employeeCode, string employeeName, int category, int type,
        DateTime fromDate, DateTime toDate, string swipeCard, string userGroupName, int parentLevelId)
    {
        return DBHelper.ExecuteDataTable("with recursive u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where find_in_set(Level_Id, @Levels) union all " +
            "select o.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel o join u on o.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select m.ManualTimeEntry_Id, e.Employee_Auto_Id, concat(e.Employee_Code_Id,' - ',e.Employee_Name) as name, e.Employee_Code_Id, e.Employee_Name as Employee_FirstName, " +
            "date_format(m.ManualTimeEntry_Date,'%d-%b-%Y') as ManualTimeEntry_Date, ifnull(concat(date_format(m.ManualTimeEntry_InDate,'%Y-%m-%d'),' 00:00:00 ',m.ManualTimeEntry_InTime),'') as InDateTime, " +
            "ifnull(concat(date_format(m.ManualTimeEntry_OutDate,'%Y-%m-%d'),' 00:00:00 ',m.ManualTimeEntry_OutTime),'') as OutDateTime, m.ManualTimeEntry_Status, m.ManualTimeEntry_Reason, 0 as SelectedRecords " +
            "from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id where m.IsDeleted=0 and m.ManualTimeEntry_Date between @From and @To " +
            "and (@Status in ('','All') or m.ManualTimeEntry_Status=@Status) and (@Levels in ('','0') or e.Level_Id in (select Level_Id from u)) and (@Code='' or e.Employee_Code_Id=@Code) " +
            "and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) and (@Cat=0 or e.Category_Id=@Cat) and (@Type=0 or e.Type_Id=@Type) and (@Card='' or e.SwipeCardNo=@Card) " +
            "and (@Self=0 or e.Reporting_To=@Self or e.Leave_Sanc_Authority=@Self) order by m.ManualTimeEntry_Date desc, m.ManualTimeEntry_Id desc",
            "@From", fromDate.Date, "@To", toDate.Date, "@Status", status ?? "", "@Levels", (levelIds ?? "").Replace(" ", ""), "@Code", (employeeCode ?? "").Trim(), "@Name", (employeeName ?? "").Trim(),
            "@Cat", category, "@Type", type, "@Card", (swipeCard ?? "").Trim(), "@Self", empAutoId);
    }

    /// <summary>The unit (Level_Id) of the employee, 0 when none.</summary>
    public int GettingParentLevelidUsingEmpAutoID(int empAutoId)
    {
        object o = DBHelper.ExecuteScalar("select Level_Id from TA_Tbl_Employee where Employee_Auto_Id=@Id", "@Id", empAutoId);
        return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
    }

    /// <summary>The live employees of the transport route (the route's vehicle as their bus) that the in date concerns: Employee_Code_Id, Employee_Name.</summary>
    public DataSet SelectEmployeesBasedOnRoutes(int routeId, string inDate, int empAutoId, string mode)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name from TA_Tbl_Employee e where e.Is_Active=1 and e.Bus_Id=" +
            "(select VehicleID from TA_Tbl_TransportRoute where Id=@Route) order by e.Employee_Code_Id", "@Route", routeId);
    }
}
