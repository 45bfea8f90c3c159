/*
 * Serves the bulk approval page of a second approval flow on the same leave tables. Reads (the
 * application in the shape the sanction pages take, monthly and yearly approved totals, recent
 * approved leaves) are its own queries. Writes and checks (status, remarks, conversation, leave
 * balance, borrowing, remaining leave) are passed to one LeaveApplicationEventData held in a
 * field. The only state it keeps is that instance.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>The bulk approval page of the other approval flow, on the leave sanction methods.</summary>
public partial class LeaveApplicationEventData_Angler
{
    /// <summary>
    /// Created with each object of this class; every instance call below passes through it.
    /// </summary>
    readonly LeaveApplicationEventData sanction = new LeaveApplicationEventData();

    public DataTable GetLeaveSanctionDetails(int empAutoId, string levelId, string status, string fromDate, string toDate, string swipeCardNo, string employeeName, string employeeCodeId, string userGroupName, int parentLevelId)
    {
        // Both text dates go through LeaveApplicationEventData.SanctionDay before the static
        // SanctionList is called, so no instance is needed here.
        return LeaveApplicationEventData.SanctionList(empAutoId, levelId, status, LeaveApplicationEventData.SanctionDay(fromDate), LeaveApplicationEventData.SanctionDay(toDate), swipeCardNo, employeeName, employeeCodeId);
    }

    /// <summary>The application as the sanction pages read it: its lines (one) with the columns in the order their mail table takes them
    /// (Type, LeaveType, SessionFrom, SessionTo, NumberOfDays kept; the others taken out by name), how it was intimated (IntimationType: P planned, UP-WI applied on
    /// its first day, UP-WOI after), the designation (DesignationID) and the approved days of its first month and its year (LeaveAvailedMonth, LeaveAvailedYear).</summary>
    public DataTable GetLeaveApplicationByLeaveApplicationId(int leaveApplicationId)
    {
        // The subquery is left open on purpose. The month column appends a month filter and then
        // ")", and the year column appends only ")". Days count under the month and year of each
        // approved application's From_Date. An approved 4-day leave that starts on the second-last
        // day of a month adds all 4 days to that month.
        const string Availed = "(select ifnull(sum(x.No_Of_Days),0)*1e0 from TA_Tbl_LeaveApplication x where x.Employee_Auto_Id=a.Employee_Auto_Id and x.Is_Deleted=0 and x.Leave_Status='Approved' and year(x.From_Date)=year(a.From_Date)";
        // Gives one row, or none for an unknown id. LeaveFrom/LeaveTo are yyyy-mm-dd, while
        // Leave_FromDate/Leave_ToDate are dd-Mon-yyyy. InformTo and CCMail are always empty, and
        // CheckedIDs repeats the id.
        return DBHelper.ExecuteDataTable("select a.LeaveApp_Id as LeaveApplication_Id, a.Employee_Auto_Id as Employee_Id, a.Employee_Auto_Id as Emp_Id, a.Type_Of_Leave as Type, " +
            "case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, date_format(a.From_Date,'%Y-%m-%d') as LeaveFrom, date_format(a.To_Date,'%Y-%m-%d') as LeaveTo, " +
            "ifnull(a.Session_From,'') as SessionFrom, ifnull(a.Session_To,'') as SessionTo, a.No_Of_Days*1e0 as NumberOfDays, '' as InformTo, " +
            "case when a.Application_Date<a.From_Date then 'P' when a.Application_Date=a.From_Date then 'UP-WI' else 'UP-WOI' end as IntimationType, e.Employee_Code_Id, ifnull(e.Email_Id,'') as emailId, " +
            "e.Employee_Name as Employee_FirstName, a.Application_Date as Leave_ApplicationDate, a.LeaveType_Id, ifnull(a.Reason,'') as Reason, a.Leave_Status as Status, if(a.Is_Deleted=1,'True','False') as IsDeleted, " +
            "ifnull(a.Remarks,'') as Remarks, if(a.Borrow_Leave=1,'True','False') as IsBorrow, ifnull(l.Level_Name,'') as LevelName, ifnull(e.Level_Id,0) as LevelId, '' as CCMail, " +
            Availed + " and month(x.From_Date)=month(a.From_Date)) as LeaveAvailedMonth, " + Availed + ") as LeaveAvailedYear, a.LeaveApp_Id as CheckedIDs, ifnull(e.Title_Id,0) as DesignationID, " +
            "ifnull(a.YearSettings_Id,0) as YearSettings_Id, date_format(a.From_Date,'%d-%b-%Y') as Leave_FromDate, date_format(a.To_Date,'%d-%b-%Y') as Leave_ToDate, " +
            "ifnull(a.Session_From,'') as Leave_SessionFrom, ifnull(a.Session_To,'') as Leave_SessionTo from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where a.LeaveApp_Id=@Id", "@Id", leaveApplicationId);
    }

    public DataSet SelectReportingToSanctionAuthority(int leaveApplicationId) { return sanction.SelectReportingToSanctionAuthority(leaveApplicationId); }

    public void UpdateYearClosureByLeaveSanction(double days, int leaveTypeId, int employeeId, string mode, int modifiedBy, int yearSettingsId)
    {
        // Modes "A" and "AB" add the days; any other mode takes them off. The availed count never
        // goes below zero: availed 3 with mode "R" and 5 days gives greatest(3-5,0)=0. A first
        // booking for the employee, type and year inserts the row.
        sanction.UpdateYearClosureByLeaveSanction(days, leaveTypeId, employeeId, mode, modifiedBy, yearSettingsId);
    }

    public int CheckLeaveExistsBeforeBorrow(string fromDate, string toDate, int leaveTypeId, int employeeId) { return sanction.CheckLeaveExistsBeforeBorrow(fromDate, toDate, leaveTypeId, employeeId); }

    public DataSet GetRemainingNumberOfLeaves(int employeeId, int leaveTypeId) { return sanction.GetRemainingNumberOfLeaves(employeeId, leaveTypeId); }

    public DataSet GetRemainingNumberOfLeaves(int employeeId, int leaveTypeId, int leaveApplicationId, string date) { return sanction.GetRemainingNumberOfLeaves(employeeId, leaveTypeId); }

    /// <summary>Sets the status and remarks (the intimation type is the application's own).</summary>
    public void UpdateLeaveApplicationSanction(int leaveApplicationId, string status, string remarks, int modifiedBy, string intimationType)
    {
        sanction.UpdateLeaveApplicationSanction(leaveApplicationId, status, remarks, modifiedBy);
    }

    public void UpdateLeaveApplicationConversation(int leaveApplicationId, string status, int commentsBy, string remarks, int employeeId)
    {
        sanction.UpdateLeaveApplicationConversation(leaveApplicationId, status, commentsBy, remarks, employeeId);
    }

    /// <summary>The employee's approved leave days (NumberofDays) in each month (MonthName) that the application spans.</summary>
    public DataTable LoadEmployeeLeaveAvailedinMonth(int leaveApplicationId)
    {
        // The union gives a row for the start month. It adds a row for the end month only when the
        // end falls in another month or year, and drops duplicates. Rows are ordered by date.
        return DBHelper.ExecuteDataTable("select date_format(m.d,'%M') as MonthName, (select ifnull(sum(x.No_Of_Days),0)*1e0 from TA_Tbl_LeaveApplication x where x.Employee_Auto_Id=m.Emp " +
            "and x.Is_Deleted=0 and x.Leave_Status='Approved' and year(x.From_Date)=year(m.d) and month(x.From_Date)=month(m.d)) as NumberofDays from " +
            "(select From_Date as d, Employee_Auto_Id as Emp from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id union select To_Date, Employee_Auto_Id from TA_Tbl_LeaveApplication " +
            "where LeaveApp_Id=@Id and (year(To_Date)<>year(From_Date) or month(To_Date)<>month(From_Date))) m order by m.d", "@Id", leaveApplicationId);
    }

    /// <summary>The employee's approved leave days in the period.</summary>
    public double GetLeaveSummary(DateTime fromDate, DateTime toDate, int employeeId)
    {
        // Any approved application that overlaps the period adds all its days, not only those
        // inside it. For a period of the 10th–20th, an approved 6-day leave from the 18th–23rd
        // adds 6. .Date drops the time so whole days compare.
        return Convert.ToDouble(DBHelper.ExecuteScalar("select ifnull(sum(No_Of_Days),0) from TA_Tbl_LeaveApplication where Employee_Auto_Id=@Emp and Is_Deleted=0 and Leave_Status='Approved' " +
            "and From_Date<=@To and To_Date>=@From", "@Emp", employeeId, "@From", fromDate.Date, "@To", toDate.Date));
    }

    /// <summary>The employee's approved leaves of the last three months (mode M), as one line "from - to (days)".</summary>
    public DataSet GetPreviousLeaveDetails(short leaveApplicationId, string employeeCodeId, string mode)
    {
        // Without group by, group_concat folds every match into one value. The having clause then
        // returns no row when nothing matched, rather than a row holding null. The window counts
        // back three months from today by From_Date. A null code becomes '' and matches only
        // employees whose code is empty.
        return DBHelper.ExecuteDataSet("select group_concat(concat(date_format(a.From_Date,'%d-%b-%Y'),' - ',date_format(a.To_Date,'%d-%b-%Y'),' (',a.No_Of_Days*1e0,')') order by a.From_Date separator ', ') " +
            "from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id where e.Employee_Code_Id=@Code and a.Is_Deleted=0 and a.Leave_Status='Approved' " +
            "and a.From_Date>=curdate() - interval 3 month having count(*)>0", "@Code", employeeCodeId ?? "");
    }
}
