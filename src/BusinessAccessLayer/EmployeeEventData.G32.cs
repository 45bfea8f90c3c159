using System;
using System.Data;
using DataAccessLayer;

/// <summary>G32: what the month closure view asks of employees.</summary>
public partial class EmployeeEventData
{
    /// <summary>The name of the user group of the employee's login (empty without a login).</summary>
    public string GetEmployeeGroupName(int empAutoId)
    {
        return Convert.ToString(DBHelper.ExecuteScalar("select g.GroupName from TA_Tbl_Login l join TA_Tbl_UserGroup g on g.UserGroup_Id=l.UserGroup_Id " +
            "where l.Employee_Auto_Id=@E limit 1", "@E", empAutoId));
    }

    /// <summary>Processes the month closure's payroll for the employees of the units (levels) from the processed attendance; returns the summary.</summary>
    public DataSet Select_EmployeeDetailsForMonthClosure(string endPeriod, string levels, string userGroupName, int levelId, int monthClosureId, int userId, int processFlag,
        string type, string employeesXml, string extra1, string extra2)
    {
        return new MonthClosureEventData().ProcessPayroll(monthClosureId, levels);
    }
}
