using System.Data;
using DataAccessLayer;

/// <summary>Shift allocation.</summary>
public partial class ShiftAllocationEvendata
{
    /// <summary>The live, active employees in the units of the list (comma separated) that the user may see (Employee_Id, Employee_Code_Id, Employee_Name), by code;
    /// a group of individual users sees only the user. The grade and the unit chosen (already in the list) don't narrow it.</summary>
    public DataSet SelectEmployee(int empAutoId, string nodes, string userGroupName, string gradeLevel, int levelId)
    {
        return DBHelper.ExecuteDataSet(
            "select e.Employee_Auto_Id as Employee_Id, e.Employee_Code_Id, e.Employee_Name, e.CompOff_Eligible from TA_Tbl_Employee e " +
            "where e.Is_Deleted=0 and e.Is_Active=1 and find_in_set(e.Level_Id, @Nodes) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@Group limit 1),0)<>1 or e.Employee_Auto_Id=@Self) order by e.Employee_Code_Id",
            "@Nodes", (nodes ?? "").Replace(" ", ""), "@Group", userGroupName ?? "", "@Self", empAutoId);
    }

    /// <summary>The shift pattern's days in order: id (the day's Shift_Id, -1 off, 0 not chosen) and name (the shift's short name, 'Off').</summary>
    public DataSet SelectShiftPattern_ShiftAllocDetails(int patternId)
    {
        System.Text.StringBuilder days = new System.Text.StringBuilder();
        for (int i = 1; i <= 31; i++)
            days.Append((i > 1 ? " union all " : "") + "select " + i + " as n, Day" + i + "_Shift as id from TA_Tbl_ShiftPattern where ShiftPattern_Id=@Id and Shift_days>=" + i);
        return DBHelper.ExecuteDataSet("select d.id, case when d.id=-1 then 'Off' else s.Shift_ShortName end as name from (" + days +
            ") d left join TA_Tbl_Shift s on s.Shift_Id=d.id order by d.n", "@Id", patternId);
    }
}
