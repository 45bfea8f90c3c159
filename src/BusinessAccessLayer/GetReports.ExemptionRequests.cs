using System.Data;
using DataAccessLayer;

/// <summary>Exemption requests: an employee's reason for a late entry (TA_Tbl_LateInReason), sanctioned from the approvals page.</summary>
public partial class GetReports
{
    /// <summary>The request with its day: Employee_Id, Employee_Code_Id, Employee_Name, Proc_Date (dd/MM/yyyy), InTime, LateIn, Process (the day as a date), Reason, status.</summary>
    public DataSet GetExemptionRequestUsingID(long processRecId)
    {
        return DBHelper.ExecuteDataSet("select r.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, " + RptName + " as Employee_Name, p.`Date` as Proc_Date, p.InTime, p.LateIn, " +
            "str_to_date(p.`Date`,'%d/%m/%Y') as Process, r.Reason, r.Status as status from TA_Tbl_LateInReason r join TA_Tbl_ProcessedData p on p.Process_Rec_ID=r.Process_Rec_ID " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=r.Employee_Auto_Id where r.Process_Rec_ID=@Id", "@Id", processRecId);
    }

    /// <summary>Sets the request's status, with the sanctioning user's remarks.</summary>
    public void UpdateStatus_ExemptionRequest(int processRecId, string status, string remarks, int modifiedBy)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_LateInReason set Status=@Status, Remarks=@Remarks, Modified_By=@By, Modified_Date=now() where Process_Rec_ID=@Id",
            "@Id", processRecId, "@Status", status, "@Remarks", remarks ?? "", "@By", modifiedBy);
    }
}
