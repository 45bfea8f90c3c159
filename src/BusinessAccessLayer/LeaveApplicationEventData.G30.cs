using System.Data;
using DataAccessLayer;

public partial class LeaveApplicationEventData
{
    /// <summary>A comp-off request (TA_Tbl_Compensation) with its employee: E_Employee_Id, Employee_Id (code), FromDate (duty date), ApplicationDate, DayWorked, times, WorkedHours, Comp_Status, Reason (G27: also Employee_FirstName, LevelName, Compensation_Id, Process_RecID).</summary>
    public DataSet SelectCompensationDatabyid(int compensationId)
    {
        return DBHelper.ExecuteDataSet(CompensationColumns + "where c.Compensation_Id=@Id", "@Id", compensationId);
    }
}
