using System;
using System.Data;
using DataAccessLayer;

/// <summary>The year closure's leave accounts, listed and changed (year closure modify).</summary>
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

public partial class YearClosureEventdata
{
    /// <summary>The accounts to close of the company's employees in the year: per leave type of their leave policy (quota), with carried, borrowed, taken and encashed days.</summary>
    public DataSet selectYearClosuredetails(int yearSettingsId, string orgLevelId, string userGroupName)
    {
        int company;
        string nodes = int.TryParse(orgLevelId, out company) ? new Rpt_Common().getNodes(company, "0") ?? "" : "";
        return DBHelper.ExecuteDataSet("select d.Employee_Auto_Id as Employee_Id, d.LeaveType_Id as LeaveTypeID, @Co as OrgLevelID, ifnull(b.PreviousYearBalance, 0) as Carry_PrevYear, " +
            "0 as Borrow_NextYear, sum(d.No_Of_Days) as Current_Quota, null as Available_Leaves, ifnull((select sum(a.No_Of_Days) from TA_Tbl_LeaveApplication a where a.Employee_Auto_Id=d.Employee_Auto_Id " +
            "and a.LeaveType_Id=d.LeaveType_Id and a.Is_Deleted=0 and a.Leave_Status='Approved' and a.From_Date<=y.To_Date and a.To_Date>=y.From_Date), 0) as Leave_Taken, " +
            "ifnull(c.Encashment, 0) as Encashment from TA_Tbl_EmpLeavePolicyDetails d join TA_Tbl_Employee e on e.Employee_Auto_Id=d.Employee_Auto_Id and find_in_set(e.Level_Id, @Nodes) " +
            "join TA_Tbl_YearSettings y on y.YearSettings_Id=@Y left join TA_Tbl_EmpLeaveBalance b on b.Employee_Auto_Id=d.Employee_Auto_Id and b.LeaveType_Id=d.LeaveType_Id and b.YearSettings_Id=@Y " +
            "left join TA_Tbl_YearClosure c on c.Employee_Auto_Id=d.Employee_Auto_Id and c.LeaveType_Id=d.LeaveType_Id and c.YearSettings_Id=@Y " +
            "group by d.Employee_Auto_Id, d.LeaveType_Id order by d.Employee_Auto_Id", "@Y", yearSettingsId, "@Co", company, "@Nodes", nodes);
    }

    /// <summary>How many accounts of the company's year are closed already.</summary>
    public int CheckYearClosureExistOrNot(int orgLevelId, int yearSettingsId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_YearClosure where Level_Id=@L and YearSettings_Id=@Y and Is_Closed=1", "@L", orgLevelId, "@Y", yearSettingsId));
    }

    /// <summary>A message when leave applications of the company's employees in the year are still pending or forwarded; empty otherwise.</summary>
    public string SelectLICPendingForwardedRecords_YearClosure(int companyId, int yearSettingsId)
    {
        int n = Convert.ToInt32(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_LeaveApplication a join TA_Tbl_Employee e on e.Employee_Auto_Id=a.Employee_Auto_Id " +
            "join TA_Tbl_YearSettings y on y.YearSettings_Id=@Y where find_in_set(e.Level_Id, @Nodes) and a.Is_Deleted=0 and a.Leave_Status in ('Pending', 'Forwarded') " +
            "and a.From_Date<=y.To_Date and a.To_Date>=y.From_Date", "@Y", yearSettingsId, "@Nodes", new Rpt_Common().getNodes(companyId, "0") ?? ""));
        return n == 0 ? string.Empty : n + " leave application(s) of this year are still pending or forwarded. Sanction or reject them before closing the year.";
    }

    /// <summary>Empty: the year closure counts no unprocessed data (its caller discards the answer).</summary>
    public string ProcessDataCountEmployeesYearClsoure(string nodes, DateTime from, DateTime to, string xml, string userGroupName, int levelId) { return string.Empty; }

    /// <summary>As ProcessDataCountEmployeesYearClsoure.</summary>
    public string ProcessDataCountEmployeesYearClsoure_Arabic(string nodes, DateTime from, DateTime to, string xml, string userGroupName, int levelId) { return string.Empty; }

    /// <summary>The rules of the employee's leave policy per leave type (carry-over, maximum accumulated, count factor and what it counts).</summary>
    public DataSet selectLeavedetails_Yearclosure(int employeeId, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select distinct p.Policy_Id, l.LeaveType_Id, l.MaxDays_Acc, l.Carry_ToNextYear, l.Calc_Factor, if(l.`Leave`, 'True', 'False') as `Leave`, " +
            "if(l.WeekDays, 'True', 'False') as WeekDays, if(l.WeekOff, 'True', 'False') as WeekOff, if(l.Holidays, 'True', 'False') as Holidays, l.MinWorkDays, l.MaxDays_applicable " +
            "from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails l on l.Policy_Id=p.Policy_Id where p.Employee_Auto_Id=@E", "@E", employeeId);
    }

    /// <summary>Closes the employee's account of the leave type in the year with the days left.</summary>
    public void updateYearClosure(int orgLevelId, int employeeId, int yearSettingsId, int leaveTypeId, float available, string year, string closedDate, int userId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_YearClosure(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, Level_Id, Balance, Available_Leaves, Is_Closed, Modified_By) " +
            "values(@E, @T, @Y, @L, @A, @A, 1, @U) on duplicate key update Level_Id=@L, Balance=@A, Available_Leaves=@A, Is_Closed=1, Modified_By=@U",
            "@E", employeeId, "@T", leaveTypeId, "@Y", yearSettingsId, "@L", orgLevelId, "@A", available, "@U", userId);
    }

    /// <summary>Gives the employee the leave policy for the successive year's period.</summary>
    public void InsertLeavePolicyYearClosure(int employeeId, int policyId, string fromDate, string toDate, int userId, int successiveYearId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_EmpLeavePolicy(Employee_Auto_Id, Policy_Id, From_Date, To_Date, Modified_By) select @E, @P, From_Date, To_Date, @U " +
            "from TA_Tbl_YearSettings where YearSettings_Id=@Y", "@E", employeeId, "@P", policyId, "@U", userId, "@Y", successiveYearId);
    }

    /// <summary>Opens the employee's account of the leave type in the successive year: the days carried over and the new quota.</summary>
    public void InsertAfterYearClosure(int successiveYearId, int orgLevelId, int employeeId, int leaveTypeId, float carried, float quota, float leaveCount, int userId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_YearClosure(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, Level_Id, Carry_PrevYear, Current_Quota, Available_Leaves, Modified_By) " +
            "values(@E, @T, @Y, @L, @C, @Q, @C + @Q, @U) on duplicate key update Carry_PrevYear=@C, Current_Quota=@Q, Available_Leaves=@C + @Q, Modified_By=@U; " +
            "insert into TA_Tbl_EmpLeaveBalance(Employee_Auto_Id, LeaveType_Id, YearSettings_Id, PreviousYearBalance) values(@E, @T, @Y, @C) on duplicate key update PreviousYearBalance=@C",
            "@E", employeeId, "@T", leaveTypeId, "@Y", successiveYearId, "@L", orgLevelId, "@C", carried, "@Q", quota, "@U", userId);
    }
}
