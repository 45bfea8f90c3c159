using System;
using System.Data;
using System.IO;
using DataAccessLayer;

/// <summary>The payroll reprocess popup (the closure's employees, reprocessing the picked ones) and the discrepancy grid.</summary>
public partial class MonthClosureEventData
{
    /// <summary>The live employees of the closure's company and the units under it (code part, name part with spaces as any text).</summary>
    public DataSet SelectClosureEmployees(int monthClosureId, string employeeCode, string employeeName)
    {
        return DBHelper.ExecuteDataSet("select e.Employee_Auto_Id, e.Employee_Code_Id, e.Employee_Name from TA_Tbl_Employee e where e.Is_Active=1 and find_in_set(e.Level_Id, @Nodes) " +
            "and e.Employee_Code_Id like concat('%', @Code, '%') and e.Employee_Name like concat('%', replace(@Name, ' ', '%'), '%') order by e.Employee_Code_Id",
            "@Nodes", Nodes(monthClosureId), "@Code", (employeeCode ?? "").Trim(), "@Name", (employeeName ?? "").Trim());
    }

    /// <summary>The employee codes in the popup's XML list (table ReprocessEmployees, column EmployeeId) as a comma list; empty when none.</summary>
    public static string EmployeeCodes(string employeesXml)
    {
        var ds = new DataSet();
        if (!string.IsNullOrWhiteSpace(employeesXml) && employeesXml.Contains("<EmployeeId>")) ds.ReadXml(new StringReader(employeesXml));
        if (ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("EmployeeId")) return "";
        var codes = new System.Collections.Generic.List<string>();
        foreach (DataRow r in ds.Tables[0].Rows) if (Convert.ToString(r["EmployeeId"]).Trim() != "") codes.Add(Convert.ToString(r["EmployeeId"]).Trim());
        return string.Join(",", codes);
    }

    /// <summary>The closure's company and the units under it, as a comma list.</summary>
    public static string ClosureNodes(int monthClosureId) => Nodes(monthClosureId);

    /// <summary>The discrepancy grid: days of the level's (and units under it) employees in the period whose punches are not processed, with their first and last punch.</summary>
    public DataTable SelectPayrollDiscrepancies(string startDate, string endDate, int levelId)
    {
        return DBHelper.ExecuteDataTable("select e.Employee_Code_Id, e.Employee_Name, min(r.Terminal_Id) as InDeviceId, date_format(min(r.PunchTime), '%d-%b-%Y') as clk_InDate, " +
            "date_format(min(r.PunchTime), '%H:%i') as clk_InTime, max(r.Terminal_Id) as OutDeviceId, if(count(r.RawData_Id)>1, date_format(max(r.PunchTime), '%d-%b-%Y'), '') as clk_outDate1, " +
            "if(count(r.RawData_Id)>1, date_format(max(r.PunchTime), '%H:%i'), '') as clk_OutTime, date_format(str_to_date(p.`Date`, '%d/%m/%Y'), '%d-%b-%Y') as ClockDate " +
            "from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id and find_in_set(e.Level_Id, @Nodes) " +
            "left join TA_Tbl_RawData r on r.SwipeCardNo=p.Employee_Code_Id and date(r.PunchTime)=str_to_date(p.`Date`, '%d/%m/%Y') " +
            "where str_to_date(p.`Date`, '%d/%m/%Y') between @S and @E and p.LeaveType='' group by p.Process_Rec_ID, e.Employee_Code_Id, e.Employee_Name, p.`Date` " +
            "order by e.Employee_Code_Id, str_to_date(p.`Date`, '%d/%m/%Y')",
            "@S", DateTime.Parse(startDate).Date, "@E", DateTime.Parse(endDate).Date, "@Nodes", new Rpt_Common().getNodes(levelId, "0") ?? "");
    }

    /// <summary>The employee's processed days in the period with the given code ("P": Attendance 'Present'), with the card (SwipeCardNo) and record id.</summary>
    public DataTable SelectUnProcessedData(string code, string employeeId, string fromDate, string toDate)
    {
        return DBHelper.ExecuteDataTable("select p.Process_Rec_ID, e.Employee_Code_Id, p.Employee_Code_Id as SwipeCardNo, str_to_date(p.`Date`, '%d/%m/%Y') as `Date`, p.InTime, p.OutTime, " +
            "case p.LeaveType when 'P' then 'Present' when 'A' then 'Absent' when 'H' then 'Holiday' when 'WO' then 'Weekly Off' else p.LeaveType end as Attendance " +
            "from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id where e.Employee_Code_Id=@E and p.LeaveType=@C " +
            "and str_to_date(p.`Date`, '%d/%m/%Y') between @F and @T", "@E", employeeId, "@C", code, "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date);
    }

    /// <summary>The card's first and last punch of the day as one clock pair (none with fewer than two punches).</summary>
    public DataTable GetClockDetails(string swipeCardNo, string date)
    {
        return DBHelper.ExecuteDataTable("select date(min(PunchTime)) as Clk_InDate, min(PunchTime) as Clk_InTime, date(max(PunchTime)) as Clk_OutDate, max(PunchTime) as Clk_OutTime " +
            "from TA_Tbl_RawData where SwipeCardNo=@S and date(PunchTime)=@D having count(*)>1", "@S", swipeCardNo, "@D", DateTime.Parse(date).Date);
    }

    /// <summary>The card's permission hours of the day: none are kept per card here (Permission_FromTime, Permission_ToTime).</summary>
    public DataTable CheckPermission(string swipeCardNo, string date)
    {
        var t = new DataTable();
        t.Columns.Add("Permission_FromTime");
        t.Columns.Add("Permission_ToTime");
        return t;
    }

    /// <summary>The card owner's approved half-day leave of the day (Leave_SessionFrom, Leave_SessionTo).</summary>
    public DataTable CheckLeave(string swipeCardNo, string date)
    {
        return DBHelper.ExecuteDataTable("select l.Session_From as Leave_SessionFrom, l.Session_To as Leave_SessionTo from TA_Tbl_LeaveApplication l join TA_Tbl_Employee e " +
            "on e.Employee_Auto_Id=l.Employee_Auto_Id where e.SwipeCardNo=@S and l.Is_Deleted=0 and l.Leave_Status='Approved' and @D between l.From_Date and l.To_Date",
            "@S", swipeCardNo, "@D", DateTime.Parse(date).Date);
    }

    /// <summary>Writes a reprocessed day's times, hours and overtime back to its processed record.</summary>
    public void UpdateProcessedData(string inTime, string outTime, int shiftId, string hoursWorked, string otMins, string otMinsAfterShift, string weekOffOtMins, string holidayOtMins,
        string earlyOut, string lateIn, string shiftHours, string shortHours, string overtimeMins, float lateMins, float earlyMins, double totalOtMins, long recordId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData set InTime=@I, OutTime=@O, Shift_Id=@Sh, HrsWork=@W, NormOT=@N, OffOT=@WO, HolOT=@H, EarlyOut=@Ea, LateIn=@L, " +
            "WorkHrs=@SW, HrsLess=@Le, HrsOT=@OT where Process_Rec_ID=@Id", "@I", inTime, "@O", outTime, "@Sh", shiftId, "@W", hoursWorked, "@N", otMins, "@WO", weekOffOtMins,
            "@H", holidayOtMins, "@Ea", earlyOut, "@L", lateIn, "@SW", shiftHours, "@Le", shortHours, "@OT", overtimeMins, "@Id", recordId);
    }

    /// <summary>Sets a reprocessed day's shift, shift hours and attendance ('Present' P, 'Absent' A, 'Holiday' H, 'Weekly Off' WO, else the leave's code).</summary>
    public void UpdateAttendanceInProcessedData(int shiftId, string shiftHours, string attendance, long recordId)
    {
        string code = attendance == "Present" ? "P" : attendance == "Absent" ? "A" : attendance == "Holiday" ? "H" : attendance == "Weekly Off" ? "WO" : attendance;
        DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData set Shift_Id=@Sh, WorkHrs=@W, LeaveType=@C where Process_Rec_ID=@Id", "@Sh", shiftId, "@W", shiftHours,
            "@C", (code ?? "").Length > 10 ? code.Substring(0, 10) : code ?? "", "@Id", recordId);
    }
}

/// <summary>The payroll reprocess asks for a day's leave.</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The card owner's approved application covering the day (Type: its kind, 'Leave' etc.; LeaveType_id).</summary>
    public DataTable CheckLeaveForDate(string swipeCardNo, DateTime date)
    {
        return DBHelper.ExecuteDataTable("select l.Type_Of_Leave as Type, l.LeaveType_Id as LeaveType_id from TA_Tbl_LeaveApplication l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id " +
            "where e.SwipeCardNo=@S and l.Is_Deleted=0 and l.Leave_Status='Approved' and @D between l.From_Date and l.To_Date limit 1", "@S", swipeCardNo, "@D", date.Date);
    }
}
