using System.Data;
using DataAccessLayer;

// The answers the leave application add page asks for (leave types, balances, day counts).
public partial class LeaveApplicationEventData
{
    // The employee's policies (p) that hold the whole period @From..@To.
    const string Covering = "from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id and t.Is_Deleted=0 " +
        "where p.Employee_Auto_Id=@Emp and p.From_Date<=@From and p.To_Date>=@To";

    static object Day(string date) { return string.IsNullOrEmpty(date) ? (object)System.DBNull.Value : System.DateTime.Parse(date).Date; }

    DataSet TypesOver(int employeeId, string fromDate, string toDate, int lossOfPay)
    {
        return DBHelper.ExecuteDataSet("select d.LeaveType_Id, t.LeaveType " + Covering + " and d.LossOfPay=@Lop union all " +
            "select 0, '' from dual where not exists(select 1 " + Covering + ") and exists(select 1 from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp and From_Date<=@To and To_Date>=@From) order by 2",
            "@Emp", employeeId, "@From", Day(fromDate), "@To", Day(toDate), "@Lop", lossOfPay);
    }

    /// <summary>The leave types (LeaveType_Id, LeaveType) of the employee's policy that holds the whole period; one row "0" when the period crosses policies; no row without a policy.</summary>
    public DataSet GetLeaveTypesOfEmployees(int employeeId, string fromDate, string toDate)
    {
        return TypesOver(employeeId, fromDate, toDate, 0);
    }

    /// <summary>The loss-of-pay leave types (LeaveType_Id, LeaveType) of the employee's policy that holds the period.</summary>
    public DataSet GetLOPLeaveTypeDetails(int employeeId, string fromDate, string toDate)
    {
        DataSet ds = TypesOver(employeeId, fromDate, toDate, 1);
        foreach (DataRow r in ds.Tables[0].Select("LeaveType_Id=0")) r.Delete();
        ds.AcceptChanges();
        return ds;
    }

    /// <summary>The live restricted holidays of the year (0: the active year) for the employee's unit (LeaveType_Id: the holiday, LeaveType: its name and date) not taken yet.</summary>
    public DataSet GetRestrictedHoliday(string managerOrEmployeeApply, int branchId, string userGroupName, int levelId, int yearSettingsId, int parentLevelId, int employeeId)
    {
        return DBHelper.ExecuteDataSet("select h.Holiday_Id as LeaveType_Id, concat(h.Holiday_Description,' (',date_format(h.Holiday_FromDate,'%d-%b-%Y'),')') as LeaveType, h.Holiday_FromDate, h.Holiday_ToDate " +
            "from TA_Tbl_Holiday h where h.Holiday_Type<>'G' and h.Is_Deleted=0 and h.YearSettings_Id=if(@Year=0,(select max(YearSettings_Id) from TA_Tbl_YearSettings where Is_Active=1),@Year) " +
            "and (not exists(select 1 from TA_Tbl_Holiday_Levels x where x.Holiday_Id=h.Holiday_Id and x.LevelId<>0) or exists(select 1 from TA_Tbl_Holiday_Levels x where x.Holiday_Id=h.Holiday_Id and x.LevelId=@Level)) " +
            "and not exists(select 1 from TA_Tbl_LeaveRestrictedHoliday r where r.Holiday_Id=h.Holiday_Id and r.Employee_Auto_Id=@Emp) order by h.Holiday_FromDate",
            "@Year", yearSettingsId, "@Level", levelId, "@Emp", employeeId);
    }

    /// <summary>The leave types of the employee's newest policy that may be cashed (LeaveType_Id, LeaveType).</summary>
    public DataSet SelectLeavetypeByEncashment(string employeeId)
    {
        return DBHelper.ExecuteDataSet("select d.LeaveType_Id, t.LeaveType from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id join TA_Tbl_LeaveType t on t.LeaveType_Id=d.LeaveType_Id " +
            "where p.Employee_Auto_Id=@Emp and d.Encashment=1 and p.Emp_LeavePolicy_Id=(select max(Emp_LeavePolicy_Id) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp) order by t.LeaveType", "@Emp", employeeId);
    }

    /// <summary>The days of a leave type left to the employee (RemainingNoOfLeaves) in the active year, for encashment.</summary>
    public DataSet GetRemainingNumberOfLeave(string employeeId, int leaveTypeId)
    {
        object year = DBHelper.ExecuteScalar("select ifnull(max(YearSettings_Id),0) from TA_Tbl_YearSettings where Is_Active=1");
        DataSet ds = GetRemainingNumberOfLeavesForLeaveApplication(System.Convert.ToInt32(employeeId), leaveTypeId, System.Convert.ToInt32(year));
        ds.Tables[0].Columns["RemainingNoOfLeaves"].SetOrdinal(0); // The encashment page reads the days as the first column.
        return ds;
    }

    /// <summary>Whether the employee may take the leave type in the period (RemainingNoOfLeaves 'Y'), or 'N' when the policy holding the period has no such type (the answer gives the remaining days either way, the add page's save tells of the missing policy).</summary>
    public DataSet GetEmployeeRequiredPeriod(int employeeId, int leaveTypeId, string fromDate, string toDate)
    {
        return DBHelper.ExecuteDataSet("select if(exists(select 1 " + Covering + " and d.LeaveType_Id=@Type),'Y','N') as RemainingNoOfLeaves",
            "@Emp", employeeId, "@Type", leaveTypeId, "@From", Day(fromDate), "@To", Day(toDate));
    }

    /// <summary>Whether the employee's newest policy lets the leave type be borrowed from next year (Borrow: True/False).</summary>
    public DataSet CheckBorrowExists(int employeeId, int leaveTypeId)
    {
        return DBHelper.ExecuteDataSet("select if(exists(select 1 from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id where p.Employee_Auto_Id=@Emp and d.LeaveType_Id=@Type " +
            "and d.Borrow_FromNextYear=1 and p.Emp_LeavePolicy_Id=(select max(Emp_LeavePolicy_Id) from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp)),'True','False') as Borrow", "@Emp", employeeId, "@Type", leaveTypeId);
    }

    /// <summary>The most restricted holidays an employee may take in the year (RetrictedHolidays; 0: the active year); 0 when not set.</summary>
    public DataSet GetMaximumNoOfHolidays(int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select ifnull((select Yearly_Maxdays from TA_Tbl_HolidaySettings where YearSettings_Id=if(@Year=0,(select max(YearSettings_Id) from TA_Tbl_YearSettings where Is_Active=1),@Year)),0) as RetrictedHolidays",
            "@Year", yearSettingsId);
    }

    /// <summary>The live employees the user may apply leave for (Employee_Auto_Id, Employee_Code_Id, Employee_Name): an administrator every one in the units (comma list), others themselves and those reporting to them.</summary>
    public DataSet GetEmployeeForLeaveApplication(int empAutoId, string reportingTeam, string userGroupName, string gradeLevel, int parentLevelId)
    {
        return DBHelper.ExecuteDataSet("select Employee_Auto_Id, Employee_Code_Id, trim(concat(Employee_Name,' ',ifnull(Employee_LastName,''))) as Employee_Name from TA_Tbl_Employee " +
            "where Is_Active=1 and Is_Deleted=0 and (find_in_set(Level_Id, @Team) or Employee_Auto_Id=@Me) and (@Group='SuperAdmin' or Employee_Auto_Id=@Me or Reporting_To=@Me or Leave_Sanc_Authority=@Me) order by Employee_Code_Id",
            "@Team", reportingTeam ?? "", "@Me", empAutoId, "@Group", userGroupName ?? "");
    }

    /// <summary>Whether the employee has worked the leave type's days-after-joining by the from date (RemainingNoOfLeaves Y/N).</summary>
    public DataSet GetApplicableAfterDays(int employeeId, int leaveTypeId, string fromDate)
    {
        return DBHelper.ExecuteDataSet("select if(ifnull((select max(d.ApplicableAfterDays) from TA_Tbl_EmpLeavePolicy p join TA_Tbl_LeavePolicyDetails d on d.Policy_Id=p.Policy_Id and d.LeaveType_Id=@Type " +
            "where p.Employee_Auto_Id=@Emp and p.From_Date<=@From and p.To_Date>=@From),0) <= datediff(@From, ifnull((select Date_Of_Joining from TA_Tbl_Employee where Employee_Auto_Id=@Emp),@From)),'Y','N') as RemainingNoOfLeaves",
            "@Emp", employeeId, "@Type", leaveTypeId, "@From", Day(fromDate));
    }

    /// <summary>'wrong' when the period is not inside the year (0: the active year), else 'right'.</summary>
    public DataSet GetGivenDatesExistsYearsettings(string fromDate, string toDate, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("select if(exists(select 1 from TA_Tbl_YearSettings where YearSettings_Id=@Year and From_Date<=@From and To_Date>=@To),'right','wrong') as Result",
            "@Year", yearSettingsId, "@From", Day(fromDate), "@To", Day(toDate));
    }

    /// <summary>PolicyCount: 1 when one of the employee's policies holds the whole period, 0 when none does.</summary>
    public DataSet GetLeavePolicyDatesExists(int employeeId, string fromDate, string toDate, int levelId)
    {
        return DBHelper.ExecuteDataSet("select if(exists(select 1 from TA_Tbl_EmpLeavePolicy where Employee_Auto_Id=@Emp and From_Date<=@From and To_Date>=@To),1,0) as PolicyCount",
            "@Emp", employeeId, "@From", Day(fromDate), "@To", Day(toDate));
    }

    /// <summary>The employee's unit (levelID).</summary>
    public DataSet GetEmployeeLevel(int employeeId)
    {
        return DBHelper.ExecuteDataSet("select Level_Id as levelID from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId);
    }

    /// <summary>The employee's shift (ShiftId, -1: weekly off) on the day before the period ('A': the leave comes after it) or the day after ('B').</summary>
    public DataSet GetShiftIdBeforeAfterWeekOff(int employeeId, System.DateTime fromDate, System.DateTime toDate, string beforeAfter)
    {
        System.DateTime d = beforeAfter == "A" ? fromDate.AddDays(-1) : toDate.AddDays(1);
        string code = System.Convert.ToString(DBHelper.ExecuteScalar("select Employee_Code_Id from TA_Tbl_Employee where Employee_Auto_Id=@Emp", "@Emp", employeeId));
        var shifts = new ShiftExchangeEventData();
        DataTable t = shifts.SelectTemporaryShiftId(code, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
        if (t.Rows.Count == 0 || t.Rows[0][0] == System.DBNull.Value) t = shifts.SelectPermanentShiftId(code, d.Year.ToString(), d.Month.ToString(), d.Day.ToString());
        DataSet ds = new DataSet();
        DataTable r = ds.Tables.Add();
        r.Columns.Add("ShiftId", typeof(int));
        if (t.Rows.Count > 0 && t.Rows[0][0] != System.DBNull.Value) r.Rows.Add(System.Convert.ToInt32(t.Rows[0][0]));
        return ds;
    }
}

/// <summary>The global holidays on a day.</summary>
public partial class HolidayEventData
{
    /// <summary>The live global holidays (Holiday_Id, Holiday_Description) on the day for the employee's unit (by code); no row when it is a working day.</summary>
    public DataTable CheckDateForHoliday(string date, string employeeCodeId)
    {
        return DBHelper.ExecuteDataTable("select h.Holiday_Id, h.Holiday_Description from TA_Tbl_Holiday h where h.Holiday_Type='G' and h.Is_Deleted=0 and @Day between h.Holiday_FromDate and h.Holiday_ToDate " +
            "and (not exists(select 1 from TA_Tbl_Holiday_Levels x where x.Holiday_Id=h.Holiday_Id and x.LevelId<>0) or exists(select 1 from TA_Tbl_Holiday_Levels x join TA_Tbl_Employee e on e.Level_Id=x.LevelId " +
            "where x.Holiday_Id=h.Holiday_Id and e.Employee_Code_Id=@Code))", "@Day", System.DateTime.Parse(date).Date, "@Code", employeeCodeId ?? "");
    }
}
