using System;
using System.Data;
using DataAccessLayer;

/// <summary>The multiple leave application view: an application's lines, its comments and its cancellation.</summary>
public partial class LeaveApplicationEventData_Angler
{
    /// <summary>The comments made on an application (TimeStamp, Emp_Id, Comments), oldest first, with who made each (CommentsBy: 0 the applicant, 1 the reporting authority, 2 the sanctioning authority, 3 another).</summary>
    public DataSet GetLeaveConversation(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select c.TimeStamp, c.Emp_Id, c.Comments, case when c.Emp_Id=a.Employee_Auto_Id then 0 when c.Emp_Id=e.Leave_Sanc_Authority then 2 when c.Emp_Id=e.Reporting_To then 1 else 3 end as CommentsBy " +
            "from TA_Tbl_LeaveConversation c join TA_Tbl_LeaveApplication a on a.LeaveApp_Id=c.LeaveApp_Id join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "where c.LeaveApp_Id=@Id order by c.TimeStamp, c.Conversation_Id", "@Id", leaveApplicationId);
    }

    // An application's leave line: its period and session, and how it was applied (Intimationtype P: planned, applied on or before its first day; U: unplanned).
    const string Line = "select a.LeaveApp_Id as LeaveApplication_Id, a.Employee_Auto_Id as Employee_Id, a.Employee_Auto_Id as Emp_Id, a.From_Date as LeaveFrom, a.To_Date as LeaveTo, " +
        "ifnull(a.Session_From,'') as SessionFrom, ifnull(a.Session_To,'') as SessionTo, a.No_Of_Days * 1e0 as NumberOfDays, a.Type_Of_Leave as LeaveCategory, a.LeaveType_Id, " +
        "case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, if(a.Application_Date<=a.From_Date,'P','U') as Intimationtype, a.Leave_Status as Status, " +
        "if(a.Is_Deleted=1 or a.Leave_Status='Cancelled','True','False') as IsDeleted ";
    const string LineFrom = "from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id " +
        "left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id where a.LeaveApp_Id=@Id";

    /// <summary>An application's leave lines (LeaveFrom, LeaveTo, sessions, LeaveType, Reason, the employee's mail id, unit (LevelId, LevelName)...; CCMail: none is kept) and (Tables[1]) its Status.</summary>
    public DataSet SelectLeaveApplication(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet(Line + ", ifnull(a.Reason,'') as Reason, if(a.Borrow_Leave=1,'True','False') as IsBorrow, '' as CCMail, ifnull(e.Email_Id,'') as emailId, " +
            "ifnull(e.Level_Id,0) as LevelId, ifnull(l.Level_Name,'') as LevelName " + LineFrom + "; select Leave_Status as Status from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id", "@Id", leaveApplicationId);
    }

    /// <summary>An application's lines as the cancellation mail lists them ("Leave Category", "Leave Type", From, To, Days, Status; IsDeleted True when cancelled; LeaveFrom, LeaveTo, IntimationType).</summary>
    public DataSet SelectLeaveApplicationWithCancellation(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select a.Type_Of_Leave as `Leave Category`, case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as `Leave Type`, " +
            "date_format(a.From_Date,'%d-%b-%Y') as `From`, date_format(a.To_Date,'%d-%b-%Y') as `To`, a.No_Of_Days * 1e0 as Days, a.Leave_Status as Status, " +
            "if(a.Is_Deleted=1 or a.Leave_Status='Cancelled','True','False') as IsDeleted, a.From_Date as LeaveFrom, a.To_Date as LeaveTo, if(a.Application_Date<=a.From_Date,'P','U') as IntimationType " + LineFrom,
            "@Id", leaveApplicationId);
    }

    /// <summary>Cancels an application (mode "A") or its line of the period from–to (mode "I"): approved leave days go back to the balance, a restricted holiday is free again.
    /// Returns how many lines of the application remain in force (LeaveCount).</summary>
    public DataSet Delete_LeaveApplication(int leaveApplicationId, int modifiedBy, DateTime fromDate, DateTime toDate, string sessionFrom, string sessionTo, string mode)
    {
        const string These = "a.LeaveApp_Id=@Id and a.Is_Deleted=0 and a.Leave_Status not in ('Rejected','Cancelled') and (@Mode='A' or (a.From_Date=date(@From) and a.To_Date=date(@To)))";
        return DBHelper.ExecuteDataSet("update TA_Tbl_EmpLeaveBalance b join TA_Tbl_LeaveApplication a on a.Employee_Auto_Id=b.Employee_Auto_Id and a.LeaveType_Id=b.LeaveType_Id and a.YearSettings_Id=b.YearSettings_Id " +
            "set b.NoOffLeaveAvailed=greatest(b.NoOffLeaveAvailed-a.No_Of_Days,0) where a.Type_Of_Leave='Leave' and a.Leave_Status='Approved' and " + These + "; " +
            "delete r from TA_Tbl_LeaveRestrictedHoliday r join TA_Tbl_LeaveApplication a on a.Employee_Auto_Id=r.Employee_Auto_Id and a.LeaveType_Id=r.Holiday_Id where a.Type_Of_Leave='Restricted Holiday' and " + These + "; " +
            "update TA_Tbl_LeaveApplication a set a.Leave_Status='Cancelled', a.Modified_By=@By, a.Modified_Date=now() where " + These + "; " +
            "select count(*) as LeaveCount from TA_Tbl_LeaveApplication where LeaveApp_Id=@Id and Is_Deleted=0 and Leave_Status not in ('Rejected','Cancelled')",
            "@Id", leaveApplicationId, "@By", modifiedBy, "@From", fromDate, "@To", toDate, "@Mode", mode);
    }
}
