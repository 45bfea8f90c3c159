using System;
using System.Data;
using DataAccessLayer;

/// <summary>What the month closure view asks of employees.</summary>
public partial class EmployeeEventData
{
    /// <summary>The name of the user group of the employee's login (empty without a login).</summary>
    public string GetEmployeeGroupName(int empAutoId)
    {
        return Convert.ToString(DBHelper.ExecuteScalar("select g.GroupName from TA_Tbl_Login l join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id " +
            "where l.Employee_Auto_Id=@E limit 1", "@E", empAutoId));
    }

    /// <summary>Processes the month closure's payroll for the employees of the units (levels; none or a list of picked employees: the closure's company) from the processed attendance; returns the summary.
    /// "BindGrid": lists the closure's employees instead (extra1: code part, extra2: name part).</summary>
    public DataSet Select_EmployeeDetailsForMonthClosure(string endPeriod, string levels, string userGroupName, int levelId, int monthClosureId, int userId, int processFlag,
        string type, string employeesXml, string extra1, string extra2)
    {
        var closure = new MonthClosureEventData();
        if (type == "BindGrid") return closure.SelectClosureEmployees(monthClosureId, extra1, extra2);
        string codes = MonthClosureEventData.EmployeeCodes(employeesXml);
        return closure.ProcessPayroll(monthClosureId, string.IsNullOrEmpty(levels) || codes != "" ? MonthClosureEventData.ClosureNodes(monthClosureId) : levels, codes);
    }
}

public partial class EmployeeEventData
{
    /// <summary>Removes the employee's leave policies that fall in the year (the year closure gives new ones).</summary>
    public void delete_EmployeeLeavePolicy(int employeeId, int yearSettingsId)
    {
        DBHelper.ExecuteNonQuery("delete d from TA_Tbl_EmpLeavePolicyDetails d join TA_Tbl_EmpLeavePolicy p on p.Emp_LeavePolicy_Id=d.Emp_LeavePolicy_Id join TA_Tbl_YearSettings y " +
            "on y.YearSettings_Id=@Y where p.Employee_Auto_Id=@E and p.From_Date>=y.From_Date and p.From_Date<=y.To_Date; delete p from TA_Tbl_EmpLeavePolicy p join TA_Tbl_YearSettings y " +
            "on y.YearSettings_Id=@Y where p.Employee_Auto_Id=@E and p.From_Date>=y.From_Date and p.From_Date<=y.To_Date", "@E", employeeId, "@Y", yearSettingsId);
    }

    /// <summary>The employee's processed days in the period that count: 'Present' (P), 'Weekly Off' (WO), 'Holiday'/'RH' (H), leave type names (L).</summary>
    public double GetEmployeeWorkedDays(string employeeId, string types, string fromDate, string toDate)
    {
        string t = types ?? "";
        string codes = (t.Contains("Present") ? "P," : "") + (t.Contains("Weekly Off") ? "WO," : "") + (t.Contains("Holiday") || t.Contains("RH") ? "H," : "") +
            (t.Replace("'Present'", "").Replace("'Weekly Off'", "").Replace("'Holiday'", "").Replace("'RH'", "").Trim(',', ' ') != "" ? "L," : "");
        return Convert.ToDouble(DBHelper.ExecuteScalar("select count(*) from TA_Tbl_ProcessedData p join TA_Tbl_Employee e on e.SwipeCardNo=p.Employee_Code_Id " +
            "where e.Employee_Auto_Id=@E and find_in_set(p.LeaveType, @Codes) and str_to_date(p.`Date`, '%d/%m/%Y') between @F and @T",
            "@E", employeeId, "@Codes", codes.TrimEnd(','), "@F", DateTime.Parse(fromDate).Date, "@T", DateTime.Parse(toDate).Date));
    }
}
