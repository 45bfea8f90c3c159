using System.Data;
using DataAccessLayer;

/// <summary>The leave sanction page of the other approval flow: private notes among the authorities, the borrow check, the sender's details.</summary>
public partial class LeaveApplicationEventData_Angler
{
    /// <summary>The private notes on an application, newest first (TimeStamp, NotesBy: the writer's employee id, ToMailIds, CcMailIds, Notes).</summary>
    public DataSet GetLeavePrivateNotes(int leaveApplicationId)
    {
        return DBHelper.ExecuteDataSet("select TimeStamp, Notes_By as NotesBy, ifnull(To_MailIds,'') as ToMailIds, ifnull(Cc_MailIds,'') as CcMailIds, Notes from TA_Tbl_LeavePrivateNotes " +
            "where LeaveApp_Id=@Id order by TimeStamp desc, Note_Id desc", "@Id", leaveApplicationId);
    }

    /// <summary>Keeps a private note (the remarks) by the employee to the mail ids given; the application's status stays.</summary>
    public void UpdateLeaveApplicationPrivateNotes(int leaveApplicationId, string status, int commentsBy, string remarks, int employeeId, string toMailIds, string ccMailIds)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_LeavePrivateNotes(LeaveApp_Id, Notes_By, To_MailIds, Cc_MailIds, Notes, TimeStamp) values(@Id, @By, @To, @Cc, @Notes, now())",
            "@Id", leaveApplicationId, "@By", employeeId, "@To", toMailIds ?? "", "@Cc", ccMailIds ?? "", "@Notes", (remarks ?? "").Replace("''", "'"));
    }

    public int CheckBorrowLeaveExists(string fromDate, string toDate, int leaveTypeId, int employeeId) { return leave.CheckBorrowLeaveExists(fromDate, toDate, leaveTypeId, employeeId); }

    public DataSet GetEmployeeDetails(int employeeId) { return leave.GetEmployeeDetails(employeeId); }
}
