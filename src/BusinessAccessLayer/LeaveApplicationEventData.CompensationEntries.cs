/*
 * Lists compensation credits and deletes them. CompensationColumns is the shared select that the
 * search extends with its where clause. A credit's Availed flag decides whether it may still be
 * changed or deleted. Deletion sets IsDeleted, and the search shows only rows with IsDeleted 0.
 */
using System;
using System.Data;
using DataAccessLayer;

public partial class LeaveApplicationEventData
{
    /// <summary>
    /// The text ends with a space so that a where clause can be appended directly.
    /// </summary>
    const string CompensationColumns = "select c.Compensation_Id, c.Employee_Auto_Id as E_Employee_Id, e.Employee_Code_Id as Employee_Id, e.Employee_Name as Employee_FirstName, " +
        "ifnull(l.Level_Name,'') as LevelName, date_format(c.Application_Date,'%d-%b-%Y') as ApplicationDate, date_format(c.Duty_Date,'%d-%b-%Y') as FromDate, c.DayWorked, " +
        "c.InTime, c.OutTime, c.WorkedHours, c.Comp_Status, c.Reason, c.Process_Rec_ID as Process_RecID from TA_Tbl_Compensation c " +
        "join TA_Tbl_Employee e on e.Employee_Auto_Id=c.Employee_Auto_Id left join TA_Tbl_OrgLevel l on l.Level_Id=e.Level_Id ";

    /// <summary>The live credits matching the search (code, name, card, duty dates yyyy-MM-dd); employeeId &gt; 0: that employee's own only.</summary>
    public DataTable SelectCompensationEntries(int employeeId, string employeeCode, string employeeName, string swipeCard, string fromDate, string toDate)
    {
        // Each filter is off when its value is empty or 0; the code matches as a prefix and the
        // name anywhere. Results are sorted with the newest duty date first, then the newest id.
        return DBHelper.ExecuteDataTable(CompensationColumns + "where c.IsDeleted=0 and (@Emp=0 or c.Employee_Auto_Id=@Emp) and (@Code='' or e.Employee_Code_Id like concat(@Code,'%')) " +
            "and (@Name='' or e.Employee_Name like concat('%',@Name,'%')) and (@Card='' or e.SwipeCardNo=@Card) and (@From='' or c.Duty_Date>=@From) and (@To='' or c.Duty_Date<=@To) " +
            "order by c.Duty_Date desc, c.Compensation_Id desc", "@Emp", employeeId, "@Code", (employeeCode ?? "").Trim(), "@Name", (employeeName ?? "").Trim(),
            "@Card", (swipeCard ?? "").Trim(), "@From", DateOrEmpty(fromDate), "@To", DateOrEmpty(toDate));
    }

    static string DateOrEmpty(string date)
    {
        DateTime d;
        // Accepts dd-MMM-yyyy or yyyy-MM-dd and returns yyyy-MM-dd; anything else, including null,
        // gives "", which turns that date filter off.
        return DateTime.TryParseExact((date ?? "").Trim(), new[] { "dd-MMM-yyyy", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? d.ToString("yyyy-MM-dd") : "";
    }

    /// <summary>"1" when the credit may still be changed, "Availed" when a leave availed it.</summary>
    public DataSet CheckCompensationMapped(int compensationId)
    {
        // An unknown id gives a table with no rows.
        return DBHelper.ExecuteDataSet("select if(Availed=1,'Availed','1') from TA_Tbl_Compensation where Compensation_Id=@Id", "@Id", compensationId);
    }

    /// <summary>Deletes a credit unless a leave availed it: "1" deleted, "Availed" kept.</summary>
    public DataSet DeletedCompensationEntrybyID(int compensationId)
    {
        // Runs as one batch: @res holds the Availed check, the update only fires when @res is '1',
        // and the final select returns @res as the answer.
        return DBHelper.ExecuteDataSet("select if(Availed=1,'Availed','1') into @res from TA_Tbl_Compensation where Compensation_Id=@Id; " +
            "update TA_Tbl_Compensation set IsDeleted=1 where Compensation_Id=@Id and @res='1'; select @res", "@Id", compensationId);
    }
}
