using System.Data;
using DataAccessLayer;

/// <summary>Leave applications as the leave sanction and availed-leave pages read them.</summary>
public partial class LeaveApplicationEventData_Angler
{
    /// <summary>The leave an employee (by code) has availed in the active year, application by application (LeaveType, FromDate, ToDate, NumberofDays).</summary>
    public DataSet LoadEmployeeLeaveAvailed(string employeeCodeId)
    {
        return DBHelper.ExecuteDataSet("select case a.Type_Of_Leave when 'Leave' then ifnull(t.LeaveType,'') else a.Type_Of_Leave end as LeaveType, date_format(a.From_Date,'%d-%b-%Y') as FromDate, " +
            "date_format(a.To_Date,'%d-%b-%Y') as ToDate, a.No_Of_Days * 1e0 as NumberofDays, a.Leave_Status as Status from TA_Tbl_LeaveApplication a " +
            "join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id join TA_Tbl_YearSettings y on y.Is_Active=1 and a.From_Date between y.From_Date and y.To_Date " +
            "left join TA_Tbl_LeaveType t on t.LeaveType_Id=a.LeaveType_Id where e.Employee_Code_Id=@Code and a.Is_Deleted=0 and a.Leave_Status not in ('Rejected','Cancelled') order by a.From_Date",
            "@Code", employeeCodeId);
    }
}
