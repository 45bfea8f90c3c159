/*
 * Lists employees who could be re-allocated off a shift. One SQL query builds the dates from start
 * to end, capped at 366 days past the start. It also builds the unit and the units under it,
 * capped at depth 50. It keeps live, active employees in those units who are within the user
 * group's level rights, match the code and name parts, and hold the shift on at least one of the
 * dates.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>The shift re-allocation's employee list.</summary>
public partial class ShiftEvenData
{
    /// <summary>The live, active employees of the unit (and those under it; the group's level rights apply) matching code and name (parts) who hold the shift
    /// (temporary allocation, else permanent; -1 week off) on a day of the dates: EmployeeAutoID, Employee_Code_Id, EmpName, SelectedRecords (0).</summary>
    public DataSet SelectEmployeeForShiftReAllocation(string fromDate, string toDate, string empCode, int shiftId, string empName, string userGroupName, int parentLevelId, int empAutoId)
    {
        // Either text failing to parse throws before any query runs; if from is after to, the date
        // list still holds the from day.
        DateTime from = DateTime.Parse(fromDate).Date, to = DateTime.Parse(toDate).Date;
        // The temporary day wins unless it is 0 or missing: temporary 0 with permanent 5 gives 5,
        // and temporary 7 gives 7. A group with no level rights, '' or '0' doesn't narrow the
        // units.
        return DBHelper.ExecuteDataSet("with recursive d as (select @F as Day union all select Day + interval 1 day from d where Day < @T and Day < @F + interval 366 day), " +
            "u as (select Level_Id, 0 as Depth from TA_Tbl_OrgLevel where Level_Id=@P union all select c.Level_Id, u.Depth+1 from TA_Tbl_OrgLevel c join u on c.Parent_Id=u.Level_Id where u.Depth<50) " +
            "select e.Employee_Auto_Id as EmployeeAutoID, e.Employee_Code_Id, e.Employee_Name as EmpName, 0 as SelectedRecords from TA_Tbl_Employee e " +
            "left join (select r.LevelId from TA_Tbl_LevelRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName=@G limit 1) lr on 1=1 " +
            "where e.Is_Deleted=0 and e.Is_Active=1 and e.Level_Id in (select Level_Id from u) and (ifnull(lr.LevelId,'') in ('','0') or find_in_set(e.Level_Id, lr.LevelId)) " +
            "and e.Employee_Code_Id like concat('%', @C, '%') and e.Employee_Name like concat('%', @N, '%') and exists (select 1 from d " +
            "left join TA_Tbl_PermanentShiftAllocation pa on pa.EmployeeId=e.Employee_Auto_Id and pa.Year=year(d.Day) and pa.Month=month(d.Day) " +
            "left join TA_Tbl_TemporaryShiftAllocation ta on ta.EmployeeId=e.Employee_Auto_Id and ta.Year=year(d.Day) and ta.Month=month(d.Day) " +
            "where coalesce(nullif(" + Day("ta") + ", 0), " + Day("pa") + ")=@S) order by e.Employee_Name, e.Employee_Code_Id",
            "@F", from, "@T", to, "@P", parentLevelId, "@G", userGroupName ?? "", "@C", (empCode ?? "").Trim(), "@N", (empName ?? "").Trim(), "@S", shiftId);
    }

    /// <summary>
    /// Returns elt(day(d.Day), a.Day1Shift, …, a.Day31Shift), so a date on the 15th picks
    /// a.Day15Shift.
    /// </summary>
    static string Day(string a)
    {
        var days = new System.Text.StringBuilder();
        for (int i = 1; i <= 31; i++) days.Append(", ").Append(a).Append(".Day").Append(i).Append("Shift");
        return "elt(day(d.Day)" + days + ")";
    }
}
