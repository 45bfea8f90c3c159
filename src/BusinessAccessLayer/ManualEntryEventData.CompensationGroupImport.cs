using System;
using System.Data;
using DataAccessLayer;

public partial class ManualEntryEventData
{
    /// <summary>The processed day (date yyyy-MM-dd) of a comp-off eligible employee with its overtime: the kind of day, the extra minutes, the company
    /// and whether they reach the company's half-day comp-off hours (ComStatus "Not Reached"), and whether a leave policy is allocated.</summary>
    public DataTable SelectEmployeeShiftDateDetails(string employeeCode, string date)
    {
        return DBHelper.ExecuteDataTable(
            "with recursive up as (select l.Level_Id, l.Parent_Id from TA_Tbl_OrgLevel l join TA_Tbl_Employee e on e.Level_Id=l.Level_Id where e.Employee_Code_Id=@Code " +
            "union all select l.Level_Id, l.Parent_Id from TA_Tbl_OrgLevel l join up on l.Level_Id=up.Parent_Id), " +
            "d as (select e.Employee_Name as `Employee Name`, p.InTime, p.OutTime, p.NormOT as NormOt, p.OffOT as OffOt, p.HolOT as HolOt, p.Process_Rec_ID, e.Employee_Auto_Id as Employee_Id, " +
            "ifnull(l.Level_Name,'') as LevelName, 'Pending' as OverTimeStatus, ifnull((select Level_Id from up where ifnull(Parent_Id,0)=0 limit 1),0) as TopLevelID, " +
            "case when p.HolOT not in ('','0','00:00') then 'Holiday' when p.OffOT not in ('','0','00:00') then 'Weekly Off' else 'Week Day' end as WeekofftypeNormOt, " +
            "if(exists(select 1 from TA_Tbl_EmpLeavePolicy lp where lp.Employee_Auto_Id=e.Employee_Auto_Id),'','LeavePolicyNotAssign') as LeavePolicyStatus " +
            "from TA_Tbl_Employee e join TA_Tbl_ProcessedData p on p.Employee_Code_Id in (e.Employee_Code_Id, e.SwipeCardNo) and p.`Date`=date_format(@Date,'%d/%m/%Y') " +
            "left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where e.Employee_Code_Id=@Code and e.CompOff_Eligible=1 and e.Is_Deleted=0), " +
            "m as (select d.*, case WeekofftypeNormOt when 'Holiday' then HolOt when 'Weekly Off' then OffOt else NormOt end as Ot from d) " +
            "select m.*, time_to_sec(if(Ot like '%:%', Ot, sec_to_time(Ot*60))) div 60 as ExtraMins, " +
            "if(time_to_sec(if(Ot like '%:%', Ot, sec_to_time(Ot*60))) < time_to_sec(ifnull((select HalfDayCompOff from TA_Tbl_ShiftSettings where CompanyId=m.TopLevelID),'00:00')) " +
            "or time_to_sec(if(Ot like '%:%', Ot, sec_to_time(Ot*60)))=0, 'Not Reached', 'Reached') as ComStatus from m",
            "@Code", (employeeCode ?? "").Trim(), "@Date", date);
    }

    /// <summary>The active employees whose shift on the day (temporary allocation before permanent) is the given one.</summary>
    public DataSet SelectEmployeeForGroupManual(string year, string month, string day, int shiftId)
    {
        int d = Convert.ToInt32(day);
        if (d < 1 || d > 31) return DBHelper.ExecuteDataSet("select 0 as Employee_Id, '' as Employee_Code_Id, '' as Employee_Name from dual where 0");
        string col = "Day" + d + "Shift";
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name from TA_Tbl_Employee e " +
            "left join TA_Tbl_TemporaryShiftAllocation t on t.EmployeeId=e.Employee_Auto_Id and t.Year=@Y and t.Month=@M " +
            "left join TA_Tbl_PermanentShiftAllocation p on p.EmployeeId=e.Employee_Auto_Id and p.Year=@Y and p.Month=@M " +
            "where e.Is_Active=1 and e.Is_Deleted=0 and coalesce(nullif(t." + col + ",0), p." + col + ")=@S order by e.Employee_Code_Id",
            "@Y", Convert.ToInt32(year), "@M", Convert.ToInt32(month), "@S", shiftId);
    }

    /// <summary>The employees of a comma list of ids: EmpID, EmployeeId (code), EmployeeName.</summary>
    public DataSet SelectEmployeesByIds(string ids)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id as EmpID, Employee_Code_Id as EmployeeId, Employee_Name as EmployeeName from TA_Tbl_Employee " +
            "where find_in_set(Employee_Auto_Id, @Ids) order by Employee_Code_Id", "@Ids", (ids ?? "").Replace(" ", "").Trim(','));
    }
}

/// <summary>The manual entry import.</summary>
public partial class ManualEntryEventData
{
    /// <summary>The active, live employee with this code (Employee_Id: its auto id); no row when none.</summary>
    public DataSet getEmployeeAutoIdForImport(string employeeCode)
    {
        return DataAccessLayer.DBHelper.ExecuteDataSet("select Employee_Auto_Id as Employee_Id from TA_Tbl_Employee where Employee_Code_Id=@Code and Is_Active=1 and Is_Deleted=0", "@Code", employeeCode ?? "");
    }

    /// <summary>Adds an imported manual entry (not on duty) of the employee with this code: entry date, in/out dates (yyyy-MM-dd or ""), times, punch types, readers,
    /// reason (quotes doubled) and status.</summary>
    public void InsertManualEntryImport(string employeeCode, System.DateTime entryDate, string inDate, string inTime, string inPunchType, string outDate, string outTime,
        string outPunchType, int inReaderId, int outReaderId, string reason, int leaveRequestAdded, string status, string modifiedDate, int userId, string yearSettingsId, int onDuty, int imported)
    {
        DataAccessLayer.DBHelper.ExecuteNonQuery("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, " +
            "ManualTimeEntry_OutDate, ManualTimeEntry_OutTime, ManualTimeEntry_OutPunchType, ManualTimeEntry_InReaderID, ManualTimeEntry_OutReaderID, ManualTimeEntry_Reason, ManualTimeEntry_Status, " +
            "IsOnDuty, Modified_By, Modified_Date) select Employee_Auto_Id, @Entry, nullif(@InDate,''), @InTime, @InType, nullif(@OutDate,''), @OutTime, @OutType, @InR, @OutR, @Reason, @Status, @OD, @User, now() " +
            "from TA_Tbl_Employee where Employee_Code_Id=@Code",
            "@Entry", entryDate.Date, "@InDate", inDate ?? "", "@InTime", inTime ?? "", "@InType", inPunchType ?? "", "@OutDate", outDate ?? "", "@OutTime", outTime ?? "",
            "@OutType", outPunchType ?? "", "@InR", inReaderId, "@OutR", outReaderId, "@Reason", (reason ?? "").Replace("''", "'"), "@Status", status ?? "Pending", "@OD", onDuty, "@User", userId, "@Code", employeeCode ?? "");
    }
}
