using System;
using DataAccessLayer;

/// <summary>The mobile clock-in service's entries.</summary>
public partial class ManualEntryEventData
{
    /// <summary>Saves a punch as a manual time entry of the employee (by code), its in or its out half, with the status given.</summary>
    public void InsertManualEntry(string employeeCode, DateTime entryDate, string inDate, string inTime, string inPunchType, string outDate, string outTime, string outPunchType,
        int inReaderId, int outReaderId, string reason, int punchType, string status, string modifiedDate, int userId, string yearSettingsId, int onDuty, int entrySource)
    {
        Func<string, object> day = d => string.IsNullOrEmpty(d) ? (object)null : Convert.ToDateTime(d).Date;
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_ManualTimeEntry(Employee_Auto_Id, ManualTimeEntry_Date, ManualTimeEntry_InDate, ManualTimeEntry_InTime, ManualTimeEntry_InPunchType, " +
            "ManualTimeEntry_OutDate, ManualTimeEntry_OutTime, ManualTimeEntry_OutPunchType, ManualTimeEntry_InReaderID, ManualTimeEntry_OutReaderID, ManualTimeEntry_Reason, ManualTimeEntry_Status, " +
            "IsOnDuty, Modified_By, Modified_Date) select Employee_Auto_Id, @Entry, @InDate, @InTime, @InPT, @OutDate, @OutTime, @OutPT, @InR, @OutR, @Reason, @Status, @OD, @User, now() " +
            "from TA_Tbl_Employee where Employee_Code_Id=@Code and Is_Deleted=0 limit 1",
            "@Code", employeeCode, "@Entry", entryDate.Date, "@InDate", day(inDate), "@InTime", inTime ?? "", "@InPT", inPunchType ?? "", "@OutDate", day(outDate),
            "@OutTime", outTime ?? "", "@OutPT", outPunchType ?? "", "@InR", inReaderId, "@OutR", outReaderId, "@Reason", reason ?? "", "@Status", status, "@OD", onDuty, "@User", userId);
    }

    /// <summary>Keeps the mobile punch of an employee (by code) in the mobile clock-in log.</summary>
    public void InsertMobileClockInOut(string employeeCode, string punchDate, string punchTime, string punchType)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_MobileClockInOut(Employee_Code_Id, Punch_Date, Punch_Time, Punch_Type, Created_Date) values(@Code, @Date, @Time, @Type, now())",
            "@Code", employeeCode, "@Date", Convert.ToDateTime(punchDate).Date, "@Time", punchTime ?? "", "@Type", punchType);
    }
}

namespace BAL
{
    /// <summary>The manual entry business class under the namespace that the mobile clock-in contract names.</summary>
    public class ManualEntryEventData : global::ManualEntryEventData
    {
    }
}
