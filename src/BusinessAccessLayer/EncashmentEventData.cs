using System.Data;
using DataAccessLayer;

/// <summary>Leave encashment entries (days of a leave type cashed by an employee in the active year).</summary>
public partial class EncashmentEventData
{
    /// <summary>Records an encashment of the active year.</summary>
    public void InsertEncashmentDetails(int employeeId, int leaveTypeId, double days, string reason)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_Encashment(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, No_Of_Days, Reason, Created_Date) " +
            "select @Emp, @Type, ifnull(max(YearSettings_Id),0), @Days, @Reason, now() from TA_Tbl_YearSettings where Is_Active=1",
            "@Emp", employeeId, "@Type", leaveTypeId, "@Days", days, "@Reason", reason ?? "");
    }

    /// <summary>The days of an encashment as stored (No_Of_Days).</summary>
    public DataSet SelectEncashmentDetails(int encashmentId)
    {
        return DBHelper.ExecuteDataSet("select No_Of_Days from TA_Tbl_Encashment where Encashment_Id=@Id", "@Id", encashmentId);
    }

    /// <summary>Changes the days and reason of an encashment.</summary>
    public void UpdateEncashmentDetails(int encashmentId, double days, string reason)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_Encashment set No_Of_Days=@Days, Reason=@Reason where Encashment_Id=@Id", "@Days", days, "@Reason", reason ?? "", "@Id", encashmentId);
    }
}
