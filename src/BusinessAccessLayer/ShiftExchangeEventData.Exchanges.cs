using System;
using System.Data;
using DataAccessLayer;

/// <summary>Shift exchanges between two employees (the exchange row and the day of the temporary allocation it changes).</summary>
public partial class ShiftExchangeEventData
{
    /// <summary>Sets the employee's temporary shift of the day (the month's row must exist).</summary>
    public void UpdateTempShift_ShiftExch(int employeeId, int shiftId, int day, int month, int year, int modifiedBy, string modifiedOn, string startDate)
    {
        if (day < 1 || day > 31) return;
        DBHelper.ExecuteNonQuery("update TA_Tbl_TemporaryShiftAllocation set Day" + day + "Shift=@S where EmployeeId=@E and Year=@Y and Month=@M",
            "@S", shiftId, "@E", employeeId, "@Y", year, "@M", month);
    }

    /// <summary>Records an exchange: each employee with the shift he held before it.</summary>
    public void InsertEmployeeShiftExchange(int companyId, string exchangeDate, int employee1, int shift1, int employee2, int shift2, int createdBy, string createdOn, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_ShiftExchange (Company_Id, Exchange_Date, Employee1_Id, Employee1_ShiftId, Employee2_Id, Employee2_ShiftId, Created_By, Created_Date, YearSettings_Id) " +
            "values (@C, @D, @E1, @S1, @E2, @S2, @By, now(), @Y)", "@C", companyId, "@D", DateTime.Parse(exchangeDate).Date, "@E1", employee1, "@S1", shift1, "@E2", employee2, "@S2", shift2, "@By", createdBy, "@Y", yearSettingsId);
    }

    /// <summary>The exchanges of the dates ("A": the active year's, "S": the searched dates') of the employees the user may see
    /// (level rights "0"/empty: every unit; a group of individual users: his own): CompanyName, ExchangeDate, Employee1, Shift1, Employee2, Shift2.</summary>
    public DataSet SelectShiftExchangeDetails(int empAutoId, string mode, string fromDate, string toDate, string userGroupName, string gradeLevel, string levelRights, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet(
            "select x.ShiftExchange_Id, ifnull(c.Level_Name,'') as CompanyName, date_format(x.Exchange_Date, '%d-%b-%Y') as ExchangeDate, x.Exchange_Date, " +
            "concat(e1.Employee_Code_Id, ' - ', e1.Employee_Name) as Employee1, ifnull(s1.Shift_Name,'') as Shift1, concat(e2.Employee_Code_Id, ' - ', e2.Employee_Name) as Employee2, ifnull(s2.Shift_Name,'') as Shift2 " +
            "from TA_Tbl_ShiftExchange x join TA_Tbl_Employee e1 on e1.Employee_Auto_Id=x.Employee1_Id join TA_Tbl_Employee e2 on e2.Employee_Auto_Id=x.Employee2_Id " +
            "left join TA_Tbl_OrgLevel c on c.Level_Id=x.Company_Id left join TA_Tbl_Shift s1 on s1.Shift_Id=x.Employee1_ShiftId left join TA_Tbl_Shift s2 on s2.Shift_Id=x.Employee2_ShiftId " +
            "where x.Exchange_Date between @F and @T and (@R in ('0','') or find_in_set(e1.Level_Id, @R) or find_in_set(e2.Level_Id, @R)) " +
            "and (ifnull((select IndividualUsers from TA_Tbl_UserGroup where GroupName=@G limit 1),0)<>1 or @Self in (x.Employee1_Id, x.Employee2_Id)) order by x.Exchange_Date desc, x.ShiftExchange_Id desc",
            "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date, "@R", (levelRights ?? "").Replace(" ", ""), "@G", userGroupName ?? "", "@Self", empAutoId);
    }

    /// <summary>A shift's name (empty when there is none).</summary>
    public string SelectShiftName(int shiftId)
    {
        return Convert.ToString(DBHelper.ExecuteScalar("select Shift_Name from TA_Tbl_Shift where Shift_Id=@S", "@S", shiftId));
    }
}
