using DataAccessLayer;

/// <summary>The discrepancy list's checks before a missing punch is saved as a manual entry.</summary>
public partial class ManualEntryEventData
{
    // The day of the entry: the in date, or else the out date (MM/dd/yyyy).
    const string EntryDay = "coalesce(str_to_date(nullif(@InD,''),'%m/%d/%Y'), str_to_date(nullif(@OutD,''),'%m/%d/%Y'))";

    /// <summary>The employee's manual time entries (not deleted, not rejected) on the entry's day.</summary>
    public int CheckManualEntry(string employeeCodeId, string inDate, string inTime, string outDate, string outTime)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ManualTimeEntry m join TA_Tbl_Employee e on e.Employee_Auto_Id=m.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@C and m.IsDeleted=0 and m.ManualTimeEntry_Status<>'Rejected' and m.ManualTimeEntry_Date=" + EntryDay, "@C", employeeCodeId, "@InD", inDate ?? "", "@OutD", outDate ?? ""));
    }

    /// <summary>The employee's permission applications (not deleted, not rejected) on the entry's day.</summary>
    public int CheckPermissionForManualEntry(string employeeCodeId, string inDate, string inTime, string outDate, string outTime)
    {
        return System.Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeavePermission l join TA_Tbl_Employee e on e.Employee_Auto_Id=l.Employee_Auto_Id " +
            "where e.Employee_Code_Id=@C and l.Is_Deleted=0 and l.Permission_Status<>'Rejected' and l.Permission_Date=" + EntryDay, "@C", employeeCodeId, "@InD", inDate ?? "", "@OutD", outDate ?? ""));
    }
}
