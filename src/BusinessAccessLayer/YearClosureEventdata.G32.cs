using System;
using System.Data;
using DataAccessLayer;

/// <summary>G32: the year closure's leave accounts, listed and changed (year closure modify).</summary>
public partial class YearClosureEventdata
{
    /// <summary>The year closure accounts of the employees that match (name, code, card: parts; units, category, type: "0"/empty for any).</summary>
    public DataSet selectYearclosureDetailsForModify(string name, string code, string levels, string category, string type, string userGroupName, string gradeLevel,
        string swipeCard, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select y.YearClosure_Id, e.Employee_Code_Id, e.Employee_Name, l.LeaveType, y.Carry_PrevYear, y.Current_Quota, y.Borrow_NextYear, " +
            "y.Leave_Taken, y.Available_Leaves, y.Encashment from TA_Tbl_YearClosure y join TA_Tbl_Employee e on e.Employee_Auto_Id=y.Employee_Auto_Id " +
            "left join TA_Tbl_LeaveType l on l.LeaveType_Id=y.LeaveType_Id where e.Employee_Name like concat('%', @N, '%') and e.Employee_Code_Id like concat('%', @C, '%') " +
            "and ifnull(e.SwipeCardNo, '') like concat('%', @S, '%') and (@Lv='' or find_in_set(e.Level_Id, @Lv)) and (@Cat in ('', '0') or e.Category_Id=@Cat) " +
            "and (@T in ('', '0') or e.Type_Id=@T) order by e.Employee_Code_Id, l.LeaveType",
            "@N", name ?? "", "@C", code ?? "", "@S", swipeCard ?? "", "@Lv", (levels ?? "").Replace(" ", ""), "@Cat", category ?? "", "@T", type ?? "");
    }

    /// <summary>Changes an account's days.</summary>
    public void updateYearClosureModify(int yearClosureId, float carry, float quota, float borrow, float taken, float available, float encashment)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_YearClosure set Carry_PrevYear=@Ca, Current_Quota=@Q, Borrow_NextYear=@B, Leave_Taken=@T, Available_Leaves=@A, Encashment=@E " +
            "where YearClosure_Id=@Id", "@Ca", carry, "@Q", quota, "@B", borrow, "@T", taken, "@A", available, "@E", encashment, "@Id", yearClosureId);
    }
}
