using System;
using System.Data;
using DataAccessLayer;

/// <summary>Attendance data of a day that the data process has not turned into processed attendance yet.</summary>
public class NonProcessed
{
    /// <summary>The day's (a date text, time ignored) punches: of unknown cards; of unknown terminals; employees with punches not processed yet; punches not processed yet.</summary>
    public DataSet SelectNonProcessedData(string fromDate)
    {
        DateTime d;
        if (!DateTime.TryParse(fromDate, out d)) d = DateTime.Today;
        const string day = " from TA_Tbl_RawData r where r.PunchTime >= @D and r.PunchTime < @D + interval 1 day";
        const string open = " and exists (select 1 from TA_Tbl_ProcessedData p where p.Employee_Code_Id=r.SwipeCardNo and p.`Date`=date_format(r.PunchTime, '%d/%m/%Y') and p.LeaveType='')";
        return DBHelper.ExecuteDataSet(
            "select r.SwipeCardNo, r.PunchTime, r.Terminal_Id" + day + " and not exists (select 1 from TA_Tbl_Employee e where e.SwipeCardNo=r.SwipeCardNo) order by r.PunchTime;" +
            "select r.Terminal_Id, r.SwipeCardNo, r.PunchTime" + day + " and not exists (select 1 from TA_Tbl_Terminal t where t.Terminal_Id=r.Terminal_Id) order by r.PunchTime;" +
            "select distinct e.Employee_Code_Id, e.Employee_Name, r.SwipeCardNo" + day.Replace(" where", " join TA_Tbl_Employee e on e.SwipeCardNo=r.SwipeCardNo where") + open + " order by e.Employee_Code_Id;" +
            "select r.SwipeCardNo, r.PunchTime, r.Terminal_Id" + day + open + " order by r.SwipeCardNo, r.PunchTime;",
            "@D", d.Date);
    }
}
